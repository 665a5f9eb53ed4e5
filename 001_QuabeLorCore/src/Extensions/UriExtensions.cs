using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace QuabeLor.Core.Extensions
{
    /// <summary>
    /// http://archive.msdn.microsoft.com/UriExtension/Release/ProjectReleases.aspx?ReleaseId=2834
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// REPLACES the QueryString of the url with the new dictionary values
        /// </summary>
        public static Uri SetQueryParameters(this Uri url, Dictionary<string, string> pars)
        {
            // With no parameters the original address is returned as is, keeping any existing
            // query.
            if (pars == null || !pars.Any())
                return url;

            // Keys and values are joined without URL encoding, and the whole existing query is
            // dropped.
            return new Uri(url.GetLeftPart(UriPartial.Path) + "?" + String.Join("&", pars.Select(x => x.Key + "=" + x.Value)));
        }

        /// <summary>
        /// Add or Updates a new value to the current Uri, so it does not replace all the parameters.
        /// </summary>
        /// <param name="paramName">The parameter name</param>
        /// <param name="paramValue">The parameter value</param>
        /// <param name="urlEncode">Not used: the query's ToString encodes each value once.</param>
        /// <returns>A Uri with the new parameter value</returns>
        public static Uri AddOrUpdateQueryParameter(this Uri url, string paramName, string paramValue, bool urlEncode = true)
        {
            return AddOrUpdateQueryParameters(url, new Dictionary<string, string> { { paramName, paramValue } }, urlEncode);
        }

        /// <summary>
        /// Add or Updates a new value to the current Uri, so it does not replace all the parameters.
        /// </summary>
        /// <param name="urlEncode">Not used: the query's ToString encodes each value once.</param>
        /// <returns>A Uri with the new parameter values</returns>
        public static Uri AddOrUpdateQueryParameters(this Uri url, Dictionary<string, string> pars, bool urlEncode = true)
        {
            var uri = new UriBuilder(url);
            // Existing parameters are kept; a key already present is overwritten, not duplicated.
            var query = HttpUtility.ParseQueryString(uri.Query, Encoding.UTF8);

            foreach (var par in pars)
                query[par.Key] = par.Value;

            uri.Query = query.ToString();

            return uri.Uri;
        }
    }
}
