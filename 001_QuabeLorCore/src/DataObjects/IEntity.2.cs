/*
 * Contract for persisted entities: a long ID, the set of changed property names, validation state
 * through IsValid, and typed Reference or ReferenceList lookups by property name.
 */
using QuabeLor.Core.Interfaces;
using QuabeLor.Core.Types;
using System.Collections.Generic;

namespace QuabeLor.Core.DataObjects
{
    public interface IEntity
    {
        long ID { get; set; }

        HashSet<string> ChangedProperties { get; }

        bool IsValidated { get; }

        Result IsValid();

        ReferenceList<J> RefList<J>(string propertyName) where J : class, new();

        Reference<J> Ref<J>(string propertyName) where J : class, IEntity, new();
    }
}
