namespace QuabeLor.Core.Hardware.MoneyReaders.CashDro
{
    /// <summary>
    /// The data of an askOperation answer: the state of one operation and its amounts so far (in
    /// cents, as the machine counts them).
    /// </summary>
    public class AskResponse
    {
        public AskOperation operation { get; set; }
    }

    public class AskOperation
    {
        public long operationId { get; set; }
        public string state { get; set; }
        public long total { get; set; }
        public long totalIn { get; set; }
        public long totalOut { get; set; }
    }
}
