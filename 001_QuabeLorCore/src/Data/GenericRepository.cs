/*
 * Forwards inserts, updates, deletes and key lookups for one entity type to a single
 * GenericObjectContext given at construction. Range methods loop over the single-item calls, and
 * InsertOrUpdate picks insert or update from the entity's ID. EnsureExists and All both start from
 * the context's CreateQuery. EnsureExists turns a lambda predicate into the query's filter through
 * PredicateVisitor and inserts only when nothing matches.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace QuabeLor.Core.Data
{
	/// <summary>
	/// Repository over one context (SQL Server or MySQL); every call goes straight to the context
	/// passed in.
	/// </summary>
	public class GenericRepository<EntityT> where EntityT : class, IEntitySige, new()
	{
		/// <summary>
		/// Every method acts through this context; the repository keeps no other state.
		/// </summary>
		internal GenericObjectContext Context;

		public GenericRepository(GenericObjectContext context)
		{
			Context = context;
		}

		public virtual EntityT GetByID(long id)
		{
			return Context.FindByKey<EntityT>(id);
		}

		public virtual void Insert(EntityT entity)
		{
			Context.Insert(entity);
		}

		public virtual void InsertRange(IEnumerable<EntityT> entities)
		{
			Context.InsertRange(entities);
		}

		public virtual void InsertRange(params EntityT[] entities)
		{
			Context.InsertRange(entities);
		}

		public virtual void Delete(long id)
		{
			// The context's Delete takes an entity, so the row is loaded by key first.
			EntityT entityToDelete = Context.FindByKey<EntityT>(id);
			Context.Delete(entityToDelete);
		}

		public virtual void Delete(EntityT entityToDelete)
		{
			Context.Delete(entityToDelete);
		}

		public virtual void DeleteRange(params EntityT[] entities)
		{
			foreach (var item in entities)
				Context.Delete(item);
		}

		public virtual void DeleteRange(IEnumerable<EntityT> entities)
		{
			// Goes through the virtual Delete(EntityT), so a subclass override applies here,
			// whereas the params overload above calls Context.Delete directly.
			entities.ToList().ForEach(this.Delete);
		}

		public virtual void Update(EntityT entityToUpdate)
		{
			Context.Update(entityToUpdate);
		}

		public virtual void UpdateRange(IEnumerable<EntityT> entities)
		{
			entities.ToList().ForEach(this.Update);
		}

		public virtual void UpdateRange(params EntityT[] entities)
		{
			entities.ToList().ForEach(this.Update);
		}

		public void InsertOrUpdate(EntityT entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			// An ID of 0 marks an entity never stored: an entity with ID 0 is inserted, one with
			// ID 42 is updated.
			if (entity.ID == 0)
				Insert(entity);
			else
				Update(entity);
		}

		public void InsertOrUpdateRange(IEnumerable<EntityT> entities)
		{
			entities.ToList().ForEach(this.InsertOrUpdate);
		}

		public void InsertOrUpdateRange(params EntityT[] entities)
		{
			entities.ToList().ForEach(this.InsertOrUpdate);
		}

		public void DeleteTable()
		{
			// Removes every row of the entity's table, with the table name resolved from the
			// entity type by Table.GetName.
			Context.Execute("delete from " + Table.GetName(typeof(EntityT)), null, true);
		}

		public virtual EntityT EnsureExists(EntityT entity, System.Linq.Expressions.Expression<Func<EntityT, bool>> prop)
		{
			var cacheEntity = this.Context.CreateQuery<EntityT>(this.Context).Where(new PredicateVisitor<EntityT>().Translate(prop.Body)).AsEnumerable().FirstOrDefault();
			if (cacheEntity != null)
			{
				entity = cacheEntity;
				return cacheEntity;
			}
			else
			{
				// With no match the given entity is inserted and returned; with a match the stored
				// instance comes back instead of the argument.
				this.Insert(entity);
				return entity;
			}
		}

		public IQueryBase<EntityT> All
		{
			get
			{
				return Context.CreateQuery<EntityT>(Context);
			}

		}
	}
}
