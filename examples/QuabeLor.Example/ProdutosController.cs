using System.ComponentModel.Composition;
using System.Web.Mvc;
using QuabeLor.Core;
using QuabeLor.Pages.MVC;

namespace QuabeLor.Example
{
    /// <summary>
    /// O CRUD genérico sobre Produto (Index, Read, Create, EditView, DeleteByID, GetNamedItemList…), mais a
    /// atualização por view model e dois resultados compostos.
    /// </summary>
    [Export(typeof(IController))]
    public class ProdutosController : CrudController<Produto>
    {
        static ProdutosController()
        {
            LojaContext.Registar();
        }

        [HttpPost]
        public ActionResult Update(ProdutoViewModel viewModel)
        {
            return Json(UpdateWithResult(viewModel));
        }

        /// <summary>
        /// Contagens lidas como objetos dinâmicos.
        /// </summary>
        public ActionResult Contagens()
        {
            using (var db = CommonServices.GetObjectContext())
                return Json(db.ReadExpandoList("SELECT COUNT(*) AS Total, SUM(Promocao) AS EmPromocao FROM loja_produto WHERE deleted=0"));
        }

        /// <summary>
        /// Duas vistas parciais numa só resposta.
        /// </summary>
        public ActionResult Resumo(long id)
        {
            var produto = CommonServices.GetObjectContext().FindByKey<Produto>(id);
            return new MultipleViewResult(PartialView("_Nome", produto), PartialView("_Preco", produto));
        }
    }
}
