/*
 * Abstract base for batch-edit view models. It keeps the ids of the selected items and leaves Save
 * to subclasses. It offers a helper that brings a set of relation records in line with a new list
 * of target ids, using an object context taken once at construction.
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Validation;
using MioResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Transactions;

namespace QuabeLor.Pages.MVC {
	public abstract class BatchEditItemViewModel {
		private GenericObjectContext OC;
		public BatchEditItemViewModel() {
			SelectedItemsIds = new List<long>();
			OC = CommonServices.GetObjectContext();
		}
		
		public abstract Result Save();

		public List<long> SelectedItemsIds { get; set; }


	    /// <summary>
	    /// Each existing pair is a record id (Key) and a target id (Value). Suppose the existing
	    /// pairs are (5→10) and (6→20) and newIDs is {20, 30, null}. The call soft-deletes record
	    /// 5, keeps record 6, ignores the null and creates a relation for 30 through setter. It
	    /// returns the first failing result.
	    /// </summary>
	    public Result SaveMultiSelect<T>(IEnumerable<CKeyValue<long, long>> existentIDs, IEnumerable<long?> newIDs, Func<T,long, Result> setter) where T : class, IValidable, new() {
	        Result tr = Result.NewOk("");
            foreach (CKeyValue<long, long> item in existentIDs) {
	            long? qaID = item.Value;
	            if (!newIDs.Contains(qaID)) {
	                Result r = OC.SoftDelete<T>(item.Key);
	                if (!r.Ok) return Result<long>.FromResult(r);
	            }
	        }

	        foreach (long newQA in newIDs.Where(x=>x.HasValue).Select(p=>p.GetValueOrDefault())) {
	            if (existentIDs.FirstOrDefault(p => p.Value == newQA) == null) {
	                T newRelation = new T();
                    Result r = setter(newRelation, newQA);
	                if (!r.Ok) return r;
                    Result<long> saveResult = OC.Save(newRelation);
	                if (!saveResult.Ok) return saveResult;
	            }
	        }
	        return tr;
	    }
	}
}
