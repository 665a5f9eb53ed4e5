/*
 * Attaches a runtime filter to a type: the constructor compiles a delegate calling the named
 * instance method on CommonServices.SistemaConfigs with one object argument, and GetFilter fetches
 * that delegate for a type.
 */
using System;
using System.Linq.Expressions;

namespace QuabeLor.Core.Enums
{
    public class EnumFilterAttribute : Attribute
    {
        public EnumFilterAttribute(string filter)
        {

            ParameterExpression p1 = Expression.Parameter(typeof(object), "p1");   //p1
            // The method is resolved when the attribute is built, so a name that matches no method
            // taking one object argument throws then; the SistemaConfigs value is captured as a
            // constant at that moment.
            MethodCallExpression left = Expression.Call(
                Expression.Constant(CommonServices.SistemaConfigs),
                filter,
                new Type[] { },
                p1);

            Expression<Func<object, bool>> filterExpr = Expression.Lambda<Func<object, bool>>(left, p1);
            Filter = filterExpr.Compile();
        }

        public Func<object, bool> Filter { get; set; }

        public static EnumFilterAttribute Get(Type type)
        {
            // inherit is false, so attributes on base types are ignored, and only the first match
            // is used.
            var att = type.GetCustomAttributes(typeof(EnumFilterAttribute), false);
            if (att.Length == 0)
                return null;
            return att[0] as EnumFilterAttribute;
        }

        public static Func<object,bool> GetFilter(Type type)
        {
            var att = Get(type);
            if (att == null)
                return null;
            return att.Filter;
        }
    }
}
