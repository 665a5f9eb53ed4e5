/*
 * Requests the Jsonp action with callback=f and checks that the reply is served as JavaScript and
 * its body is a call to f around the data.
 */
using Xunit;

namespace QuabeLor.Tests
{
    public class JsonpTests
    {
        [Fact]
        public void Jsonp_WrapsTheDataInTheCallbackNamedByTheRequest()
        {
            var response = Site.Get("Jsonp/Jsonp?callback=f");
            var body = response.Content.ReadAsStringAsync().Result;

            Assert.Equal("application/javascript", response.Content.Headers.ContentType.MediaType);
            Assert.StartsWith("f(", body);
            Assert.EndsWith(")", body);
        }
    }
}
