/*
 * Gives item view models a save path through a shared object context: Save persists the view model
 * itself, and the helper methods persist child collections tied to a parent ID. The
 * SaveListOfViewModels overloads stamp each child with the parent ID, or run a caller's setter,
 * and save the children inside one transaction that commits only when every child saves. The
 * SaveMultiSelect overloads compare stored link rows with a new set of selected IDs. They
 * soft-delete the rows that were dropped, create rows for new IDs, and return at the first failing
 * step.
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Validation;
using QuabeLor.Pages.MVC;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Transactions;
using QuabeLor.Pages.Models;
using System.Linq.Expressions;
using QuabeLor.Core.Utils;

namespace QuabeLor.Pages.ViewModels
{
   /// <summary>
   /// Classe ItenViewModel defines a basic structure that all other ItemViewModel must have in order to be compatible with the controller which will update/create a new MODEL DB Item
   /// </summary>
   public abstract class ItemViewModel<T, VMT> : ItemViewModelBase<T, VMT> where T : class, new() where VMT : class
   {
      /// <summary>
      /// Object context taken once per instance when it is constructed, and used by every save and
      /// delete below.
      /// </summary>
      private GenericObjectContext OC = CommonServices.GetObjectContext();
      public override Result<long> Save()
      {
         return OC.SaveByViewModel<T, VMT>(this.ModelType, this, true);
      }

      /// <summary>
      /// Sets the property picked by referenceSelector to parentID on each item through reflection,
      /// then saves the item. Select is lazy, so FirstOrDefault saves items one by one and stops at
      /// the first failed Result. Later items are not saved, and the scope is disposed without
      /// Complete, so the transaction rolls back. An empty list completes and returns Ok carrying
      /// parentID.
      /// </summary>
      public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Expression<Func<L, long>> referenceSelector) where L : ISavable
      {
         ReflectionCacheType<L> rc = ReflectionCache.Get<L>();
         string propertyName = ExpressionUtils.GetProperty(referenceSelector).Name;
         using (TransactionScope t = OC.GetTransationScope())
         {
            Result result = Result.NewOk("");
            result = lista.Select(p =>
            {
               rc.Set(p, propertyName, parentID);
               return p.Save();
            }).FirstOrDefault(p => !p.Ok);

            if (result == null)
            {
               t.Complete();
               result = Result.NewOk(parentID);
            }
            return result;
         }
      }

      /// <summary>
      /// Same as the overload above, for a nullable reference property.
      /// </summary>
      public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Expression<Func<L, long?>> referenceSelector) where L : ISavable
      {
         ReflectionCacheType<L> rc = ReflectionCache.Get<L>();
         string propertyName = ExpressionUtils.GetProperty(referenceSelector).Name;
         using (TransactionScope t = OC.GetTransationScope())
         {
            Result result = Result.NewOk("");
            result = lista.Select(p =>
            {
               rc.Set(p, propertyName, parentID);
               return p.Save();
            }).FirstOrDefault(p => !p.Ok);

            if (result == null)
            {
               t.Complete();
               result = Result.NewOk(parentID);
            }
            return result;
         }
      }

      /// <summary>
      /// The setter runs before each save, and a failed setter Result is returned as the failure
      /// without saving that item.
      /// </summary>
      public Result SaveListOfViewModels<L>(IEnumerable<L> lista, long parentID, Func<L, Result> setter) where L : ISavable
      {
         using (TransactionScope t = OC.GetTransationScope())
         {
            Result result = Result.NewOk("");
            result = lista.Select(p =>
            {
               Result setterResult = setter(p);
               if (!setterResult.Ok)
                  return setterResult;

               return p.Save();
            }).FirstOrDefault(p => !p.Ok);

            if (result == null)
            {
               t.Complete();
               result = Result.NewOk(parentID);
            }
            return result;
         }
      }

      /// <summary>
      /// Keys of existentIDs are the rows to soft-delete, and Values are compared with newIDs.
      /// Example: existing {(10,5),(11,6)} and new {6, null, 7} soft-delete 10, skip 6 and create
      /// one T for 7 through setter. Null new IDs are ignored. No transaction scope is opened here,
      /// so steps finished before a failure are not undone by this method.
      /// </summary>
      public Result SaveMultiSelect<T>(IEnumerable<CKeyValue<long, long>> existentIDs, IEnumerable<long?> newIDs, long parentID, Func<T, long, Result> setter) where T : class, IValidable, new()
      {
         Result operation = Result.NewOk("");
         foreach (CKeyValue<long, long> id in existentIDs)
         {
            if (!newIDs.Contains(id.Value))
            {
               Result result = OC.SoftDelete<T>(id.Key);
               if (!result.Ok)
                  return Result<long>.FromResult(result);
            }
         }
         foreach (long newId in newIDs.Where(x => x.HasValue).Select(p => p.GetValueOrDefault()))
         {
            if (existentIDs.FirstOrDefault(p => p.Value == newId) == null)
            {
               T itemViewModel = new T();
               Result result = setter(itemViewModel, newId);
               if (!result.Ok)
                  return result;

               Result<long> idResult = OC.Save(itemViewModel);
               if (!idResult.Ok)
                  return idResult;
            }
         }
         return operation;
      }

      public Result SaveMultiSelect<T>(IEnumerable<CKeyValue<long, long>> existentIDs, IEnumerable<long?> newIDs, long parentID, IEnumerable<Int32?> ordens, Func<T, long, Int32, Result> setter) where T : class, IValidable, new()
      {
         Result operation = Result.NewOk("");
         foreach (CKeyValue<long, long> id in existentIDs)
         {
            if (!newIDs.Contains(id.Value))
            {
               Result result = OC.SoftDelete<T>(id.Key);
               if (!result.Ok)
                  return Result<long>.FromResult(result);
            }
         }
         // ordens is read by position among the non-null IDs, so the i-th kept ID takes the i-th
         // order value, and a null order is passed as 0.
         IEnumerable<long> ids = newIDs.Where(x => x.HasValue).Select(p => p.GetValueOrDefault());
         for (int i = 0; i < ids.Count(); i++)
         {
            long id = ids.ElementAt(i);
            if (existentIDs.FirstOrDefault(p => p.Value == id) == null)
            {
               T itemViewModel = new T();
               Result result = setter(itemViewModel, id, ordens.ElementAt(i).GetValueOrDefault());
               if (!result.Ok)
                  return result;

               Result<long> idResult = OC.Save(itemViewModel);
               if (!idResult.Ok)
                  return idResult;
            }
         }
         return operation;
      }
   }
}
