using System.ComponentModel.Composition;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core;
using QuabeLor.Pages.Notifications;

namespace QuabeLor.Example
{
    /// <summary>
    /// As notificações da aplicação (tabela loja_notificacao), que a lista do editor de notificações (_IndexNotification) lê.
    /// </summary>
    [Export(typeof(IController))]
    public class NotificacoesController : Controller
    {
        static NotificacoesController()
        {
            LojaContext.Registar();
        }

        /// <summary>
        /// As notificações filtradas, ordenadas e paginadas como a fonte de dados da grelha pede.
        /// </summary>
        public ActionResult Ler([DataSourceRequest] DataSourceRequest request)
        {
            using (var db = CommonServices.GetObjectContext())
                return Json(db.Read<Notification>("SELECT ID, FileName, `Group`, Name FROM loja_notificacao").ToDataSourceResult(request));
        }
    }
}
