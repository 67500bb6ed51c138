/*
 * Checks TimeLineData's copy constructor and equality. A copy stays equal to its source after
 * TimelineBarNumber and TextDelayEndTime change. A different end time or name breaks equality, and
 * the operators and Equals handle null.
 */
using System;
using Hsl.Controls.Widget;
using Xunit;

namespace HslControls.Tests
{
    public class TimeLineDataTests
    {
        private static TimeLineData Bar()
        {
            var start = new DateTime(2016, 1, 1);
            return new TimeLineData
            {
                TimenodeID = 7, Index = 2, Name = "Fly in", StartTime = start, EndTime = start.AddSeconds(2),
                RepeatCount = 3, BtnIconType = ButtonIconType.media_pause, TextDelay = 500,
            };
        }

        [Fact]
        public void ACopyEqualsItsSourceWhateverItsBarNumber()
        {
            TimeLineData bar = Bar();
            var copy = new TimeLineData(bar) { TimelineBarNumber = 2, TextDelayEndTime = DateTime.Now };

            Assert.True(copy == bar);
            Assert.Equal(bar, copy);
            Assert.Equal(bar.RepeatCount, copy.RepeatCount);
            Assert.Equal(bar.BtnIconType, copy.BtnIconType);
        }

        [Fact]
        public void BarsDifferingInTimeOrNameAreNotEqual()
        {
            TimeLineData bar = Bar();
            // A 100 ms shift in EndTime is enough to make two bars unequal.
            Assert.False(new TimeLineData(bar) { EndTime = bar.EndTime.Value.AddMilliseconds(100) } == bar);
            Assert.True(new TimeLineData(bar) { Name = "Fade" } != bar);
            Assert.False(bar.Equals(null));
            Assert.False((TimeLineData)null == bar);
            // Two null references compare equal, and null never equals a bar.
            Assert.True((TimeLineData)null == null);
        }
    }
}
