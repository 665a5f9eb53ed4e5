/*
 * Forwards a client's report of its installed application version to a remote update server and
 * returns the server's reply as JSON. The controller is exported through MEF as an IController.
 * Its log helpers format each message, then prefix it with the controller name and a "|"
 * separator.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Plugins.MVC;
using QuabeLor.Core.Updates;
using QuabeLor.Core.Utils;
using NLog;

namespace QuabeLor.Pages.Controllers
{
    [Export(typeof (System.Web.Mvc.IController))]
    public class AutomaticUpdatesController : System.Web.Mvc.Controller
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        private static void LogInfo(string format, params object[] args)
        {
            // For example, LogInfo("x {0}", 5) logs "AutomaticUpdatesController|x 5"; braces that
            // don't match the arguments make string.Format throw before anything is logged.
            Log.Info(string.Join("|", "AutomaticUpdatesController", string.Format(format, args)));
        }
        private static void LogDebug(string format, params object[] args)
        {
            Log.Debug(string.Join("|", "AutomaticUpdatesController", string.Format(format, args)));
        }
        private static void LogError(string format, params object[] args)
        {
            Log.Error(string.Join("|", "AutomaticUpdatesController", string.Format(format, args)));
        }
        private static void LogErrorException(Exception ex, string format, params object[] args)
        {
            Log.Error(string.Join("|", "AutomaticUpdatesController", string.Format(format, args)), ex);
        }

        public ActionResult MarkAsUpdated(string applicationId, string posto, int versionMajor, int versionMinor, int versionBuild, int versionRevision)
        {
            LogInfo("MarkAsUpdated -> ApplicationId:{0}, Posto:{1}, Versao:{2}.{3}.{4}.{5}", applicationId,posto, versionMajor,versionMinor, versionBuild, versionRevision);
            // The establishment UID comes from configuration, with the supplied default when the
            // key is missing.
            var result = MIOUpdatesAPI.MarkAsUpdatedToRemoteServer(ConfigUtils.GetValue<string>("EstabelecimentoUpdateUID", ""), applicationId, posto, versionMajor, versionMinor, versionBuild, versionRevision);
            // AllowGet is needed because MVC refuses to return JSON for GET requests otherwise.
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
