/*
 * Base for item view models that save themselves and their child rows through one object context
 * obtained at construction. Save and SaveRGPD hand the whole model to that context, the
 * SaveListOfViewModels overloads point each child at a parent ID and save it inside a transaction
 * scope, and the SaveMultiSelect overloads reconcile stored link records against a new selection
 * of IDs.
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Transactions;
using System.Linq.Expressions;

namespace QuabeLor.Pages.MVC
{
	public abstract class ItemViewModel<T, VMT> : ItemViewModelBase<T, VMT>
		where T : class, new()
		where VMT : class
	{
		GenericObjectContext OC;
		public ItemViewModel()
		{
			OC = CommonServices.GetObjectContext();
		}
		public override Result<long> Save()
		{
			return OC.SaveByViewModel<T, VMT>(this.ModelType, this, true);
		}

		public Result<long> SaveRGPD(long id, List<string> vistas)
		{
			// A positive id saves by the view-model type VMT; zero or a negative id falls back to
			// the entity type T.
			var type = id > 0 ? typeof(VMT) : typeof(T);
			return OC.SaveByViewModel<T, VMT>(type, this, true, id, true, vistas);
		}

		public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Expression<Func<L, long>> referenceSelector)
			where L : ISavable
		{
			var rc = ReflectionCache.Get<L>();
			var propertyInfo = referenceSelector.GetProperty();
			var propertyName = propertyInfo.Name;
			using (var tunitOfWork = OC.GetTransationScope())
			{

				Result result = Result.NewOk("");
				// The Select is lazy and FirstOrDefault stops at the first failed save, so later
				// items are neither linked nor saved; that failure is returned and the scope is
				// disposed without Complete.
				result = lista.Select(p =>
				{
					rc.Set(p, propertyName, parentID);
					return p.Save();
				})
				   .FirstOrDefault(p => p.Ok == false);
				// Null means no item failed, which includes an empty list, and only then is the
				// scope completed and parentID returned in the result.
				if (result == null)
				{
					tunitOfWork.Complete();
					result = Result.NewOk(parentID);
				}
				return result;
			}
		}
		public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Expression<Func<L, long?>> referenceSelector)
		   where L : ISavable
		{
			var rc = ReflectionCache.Get<L>();
			var propertyInfo = referenceSelector.GetProperty();
			var propertyName = propertyInfo.Name;
			using (var tunitOfWork = OC.GetTransationScope())
			{

				Result result = Result.NewOk("");
				result = lista.Select(p =>
				{
					rc.Set(p, propertyName, parentID);
					return p.Save();
				})
				   .FirstOrDefault(p => p.Ok == false);
				if (result == null)
				{
					tunitOfWork.Complete();
					result = Result.NewOk(parentID);
				}
				return result;
			}
		}
		public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Func<L, Result> setter) where L : ISavable
		{
			using (var tunitOfWork = OC.GetTransationScope())
			{

				Result result = Result.NewOk("");
				result = lista.Select(p =>
				{
					// A failing setter result is returned before Save and counts as that item's
					// failure.
					var r1 = setter(p);
					if (r1.Ok == false)
						return r1;
					return p.Save();
				})
					.FirstOrDefault(p => p.Ok == false);
				if (result == null)
				{
					tunitOfWork.Complete();
					result = Result.NewOk(parentID);
				}
				return result;
			}
		}

		/// <summary>
		/// Key is the stored link record and Value the selected ID: existing {(10,1),(11,2)} with
		/// new {2,3,null} soft-deletes record 10, keeps 11 and creates one T0 for 3. No scope is
		/// opened here, so earlier deletes are not undone by this method if a later step fails.
		/// </summary>
		public Result SaveMultiSelect<T0>(IEnumerable<CKeyValue<long, long>> existentIDs, IEnumerable<long?> newIDs, long parentID,
			Func<T0, long, Result> setter) where T0 : class, QuabeLor.Core.Validation.IValidable, new()
		{
			Result result = Result.NewOk("");
			foreach (CKeyValue<long, long> item in existentIDs)
			{
				if (newIDs.Contains(item.Value) == false)
				{
					var res = OC.SoftDelete<T0>(item.Key);
					if (res.Ok == false)
						return Result<long>.FromResult(res);
				}
			}
			foreach (var item in newIDs.Where(x => x.HasValue).Select(p => p.GetValueOrDefault()))
			{
				if (existentIDs.FirstOrDefault(p => p.Value == item) == null)
				{
					var newItem = new T0();
					var res = setter(newItem, item);
					if (res.Ok == false)
						return res;
					var res2 = OC.Save(newItem);
					if (res2.Ok == false)
						return res2;
				}
			}
			return result;
		}

		public Result SaveMultiSelect<T0>(IEnumerable<CKeyValue<long, long>> existentIDs, IEnumerable<long?> newIDs, long parentID,
			IEnumerable<int?> ordens, Func<T0, long, long, int, Result> setter) where T0 : class, QuabeLor.Core.Validation.IValidable, new()
		{
			Result result = Result.NewOk("");
			foreach (CKeyValue<long, long> item in existentIDs)
			{
				if (newIDs.Contains(item.Value) == false)
				{
					var res = OC.SoftDelete<T0>(item.Key);
					if (res.Ok == false)
						return Result<long>.FromResult(res);
				}
			}
			// Null IDs are dropped, so index i counts only non-null IDs and ordens must line up
			// with that filtered sequence; a null order becomes 0.
			var itemsToUpdate = newIDs.Where(x => x.HasValue).Select(p => p.GetValueOrDefault());
			for (int i = 0; i < itemsToUpdate.Count(); i++)
			{
				var item = itemsToUpdate.ElementAt(i);

				// Every selected ID, old or new, gets a fresh T0 and a Save; the setter receives
				// the stored record key, or 0 when the ID is not stored yet.
				var existentItem = existentIDs.FirstOrDefault(p => p.Value == item);

				var newItem = new T0();
				var res = setter(newItem, existentItem == null ? 0 : existentItem.Key, item, ordens.ElementAt(i).GetValueOrDefault());
				if (res.Ok == false)
					return res;
				var res2 = OC.Save(newItem);
				if (res2.Ok == false)
					return res2;
			}
			return result;
		}
	}
}
