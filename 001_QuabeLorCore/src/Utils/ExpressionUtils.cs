using System.Linq.Expressions;
using System.Reflection;

namespace QuabeLor.Core.Utils
{
    public static class ExpressionUtils
    {
        /// <summary>
        /// The property a lambda selects (x => x.Prop, also through a conversion).
        /// </summary>
        public static PropertyInfo GetProperty(this LambdaExpression expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression)
                body = ((UnaryExpression)body).Operand;
            return (body as MemberExpression)?.Member as PropertyInfo;
        }
    }
}
