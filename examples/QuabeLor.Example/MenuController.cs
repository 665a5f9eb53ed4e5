using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Pages.Menus;

namespace QuabeLor.Example
{
    /// <summary>
    /// Os textos de um menu: as extensões exportadas para o seu nome e um item da aplicação.
    /// </summary>
    [Export(typeof(IController))]
    public class MenuController : Controller
    {
        public ActionResult Itens(string nome)
        {
            var menu = new CMenu(nome);
            menu.AddItem("Produtos", "fa-cube", "Index", "Produtos", "Produtos.Index");
            return Json(menu.GetAllItemsRecursive().Select(i => i.Text), JsonRequestBehavior.AllowGet);
        }
    }
}
