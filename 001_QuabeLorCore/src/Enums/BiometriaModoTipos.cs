namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// Values are not contiguous, so they cannot be validated by a simple range check.
    /// </summary>
    public enum BiometriaModoTipos
    {
        UsaApenasBiometria = 0,
        UsaApenasCartao = 2,
        UsaCartaoBiometriaOuPin = 5,
        UsaBiometriaAposID = 7,
        UsaBiometriaOuPinAposID = 9,
        UsaBiometriaOuCartao = 250,
        UsaRegraTerminal = 255
    }
}
