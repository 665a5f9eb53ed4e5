/*
 * Turns a LINQ expression tree into SQL WHERE text by walking it with ExpressionVisitor overrides
 * that append to one StringBuilder. Translate resets the builder and resolves the table name for
 * T, so it must run before any visit. Members of the lambda parameter become tableName.Member,
 * constants become SQL literals, and each binary node is wrapped in parentheses. Any node kind not
 * handled here throws NotSupportedException. For example, with table name Person, x => x.Age > 3
 * && !x.Active yields ((Person.Age > 3) AND  NOT Person.Active).
 */
using System;
using System.Linq.Expressions;
using System.Text;


namespace QuabeLor.Core.DataObjects
{
    public class PredicateVisitor<T> : ExpressionVisitor
    {
        StringBuilder sb;

        /// <summary>
        /// Handle Expression like building a new string to use in the Where
        /// </summary>
        /// <param name="expression">expression to be visited</param>
        /// <returns>predicate converted to string</returns>
        public string Translate(Expression expression)
        {
            // The table name is fixed for the whole call, so every column written during this
            // translation is prefixed with it.
            tableName = Helper.GetTableName(typeof(T));
            // A fresh builder on each call lets one instance translate several expressions in
            // turn.
            this.sb = new StringBuilder();
            this.Visit(expression);
            return this.sb.ToString();
        }

        static Expression StripQuotes(Expression e)
        {
            while (e.NodeType == ExpressionType.Quote)
            {
                e = ((UnaryExpression)e).Operand;
            }
            return e;
        }


        /// <summary>
        /// Any method call, such as string.Contains, is rejected, so predicates may use only
        /// members, constants, comparisons and logical operators.
        /// </summary>
        protected override Expression VisitMethodCall(MethodCallExpression m)
        {
            throw new NotSupportedException(string.Format("The method '{0}' is not supported", m.Method.Name));
        }

        protected override Expression VisitUnary(UnaryExpression u)
        {
            switch (u.NodeType)
            {
                case ExpressionType.Not:
                    sb.Append(" NOT ");
                    Visit(u.Operand);
                    break;
                // A conversion writes no SQL of its own; only its operand is written, so a cast
                // such as lifting int to int? leaves no trace in the output.
                case ExpressionType.Convert:
                    Visit(u.Operand);
                    break;
                default:
                    throw new NotSupportedException(string.Format("The unary operator '{0}' is not supported", u.NodeType));
            }
            return u;
        }

        protected override Expression VisitBinary(BinaryExpression b)
        {
            sb.Append("(");
            Visit(b.Left);

            switch (b.NodeType)
            {
                case ExpressionType.And:
                case ExpressionType.AndAlso:
                    sb.Append(" AND ");
                    break;

                case ExpressionType.Or:
                case ExpressionType.OrElse:
                    sb.Append(" OR ");
                    break;

                case ExpressionType.Equal:
                    sb.Append(" = ");
                    break;

                case ExpressionType.NotEqual:
                    sb.Append(" <> ");
                    break;

                case ExpressionType.LessThan:
                    sb.Append(" < ");
                    break;

                case ExpressionType.LessThanOrEqual:
                    sb.Append(" <= ");
                    break;

                case ExpressionType.GreaterThan:
                    sb.Append(" > ");
                    break;

                case ExpressionType.GreaterThanOrEqual:
                    sb.Append(" >= ");
                    break;

                // Arithmetic and other operators throw here; the opening parenthesis and left side
                // are already appended, but the partial text is never returned.
                default:
                    throw new NotSupportedException(string.Format("The binary operator '{0}' is not supported", b.NodeType));

            }

            Visit(b.Right);
            sb.Append(")");
            return b;
        }

        protected override Expression VisitConstant(ConstantExpression c)
        {
            if (c.Value == null)
            {
                sb.Append("NULL");
            }
            else
            {
                // The TypeCode picks the literal form: bools become 1 or 0, strings are quoted
                // with single quotes doubled (O'Neil becomes 'O''Neil'), and other non-Object
                // codes are appended with their default text.
                switch (Type.GetTypeCode(c.Value.GetType()))
                {
                    case TypeCode.Boolean:
                        sb.Append(((bool)c.Value) ? 1 : 0);
                        break;

                    case TypeCode.String:
                        sb.Append("'");
                        sb.Append(c.Value.ToString().Replace("'", "''"));
                        sb.Append("'");
                        break;

                    // TypeCode.Object covers types such as Guid and any class, and all of them
                    // throw.
                    case TypeCode.Object:
                        throw new NotSupportedException(string.Format("The constant for '{0}' is not supported", c.Value));
                    default:
                        sb.Append(c.Value);
                        break;
                }
            }
            return c;
        }

        string tableName = "";
        protected override Expression VisitMember(MemberExpression m)
        {


            // Only members read directly off the lambda parameter become columns; members of
            // captured variables or static members have a different or null Expression and fall
            // through to the exception.
            if (m.Expression != null && m.Expression.NodeType == ExpressionType.Parameter)
            {
                sb.Append(tableName + "." + m.Member.Name);
                return m;

            }
            else if (m.Member.Name == "HasValue" && IsNullable(m.Member) && m.Expression as MemberExpression != null)
            {
                // For x.Age.HasValue on a nullable property, this renders Person.Age is not null,
                // using the name of the inner member.
                sb.Append(tableName + "." + (m.Expression as MemberExpression).Member.Name + " is not null");
                return m;
            }
            else if (m.Member.Name == "Value" && IsNullable(m.Member) && m.Expression as MemberExpression != null)
            {
                // For x.Age.Value, the inner x.Age is visited, so the column is written with no
                // unwrapping.
                return Visit(m.Expression);
            }

            throw new NotSupportedException(string.Format("The member '{0}' is not supported", m.Member.Name));

        }

        /// <summary>
        /// True when the member is declared on Nullable&lt;&gt;, as HasValue and Value are for
        /// int?.
        /// </summary>
        bool IsNullable(System.Reflection.MemberInfo mi)
        {
            return mi.DeclaringType.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
