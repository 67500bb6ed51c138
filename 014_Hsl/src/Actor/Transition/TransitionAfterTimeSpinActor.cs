using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
	/// 전환 기능의 다음 시간 후 스핀(Hsl.Define.HslDef.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_AUTOMATIC_TIME)의 숫자 박스에 대한 액터
	/// 현재 전환 상태에 따른 진행 시간(초)을 설정한다.
    /// </summary>
	internal class TransitionAfterTimeSpinActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			var spin = args.Sender as Talretec.Controls.Widgets.Spin;
			if (spin == null)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			// Converts seconds to milliseconds, e.g. 3 becomes 3000. Any fraction below a
			// millisecond is truncated.
			var value = (int) (spin.Value * 1000); // 밀리초로 전달한다.
			var set = new TalretecParameterSet((int) ParameterSetType.PARAMETERSET_ATTR_SPEED);
			// Uses the speed parameter-set type but writes the interval item, which is the
			// automatic advance time.
			set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_INTERVAL, (uint) HslDef.AttributeType.ATTR_TYPE_UINT32, value);
			var ret = frame.ExecuteSetAction(HslDef.EntityActionType.TRANSITION_AUTOMATIC_TIME, set);

			set.Dispose();
			return ret;
		}
	}
}
