using System.Linq;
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
                // The site restarts on the change: ask until the request reaches the peer.
                string body = null;
                for (int i = 0; i < 60 && peer.Requests.Count == 0; i++, Thread.Sleep(500))
                    body = Site.Get("AutomaticUpdates/MarkAsUpdated?applicationId=APP1&posto=POSTO1&versionMajor=2&versionMinor=1&versionBuild=3&versionRevision=4")
                        .Content.ReadAsStringAsync().Result;

                Assert.True((bool)JObject.Parse(body)["Ok"], body);
                Assert.Equal("/api/WSMain/MarkAsUpdated", peer.Requests.Single().Path);
                var sent = JObject.Parse(peer.Requests[0].Body);
                Assert.Equal("local", (string)sent["EstabelecimentoUID"]);
                Assert.Equal("APP1", (string)sent["ApplicationId"]);
                Assert.Equal("POSTO1", (string)sent["Posto"]);
                Assert.Equal(new[] { 2, 1, 3, 4 }, new[] { "VersionMajor", "VersionMinor", "VersionBuild", "VersionRevision" }.Select(k => (int)sent[k]));
            }
        }
    }
}
