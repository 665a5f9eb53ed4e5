namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// A card read by a networked reader: the reader's id, the card's serial and its sub-number.
    /// </summary>
    public class CardEventData
    {
        public int IDLeitor { get; set; }
        public string Serial { get; set; }
        public int SN { get; set; }
    }
}
