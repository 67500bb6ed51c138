/*
 * Shows the recent-file open dialog. On success, it writes every chosen name into RecentFileName,
 * stores the read-only checkbox as 1 or 0, closes the frame's launcher if it has one and returns
 * 1; otherwise it returns 0.
 */
using Talretec.Controls;
using Talretec.IO;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
	class RecentFileActor : HslDlgActor
	{
		protected override int OnPopup(ref TalretecParameterSet engineSet)
		{
			HslFileDialogManager.HslFileDialogInfo outFileInfo = null;
			bool nRet = HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.FileOpenRecent, "", out outFileInfo);
			if (nRet && outFileInfo != null)
			{
				// The array slots follow the FileNames order, starting at index 0.
				TalretecParameterSetModule.TalretecParameterArray fileNameArray = new TalretecParameterSetModule.TalretecParameterArray(outFileInfo.FileNames.Length);
				int idx = 0;
				foreach (var item in outFileInfo.FileNames)
				{
					fileNameArray.SetString(idx++, item);
				}
				engineSet.SetItemArray(TalretecParameterSetModule.Const.D.RecentFileName, fileNameArray);
				engineSet.SetUInt(TalretecParameterSetModule.Const.D.RecentFileOpenReadOnly, outFileInfo.ReadOnlyChecked ? (uint)1 : (uint)0);
				if (HslApp.FrameManager.CurrentFrame.Launcher != null) HslApp.FrameManager.CurrentFrame.Launcher.Close();
				return 1;
			}
			else return 0;
		}
	}
}
