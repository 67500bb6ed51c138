/*
 * Handles clicks in a grouped text-effect gallery. IDC_Effect0 runs action 45760 on the active
 * frame. IDC_Effect1 to IDC_Effect5 map to items 0 to 4, and the item goes to OnGroupItemSelected
 * under id 45751 in group 0, whatever the selection type.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor.Shape
{
	/// <summary>
	/// 某成组的文字效果项被点击时
	/// </summary>
	class TextReflectionZoneHeaderActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;

			Button button = args.Sender as Button;
			string key = button.Id;

			if (key == "IDC_Effect0")
			{
				frame.ExecuteAction(45760);
			}

			// An id outside IDC_Effect1 to IDC_Effect5 leaves the item at -1 when the helper is
			// called.
			int itemIndex = -1;
			switch (key)
			{
				case "IDC_Effect1":
					itemIndex = 0;
					break;
				case "IDC_Effect2":
					itemIndex = 1;
					break;
				case "IDC_Effect3":
					itemIndex = 2;
					break;
				case "IDC_Effect4":
					itemIndex = 3;
					break;
				case "IDC_Effect5":
					itemIndex = 4;
					break;
				default:
					break;
			}

			return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45751, 0, itemIndex );
		}
	}
}
