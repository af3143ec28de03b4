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
    }
}
