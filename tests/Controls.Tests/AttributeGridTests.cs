/*
 * Checks that an attribute-grid row built with a value, once marked don't-care, keeps that flag
 * and drops its data to null.
 */
using Talretec.Controls.Native;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// Rows of the attribute grid.
    /// </summary>
    public class AttributeGridTests
    {
        [Fact]
        public void A_row_holding_a_value_enters_the_dont_care_state()
        {
            AttrItem item = new AttrItem("Width", ItemType.Int, 5, false);

            item.IsDontCare = true;

            Assert.True(item.IsDontCare);
            Assert.Null(item.Data);
        }
    }
}
