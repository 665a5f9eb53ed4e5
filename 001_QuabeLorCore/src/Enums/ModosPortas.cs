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
        NaoAbriu = 9,

        /// <summary>
        /// Names the boards' door frames use; each value is the digit the board sends.
        /// </summary>
        Normal = FechoPorta,
        Saida = AberturaPorta,
        Aberta = AberturaPorta,
        Entrada = DemasiadoTempoAberta,
        TrancadoNormal = DemasiadoTempoAberta,
        Duas = AberturaNaoEsperada,
        Trancada = AberturaNaoEsperada,
        AbreAmbas = NaoAbriu,
        Presa = NaoAbriu,
        /// <summary>
        /// No door digit read yet.
        /// </summary>
        None = -1
    }
}
