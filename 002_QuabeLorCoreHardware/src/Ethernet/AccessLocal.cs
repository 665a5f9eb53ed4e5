/*
 * Reader position codes 1 and 2, with display text in Description attributes.
 */
using System.ComponentModel;

namespace QuabeLor.Core.Hardware.Ethernet
{
    public enum AccessLocal
    {
        [Description("Leitor A")]
        LeitorA = 0x01,
        [Description("Leitor C")]
        LeitorC = 0x02
    }
}
