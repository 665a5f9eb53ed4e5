/*
 * Serves a class widget: lookup lists for its filters, a grid of class members with summed booked
 * and consumed meals for one date, period and canteen, and bulk actions over the selected members.
 * The bulk actions book, unbook, consume or annul meals one user at a time and return each
 * per-user Result in one JSON array. Users arrive from the client carrying the booked count shown
 * in the grid. Unbook, consume and annul skip any user with no booked meal matching the filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using System.Web.UI;
using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.ViewModels;
using System.Security;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static SIGE.Business.Logica.Refeicoes.RefeicoesHelper;
using QuabeLor.Core.Types;
using SIGE.Business.Logica.Refeicoes;
using QuabeLor.Core;

namespace SIGE.Pages.Controllers
{
    /// <summary>
    /// Exported through MEF under the IController contract; every action requires an authenticated
    /// user.
    /// </summary>
    [Authorize]
    [Export(typeof(IController))]
    public class WidgetTurmaController : Controller
    {
        public ActionResult Index()
        {
            // Ajax requests get the view without its layout, so the widget can be loaded into an
            // existing page.
            if (Request.IsAjaxRequest())
                return PartialView();

            return View();
        }

        public JsonResult GetEstabelecimentos()
        {
            // Ordered by Nome, with Nome and ID used as each item's name and value.
            var estabelecimentos = App.DB2.Query<DOEstablecimento>().OrderBy("Nome").ToNamedItemList("Nome", "ID");
            return Json(estabelecimentos, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCiclos()
        {
            var ciclos = App.DB2.Query<DOTurmaCiclo>().OrderBy("Nome").ToNamedItemList("Nome", "ID");
            return Json(ciclos, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetTurmas()
        {
            // The subquery limits classes to one active, non-deleted school year; if no such year
            // exists it yields NULL, the comparison is never true and the list is empty.
            var turmas = App.DB2.Query<DOTurma>().Where("refAnoLectivo = (SELECT TOP 1 ID FROM tblAnoLectivo where Activo=1 and deleted=0)").OrderBy("Nome").ToList();

            var turmasVM = turmas.Select(p => new ListaTurmasVM
            {
                ID = p.ID,
                Name = p.Nome,
                refEstabelecimento = p.refEstablecimento
            });

            return Json(turmasVM, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetPeriodos()
        {
            // Unlike the other lookups, the value comes from ProdPeriodoID, and no ordering is
            // applied.
            var periodos = App.DB2.Query<DOProdPeriodo>().ToNamedItemList("Nome", "ProdPeriodoID");
            return Json(periodos, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRefeitorios()
        {
            var refeitorios = App.DB2.Query<DORefeitorio>().ToList();

            // Each canteen keeps its establishment reference alongside ID and name, as the class
            // list does.
            var turmasVM = refeitorios.Select(p => new ListaRefeitoriosVM
            {
                ID = p.ID,
                Name = p.Nome,
                refEstabelecimento = p.refEstabelecimento
            });

            return Json(turmasVM, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetTurma([DataSourceRequest]DataSourceRequest request, DateTime targetDate, long turmaID, long periodoID, long refeitorioID)
        {
            // The meal filters sit in the LEFT JOIN's ON clause rather than WHERE, so class
            // members without a meal on that date still appear, with NULL sums. Grouping by user
            // adds up several meal rows; for example, rows with 1 and 2 booked meals give
            // RefeicoesMarcadas 3. ToDataSourceResult then applies the grid's paging, sorting and
            // filtering.
            var q = App.DB2.Query<DOTurmaUtilizador>().InnerJoin<DOUtilizador>("tblTurmaUtilizador.refUtilizador=tblUtilizador.UtilizadorId").
                LeftJoin<DORefeicao>("tblRefeicao.refUtilizador=tblUtilizador.UtilizadorId AND tblRefeicao.refPeriodo=@periodoID AND tblRefeicao.DataRefeicao=@targetDate AND tblRefeicao.refRefeitorio = @refeitorioID").
                Where("tblTurmaUtilizador.refTurma=@turmaID").
                Parameters(new { turmaID = turmaID, targetDate = targetDate, periodoID = periodoID, refeitorioID = refeitorioID }).
                Columns("tblUtilizador.UtilizadorID, tblUtilizador.Nome, tblUtilizador.refImagem, SUM(tblRefeicao.RefeicoesMarcadas) as RefeicoesMarcadas, SUM(tblRefeicao.RefeicoesConsumidas) as RefeicoesConsumidas").
                GroupBy("tblUtilizador.UtilizadorID, tblUtilizador.Nome, tblUtilizador.refImagem").
                Convert<lvUtilizadoresList>().
                ToDataSourceResult(request);

            return Json(q, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ViewMarcarRefeicoes(
    long periodoID,
    long refeitorioID,
    DateTime targetDate)
        {
            // Returns the distinct agenda entries for this canteen, period and date, with their
            // product description and base price.
            var query = DORefeicaoAgenda.GetRefeicaoAgendas(refeitorioID, periodoID, targetDate)
                .Columns("tblRefeicaoAgenda.ID", "tblRefeicaoAgenda.refProduto", "tblProduto.Descricao", "tblProduto.PrecoBase")
                .Distinct()
                .ToList<lvAgendaMarcacao>();

            // Re-projects the rows into new objects that carry only these four fields.
            var query2 = query.Select(p => new lvAgendaMarcacao()
            {
                ID = p.ID,
                refProduto = p.refProduto,
                Descricao = p.Descricao,
                PrecoBase = p.PrecoBase,
            }
            );

            return PartialView("_MarcarRefeicao", query2);
        }

        /// <summary>
        /// Books one meal per user by calling the shared helper with quantity 1 and the grid's
        /// booked count as the previous total. An empty list returns an empty array; a null list
        /// throws when the foreach starts.
        /// </summary>
        public ActionResult Marcar(List<lvUtilizadoresList> users, DateTime data, long periodoID, string periodoNome, string produtoNome, long refeitorioID, long produtoID)
        {
            var list = new List<Result>();

            foreach (var item in users)
            {
                var param = new List<RefeicoesInfo> {
                     new RefeicoesInfo {
                         data = data,
                         periodoID = periodoID,
                         periodoName = periodoNome,
                         refeitorioID = refeitorioID,
                         produtoID = produtoID,
                         produtoName = produtoNome,
                         quantidadeParaMarcar = 1,
                         previamenteMarcadas = item.RefeicoesMarcadas
                     }
                };

                list.Add(SIGE.Business.Logica.Refeicoes.RefeicoesHelper.Marcar(item.UtilizadorID, param));

            }

            return Json(list, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Unbooking passes quantity 0 to the same Marcar helper, using the product of the user's
        /// existing booking.
        /// </summary>
        public ActionResult DesmarcarRefeicoes(
            List<lvUtilizadoresList> users,
            long periodoID,
            string periodoNome,
            long refeitorioID,
            DateTime data)
        {
            var list = new List<Result>();

            foreach (var user in users)
            {
                // The WHERE test on RefeicoesMarcadas drops users who have no matching booked
                // meal, so FirstOrDefault returns null for them. When a user has bookings for
                // several products, only the first row's product is unbooked.
                var queryP = App.DB2.Query<DOUtilizador>().
                    LeftJoin<DORefeicao>("tblRefeicao.refUtilizador=tblUtilizador.UtilizadorID AND tblRefeicao.refPeriodo=@periodoID AND tblRefeicao.DataRefeicao=@data AND tblRefeicao.refRefeitorio = @refeitorioID").
                    LeftJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicao.refProduto").
                    Where("tblUtilizador.UtilizadorID=@utilizadorID AND tblRefeicao.RefeicoesMarcadas > 0").
                    Parameters(new { utilizadorID = user.UtilizadorID, data = data, periodoID = periodoID, refeitorioID = refeitorioID }).
                    Columns("tblRefeicao.refProduto as ID, tblProduto.Descricao as Name").
                    Convert<NamedItem>().
                    FirstOrDefault();

                if (queryP == null)
                    continue;

                var param = new List<RefeicoesInfo> {
                     new RefeicoesInfo {
                         data = data,
                         periodoID = periodoID,
                         periodoName = periodoNome,
                         refeitorioID = refeitorioID,
                         produtoID = queryP.ID,
                         produtoName = queryP.Name,
                         quantidadeParaMarcar = 0,
                         previamenteMarcadas = user.RefeicoesMarcadas
                     }
                };

                list.Add(SIGE.Business.Logica.Refeicoes.RefeicoesHelper.Marcar(user.UtilizadorID, param));
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ConsumirRefeicoes(
            List<lvUtilizadoresList> users,
            long periodoID,
            string periodoNome,
            long refeitorioID,
            DateTime data)
        {
            var list = new List<Result>();

            foreach (var user in users)
            {
                // Meal rows that fail the join filters get NULL user columns and are then removed
                // by the WHERE test on UtilizadorID. Only the ID of the first matching booked meal
                // is read.
                var queryP = App.DB2.Query<DORefeicao>().
                    LeftJoin<DOUtilizador>("tblRefeicao.refUtilizador=tblUtilizador.UtilizadorID AND tblRefeicao.refPeriodo=@periodoID AND tblRefeicao.DataRefeicao=@data AND tblRefeicao.refRefeitorio = @refeitorioID").
                    Where("tblUtilizador.UtilizadorID=@utilizadorID AND tblRefeicao.RefeicoesMarcadas > 0").
                    Parameters(new { utilizadorID = user.UtilizadorID, data = data, periodoID = periodoID, refeitorioID = refeitorioID }).
                    Columns("tblRefeicao.ID").
                    FirstOrDefault();

                if (queryP == null)
                    continue;

                // Consumes one unit of that meal; the two null arguments are passed through
                // unchanged.
                list.Add(DORefeicao.ConsomeRefeicao(queryP.ID, 1, null, null));
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public ActionResult AnularRefeicoes(
           List<lvUtilizadoresList> users,
           long periodoID,
           string periodoNome,
           long refeitorioID,
           DateTime data)
        {
            var list = new List<Result>();

            foreach (var user in users)
            {
                // Uses the same meal lookup as ConsumirRefeicoes, so a user with several matching
                // meals has only the first one annulled.
                var queryP = App.DB2.Query<DORefeicao>().
                    LeftJoin<DOUtilizador>("tblRefeicao.refUtilizador=tblUtilizador.UtilizadorID AND tblRefeicao.refPeriodo=@periodoID AND tblRefeicao.DataRefeicao=@data AND tblRefeicao.refRefeitorio = @refeitorioID").
                    Where("tblUtilizador.UtilizadorID=@utilizadorID AND tblRefeicao.RefeicoesMarcadas > 0").
                    Parameters(new { utilizadorID = user.UtilizadorID, data = data, periodoID = periodoID, refeitorioID = refeitorioID }).
                    Columns("tblRefeicao.ID").
                    FirstOrDefault();

                if (queryP == null)
                    continue;

                // Annuls one consumed unit on the meal found above.
                list.Add(DORefeicao.AnulaConsumo(queryP.ID, 1));
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

    }
}
