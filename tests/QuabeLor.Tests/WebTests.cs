/*
 * Fetches two pages from the running site through Site.GetString, which throws on any non-success
 * status, and checks what they contain.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>The web program's own jobs, over HTTP against the started site.</summary>
    public class WebTests
    {
        [Fact]
        public void CacheCounts_CountThePrecompiledViewsAndTheExportedControllers()
        {
            var counts = JObject.Parse(Site.GetString("Cache/GetCounts"));

            // Views must be above one and Controllers at least one. Adapters and Reflection are
            // checked only to be integers, so zero passes.
            Assert.True((int)counts["Views"] > 1);
            Assert.True((int)counts["Controllers"] >= 1);
            Assert.Equal(JTokenType.Integer, counts["Adapters"].Type);
            Assert.Equal(JTokenType.Integer, counts["Reflection"].Type);
        }

        [Fact]
        public void KeyboardTest_RendersTheKeyboardPartialInsideTheLayoutOfViewStart()
        {
            // The title and the closing html tag come from the layout and the buttons come from
            // the keyboard partial, so together they show that the partial was rendered inside the
            // layout.
            var body = Site.GetString("KeyboardTest/Index");

            Assert.Contains("<title>Teclado</title>", body);
            Assert.Contains("keyboard-container", body);
            Assert.Contains("<button class=\"letter color-border\" data-role=\"button\" id=\"letterA-lowercase\"", body);
            Assert.Contains("<button class=\"number color-fill\" data-role=\"button\" id=\"numberrUm\"", body);
            Assert.EndsWith("</html>", body.Trim());
        }
    }
}
