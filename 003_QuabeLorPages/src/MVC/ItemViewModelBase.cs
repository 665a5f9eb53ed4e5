/*
 * Base for view models paired with model type T: subclasses supply Save, and loading and
 * converting both go through Mapper, using VMT as the view model type.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using System.Web.Optimization;

namespace QuabeLor.Pages.MVC
{
    public abstract class ItemViewModelBase<T,VMT> : ExtensibleModel<T>, ISavable
        where T : class, new() where VMT : class
    {
        public abstract Result<long> Save();

        public virtual void LoadFromModel(T model)
        {
            // A null model leaves the view model unchanged.
            if (model == null)
                return;
            Mapper.ViewModelFromModel<VMT>(this, model);
        }

        public virtual T ConvertToDBObject()
        {
            return Mapper.ModelFromViewModel<T>(this, false);
        }
    }
}
