using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
	/// 전환 기능의 모두 적용 액터(Hsl.Define.HslDef.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_APPLY_TO_ALL)에 대한 버튼 액터
	/// </summary>
	internal class TransitionApplyToAllActor : HslActor
	{
	}
}
