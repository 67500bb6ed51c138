using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
	/// 서식 기능의 메모 색 투명도 목록 Actor(Hsl.Define.HslActionType.ACTION_MODIFY_MEMO_PROPERTY, Hsl.Define.HslDef.MemoModifyType.MODIFY_MEMO_PROPERTY_OPACITY)에 대한 Actor
    /// </summary>
	internal class MemoOpacityListActor : HslSelectEditableActor
	{
	}
}
