using System;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Slide show > Setup stamp (SetupStampDlg, action 34317, set 571): the dialog opens on the
    /// set SetupShowDlgActor's converter makes, with the stamp part shown, and binds its
    /// aspect-ratio locks to items 21 and 26 with the default false; StampSize_Commanding then
    /// reads their IsChecked.Value when a stamp's width or height is edited. The WPF dialog does
    /// not load here: its bindings are made as it makes them.
    /// </summary>
    public class SetupStampLockTests
    {
        // SetupShowDlg.ItemId
        private const int LockAspectRatio = 21, LockAspectRatio2 = 26;
        private const int StampVisible = (int)Hsl.Define.HslDef.HslSetUpShowDlgControlID.STAMP_VISIBLE;

        private sealed class Check : ITalretecCheckable
        {
            public bool? IsChecked { get; set; }
            public object BindTag { get; set; }
            public bool IsEnabled { get; set; }
            public bool IsEventLock { get; set; }
            public event EventHandler Commanding;
            public event EventHandler BindCommanding;

            public void Commit()
            {
                BindCommanding?.Invoke(this, EventArgs.Empty);
                Commanding?.Invoke(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void The_stamp_locks_open_definite_on_a_set_without_their_items_and_write_what_the_user_leaves()
        {
            // SetupShowDlgActor's converter (ToDlgSet) writes neither lock item; past the stamps it
            // asks the running program (HslApp) for the monitors, which does not load under Mono.
            var dlg = new TalretecParameterSet(0);
            dlg.SetUInt(StampVisible, 6, 1);

            var lock1 = new Check();
            var lock2 = new Check();
            Binder.BindCheck(lock1, dlg, LockAspectRatio, false);
            Binder.BindCheck(lock2, dlg, LockAspectRatio2, false);
            Assert.False(lock1.IsChecked.Value);
            Assert.False(lock2.IsChecked.Value);

            lock1.IsChecked = true;
            lock1.Commit();
            Assert.Equal(1, dlg.GetUInt(LockAspectRatio));

            // A check bound without a default (Options, Save config) stays undetermined, which
            // those dialogs test for, and writes false back.
            var plain = new Check();
            Binder.BindCheck(plain, dlg, LockAspectRatio2);
            Assert.Null(plain.IsChecked);
            plain.Commit();
            Assert.Equal(0, dlg.GetUInt(LockAspectRatio2));
        }
    }
}
