/*
 * Asks for a memo save location through the save-memo file dialog, seeded with the set's current
 * path. The chosen file name is written back into that same path item.
 */
using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;


namespace Hsl.Actor.Tool
{
	/// <summary>
	/// 노트 탭의 모든 노트 텍스트에 저장(Hsl.Define.HslActionType.ACTION_SAVE_MEMO_TO_FILE)에 대한 액터
	/// </summary>
	internal class SaveMemoAllToFileActor : HslActor
	{
		protected override int OnModify(ref TalretecParameterSet set)
		{
			var fileName = set.GetString((int)HslDef.FileItem.FILE_ITEM_PATH);
			HslFileDialogManager.HslFileDialogInfo fileInfo;
			var success = HslFileDialogManager.Instance.OnPopupDialog(
				HslFileDialogManager.Type.SaveMemo, fileName, out fileInfo);
			// A failed dialog, a null result or an empty file name each fail the action, and the
			// set's path is left as it was.
			if (success == false || fileInfo == null)
				return (int)HslActionReturnType.ACTION_RETURN_FAIL;

			if(string.IsNullOrEmpty(fileInfo.FileName))
				return (int)HslActionReturnType.ACTION_RETURN_FAIL;

			set.SetString((int)HslDef.FileItem.FILE_ITEM_PATH, fileInfo.FileName);

			return (int)HslActionReturnType.ACTION_RETURN_SUCCESS;
		}
	}
}
