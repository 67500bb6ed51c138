using System;
using Hsl;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The translator's session check (Hsl.HslTranslateCheckSession), run as a progress job:
    /// it can be cancelled, and its run asks the translator session whether a user is signed in.
    /// </summary>
    public class TranslateSessionTests
    {
        [Fact]
        public void The_check_can_be_cancelled()
        {
            using (HslTranslateCheckSession session = new HslTranslateCheckSession(null))
            {
                Assert.True(session.IsSupportCancel());
            }
        }

        [Fact]
        public void Without_a_signed_in_user_the_check_reports_no_login()
        {
            using (HslTranslateCheckSession session = new HslTranslateCheckSession(null))
            {
                session.IsLogin = true;
                Assert.Equal(IntPtr.Zero, session.Run());
                Assert.False(session.IsLogin);
            }
        }
    }

    /// <summary>
    /// The auto-save timers run on HslTimerManager's keys: 1001 the idle save (seconds), 1002 the
    /// forced save and 1003 the online save (minutes).
    /// </summary>
    public class AutoSaveTimerTests
    {
        [Fact]
        public void Auto_save_keys_give_their_units()
        {
            using (HslTimerManager manager = new HslTimerManager())
            {
                TimeSpan idle = manager.AddTimer(1001, null, 30).GetDueTime();
                TimeSpan forced = manager.AddTimer(1002, null, 10).GetDueTime();
                Assert.InRange(idle, TimeSpan.FromSeconds(28), TimeSpan.FromSeconds(30));
                Assert.InRange(forced, TimeSpan.FromMinutes(9.9), TimeSpan.FromMinutes(10));
                manager.GetTimer(1001).Stop();
                manager.GetTimer(1002).Stop();
            }
        }

        [Fact]
        public void Changing_a_period_restarts_the_timer_at_once()
        {
            using (HslTimerManager manager = new HslTimerManager())
            {
                HslTimer timer = manager.AddTimer(1002, null, 10);
                timer.Stop();
                timer.Change(TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(20));
                Assert.InRange(timer.GetDueTime(), TimeSpan.FromMinutes(19.9), TimeSpan.FromMinutes(20));
                timer.Stop();
            }
        }
    }
}
