/*
 * Fills a combo box with sound choices from the current frame's sound list and reports the frame's
 * transition sound index as the selection. OnInit rebuilds the items only when the sound list says
 * its user list changed, then clears that flag, so later calls keep the existing items. Items go
 * in a fixed order: no sound, stop playing, the user sounds, the built-in sounds, and a final
 * other-sound entry.
 */
using System.Collections.Generic;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Transition
{
    class TransitionSoundComboUpdater : HslSelectEditableUpdater
    {
        protected override void OnInit(Widget widget)
        {
            Talretec.Controls.Widgets.Combo combo = widget as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslSoundList soundList = frame.GetSoundList();
            if (soundList == null)
            {
                return;
            }

            if (!soundList.IsChangedUserSoundList())
            {
                return;
            }

            // Clearing comes after every early return, so with no frame, no sound list or no
            // change, the old items remain.
            combo.Clear();

            Data noSound = new Data(HslApp.StringManager.GetString("IDS_AnimationNoSoundEffect", false));
            combo.Add(noSound);

            Data noPlaySound = new Data(HslApp.StringManager.GetString("IDS_AnimationStopPlayingSounds", false));
            combo.Add(noPlaySound);

            List<string> userList = soundList.GetUserSoundNames();
            foreach (string name in userList)
            {
                combo.Add(new Data(name));
            }

            List<string> builtinList = soundList.GetSoundNames();
            foreach (string name in builtinList)
            {
                combo.Add(new Data(name));
            }

            Data otherSound = new Data(HslApp.StringManager.GetString("IDS_SoundOther", false));
            combo.Add(otherSound);

            soundList.SetChangedUserSoundList(false);
        }

        /// <summary>
        /// Returns -1 when no frame is current. Otherwise the frame's index is returned as is,
        /// without checking it against the number of items.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            return frame.GetTransitionSoundIndex();
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }
}
