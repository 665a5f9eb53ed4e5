using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;


namespace QuabeLor.Core.DataObjects
{
    /// <summary>
    /// Gerador de Criteria
    /// </summary>
    public class INBuilder<T>
    {
        private List<T> List;
        string PropertyName;
        bool isNull = false;

        List<string> Params = new List<string>();

        bool _isNotIn = false;


        /// <summary>
        /// Cria instancia de gerador de consulta where in.
        /// </summary>
        /// <param name="list">A lista de parametros que será injetada no "in"</param>
        /// <param name="propertyName">O nome da propriedade que será utilizado no "in"</param>
        /// <param name="existingParametersCount">A quantidade de parametros que já existem na consulta base. Quando nao for passado, o valor será adicionado a partir de zero.</param>
        public INBuilder(IEnumerable<T> list, string propertyName, int existingParametersCount = 0, bool notIn = false)
        {
            // A null list is remembered as a flag, so Where renders an empty IN instead of
            // throwing.
            this.isNull = list == null;
            this.PropertyName = propertyName;
            this._isNotIn = notIn;

            if (!isNull)
            {
                this.List = list.ToList();
                // Parameter names continue after the existing ones. For example, with 2 existing
                // parameters and three items, the names are P3, P4 and P5.
                int x = existingParametersCount;
                foreach (var p in list)
                {
                    x++;
                    this.Params.Add("P" + x.ToString());
                }
            }
        }


        /// <summary>
        /// Monta os parametros que o "in" utiliza. Deve ser injetado no "Parameters" da consulta.
        /// </summary>
        /// <returns></returns>
        public KeyValuePair<string, ParameterValue>[] Parameters()
        {
            // Pairs each generated name with its value, in list order, so they match the
            // placeholders written by Where.
            List<KeyValuePair<string, ParameterValue>> p = new List<KeyValuePair<string, ParameterValue>>();

            if (isNull) return p.ToArray();

            for (int i = 0; i < List.Count(); i++)
            {
                p.Add(new KeyValuePair<string, ParameterValue>(this.Params[i], new ParameterValue() { Type = typeof(T), Value = this.List[i] }));
            }
            return p.ToArray();
        }

        string GetStringInOrNotIn()
        {
            return (this._isNotIn ? " NOT " : "") + " IN ";
        }

        /// <summary>
        /// Monta o Where para o "in".
        /// </summary>
        /// <returns></returns>
        public string Where()
        {
            // An empty or null list renders IN (null), which matches no rows; for NOT IN it
            // renders a condition that matches every row.
            if (isNull || Params.Count == 0) return this._isNotIn ? " (1 = 1) " : this.PropertyName + GetStringInOrNotIn() + " (null) ";

            return this.PropertyName + GetStringInOrNotIn() + " ( " + string.Join(",", this.Params.Select(p => "@" + p)) + ")";
        }

        /// <summary>
        /// Monta o Where para o "in".
        /// </summary>
        /// <returns></returns>
        public string WhereWithParameters()
        {
            if (isNull || List.Count == 0) return this._isNotIn ? " (1 = 1) " : this.PropertyName + GetStringInOrNotIn() + " (null) ";

            // Values are written inline. Strings are quoted with single quotes doubled; any other
            // type is written with FormatValue.
            return this.PropertyName + GetStringInOrNotIn() + " ( " + string.Join(",", Enumerable.Range(0, List.Count).Select(j => typeof(T) == typeof(string) ? "'" + Convert.ToString(List[j]).Replace("'", "''") + "'" : FormatValue(List[j]))) + ")";
        }

        private static string FormatValue(object value)
        {
            if (value == null) return "null";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
