using System.ComponentModel;

namespace QuabeLor.Pages.Enums
{
    /// <summary>
    /// A boolean shown as a drop-down of "Não"/"Sim" (CDropDownList with this type): 0 is false, 1 is true.
    /// </summary>
    public enum YesOrNo
    {
        [Description("Não")]
        Nao = 0,
        [Description("Sim")]
        Sim = 1
    }
}
