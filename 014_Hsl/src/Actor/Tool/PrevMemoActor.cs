using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    /// <summary>
    /// 노트 탭의 메모 이전 이동(Hsl.Define.HslActionType.ACTION_MOVE_TO_MEMO)에 대한 액터
    /// </summary>
	internal class PrevMemoActor : HslActor
	{
	}
}
