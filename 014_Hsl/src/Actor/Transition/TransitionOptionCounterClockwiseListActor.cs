using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// 전환 기능의 시계 반대 방향(Hsl.Define.HslDef.EntityActionType.TRANSITION_PATTERN_SUB) 리스트 Actor
    /// </summary>
	internal class TransitionOptionCounterClockwiseListActor : TransitionOptionClockBaseActor
	{
		/// <summary>
		/// Passes the pattern code 4140 to the shared clock-style list base; the base decides what
		/// the code means.
		/// </summary>
		public TransitionOptionCounterClockwiseListActor() : base(4140)
		{
		}
	}
}
