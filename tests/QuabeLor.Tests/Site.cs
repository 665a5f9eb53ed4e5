/*
 * Holds one HttpClient for all web tests, with its base address taken from QL_SITE_URL, and offers
 * blocking GET helpers.
 */
using System;
using System.Net.Http;

namespace QuabeLor.Tests
{
    /// <summary>The web program started by scripts/start.sh (its address in QL_SITE_URL).</summary>
    public static class Site
    {
        /// <summary>
        /// Falls back to port 8090 on the loopback address when the variable is unset.
        /// </summary>
        public static readonly Uri Url = new Uri(Environment.GetEnvironmentVariable("QL_SITE_URL") ?? "http://127.0.0.1:8090/");

        static readonly HttpClient client = new HttpClient { BaseAddress = Url, Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>
        /// Blocks on Result so the tests stay synchronous.
        /// </summary>
        public static HttpResponseMessage Get(string path) => client.GetAsync(path).Result;

        public static string GetString(string path)
        {
            var response = Get(path);
            var body = response.Content.ReadAsStringAsync().Result;
            // A failure throws with the status code and the server's body, so the error page shows
            // in the test output.
            if (!response.IsSuccessStatusCode)
                throw new Exception($"GET {path}: {(int)response.StatusCode}\n{body}");
            return body;
        }
    }
}
