/*
 * Lazily loads and tracks the child rows of a parent entity as an IList. The child property named
 * propertyName holds the parent's key. Its column is the filter passed to FindByReference, and its
 * setter is how added items are linked to the parent. The context and the parent are held through
 * WeakReference. GetEnumerator is the single load point: most members call it first so the backing
 * list is filled before they act. After Add or AddRange, the list stops reloading until Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace QuabeLor.Core.DataObjects
{
    public class ReferenceList<T> : IList<T> where T : class, new()
    {
        WeakReference DB;
        Func<object, long> IDGetter;
        WeakReference Parent;
        string columnName;
        IObjectAdapter adapter;
        private Action<T, object> Setter;
        string propertyName = "";




        public ReferenceList(GenericObjectContext db, object parent, string propertyName)
        {
            this.DB = new WeakReference(db);
            this.adapter = AdapterCache.Instance.Get(parent.GetType());

            // propertyName is looked up on the child type T, not on the parent.
            var p = Array.Find(ReflectionCache.Get(typeof(T)).Properties, v => v.Name == propertyName);
            this.columnName = Helper.GetColumnName(p);
            // The parent's key is read through the parent type's adapter on every call, so a key
            // assigned after construction, such as on save, is picked up.
            this.IDGetter = adapter.GetKey;
            this.Parent = new WeakReference(parent);
            this.Setter = ReflectionCache.Get<T>().GetAcessors(propertyName).Set;
        }



        Boolean IsLoaded = false;
        private long LastKey = -1;
        List<T> internalList = new List<T>();

        /// <summary>
        /// Retorna o enumerador....
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            long parentId = IDGetter(this.Parent.Target);

            // Reloads when nothing is loaded yet or the parent's key has changed since the last
            // load, unless local additions are pending; in that case the current list is kept as
            // it is.
            if ((!IsLoaded || LastKey != parentId) && !containsChanges)
            {
                LastKey = parentId;
                // A key of 0 means the parent has no stored key, so no query is run and the list
                // is emptied; a new parent therefore shows an empty list until its key is set.
                if (parentId != 0)
                {
                    var db = (DB.Target as GenericObjectContext);

                    internalList.Clear();
                    internalList.AddRange(db.FindByReference<T>(columnName, parentId));

                    IsLoaded = true;
                }
                else
                {
                    IsLoaded = true;
                    internalList.Clear();
                }
                return internalList.GetEnumerator();
            }

            return internalList.GetEnumerator();
        }

        /// <summary>
        /// Writes the parent's current key into each item's foreign key property; for example,
        /// after the parent receives key 5, every child is set to 5. It does not load first.
        /// </summary>
        public void ResetID()
        {
            long ID = IDGetter(this.Parent.Target);
            internalList.ForEach(i => Setter(i, ID));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator(); //explicit interface implementation
        }

        public int IndexOf(T item)
        {
            GetEnumerator();
            return internalList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            GetEnumerator();
            internalList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            GetEnumerator();
            internalList.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                this.GetEnumerator();
                return internalList[index];
            }
            set
            {
                this.GetEnumerator();
                // Replacing an item also links the new one to the parent by writing the parent key
                // into it.
                var i = internalList[index] = value;
                SetReference(value);
            }
        }

        void SetReference(T value)
        {
            // Null items are stored but never linked.
            if (value != null) this.Setter(value, IDGetter(Parent.Target));
        }

        public void Add(T item)
        {
            this.GetEnumerator();
            internalList.Add(item);
            // Marks local changes, so the next access does not reload and drop the added item.
            containsChanges = true;
            SetReference(item);

        }

        public void Clear()
        {
            // Empties only the in-memory list; IsLoaded and containsChanges are left as they are.
            internalList.Clear();
        }

        public bool Contains(T item)
        {
            GetEnumerator();
            return internalList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            GetEnumerator();
            internalList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { GetEnumerator(); return internalList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            GetEnumerator();
            return internalList.Remove(item);
        }

        /// <summary>
        /// Returns the backing list itself, not a copy, so edits to it change this collection.
        /// </summary>
        public List<T> ToList()
        {
            GetEnumerator();
            return internalList;
        }

        /// <summary>
        /// The next access reloads from the database and replaces any items added since the last
        /// load.
        /// </summary>
        public void Refresh()
        {
            containsChanges = false;
            IsLoaded = false;
        }

        public void ForEach(Action<T> action)
        {
            GetEnumerator();
            internalList.ForEach(action);
        }

        public void AddRange(System.Collections.Generic.IEnumerable<T> values)
        {
            // The input is copied first so it is enumerated once, and each item is linked to the
            // parent before it is appended.
            var rang = new List<T>(values);
            rang.ForEach(SetReference);

            internalList.AddRange(rang);
            containsChanges = true;
        }

        private bool containsChanges = false;

        /// <summary>
        /// Builds a fresh query filtered by the foreign key column equal to the parent's key; it
        /// ignores the in-memory list and any pending additions.
        /// </summary>
        public IQueryBase<T> ToQuery()
        {
            var db = DB.Target as GenericObjectContext;
            return db.CreateQuery<T>(db).ColumnFilter(columnName).Parameters(columnName, IDGetter(Parent.Target));
        }

        /// <summary>
        /// Applies the same key filter, then appends an extra WHERE clause and its parameters.
        /// </summary>
        public IQueryBase<T> ToQuery(string filter, object pars = null)
        {
            var db = DB.Target as GenericObjectContext;
            return db.CreateQuery<T>(db)
                .ColumnFilter(columnName).Parameters(columnName, IDGetter(Parent.Target))
                .Where(filter)
                .Parameters(pars);
        }
    }
}
