/*
 * Checks LanneliaThumbnailLayoutStrategy. It places thumbnail sizes left to right in rows no wider
 * than the available width, or one per row as a stack panel. It then answers position and hit-test
 * queries from that layout. Each test runs Calculate first, and GetPosition, GetIndex and
 * ResultSize read the layout it stored.
 */
using System.Windows;
using Lannelia.Controls.Widget;
using Xunit;

namespace HslControls.Tests
{
    public class ThumbnailLayoutStrategyTests
    {
        private static readonly Size Thumb = new Size(100, 80);

        [Fact]
        public void ThumbnailsWrapIntoRowsOfTheAvailableWidth()
        {
            var strategy = new LanneliaThumbnailLayoutStrategy();
            // A width of 250 fits two 100-wide thumbnails per row, and the infinite height shows
            // that only the width limits a row.
            strategy.Calculate(new Size(250, double.PositiveInfinity), new[] { Thumb, Thumb, Thumb, new Size(100, 90), Thumb });

            Assert.Equal(new Rect(0, 0, 100, 80), strategy.GetPosition(0));
            Assert.Equal(new Rect(100, 0, 100, 80), strategy.GetPosition(1));
            Assert.Equal(new Rect(0, 80, 100, 80), strategy.GetPosition(2));
            // The row is as high as its highest thumbnail.
            Assert.Equal(new Rect(0, 170, 100, 80), strategy.GetPosition(4));
            Assert.Equal(new Size(200, 250), strategy.ResultSize);
            // Indexes outside 0..4 give Rect.Empty rather than throwing.
            Assert.Equal(Rect.Empty, strategy.GetPosition(5));
            Assert.Equal(Rect.Empty, strategy.GetPosition(-1));
        }

        [Fact]
        public void AStackPanelPutsEachThumbnailOnARowOfItsOwn()
        {
            var strategy = new LanneliaThumbnailLayoutStrategy();
            strategy.SetStackPanel(true);
            strategy.Calculate(new Size(1000, 1000), new[] { Thumb, Thumb });

            Assert.Equal(new Rect(0, 80, 100, 80), strategy.GetPosition(1));
            // The stack layout ignores the 1000 width, so the result is one thumbnail wide and two
            // high.
            Assert.Equal(new Size(100, 160), strategy.ResultSize);
        }

        [Fact]
        public void TheSlotUnderThePointIsFoundAndAGapKeepsTheDraggedSlot()
        {
            var strategy = new LanneliaThumbnailLayoutStrategy();
            strategy.Calculate(new Size(250, 1000), new[] { Thumb, Thumb, Thumb });

            // (150,10) falls in the second thumbnail of the first row; (10,100) falls in the first
            // thumbnail of the second row, which is index 2.
            Assert.Equal(1, strategy.GetIndex(new Point(150, 10), -1, false));
            Assert.Equal(2, strategy.GetIndex(new Point(10, 100), -1, false));
            // Only Y counts for a vertical list: the first slot of the row.
            Assert.Equal(0, strategy.GetIndex(new Point(150, 10), -1, true));
            // Past the last thumbnail of a row there is no slot.
            Assert.Equal(-1, strategy.GetIndex(new Point(150, 100), -1, false));
            // In the gap, the dragged slot 1 that was passed in comes back instead of -1.
            Assert.Equal(1, strategy.GetIndex(new Point(150, 100), 1, false));
            // Below every row the result is -1, even when a dragged index is given.
            Assert.Equal(-1, strategy.GetIndex(new Point(10, 500), 7, true));
        }

        [Fact]
        public void CalculateWithoutSizesIsRefused()
        {
            var strategy = new LanneliaThumbnailLayoutStrategy();
            Assert.Throws<System.ArgumentNullException>(() => strategy.Calculate(new Size(10, 10), null));
        }
    }
}
