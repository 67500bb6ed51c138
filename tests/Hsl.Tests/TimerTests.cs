/*
 * Exercises TimerPlus, which reports its period, the time left to its next tick and that tick's
 * clock time, and HslTimerManager, which holds one HslTimer per key. TimerPlus tests build a timer
 * from a callback, a due time and a period, then either read those values back or wait on an event
 * the callback signals. Manager tests add timers by key and read their due times back. Every test
 * disposes what it creates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Hsl;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The program's timers (Hsl.TimerPlus, HslTimerManager): the period unit follows the key.
    /// </summary>
    public class TimerTests
    {
        // DueTime is what is left until the next tick, so it is a little under the period asked.
        private static void AssertAbout(TimeSpan expected, TimeSpan actual)
        {
            // The two-second slack below covers the time between construction and the read; the
            // value asked is the upper bound.
            Assert.InRange(actual, expected - TimeSpan.FromSeconds(2), expected);
        }

        [Fact]
        public void A_timer_reports_its_period_and_next_tick()
        {
            using (TimerPlus timer = new TimerPlus(state => { }, null, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(10)))
            {
                Assert.Equal(TimeSpan.FromMinutes(10), timer.Period);
                AssertAbout(TimeSpan.FromMinutes(5), timer.DueTime);
                // Next is a clock time, so a five-minute due time puts it more than four minutes
                // past now, leaving a minute for a slow run.
                Assert.True(timer.Next > DateTime.Now.AddMinutes(4));
            }
        }

        [Fact]
        public void A_timer_fires_its_callback()
        {
            using (ManualResetEventSlim fired = new ManualResetEventSlim())
            using (TimerPlus timer = new TimerPlus(state => fired.Set(), null, TimeSpan.FromMilliseconds(10), TimeSpan.FromMilliseconds(-1)))
            {
                // Five seconds is a wide bound for a 10 ms due time; the -1 ms period means there
                // is no second tick.
                Assert.True(fired.Wait(TimeSpan.FromSeconds(5)));
            }
        }

        [Fact]
        public void A_tick_moves_the_next_tick_one_period_on()
        {
            using (ManualResetEventSlim fired = new ManualResetEventSlim())
            using (TimerPlus timer = new TimerPlus(state => fired.Set(), null, TimeSpan.FromMilliseconds(10), TimeSpan.FromMinutes(10)))
            {
                Assert.True(fired.Wait(TimeSpan.FromSeconds(5)));
                // After the first tick at 10 ms, the next tick is a full period away, so DueTime
                // is back near ten minutes.
                AssertAbout(TimeSpan.FromMinutes(10), timer.DueTime);
                Assert.True(timer.Next > DateTime.Now.AddMinutes(9));
            }
        }

        [Fact]
        public void A_timer_due_at_once_fires_its_callback()
        {
            // A timer due at once may fire on a pool thread before its constructor has returned.
            const int count = 200000;
            var timers = new List<TimerPlus>(count);
            using (CountdownEvent fired = new CountdownEvent(count))
            {
                // The countdown only reaches zero if every one of the 200000 callbacks ran.
                for (int i = 0; i < count; i++)
                    timers.Add(new TimerPlus(state => fired.Signal(), null, TimeSpan.Zero, TimeSpan.FromMilliseconds(-1)));
                Assert.True(fired.Wait(TimeSpan.FromSeconds(30)));
            }
            timers.ForEach(timer => timer.Dispose());
        }

        [Fact]
        public void The_key_sets_the_unit_of_the_period()
        {
            using (HslTimerManager manager = new HslTimerManager())
            {
                // Key 1001 reads its number as seconds, so 30 gives 30 s; keys 1002 and 1003 read
                // theirs as minutes.
                AssertAbout(TimeSpan.FromSeconds(30), manager.AddTimer(1001, null, 30).GetDueTime());
                AssertAbout(TimeSpan.FromMinutes(10), manager.AddTimer(1002, null, 10).GetDueTime());
                AssertAbout(TimeSpan.FromMinutes(3), manager.AddTimer(1003, null, 3).GetDueTime());
                // Any other key gets an infinite (-1 ms) period: the timer never fires.
                Assert.True(manager.AddTimer(42, null, 3).GetDueTime() < TimeSpan.Zero);
                manager.GetTimer(1001).Stop();
            }
        }

        [Fact]
        public void A_key_keeps_its_timer_and_unknown_keys_have_none()
        {
            using (HslTimerManager manager = new HslTimerManager())
            {
                HslTimer first = manager.AddTimer(1002, null, 10);
                HslTimer again = manager.AddTimer(1002, null, 20);
                // A second AddTimer on a key already held returns the first timer, and the new
                // number 20 is not applied.
                Assert.Same(first, again);
                // Key 7 was never added, so GetTimer gives null instead of making a timer.
                Assert.Null(manager.GetTimer(7));
                first.Stop();
            }
        }
    }
}
