/*
 * Generic MVC controller that gives an entity type T standard list, create, edit, display and
 * delete actions. Reads and writes go through the object context returned by
 * CommonServices.GetObjectContext, and deletes here are soft deletes. Protected generic helpers
 * take a view model VMT tied to T; they load it from the stored entity or let it save itself, and
 * derived controllers call them from their own actions. Validation failures and save errors come
 * back as JSON Result objects whose Value lists the messages. All JSON leaves through
 * CustomJsonResult via the overridden Json overloads. Views render as partials for AJAX requests
 * and as full pages otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using Kendo.Mvc.UI;
using System.Transactions;
using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.Models;
using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.MVC
{
    public partial interface ICrudController
    {
        /// <summary>
        /// Non-generic contract that every CrudController&lt;T&gt; implements, whatever T is.
        /// </summary>
        ActionResult Index();
        ActionResult Read([DataSourceRequest] DataSourceRequest request);
        ActionResult CreateView();
        ActionResult EditView(long id = 0);
        ActionResult DisplayView(long id = 0);
        ActionResult DeleteConfirmed(List<long> ids);
        ActionResult DeleteByID(long id);
        ActionResult GetNamedItemList();
    }

    /// <summary>
    /// With read-only session state, requests do not hold the exclusive session lock, so one user's
    /// parallel requests are not serialised. Session values can be read, but changes are not kept.
    /// The new() constraint on T lets EditView and DisplayView build a blank entity.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class CrudController<T> : Controller, ICrudController where T : class, IEntity, new()
    {
        /// <summary>
        /// The default constructor marks this as the main controller. Derived controllers can pass
        /// false through the other constructor.
        /// </summary>
        public CrudController()
        {
            MainController = true;
        }

        public CrudController(bool mainController)
        {
            MainController = mainController;
        }

        public bool MainController { get; protected set; }

        public virtual ActionResult Index()
        {

            // AJAX requests get only the partial so it can be inserted into an existing page.
            // Other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        public virtual ActionResult Read([DataSourceRequest] DataSourceRequest request)
        {
            // Builds a query over T from the object context, and ToDataSourceResult applies the
            // grid request's paging, sorting and filtering. AllowGet lets the grid read with GET.
            return
                Json(CommonServices.GetObjectContext.Invoke().
                     CreateQuery<T>(CommonServices.GetObjectContext.Invoke(), null).ToDataSourceResult(request, false), JsonRequestBehavior.AllowGet);
        }

        public virtual ActionResult CreateView()
        {
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        /// <summary>
        /// Id 0 makes EditView&lt;VMT&gt; render a blank view model. The parent id travels in
        /// ViewBag.refParentId for the view to use.
        /// </summary>
        protected ActionResult CreateViewWithParent<VMT>(long parentId) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            ViewBag.refParentId = parentId;
            return EditView<VMT>(0, "EditView");
        }

        /// <summary>
        /// Same as CreateViewWithParent, but loads record id into the view model.
        /// </summary>
        protected ActionResult EditViewWithParent<VMT>(long parentId, long id) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            ViewBag.refParentId = parentId;
            return EditView<VMT>(id, "EditView");
        }

        [HttpPost]
        public virtual ActionResult Create(T model, long pId = 0)
        {
            // On a successful insert the browser is redirected: to Index when pId is 0, otherwise
            // to IndexWithFilter carrying pId. A failed insert returns the insert Result itself as
            // JSON.
            if (ModelState.IsValid)
            {
                var res = CommonServices.GetObjectContext.Invoke().Insert(model);
                if (res.Ok)
                {
                    if (pId == 0)
                        return RedirectToAction("Index");
                    else
                        return RedirectToAction("IndexWithFilter", new { pId }); 
                }
                return Json(res, JsonRequestBehavior.AllowGet);
            }

            else
            {
                // An invalid model gives an error Result with an empty message whose Value lists
                // every model-state error. For example, two failing fields give a two-item list.
                Result<List<string>> erros = Result.Error<List<string>>("");
                erros.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                return Json(erros);
            }
        }

        /// <summary>
        /// Id 0 means a new record, so a fresh T is shown. Any other id loads the stored entity,
        /// and a missing one gives a 404.
        /// </summary>
        public virtual ActionResult EditView(long id = 0)
        {
            var viewModel = default(T);
            if (id == 0)
                viewModel = new T();
            else
                viewModel = CommonServices.GetObjectContext.Invoke().FindByKey<T>(id);

            if (viewModel == null)
            {
                return HttpNotFound();
            }

            if (Request.IsAjaxRequest())
                return PartialView("EditView", viewModel);
            else
                return View("EditView", viewModel);
        }

        /// <summary>
        /// Unlike EditView(id), an id of 0 or an unknown id gives no 404; the view just gets an
        /// empty VMT. Only a found entity is copied in through LoadFromModel.
        /// </summary>
        protected virtual ActionResult EditView<VMT>(long id = 0, string view = "EditView") where VMT : ItemViewModelBase<T, VMT>, new()
        {
            var viewModel = default(T);

            VMT viewModelView = new VMT();

            if (id != 0)
                viewModel = CommonServices.GetObjectContext.Invoke().FindByKey<T>(id);

            if (viewModel != null)
            {
                viewModelView.LoadFromModel(viewModel);
            }

            if (Request.IsAjaxRequest())
                return PartialView(view, viewModelView);
            else
                return View(view, viewModelView);
        }

        /// <summary>
        /// Mirrors EditView(id) but renders the read-only DisplayView.
        /// </summary>
        public virtual ActionResult DisplayView(long id = 0)
        {
            var viewModel = default(T);
            if (id == 0)
                viewModel = new T();
            else
                viewModel = CommonServices.GetObjectContext.Invoke().FindByKey<T>(id);

            if (viewModel == null)
            {
                return HttpNotFound();
            }
            
            if (Request.IsAjaxRequest())
                return PartialView("DisplayView", viewModel);
            else
                return View("DisplayView", viewModel);

        }

        /// <summary>
        /// Display counterpart of EditView&lt;VMT&gt; with the same rule: no record found means an
        /// empty view model, not a 404.
        /// </summary>
        protected virtual ActionResult DisplayView<VMT>(long id = 0, string view = "DisplayView") where VMT : ItemViewModelBase<T, VMT>, new()
        {
            var viewModel = default(T);
            VMT viewModelView = new VMT();

            if (id != 0)
                viewModel = CommonServices.GetObjectContext.Invoke().FindByKey<T>(id);

            if (viewModel != null)
            {
                viewModelView.LoadFromModel(viewModel);
            }

            if (Request.IsAjaxRequest())
                return PartialView(view, viewModelView);
            else
                return View(view, viewModelView);
        }

        /// <summary>
        /// Returns Ok with an empty list when ModelState is valid. Otherwise it returns an error
        /// Result listing every model-state message.
        /// </summary>
        protected Result<List<string>> ValidateModel<VMT>(VMT viewModel) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            if (ModelState.IsValid)
            {
                return Result.NewOk(new List<string>());

            }
            else
            {
                Result<List<string>> erros = Result.Error<List<string>>("");
                erros.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                return erros;
            }
        }

        /// <summary>
        /// The view model saves itself only when ModelState is valid. A failed save is reshaped
        /// into the same error-list form as validation errors, with its message as the only item,
        /// so the client handles both alike. A successful save result is sent back unchanged.
        /// </summary>
        protected ActionResult Update<VMT>(VMT viewModel) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            if (ModelState.IsValid)
            {
                var res = viewModel.Save();
                if (!res.Ok)
                {
                    Result<List<string>> erros = Result.Error<List<string>>("");
                    erros.Value = new List<string> { res.Message };
                    return Json(erros);
                }
                else
                {
                    return Json(res);
                }
            }
            else
            {
                Result<List<string>> erros = Result.Error<List<string>>("");
                erros.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                return Json(erros);
            }
        }

        protected ActionResult UpdateAndReturnNamedItem<VMT>(VMT viewModel, string namedItemName) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            // Update always returns a JsonResult, so this cast holds.
            var res = Update(viewModel);
            var jsonResult = (JsonResult)res;
            var importationResult = jsonResult.Data as Result<long>;

            // The NamedItem is sent only when the save succeeded and its result is a Result<long>.
            // For example, value 42 with namedItemName "North" returns Ok(NamedItem(42, "North")).
            // Any other outcome passes through unchanged.
            if (importationResult != null && importationResult.Ok)
            {
                return Json(Result.NewOk(new NamedItem((long)importationResult.Value, namedItemName)));
            }
            else
            {
                return res;
            }
        }

        /// <summary>
        /// Invalid state yields one key/message pair per field that has errors, keeping only the
        /// first message. Otherwise the view model is mapped to a T and saved through the object
        /// context. The save's value or message is then wrapped in an MIOResult.
        /// </summary>
        protected MIOResult UpdateWithResult<VMT>(VMT viewModel) where VMT : ItemViewModelBase<T, VMT>, new()
        {
            if (!ModelState.IsValid)
            {
                var Erros = new List<KeyValuePair<string, string>>();
                ModelState.Keys.ToList().ForEach(p =>
                {
                    if (ModelState[p].Errors.Count > 0)
                        Erros.Add(new KeyValuePair<string, string>(p, ModelState[p].Errors.FirstOrDefault().ErrorMessage));
                });

                return MIOResult.Error(Erros);
            }
            var dbObj = Mapper.ModelFromViewModel<T>(viewModel, false);

            var res = CommonServices.GetObjectContext.Invoke().Save(dbObj);
            if (res.Ok)
                return MIOResult.NewOk(res.Value);
            return MIOResult.Error(res.Message);
        }

        /// <summary>
        /// Applies a batch of grid rows in one transaction. Rows marked Deleted are soft-deleted by
        /// the key the cached adapter reads from them, and all other rows save themselves.
        /// </summary>
        protected ActionResult UpdateList<VMT>(List<VMT> modelList) where VMT: GridViewItemState<T, VMT>, new()
        {
            // A null list is treated as nothing to do and answers Ok.
            Result res = Result.NewOk("");

            if (modelList != null)
            {
                if (ModelState.IsValid)
                {
                    using (TransactionScope scope = CommonServices.GetObjectContext.Invoke().GetTransationScope())
                    {
                        try
                        {
                            var adapter = AdapterCache.Instance.Get<VMT>();

                            foreach (var item in modelList)
                            {
                                if (item.GIState == GridViewItemStateType.Deleted)
                                {
                                    var rd = CommonServices.GetObjectContext.Invoke().SoftDelete<T>(adapter.GetKey(item));
                                    // Returning here leaves the using block without Complete.
                                    // Disposing the scope then rolls back every row already
                                    // applied in this batch.
                                    if (!rd.Ok)
                                    {
                                        res = rd;
                                        return Json(res);
                                    }
                                }
                                else
                                {
                                    var rs = item.Save();
                                    if (!rs.Ok)
                                    {
                                        res = rs.ToResult();
                                        return Json(res);
                                    }
                                }
                            }

                            // Complete is reached only after every row succeeded. Without it, the
                            // whole batch is rolled back.
                            scope.Complete();
                        }
                        catch (Exception ex)
                        {

                            // An exception also skips Complete, so the batch rolls back and the
                            // exception message goes back as the JSON error.
                            res = Result.Error(ex.Message);
                        }
                    }
                }
                else
                {
                    Result<List<string>> erros = Result.Error<List<string>>("");
                    erros.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                    return Json(erros);
                }
            }

            return Json(res);
        }

        /// <summary>
        /// Bound to the action name Delete. A null id list gets an error result with a localised
        /// message. Otherwise all ids are soft-deleted in one call and that result is returned.
        /// </summary>
        [HttpPost, ActionName("Delete")]
        public virtual ActionResult DeleteConfirmed(List<long> ids)
        {
            if (ids == null)
                return Json(Result.Error(QuabeLorPages.SemItensParaApagar + "!"), JsonRequestBehavior.AllowGet);

            var res = CommonServices.GetObjectContext.Invoke().SoftDeleteRange<T>(ids);
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public virtual ActionResult DeleteByID(long id)
        {
            // Soft-deletes one record by key and returns the context's result as JSON.
            var res = CommonServices.GetObjectContext.Invoke().SoftDelete<T>(id);
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Controller's Json helpers end in these overloads, so every JSON reply from this
        /// controller is a CustomJsonResult. This overload has no behaviour argument and always
        /// sets AllowGet.
        /// </summary>
        protected override JsonResult Json(object data, string contentType, System.Text.Encoding contentEncoding)
        {
            return new CustomJsonResult
            {
                Data = data,
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        /// <summary>
        /// Keeps the JsonRequestBehavior the caller asked for.
        /// </summary>
        protected override JsonResult Json(object data, string contentType, System.Text.Encoding contentEncoding, JsonRequestBehavior behavior)
        {
            return new CustomJsonResult
            {
                Data = data,
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                JsonRequestBehavior = behavior
            };
        }

        public virtual ActionResult GetNamedItemList()
        {
            // T must carry a DisplayName attribute, whose value is passed to GetNamedItemList
            // along with the type. A type without one makes the action throw.
            var att = typeof(T).GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), false).FirstOrDefault() as System.ComponentModel.DisplayNameAttribute;

            if (att == null)
                throw new Exception("Falta definir o atributo,DisplayName, no tipo " + typeof(T).Name);


            return Json(CommonServices.GetObjectContext.Invoke().GetNamedItemList(typeof(T), att.DisplayName));
        }

        /// <summary>
        /// Renders the named batch-edit view with a new VMT. When ids are given, they are stored as
        /// its SelectedItemsIds.
        /// </summary>
        protected virtual ActionResult BatchEditView<VMT>(string batchEditView, List<long> ids = null) where VMT: BatchEditItemViewModel, new()
        {
            var viewModel = new VMT();

            if (ids != null)
                viewModel.SelectedItemsIds = ids;

            if (Request.IsAjaxRequest())
                return PartialView(batchEditView, viewModel);
            else
                return View(batchEditView, viewModel);
        }

        /// <summary>
        /// Same flow as Update for batch view models: both validation errors and save errors come
        /// back in the single error-list JSON shape.
        /// </summary>
        protected virtual ActionResult BatchEditUpdate<VMT>(VMT viewModel) where VMT : BatchEditItemViewModel, new()
        {
            if (ModelState.IsValid)
            {
                var res = viewModel.Save();
                if (!res.Ok)
                {
                    Result<List<string>> erros = Result.Error<List<string>>("");
                    erros.Value = new List<string>();
                    erros.Value.Add(res.Message);
                    return Json(erros);
                }
                else
                {
                    return Json(res);
                }
            }
            else
            {
                Result<List<string>> erros = Result.Error<List<string>>("");
                erros.Value = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).ToList();
                return Json(erros);
            }
        }

        /// <summary>
        /// Reads the entity key from the view model through the cached adapter and reuses
        /// DeleteConfirmed. A single-item delete therefore returns the same result shape as a list
        /// delete.
        /// </summary>
        [HttpPost]
        protected virtual ActionResult Delete<VMT>(VMT viewModel) where VMT: ItemViewModelBase<T, VMT>, new()
        {
            return DeleteConfirmed(new List<long> { AdapterCache.Instance.Get<VMT>().GetKey(viewModel) });
        }

    }
}
