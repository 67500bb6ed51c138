using Talretec.Controls;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
	/// <summary>
    /// 전환 기능의 속도(Hsl.Define.HslDef.HslActionType.ACTION_SET_ENTITY_ANIM, Hsl.Define.HslDef.EntityActionType.TRANSITION_SPEED)의 숫자 박스에 대한 액터
	/// 현재 전환 상태에 따른 진행 속도(초)를 설정한다.
    /// </summary>
	internal class TransitionSpeedSpinActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			var spin = args.Sender as Talretec.Controls.Widgets.Spin;
			if (spin == null)
				return false;

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return false;

			// The spin holds seconds and the action takes milliseconds, e.g. 1.5 becomes 1500. The
			// cast truncates, so 0.0005 becomes 0.
			var value = (int) (spin.Value * 1000); // 밀리초로 전달한다.
			var set = new TalretecParameterSet((int) ParameterSetType.PARAMETERSET_ATTR_SPEED);
			set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint) HslDef.AttributeType.ATTR_TYPE_UINT32, value);
			var ret = frame.ExecuteSetAction(HslDef.EntityActionType.TRANSITION_SPEED, set);

			// The set is disposed only after the action runs, because the action reads from it.
			set.Dispose();
			return ret;
		}
	}
}
