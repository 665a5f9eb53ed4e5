namespace QuabeLor.Core.Enums
{
    public enum ModosPortas
    {
        /// <summary>
        /// NaoAbriu is 9, leaving a gap after 3 that a range check must not assume is contiguous.
        /// </summary>
        FechoPorta = 0,
        AberturaPorta = 1,
        DemasiadoTempoAberta = 2,
        AberturaNaoEsperada = 3,
        NaoAbriu = 9
    }
}
