using System.IO;

using Talretec.Office.Util;
using Hsl.Define;
using Hsl.Util;
using Talretec.Foundation.UI;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Hsl.Dlg;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.File
{
    /// <summary>
    /// Save-as variant that passes isSaveAs so saving onto the current path unlocks the file first.
    /// </summary>
    class SaveAsDlgActor : SaveActor
    {
        /// <summary>
        /// Path of the document before save-as, kept for releasing it after the save runs.
        /// </summary>
        string oldFilePath;

        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return 0;

            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return 0;

            // 파일 경로 세팅
            oldFilePath = frame.GetDocumentPath();

            // 파일 다이얼로그에 표시될 파일명 세팅
            if (!engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath))
            {
                string defaultSaveFileName = SaveActorUtil.MakeNewFileName(frame, oldFilePath, frame.IsReadOnlyFile());
                engineSet.SetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath, defaultSaveFileName);
            }
            
            // AutoSave is null-checked here, unlike in SaveActor.
            if( null != frame.AutoSave )
                frame.AutoSave.Pause();
            // 저장 파일명 입력 대화상자 보여주기
            bool saveChecked = SaveFileDialog(marker, ref engineSet, oldFilePath, true);
            if (null != frame.AutoSave)
                frame.AutoSave.Resume();
            // 파일 다이얼로그에서 저장 버튼이 아닌 취소 버튼 혹은 닫기 버튼을 누른 경우.
            if (!saveChecked)
                return 0;

            // 사용자가 파일 다이얼로그에서 저장 버튼을 누른 경우 OK 버튼 반환값을 주어야 한다.
            return (int)Talretec.Office.Dlg.DialogResult.OK;            
        }

        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool isSuccessful = base.OnExecute(set);
            
            // The old file is unlocked and closed even when the save failed.
            NetfficeUtil.FileUnlock(HslApp.ControlEngine, oldFilePath);
            HslApp.ControlEngine.VfsManager.CloseFile(oldFilePath);

            return isSuccessful;
        }
    }
}
