/*
 * Sends non-chart selections to the shared effect header logic and handles chart selections with
 * its own path. The chart path reads a pair from the UI helper, where Key is the shadow index and
 * Value is an on/off flag. It clears all six effect buttons and, only when the flag is 0, checks
 * the button at the index plus one. A missing frame or marker skips both paths.
 */
using System.Collections.Generic;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeShadowZoneHeaderUpdater : ShapeEffectZoneHeaderUpdater
	{

		public ShapeShadowZoneHeaderUpdater() : base((int)HwordDefine.ActionID.SHAPE_SHADOW_DLG)
		{
		}

		

		protected override void OnUpdate(Widget widget, int flag)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			SelectionType selectionType = marker.GetSelectionType();
			// Non-chart selections use the base update, which reads the shape shadow index rather
			// than the chart one.
			if (selectionType != SelectionType.SELECTION_CHART)
			{
				base.OnUpdate(widget, flag);
				return;
			}
				
			OnChartShadowZoneUpdate(widget, flag);
		}

		private void OnChartShadowZoneUpdate(Widget widget, int flag)
		{
			if (!(widget is Panel panel))
				return;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			KeyValuePair<int, int> keyValue = uiHelper.GetChartShapeShadowIndex();
			int on_off = keyValue.Value;
			int shadowIndex = keyValue.Key;

			string[] widget_ids = { "IDC_Effect0",
									"IDC_Effect1",
									"IDC_Effect2",
									"IDC_Effect3",
									"IDC_Effect4",
									"IDC_Effect5" };

			foreach (string id in widget_ids)
			{
				var view = panel.Find(id, true) as ITalretecCheckable;
				view.IsChecked = false;
			}

			// Any flag other than 0 leaves every button unchecked; in the base shadow case it is a
			// Value of -1 that marks the on state instead.
			if (on_off == 0)
			{
				int currIdx = -1;
				// Example: index -1 gives 0 (IDC_Effect0) and index 2 gives 3 (IDC_Effect3);
				// values outside -1 to 4 keep -1, so nothing is checked.
				switch (shadowIndex)
				{
					case -1:
						currIdx = 0;
						break;
					case 0:
						currIdx = 1;
						break;
					case 1:
						currIdx = 2;
						break;
					case 2:
						currIdx = 3;
						break;
					case 3:
						currIdx = 4;
						break;
					case 4:
						currIdx = 5;
						break;
					default:
						break;
				}

				if (currIdx >= 0 && currIdx < widget_ids.Length)
				{
					ITalretecView view = panel.Find(widget_ids[currIdx], true);

					var checkableView = view as ITalretecCheckable;

					checkableView.IsChecked = true;
				}
			}
		}
	}
}
