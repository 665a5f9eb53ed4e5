/*
 * Generic MVC controller that serves JSON create, read, update and delete endpoints for one entity
 * type through a GenericRepository, in the request and result shapes of a Kendo data source. The
 * constructor creates a context and the repository over it, and Dispose releases that context when
 * MVC disposes the controller.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.Data;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Interfaces;
using QuabeLor.Pages.Extensions;
using System.Web.Mvc;

namespace QuabeLor.Pages.Controllers
{
    public class RepositoryController<ContextT, EntityT> : Controller
        where ContextT : GenericObjectContext, new()
        where EntityT : class, IEntitySige, new()
    {
        private GenericRepository<EntityT> Repo;
        private ContextT context;

        public RepositoryController()
        {
            context = new ContextT();
            // The repository works on this same context, so it is unusable once Dispose runs.
            Repo = new GenericRepository<EntityT>(context);
        }

        public virtual ActionResult Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(KendoExtensions.ToDataSourceResult(Repo.All, request, false), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public virtual ActionResult All()
        {
            return Json(Repo.All.AsEnumerable(), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public virtual ActionResult Insert([DataSourceRequest] DataSourceRequest request, EntityT item)
        {
            // A null or invalid item skips the write, but it is still returned together with
            // ModelState so the grid can show the validation errors.
            if (item != null && ModelState.IsValid)
            {
                Repo.Insert(item);
            }

            return Json(new[] { item }.ToDataSourceResult(request, ModelState));
        }

        [HttpPost]
        public virtual ActionResult Update([DataSourceRequest] DataSourceRequest request, EntityT item)
        {
            if (item != null && ModelState.IsValid)
            {
                Repo.Update(item);
            }

            return Json(new[] { item }.ToDataSourceResult(request, ModelState));
        }

        [HttpPost]
        public virtual ActionResult Delete(long ID)
        {
            // An unknown ID skips the delete, and the ID is echoed back either way.
            var item = Repo.GetByID(ID);

            if (item != null)
            {
                Repo.Delete(item);
            }

            return Json(new[] { ID }, JsonRequestBehavior.AllowGet);
        }

        public virtual ActionResult Grid()
        {
            return View();
        }

        protected override void Dispose(bool disposing)
        {
            if (context != null) context.Dispose();
            base.Dispose(disposing);
        }
    }
}
