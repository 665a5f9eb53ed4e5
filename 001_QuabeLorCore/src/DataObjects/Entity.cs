/*
 * An abstract base for entities that validate themselves and track which properties changed.
 * Subclasses supply the ID and the context, which RefList and Ref use to build reference wrappers
 * bound to this entity and a property name.
 */
using QuabeLor.Core.Types;
using QuabeLor.Core.Validation;
using System.Collections.Generic;

namespace QuabeLor.Core.DataObjects
{
    public abstract class Entity : IEntity, IValidable
    {
        public ReferenceList<J> RefList<J>(string propertyName) where J : class, new()
        {
            return new ReferenceList<J>(GetContext(), this, propertyName);
        }

        public Reference<J> Ref<J>(string propertyName) where J : class,IEntity,new()
        {
            return new Reference<J>(GetContext(), this, propertyName);
        }

        protected abstract GenericObjectContext GetContext();

        public Entity()
        {
            // Starts empty, so the set can be used right after construction without a null check.
            ChangedProperties = new HashSet<string>();
        }

        public abstract long ID
        {
            get;
            set;

        }

        /// <summary>
        /// Validar a entidade
        /// </summary>
        /// <returns></returns>
        public abstract Result IsValid();

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsValidated { get; protected set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public HashSet<string> ChangedProperties { get; protected set; }
    }

}
