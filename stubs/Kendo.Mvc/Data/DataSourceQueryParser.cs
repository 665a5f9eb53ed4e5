// Stand-in for Kendo UI for ASP.NET MVC (commercial, not served by NuGet): parser of the
// "aspnetmvc" query format of the client data source:
//   sort=A-asc~B-desc      filter=A~eq~'x'~and~(B~gt~5~or~C~contains~'y')
// Values: 'text' (quote doubled inside), numbers, true/false, null, datetime'yyyy-MM-ddTHH-mm-ss'.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Kendo.Mvc.Infrastructure
{
    /// <summary>
    /// Sort text is split on tildes, and each part is cut at its last dash: the member is
    /// everything before it and the direction everything after, so "A-b-desc" sorts member "A-b"
    /// descending, any direction other than "desc" (in any case) sorts ascending, and a part with
    /// no dash sorts ascending. Filter text is first cut into tokens. A Parser then walks them
    /// through a shared Position, with ParseOr calling ParseAnd calling ParsePrimary, so "and"
    /// binds tighter than "or". A run of the same keyword gives one flat composite. ParseValue
    /// tries int, then long, then double.
    /// </summary>
    public static class DataSourceQueryParser
    {
        private static readonly Dictionary<string, FilterOperator> Operators = new Dictionary<string, FilterOperator>(StringComparer.OrdinalIgnoreCase)
        {
            { "eq", FilterOperator.IsEqualTo }, { "neq", FilterOperator.IsNotEqualTo },
            { "lt", FilterOperator.IsLessThan }, { "lte", FilterOperator.IsLessThanOrEqualTo },
            { "gt", FilterOperator.IsGreaterThan }, { "gte", FilterOperator.IsGreaterThanOrEqualTo },
            { "startswith", FilterOperator.StartsWith }, { "endswith", FilterOperator.EndsWith },
            { "contains", FilterOperator.Contains }, { "doesnotcontain", FilterOperator.DoesNotContain },
            { "in", FilterOperator.IsContainedIn }
        };

        private static readonly string[] DateFormats = { "yyyy-MM-ddTHH-mm-ss", "yyyy-MM-ddTHH-mm-ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd" };

        public static List<SortDescriptor> ParseSorts(string text)
        {
            var result = new List<SortDescriptor>();
            foreach (var part in text.Split('~'))
            {
                if (part.Length == 0) continue;
                var dash = part.LastIndexOf('-');
                var direction = dash < 0 ? "asc" : part.Substring(dash + 1);
                result.Add(new SortDescriptor(dash < 0 ? part : part.Substring(0, dash),
                    direction.Equals("desc", StringComparison.OrdinalIgnoreCase) ? ListSortDirection.Descending : ListSortDirection.Ascending));
            }
            return result;
        }

        /// <summary>The whole expression as one descriptor in a list (Kendo's client sends one filter tree).</summary>
        public static List<IFilterDescriptor> ParseFilters(string text)
        {
            var parser = new Parser(Tokenize(text));
            var filter = parser.ParseOr();
            if (parser.Position != parser.Tokens.Count) throw new FormatException("Unexpected '" + parser.Tokens[parser.Position] + "' in filter \"" + text + "\".");
            return new List<IFilterDescriptor> { filter };
        }

        private static List<string> Tokenize(string text)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            Action flush = () => { if (current.Length > 0) { tokens.Add(current.ToString()); current.Clear(); } };
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                {
                    // a quoted value, '' stands for one quote; the opening quote stays as the token's mark
                    current.Append('\'');
                    for (i++; i < text.Length; i++)
                    {
                        if (text[i] == '\'')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '\'') { current.Append('\''); i++; }
                            else break;
                        }
                        else current.Append(text[i]);
                    }
                    if (i >= text.Length) throw new FormatException("Unterminated string in filter \"" + text + "\".");
                    flush();
                }
                else if (c == '~') flush();
                else if (c == '(' || c == ')') { flush(); tokens.Add(c.ToString()); }
                else current.Append(c);
            }
            flush();
            return tokens;
        }

        private class Parser
        {
            public readonly List<string> Tokens;
            public int Position;

            public Parser(List<string> tokens) { Tokens = tokens; }

            private string Peek() { return Position < Tokens.Count ? Tokens[Position] : null; }

            private string Next()
            {
                if (Position >= Tokens.Count) throw new FormatException("Filter ends too early.");
                return Tokens[Position++];
            }

            public IFilterDescriptor ParseOr()
            {
                return ParseLogical(ParseAnd, "or", FilterCompositionLogicalOperator.Or);
            }

            private IFilterDescriptor ParseAnd()
            {
                return ParseLogical(ParsePrimary, "and", FilterCompositionLogicalOperator.And);
            }

            private IFilterDescriptor ParseLogical(Func<IFilterDescriptor> operand, string keyword, FilterCompositionLogicalOperator logical)
            {
                var first = operand();
                CompositeFilterDescriptor composite = null;
                while (string.Equals(Peek(), keyword, StringComparison.OrdinalIgnoreCase))
                {
                    Position++;
                    if (composite == null)
                    {
                        composite = new CompositeFilterDescriptor { LogicalOperator = logical };
                        composite.FilterDescriptors.Add(first);
                    }
                    composite.FilterDescriptors.Add(operand());
                }
                return (IFilterDescriptor)composite ?? first;
            }

            private IFilterDescriptor ParsePrimary()
            {
                var token = Next();
                if (token == "(")
                {
                    var inner = ParseOr();
                    if (Next() != ")") throw new FormatException("Missing ')' in filter.");
                    return inner;
                }
                var member = token;
                var op = Next();
                FilterOperator filterOperator;
                if (!Operators.TryGetValue(op, out filterOperator)) throw new FormatException("Unknown filter operator '" + op + "'.");
                return new FilterDescriptor(member, filterOperator, ParseValue(Next()));
            }

            private static object ParseValue(string token)
            {
                if (token.StartsWith("'")) return token.Substring(1);
                if (token.StartsWith("datetime'", StringComparison.OrdinalIgnoreCase))
                    return DateTime.ParseExact(token.Substring(9), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                if (token == "null") return null;
                if (token == "true") return true;
                if (token == "false") return false;
                int i;
                if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                long l;
                if (long.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                double d;
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                throw new FormatException("Unknown filter value '" + token + "'.");
            }
        }
    }
}
