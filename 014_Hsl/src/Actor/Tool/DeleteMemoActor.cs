using Talretec.Controls;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
	/// 삭제 기능의 현재 메모 삭제(Hsl.Define.HslDef.HslActionType.ACTION_MODIFY_MEMO_PROPERTY, Hsl.Define.HslDef.MemoModifyType.MODIFY_MEMO_DELETE)에 대한 액터
    /// </summary>
	internal class DeleteMemoActor : HslActor
	{
	}
}
