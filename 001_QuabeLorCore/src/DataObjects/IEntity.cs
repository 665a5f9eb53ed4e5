/*
 * Validable entity contract adding a readable and writable Int64 ID.
 */
using QuabeLor.Core.Validation;
namespace QuabeLor.Core.DataObjects {
    using System;

    public interface IEntity : IValidable {
        Int64 ID { get; set; }
    }
}
