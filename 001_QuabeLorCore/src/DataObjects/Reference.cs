using System;

namespace QuabeLor.Core.DataObjects
{
    public struct Reference<T> where T : class, IEntity, new()
    {
        private GenericObjectContext Context;
        Boolean isLoaded;

        T _Value;
        object Parent;
        Func<object, object> Getter;
        Action<object, object> Setter;
        Nullable<long> LastKey;
        // What the parent's key property takes for no reference: 0 for a long key, else null.
        object NoKey;



        /// <summary>
        /// Inicializa uma nova instancia de Reference
        /// </summary>
        /// <param name="db">Contexto de ObjectContext</param>
        /// <param name="propertyName">Chave do relacionamento</param>
        public Reference(GenericObjectContext context, object parent, string propertyName)
        {
            Context = context;
            this._Value = null;

            isLoaded = false;
            this.Parent = parent;

            var p = AdapterCache.Instance.Get(parent.GetType()).GetAcessor(propertyName);
            this.Getter = p.Get;
            this.Setter = p.Set;
            this.NoKey = p.PropertyType == typeof(long) ? (object)0L : null;
            // A LastKey of -1 never equals a real key, so the first read always loads the value.
            this.LastKey = -1;

        }


        /// <summary>
        /// Retorna o valor associado a referência informada durante a inicialização.
        /// </summary>
        public T Value
        {
            get
            {
                try
                {
                    var currentKey = (long?)Getter(Parent);

                    // The cached value is reused only while the parent's key is unchanged and the
                    // value is not null.
                    if (isLoaded && LastKey == currentKey && _Value != null) return _Value;

                    // Key 0 means no reference.
                    if (currentKey == null || currentKey == 0) _Value = null;
                    else if (currentKey != null) _Value = Context.FindByKey<T>(currentKey.Value);


                    LastKey = currentKey;
                    isLoaded = true;

                    return _Value;
                }
                catch (Exception)
                {

                    throw;
                }
            }
            set
            {
                // Assigning a value writes its ID into the parent's key property, so the cache
                // stays valid. Assigning null clears the parent's key property.
                _Value = value;
                if (value != null)
                {
                    Setter(Parent, value.ID);
                    LastKey = value.ID;
                }
                else
                {
                    Setter(Parent, NoKey);
                    LastKey = null;
                }

                isLoaded = true;
            }
        }
        #region Operators Overload

        public static implicit operator T(Reference<T> d)
        {
            return d.Value;
        }
        #endregion
    }
}
