using System.ComponentModel.Composition;
using System.Web.Mvc;
using QuabeLor.Pages.Controllers;

namespace QuabeLor.Example
{
    /// <summary>
    /// O repositório genérico sobre Produto (Read, All, Insert, Update, Delete), no contexto LojaContext.
    /// </summary>
    [Export(typeof(IController))]
    public class ProdutosRepositorioController : RepositoryController<LojaContext, Produto>
    {
        static ProdutosRepositorioController()
        {
            LojaContext.Registar();
        }
    }
}
