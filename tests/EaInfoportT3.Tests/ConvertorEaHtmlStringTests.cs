/*
 * Checks EaStringToHtmlString on note text. Script blocks go, with their attributes and content,
 * and so do event handler attributes, while the surrounding text and plain tags such as b stay.
 */
using EaInfoportT3.Extensions;
using Xunit;

namespace EaInfoportT3.Tests
{
    public class ConvertorEaHtmlStringTests
    {
        [Fact]
        public void EaNotesBecomeHtmlWithoutScripts()
        {
            var html = "first line\r\n<script>alert(1)</script>second".EaStringToHtmlString();

            Assert.DoesNotContain("<script", html);
            Assert.Contains("first line", html);
            Assert.Contains("second", html);
        }

        [Fact]
        public void EaNotesLoseScriptsWithAttributesAndEventHandlers()
        {
            var html = "<b onclick=\"toggle()\">Total</b>\r\n<script type=\"text/javascript\">\r\nvar shown = true;\r\n</script>of the order".EaStringToHtmlString();

            Assert.DoesNotContain("<script", html);
            Assert.DoesNotContain("shown", html);
            Assert.DoesNotContain("onclick", html);
            // The b tag must survive with onclick stripped entirely, so it reads exactly as a bare
            // tag.
            Assert.Contains("<b>Total</b>", html);
            Assert.Contains("of the order", html);
        }
    }
}
