/*
 * Sends every request through one static HttpClient with redirects off, the site's base address
 * and a 60-second timeout, blocking on .Result. Form returns the raw response so tests can inspect
 * redirects. FormString and File read the body and throw on any non-success status, putting the
 * status and body in the message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace QuabeLor.Tests.Helpers.Web
{
    /// <summary>POSTs to the started site (QL_SITE_URL): form fields and file uploads. Redirects are not followed.</summary>
    public static class SitePost
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = Site.Url,
            Timeout = TimeSpan.FromSeconds(60)
        };

        /// <summary>Posts the fields given as name, value, name, value…</summary>
        public static HttpResponseMessage Form(string path, params string[] nameValues)
        {
            var fields = new List<KeyValuePair<string, string>>();
            // The arguments are read in pairs. An odd count throws IndexOutOfRangeException at the
            // last name.
            for (int i = 0; i < nameValues.Length; i += 2)
                fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            // .Result blocks, and a failed request surfaces as an AggregateException.
            return client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
        }

        public static string FormString(string path, params string[] nameValues) => Body(path, Form(path, nameValues));

        public static string File(string path, string field, string fileName, byte[] content)
        {
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(content), field, fileName);
            return Body(path, client.PostAsync(path, form).Result);
        }

        static string Body(string path, HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            // With redirects off, a 3xx status counts as failure here, so redirecting pages need
            // Form instead.
            if (!response.IsSuccessStatusCode)
                throw new Exception($"POST {path}: {(int)response.StatusCode}\n{body}");
            return body;
        }
    }
}
