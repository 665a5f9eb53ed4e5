namespace QuabeLor.Core.Types
{
    /// <summary>
    /// One schedule of a task (BaseTask.Periodicidade); the scheduler that reads its members is not in this tree.
    /// </summary>
    public class Periodicity
    {
    }
}
