using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using QuabeLor.Tests.Helpers.Services;
using QuabeLor.Tests.Helpers.Web;
using Xunit;

namespace QuabeLor.Tests
{
    [Collection(SiteSettings.Collection)]
    public class AutomaticUpdatesTests
    {
        [Fact]
        public void MarkAsUpdated_PostsTheStationsVersionToTheUpdatesServer()
        {
            using (var peer = new HttpPeer(r => new HttpPeer.Response { Body = "{\"Ok\":true,\"Message\":\"\"}" }))
            {
                SiteSettings.Set("ServerQuabeLorUpdatesUrl", peer.Url);
                // The site restarts on the change: ask until the restarted site answers (a request met by the
                // restart may get no answer or an empty one, so each try has a short timeout).
                string body = null;
                using (var client = new HttpClient { BaseAddress = Site.Url, Timeout = TimeSpan.FromSeconds(10) })
                    for (int i = 0; i < 30 && body == null; i++)
                    {
                        try
                        {
                            var response = client.GetAsync("AutomaticUpdates/MarkAsUpdated?applicationId=APP1&posto=POSTO1&versionMajor=2&versionMinor=1&versionBuild=3&versionRevision=4").Result;
                            var text = response.Content.ReadAsStringAsync().Result;
                            if (response.IsSuccessStatusCode && text.Length > 0)
                                body = text;
                        }
                        catch (AggregateException) { }
                        if (body == null)
                            Thread.Sleep(500);
                    }

                Assert.True((bool)JObject.Parse(body)["Ok"], body);
                Assert.Equal("/api/WSMain/MarkAsUpdated", peer.Requests.Last().Path);
                var sent = JObject.Parse(peer.Requests.Last().Body);
                Assert.Equal("local", (string)sent["EstabelecimentoUID"]);
                Assert.Equal("APP1", (string)sent["ApplicationId"]);
                Assert.Equal("POSTO1", (string)sent["Posto"]);
                Assert.Equal(new[] { 2, 1, 3, 4 }, new[] { "VersionMajor", "VersionMinor", "VersionBuild", "VersionRevision" }.Select(k => (int)sent[k]));
            }
        }
    }
}
