using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// 전환 기능의 마우스 클릭 시(Hsl.Define.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_START)에 대한 라디오 버튼 액터
    /// </summary>
	internal class TransitionByClickActor : HslActor
	{
	}
}
