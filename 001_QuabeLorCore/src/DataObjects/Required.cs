/*
 * Empty marker attribute: it carries no data, only its presence matters.
 */
using System;

namespace QuabeLor.Core.DataObjects
{
    public class Required : Attribute
    {
        public Required()
        {
        }
    }
}
