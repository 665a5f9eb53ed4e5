using System.Text.RegularExpressions;

namespace QuabeLor.Core.Net
{
    /// <summary>
    /// Removes HTML tags from a text (the plain-text body of an e-mail).
    /// </summary>
    public static class HtmlRemoval
    {
        private static readonly Regex _htmlRegex = new Regex("<.*?>", RegexOptions.Compiled | RegexOptions.Singleline);

        public static string StripTagsRegexCompiled(string source)
        {
            return _htmlRegex.Replace(source, string.Empty);
        }
    }
}
