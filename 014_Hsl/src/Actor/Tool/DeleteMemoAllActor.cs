using Talretec.Controls;
using TalretecOfficeModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
	/// 삭제 기능의 노트 모두 삭제(Hsl.Define.HslActionType.ACTION_MODIFY_MEMO_PROPERTY, Hsl.Define.HslDef.MemoModifyType.MODIFY_MEMO_DELETE_ALL)에 대한 액터
    /// </summary>
	internal class DeleteMemoAllActor : HslActor
	{
	}
}
