using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core;
using QuabeLor.Core.Types;

namespace QuabeLor.Example
{
    /// <summary>
    /// A ficha de um produto com todos os editores; as listas que os editores Ajax pedem.
    /// </summary>
    [Export(typeof(IController))]
    public class FichaController : Controller
    {
        static FichaController()
        {
            LojaContext.Registar();
        }

        /// <summary>
        /// A ficha do produto. canEdit e forceEnable chegam aos editores como ViewBag.Security_CanEdit e ViewData["ForceEnable"].
        /// </summary>
        public ActionResult Editar(long? id, bool? canEdit = null, bool? forceEnable = null)
        {
            if (canEdit.HasValue)
                ViewBag.Security_CanEdit = canEdit.Value;
            if (forceEnable.HasValue)
                ViewData["ForceEnable"] = forceEnable.Value;

            var db = CommonServices.GetObjectContext();
            var produtos = db.GetNamedItemList(typeof(Produto), "Nome");
            ViewData["IDFornecido_Data"] = new SelectList(produtos, "ID", "Name");

            var produto = id.HasValue ? db.FindByKey<Produto>(id.Value) : new Produto { Nome = "Café", Preco = 0.70m };
            return View(new FichaProduto
            {
                ID = produto.ID, Nome = produto.Nome, Preco = produto.Preco, Promocao = produto.Promocao, Desconto = produto.Desconto,
                Observacoes = "Moído na hora", Email = "loja@exemplo.pt", Site = "http://exemplo.pt",
                Quantidade = 12, Stock = 3000000000L, Minimo = 2, Peso = 0.25, Margem = 0.1, Iva = 23,
                Disponivel = true, Tipo = TipoProduto.Servico, Unidade = UnidadeStock.Caixa,
                Validade = new DateTime(2030, 1, 31), Criado = new DateTime(2024, 5, 6, 7, 8, 0), Abertura = new DateTime(2024, 1, 1, 8, 30, 0),
                Complementos = produtos.Take(1).Select(p => p.ID).ToList(),
                Descricao = "<p>Lote <b>especial</b></p>", CodigoPostal = "1000-001",
                TipoDinamico = TipoProduto.Servico, ComplementosDinamicos = produtos.Take(1).Select(p => (int)p.ID).ToArray(),
            });
        }

        /// <summary>
        /// A ficha submetida: os valores como o model binder os leu.
        /// </summary>
        [HttpPost]
        public ActionResult Editar(FichaProduto ficha)
        {
            return Json(ficha);
        }

        /// <summary>
        /// Os produtos que os editores Ajax listam, filtrados, ordenados e paginados como a fonte de dados pede.
        /// </summary>
        public ActionResult Produtos([DataSourceRequest] DataSourceRequest request)
        {
            var produtos = CommonServices.GetObjectContext().GetNamedItemList(typeof(Produto), "Nome");
            return Json(produtos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A lista em cascata: os outros produtos que não o escolhido no campo de que depende.
        /// </summary>
        public ActionResult Outros(long? id)
        {
            var produtos = CommonServices.GetObjectContext().GetNamedItemList(typeof(Produto), "Nome");
            return Json(produtos.Where(p => p.ID != id), JsonRequestBehavior.AllowGet);
        }
    }
}
