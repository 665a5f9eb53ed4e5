using System.ComponentModel.Composition;
using QuabeLor.Pages.Menus;

namespace QuabeLor.Pages.Menus
{
    /// <summary>
    /// Extensão para menu de teste.
    /// </summary>
    [Export(typeof(IMenuExtension))]
    public class TestMenuExtension : IMenuExtension
    {
        /// <summary>
        /// Nome do menu para o qual essa extensão se aplica.
        /// </summary>
        public string MenuName => "Porteiro.LeftMenu";

        /// <summary>
        /// Método que extenderá o menu.
        /// </summary>
        public void Extend(CMenu menu)
        {
            // This runs only for a CMenu whose Name matches MenuName through EqualsIgnoreCase. The
            // parameterless AddItem adds the entry before its text is set.
            menu.AddItem().Text = "Teste";
        }
    }
}
