using QuabeLor.Core.Exceptions;

namespace QuabeLor.Core.GalmelioAuth
{
    /// <summary>
    /// Thin wrappers that hand every call straight to MilaLia.Core.Auth.Helpers.
    /// </summary>
    public class Helpers
    {

        // UrlEncodeBase64 codifica uma string em base 64 conforme o padrão https://en.wikipedia.org/wiki/Base64#URL_applications
        public static string UrlEncodeBase64(string base64Input)
        {
            // URL form of base64, which replaces the characters that are not allowed in URLs.
            return MilaLia.Core.Auth.Helpers.UrlEncodeBase64(base64Input);
        }

        // UrlDecodeBase64 decodifica uma string em base 64 codificada conforme o padrão https://en.wikipedia.org/wiki/Base64#URL_applications
        /// <exception cref="ErrorBase64">Ocorre quando algum erro na conversão de base64</exception>
        public static string UrlDecodeBase64(string base64Input)
        {
            // Throws ErrorBase64 when the input is not valid base64.
            return MilaLia.Core.Auth.Helpers.UrlDecodeBase64(base64Input);
        }

        //ConvertStringToBase64String converte uma string em uma string base 64
        public static string ConvertStringToBase64String(string val)
        {
            return MilaLia.Core.Auth.Helpers.ConvertStringToBase64String(val);
        }

        // ConvertBase64StringToString converte uma string base 64 em uma string normal
        /// <exception cref="ErrorBase64">Ocorre quando algum erro na conversão de base64</exception>
        public static string ConvertBase64StringToString(string val)
        {
            // Throws ErrorBase64 when the input is not valid base64.
            return MilaLia.Core.Auth.Helpers.ConvertBase64StringToString(val);
        }
    }
}
