/*
 * Contract for objects that validate themselves and track which properties have changed.
 */
using QuabeLor.Core.Types;
using System.Collections.Generic;

namespace QuabeLor.Core.Validation
{
    public interface IValidable
    {
        Result IsValid();

        bool IsValidated { get; }

        HashSet<string> ChangedProperties { get; }
    }
}
