/*
 * Attribute that carries the name of a reference property as a string.
 */
using System;

namespace QuabeLor.Core.DataObjects
{
	public class AutoSaveAttribute : Attribute
	{
		public AutoSaveAttribute(string referenceProperty)
		{
			this.ReferenceProperty = referenceProperty;
		}

		public string ReferenceProperty { get; set; }
	}
}
