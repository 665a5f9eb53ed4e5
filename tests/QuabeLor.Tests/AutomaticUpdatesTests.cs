/*
 * Checks that the site's MarkAsUpdated endpoint passes a station's version report on to the remote
 * updates server. A local HTTP listener on the port taken from QL_REMOTE_UPDATES_URL answers every
 * request with an Ok body. The test calls the site, then reads back the last request the listener
 * got.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using QuabeLor.Tests.Helpers.Services;
using Xunit;

namespace QuabeLor.Tests
{
    public class AutomaticUpdatesTests
    {
        [Fact]
        public void MarkAsUpdated_PostsTheStationsVersionToTheUpdatesServer()
        {
            // The site was started with ServerQuabeLorUpdatesUrl pointing at this port (scripts/test.sh, QL_REMOTE_UPDATES_URL).
            var port = new Uri(Environment.GetEnvironmentVariable("QL_REMOTE_UPDATES_URL")).Port;
            using (var peer = new HttpPeer(r => new HttpPeer.Response { Body = "{\"Ok\":true,\"Message\":\"\"}" }, port))
            {
                var body = Site.GetString("AutomaticUpdates/MarkAsUpdated?applicationId=APP1&posto=POSTO1&versionMajor=2&versionMinor=1&versionBuild=3&versionRevision=4");

                Assert.True((bool)JObject.Parse(body)["Ok"], body);
                Assert.Equal("/api/WSMain/MarkAsUpdated", peer.Requests.Last().Path);
                var sent = JObject.Parse(peer.Requests.Last().Body);
                // EstabelecimentoUID is not in the query string, so the site must fill in "local"
                // itself.
                Assert.Equal("local", (string)sent["EstabelecimentoUID"]);
                Assert.Equal("APP1", (string)sent["ApplicationId"]);
                Assert.Equal("POSTO1", (string)sent["Posto"]);
                // The four query values must arrive as separate integer fields in the same order.
                // A swap of minor and build would fail this check.
                Assert.Equal(new[] { 2, 1, 3, 4 }, new[] { "VersionMajor", "VersionMinor", "VersionBuild", "VersionRevision" }.Select(k => (int)sent[k]));
            }
        }
    }
}
