/*
 * Handles clicks on the effect buttons of grouped effect galleries, with the shadow handler as the
 * outer class and the reflection, glow, soft-edge, bevel and text-shadow handlers nested inside
 * it. Each handler reads the clicked button's id. IDC_Effect0 goes to a matching none actor or,
 * for text shadow, a direct frame action. IDC_Effect1 to IDC_Effect5 become an item index, with
 * ids outside that set leaving the index at -1. The choice is then passed to OnGroupItemSelected
 * on the active frame's proxy, and all handlers but the text-shadow one pick the request id by
 * whether the marker reports a shape selection.
 */
using HwordAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordDefine;

namespace Hword.Actor.Shape
{
	/// <summary>
	/// 成组的阴影效果项被点击时
	/// </summary>
	class ShapeShadowZoneHeaderActor : HwordFrameActor
	{
		/// <summary>
		/// IDC_Effect0 hands the whole event to ShapeShadowNoneActor and returns its result.
		/// IDC_Effect1 to IDC_Effect5 map to group 0 with items 0 to 4, so IDC_Effect3 gives group
		/// 0, item 2.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return false;

			Button button = args.Sender as Button;
			string key = button.Id;
			if (key == "IDC_Effect0")
			{
				ShapeShadowNoneActor noneActor = new ShapeShadowNoneActor();
				return noneActor.Run(args);
			}

			// Both indexes start at -1, and that is what reaches the helper for any id outside
			// IDC_Effect1 to IDC_Effect5.
			int groupIndex = -1;
			int itemIndex = -1;
			switch (key)
			{
				case "IDC_Effect1":
					groupIndex = 0;
					itemIndex = 0;
					break;
				case "IDC_Effect2":
					groupIndex = 0;
					itemIndex = 1;
					break;
				case "IDC_Effect3":
					groupIndex = 0;
					itemIndex = 2;
					break;
				case "IDC_Effect4":
					groupIndex = 0;
					itemIndex = 3;
					break;
				case "IDC_Effect5":
					groupIndex = 0;
					itemIndex = 4;
					break;
				default:
					break;
			}

