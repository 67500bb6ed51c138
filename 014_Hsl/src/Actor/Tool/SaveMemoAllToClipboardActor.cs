using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;
using TalretecOfficeModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 노트 탭의 페이지 노트 텍스트에 저장(Hsl.Define.HslActionType.ACTION_SAVE_MEMO_TO_FILE)에 대한 액터
    /// </summary>
	internal class SaveMemoAllToClipboardActor : HslActor
	{
	}
}
