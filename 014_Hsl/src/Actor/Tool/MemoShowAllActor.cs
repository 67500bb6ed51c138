using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 노트 탭의 전체 메모 보기(Hsl.Define.HslDef.HslActionType.ACTION_SHOW_ALL_MEMO)에 대한 액터
    /// </summary>
	internal class MemoShowAllActor : HslActor
	{
	}
}
