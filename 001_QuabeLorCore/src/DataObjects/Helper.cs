using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Drawing;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.DataObjects
{
    public static class Helper
    {

        /// <summary>
        /// Devolve uma lista com o nome dos parametros de uma query
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static List<string> ParameterNames(string query)
        {
            // Letters, digits and underscores are captured, so "@p1" and "@0" are whole names. Each
            // entry keeps the leading @, and repeated names appear once, in order of first use.
            var r = new Regex("@([_a-zA-Z0-9]+)", RegexOptions.Compiled);
            var l = new List<string>();
            foreach (Match m in r.Matches(query))
            {
                // A linear Contains check keeps the order of first appearance.
                if (!l.Contains(m.Value))
                    l.Add(m.Value);
            }
            return l;
        }

        /// <summary>
        /// Obtem o nome da coluna de uma propriedade
        /// </summary>
        /// <param name="prp"></param>
        /// <returns>Se não existira um atributo de mapeamento . Devolve o mesmo nome. Caso a concquetando devolve o nome do atributo de mapeamento</returns>
        public static string GetColumnName(PropertyInfo prp)
        {
            // A null property yields an empty string rather than an exception.
            if (prp == null)
                return "";

            // An empty or missing column name falls back to the property name.
            var r = ColumnAttribute.GetName(prp);
            return string.IsNullOrEmpty(r) ? prp.Name : r;
        }

        /// <summary>
        /// Obtem o nome da tabela de um tipo
        /// </summary>
        /// <param name="prp"></param>
        /// <returns></returns>
        public static string GetTableName(Type prp)
        {
            // Only an exact empty string triggers the fallback to the type name.
            string r = Table.GetName(prp);
            return r == "" ? prp.Name : r;
        }

        /// <summary>
        /// Converte Byte[] num Image
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Image ByteArrayToImage(byte[] bytes)
        {
            // This is public and static because ObjectAdapter looks it up by name through
            // reflection to convert image columns.
            return IOUtils.GetImage(bytes);
        }
    }
}