			bool bRet = false;
			HwordMarkerProxy markerProx = frame.Marker;
			SelectionType selectType = markerProx.GetSelectionType();
			// A shape selection sends the choice under id 55107; every other selection type uses
			// 45609.
			if (selectType == SelectionType.SelectionShape)
			{
				bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55107,
					groupIndex, itemIndex);
			}
			else
				bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45609,
					groupIndex, itemIndex);
			return false;
		}

		/// <summary>
		/// 成组的倒影效果项被点击时
		/// </summary>
		private class ShapeReflectionZoneHeaderActor : HwordFrameActor
		{
			/// <summary>
			/// Only the item index is mapped here, items 0 to 4 for IDC_Effect1 to IDC_Effect5, and
			/// the group is fixed at 0 when the choice is sent; IDC_Effect0 goes to
			/// ShapeReflectionNoneActor.
			/// </summary>
			protected override bool OnRun(RunEventArgs args)
			{
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
					return false;

				Button button = args.Sender as Button;
				string key = button.Id;

				if(key == "IDC_Effect0")
				{
				    ShapeReflectionNoneActor noneActor = new ShapeReflectionNoneActor();
				    return noneActor.Run(args);
				}
				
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

				bool bRet = false;
				HwordMarkerProxy markerProx = frame.Marker;
				SelectionType selectType = markerProx.GetSelectionType();
				// With a shape selection no request is made; any other selection sends the choice
				// under id 45613.
				if (selectType == SelectionType.SelectionShape)
				{
				    bRet = false;
				}
				else
				    bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45613,
					    0, itemIndex);

				return false;
			}
		}

		/// <summary>
		/// 成组的发光效果项被点击时
		/// </summary>
		private class ShapeGlowZoneHeaderActor : HwordFrameActor
		{
			/// <summary>
			/// Uses ShapeGlowNoneActor for IDC_Effect0 and otherwise maps items like the reflection
			/// handler. Shape selections go to id 55112 and other selections to 45614, both with
			/// group 0.
			/// </summary>
			protected override bool OnRun(RunEventArgs args)
			{
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
					return false;

				Button button = args.Sender as Button;
				string key = button.Id;

				if(key == "IDC_Effect0")
				{
				    ShapeGlowNoneActor noneActor = new ShapeGlowNoneActor();
				    return noneActor.Run(args);
				}
				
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

				bool bRet = false;
				HwordMarkerProxy markerProx = frame.Marker;
				SelectionType selectType = markerProx.GetSelectionType();
				if (selectType == SelectionType.SelectionShape)
				    bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55112, 0
					    , itemIndex);
				else
				    bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45614,
					    0, itemIndex);
				return false;
			}
		}

		/// <summary>
		/// 成组的柔化边缘效果项被点击时
		/// </summary>
		private class ShapeSoftEdgeZoneHeaderActor : HwordFrameActor
		{
			/// <summary>
			/// Same item mapping as the glow handler, but IDC_Effect0 goes to
			/// ShapeSoftEdgeNoneActor, and the choice is sent under id 55114 for shape selections
			/// or 45615 otherwise.
			/// </summary>
			protected override bool OnRun(RunEventArgs args)
			{
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
					return false;

				Button button = args.Sender as Button;
				string key = button.Id;

				if(key == "IDC_Effect0")
				{
				    ShapeSoftEdgeNoneActor noneActor = new ShapeSoftEdgeNoneActor();
				    return noneActor.Run(args);
				}
				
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

				bool bRet = false;
				HwordMarkerProxy markerProx = frame.Marker;
				SelectionType selectType = markerProx.GetSelectionType();
				if (selectType == SelectionType.SelectionShape)
				    bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55114,
					    0, itemIndex);
				else
				    bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45615,
					    0, itemIndex);
				return false;
			}
		}

		/// <summary>
		/// 成组的棱台效果之“棱台”项被点击时
		/// </summary>
		private class ShapeBevelZoneHeaderActor : HwordFrameActor
		{
			/// <summary>
			/// Reads the selection type before looking at the button, and uses
			/// ShapeBevelTopNoneActor for IDC_Effect0. Otherwise it returns the helper's result for
			/// group 0, sent under id 55118 for shape selections or 55607 for any other selection.
			/// </summary>
			protected override bool OnRun(RunEventArgs args)
			{
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
				{
					return false;
				}
				bool bRet = false;
				HwordMarkerProxy markerProx = frame.Marker;
				SelectionType selectType = markerProx.GetSelectionType();

				Button button = args.Sender as Button;
				string key = button.Id;

				if (key == "IDC_Effect0")
				{
					ShapeBevelTopNoneActor noneActor = new ShapeBevelTopNoneActor();
					return noneActor.Run(args);
				}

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

				if (selectType == SelectionType.SelectionShape)
				{
					bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55118,
						0, itemIndex);
				}
				else
				{
					bRet = HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 55607,
						0, itemIndex);
				}
				return bRet;
			}
		}

		/// <summary>
		/// 某成组的文字效果项被点击时
		/// </summary>
		private class TextShadowZoneHeaderActor : HwordFrameActor
		{
			/// <summary>
			/// Every choice goes to id 45746 whatever the selection type. The item numbers are not
			/// consecutive: IDC_Effect1 to IDC_Effect3 send items 0 to 2, IDC_Effect4 sends item 6
			/// and IDC_Effect5 sends item 8, all in group 0.
			/// </summary>
			protected override bool OnRun(RunEventArgs args)
			{
				HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
				if (frame == null)
					return false;

				Button button = args.Sender as Button;
				string key = button.Id;

				// IDC_Effect0 runs frame action 45759 directly rather than delegating to a
				// separate actor.
				if (key == "IDC_Effect0")
				{
					frame.ExecuteAction(45759);
				}

				int groupIndex = -1;
				int itemIndex = -1;
				switch (key)
				{
					case "IDC_Effect1":
						groupIndex = 0;
						itemIndex = 0;
						break;
					case "IDC_Effect2":
						groupIndex = 0;
						itemIndex = 1;
						break;
					case "IDC_Effect3":
						groupIndex = 0;
						itemIndex = 2;
						break;
					case "IDC_Effect4":
						groupIndex = 0;
						itemIndex = 6;
						break;
					case "IDC_Effect5":
						groupIndex = 0;
						itemIndex = 8;
						break;
					default:
						break;
				}
				return HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame.FrameProxy, 45746, groupIndex, itemIndex );
			}
		}
	}
}
