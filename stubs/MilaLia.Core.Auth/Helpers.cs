// Stand-in for MilaLia.Core.Auth.Helpers (a library of the same maker that is not served):
// only the members QuabeLor.Core.GalmelioAuth.Helpers calls. URL-safe base64 as in RFC 4648 §5
// ('-' and '_' instead of '+' and '/', padding left off), and string <-> base64 over UTF-8.
using System;
using System.Text;
using QuabeLor.Core.Exceptions;

namespace MilaLia.Core.Auth
{
    public static class Helpers
    {
        /// <summary>Standard base64 → URL-safe base64 without padding.</summary>
        public static string UrlEncodeBase64(string base64Input)
        {
            return base64Input.TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>URL-safe base64 (padding optional) → standard base64 with padding.</summary>
        /// <exception cref="ErrorBase64">the input is not base64</exception>
        public static string UrlDecodeBase64(string base64Input)
        {
            if (base64Input == null)
                throw new ErrorBase64("base64 nulo");
            string s = base64Input.Replace('-', '+').Replace('_', '/');
            switch (s.Length % 4)
            {
                case 2: s += "=="; break;
                case 3: s += "="; break;
            }
            Decode(s);
            return s;
        }

        public static string ConvertStringToBase64String(string val)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(val));
        }

        /// <exception cref="ErrorBase64">the input is not base64</exception>
        public static string ConvertBase64StringToString(string val)
        {
            if (val == null)
                throw new ErrorBase64("base64 nulo");
            return Encoding.UTF8.GetString(Decode(val));
        }

        private static byte[] Decode(string s)
        {
            try
            {
                return Convert.FromBase64String(s);
            }
            catch (FormatException ex)
            {
                throw new ErrorBase64("base64 inválido: " + ex.Message, ex);
            }
        }
    }
}
