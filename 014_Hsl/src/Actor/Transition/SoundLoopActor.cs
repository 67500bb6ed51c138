using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
	/// <summary>
	/// 전환 기능의 소리 루프 체크박스 Actor(Hsl.Define.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_SOUND_LOOP)에 대한 Actor
	/// </summary>
	internal class SoundLoopActor : HslActor
	{
	}
}
