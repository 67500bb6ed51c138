/*
 * Applies the transition sound picked in a combo to the current frame by sending the combo index
 * as the sound item index. Picking the last entry opens a wave-file dialog and adds the file as an
 * external sound. The combo is then rebuilt and the new entry's index is sent instead. The combo
 * is kept in a field, so the helpers only work after OnRun has set it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// 전환 기능의 소리 콤보 컨트롤(Hsl.Define.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_SOUND)에 대한 액터
    /// (콤보 인덱스, Data 타입) 정보로 파라미터 키가 없음을 가정한다.
    /// 현재 전환 상태에 소리를 설정한다.
    /// </summary>
	internal class TransitionSoundComboActor : HslFrameActor
	{
        private Combo combo;

        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            combo = args.Sender as Combo;
            if (combo == null || combo.Id == null)
                return false;

            var index = combo.SelectedIndex;
            if (index < 0)
                return false;

            // Indexes 0 and 1 are the no-sound and stop-playing entries, so only a higher index
            // can be the other-sound entry.
            if (index > 1)
            {
                var soundList = frame.GetSoundList();
                if (soundList != null)
                {
                    // The count is two fixed entries plus built-in sounds plus user sounds plus
                    // the other-sound entry. E.g. 5 built-in and 2 user sounds give 3+5+2=10, so
                    // index 9 is the other-sound entry.
                    int tempIndex = 3;
                    tempIndex += soundList.GetSoundListCount();
                    var userSoundCount = 0;
                    userSoundCount = soundList.GetUserSoundCount();
                    tempIndex += userSoundCount;

                    if (index == tempIndex - 1) // '다른 소리...'가 선택 된 경우에는 직접 파일을 추가한다.
                    {
                        index = SelectOtherSound();
                        // Zero or less means the dialog failed, the file was rejected or its name
                        // was not found, so nothing is sent.
                        if (index <= 0)
                            return false;
                    }
                }
            }

            var set = new TalretecParameterSet((int)ParameterSetType.PARAMETERSET_TRANS_SOUND);
            // The index is sent as a native 32-bit unsigned value, and the set is disposed once
            // the action returns.
            set.SetUInt(HslDef.TransSoundItem.TRANS_SOUND_ITEM_INDEX, (uint)HslDef.AttributeType.ATTR_TYPE_NATIVE_UINT32, index);

            var ret = frame.ExecuteSetAction(HslDef.EntityActionType.TRANSITION_SOUND, set);
            set.Dispose();

            return ret;
        }

        private int SelectOtherSound()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;
            var soundList = frame.GetSoundList();
            if (soundList == null)
                return 0;

            if (combo == null || combo.Id == null)
                return 0;

            int index = 0;
            HslFileDialogManager.HslFileDialogInfo fileInfo = null;
            var success = HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.OpenWaveSound, "",
                out fileInfo, true, false);
            if (success == false || fileInfo == null)
                return index;

            var file = fileInfo.FileName;
            // A file that is not a sound type shows a read-error warning and returns 0.
            if (Hsl.Util.HslPathUtil.IsSoundFileType(file) == false)
            {
                HslApp.Framework.WarningMessageUsingKey("IDS_FileReadError");
                return index;
            }
                
            soundList.InsertExternalSoundItem(file, true);
            // The combo is rebuilt from the updated sound list so the new file appears among the
            // user sounds.
            InitSoundCombo();

            bool exist = false;
            int itemIndex = 0;
            var insertFileName = System.IO.Path.GetFileName(file);
            var userNames = soundList.GetUserSoundNames();
            // The new entry is found by exact, case-sensitive name match among the user sound
            // names. A match at the second name gives itemIndex 1 and index 3, just after the two
            // fixed entries.
            foreach (var userName in userNames)
            {
                if (string.Compare(insertFileName, userName) == 0) 
                {
                    exist = true;
                    break;
                }
                itemIndex++;
            }

            if (exist)
                index = itemIndex + 2;

            return index;
        }

        private void InitSoundCombo()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var soundList = frame.GetSoundList();
            if (soundList == null)
                return;
            if (combo == null || combo.Id == null)
                return;

            // Entries are added in the order OnRun's index arithmetic depends on: the two fixed
            // entries, then user sounds, then built-in sounds, then the other-sound entry.
            combo.Clear();

            var data = new Data(HslApp.StringManager.GetString("IDS_AnimationNoSoundEffect"));	// 없음
            combo.ItemsSource.Add(data);

            data = new Data(HslApp.StringManager.GetString("IDS_AnimationStopPlayingSounds"));	// 재생 중지
            combo.ItemsSource.Add(data);
            
            foreach (var userName in soundList.GetUserSoundNames())
            {
                data = new Data(userName);
                combo.ItemsSource.Add(data);
            }

            foreach (var name in soundList.GetSoundNames())
            {
                data = new Data(name);
                combo.ItemsSource.Add(data);
            }

            data = new Data(HslApp.StringManager.GetString("IDS_SoundOther"));					// 다른 소리...
            combo.ItemsSource.Add(data);
        }
	}
}
