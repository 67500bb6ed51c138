using Talretec.Controls;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// C templates of the string packs turned into .NET format strings.
    /// </summary>
    public class StringFormatConverterTests
    {
        [Fact]
        public void Braces_in_a_c_template_stay_text()
        {
            Assert.Equal("{Tab} 5 of 7", StringFormatConverter.ToCSharpFormat("{Tab} %d of %s", 5, "7"));
            Assert.Equal("Press {Enter}", StringFormatConverter.ToCSharpFormat("Press {Enter}", 1));
        }
    }
}
