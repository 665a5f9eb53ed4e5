namespace QuabeLor.Core.Enums
{
    ///<summary>Font para as Impressoras Termicas</summary>
    public enum CharacterFont
    {
        /// <summary>
        /// The two members are numbered 0 and 1.
        /// </summary>
        FONT_A_12 = 0,
        FONT_B_10 = 1
    }
}
