/*
 * Response kinds with Portuguese Description text; the values are implicit, so Permite is 0, Nega
 * is 1 and TramaPropria is 2.
 */
using System.ComponentModel;


namespace QuabeLor.Core.Hardware.Ethernet
{
    public enum EthernetResponceTypes
    {
        [Description("Permite a operação")]
        Permite,
        [Description("Nega a operação")]
        Nega,
        [Description("Trama pré-definida na estrutura")]
        TramaPropria
    };
}
