/*
 * Authentication mode codes for biometric terminals, with non-contiguous values (0, 2, 5, 7, 9,
 * 250, 255). The second group are aliases, so ApenasCartao and UsaApenasCartao are both 2 and
 * compare equal.
 */
namespace QuabeLor.Core.Enums
{
    public enum BiometriaModoTipos
    {
        UsaApenasBiometria = 0,
        UsaApenasCartao = 2,
        UsaCartaoBiometriaOuPin = 5,
        UsaBiometriaAposID = 7,
        UsaBiometriaOuPinAposID = 9,
        UsaBiometriaOuCartao = 250,
        UsaRegraTerminal = 255,

        // Names the terminal drivers use, each the auth mode it sets on the terminal.
        CartaoOuImpressaoDigital = UsaApenasBiometria,
        ApenasCartao = UsaApenasCartao,
        CartaoOuImpressaoDigital_Ou_IDPassword = UsaCartaoBiometriaOuPin,
        ApenasPassword = UsaBiometriaAposID,
        IDPasswordOuDigital = UsaBiometriaOuPinAposID,
        CartaoOuImpressaoDigital_OU_IDPassword_OU_Digital = UsaBiometriaOuCartao,
        /// <summary>
        /// Default is 255, like UsaRegraTerminal; ToString may give either name.
        /// </summary>
        Default = UsaRegraTerminal
    }
}
