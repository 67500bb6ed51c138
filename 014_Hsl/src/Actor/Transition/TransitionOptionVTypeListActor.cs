/*
 * Transition option list for the V-shape pattern, passing 23 to the shared clock-style base actor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// 전환 기능의 V자형(Hsl.Define.HslDef.EntityActionType.TRANSITION_PATTERN_SUB) 리스트 Actor
    /// </summary>
	internal class TransitionOptionVTypeListActor : TransitionOptionClockBaseActor
	{
		public TransitionOptionVTypeListActor() : base(23)
		{
		}
	}
}
