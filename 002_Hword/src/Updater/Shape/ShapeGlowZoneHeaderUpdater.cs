/*
 * Checks the glow button in the glow zone header that matches the current glow, with separate
 * paths for chart and other selections. OnUpdate sends a chart selection to ChartGlowUpdate and
 * anything else to ShapeGlowUpdate. Both clear the six effect buttons before checking one. The
 * shape path reads the glow item from the shape parameter set plus the UI helper's glow index. The
 * chart path first redraws the five preset images, then maps the chart glow index to a button.
 */
using System;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class ShapeGlowZoneHeaderUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			SelectionType type = marker.GetSelectionType();
			if (type == SelectionType.SELECTION_CHART)
			{
				ChartGlowUpdate(widget, flag);
			}
			else
			{
				ShapeGlowUpdate(widget, flag);
			}

		}

		/// <summary>
		/// Shape path: the on/off decision comes from the shape parameter set, and the preset comes
		/// from the UI helper's glow index.
		/// </summary>
		private void ShapeGlowUpdate(Widget widget, int flag)
		{
			if (!(widget is Panel panel))
				return;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordUIImageManager imageProvider = frame.FrameProxy.GetUIImageManager();

			Button button = null;

			//끄기
			string[] widget_ids = { "IDC_Effect0",
									"IDC_Effect1",
									"IDC_Effect2",
									"IDC_Effect3",
									"IDC_Effect4",
									"IDC_Effect5" };

			// Unchecking all six buttons first leaves at most one checked at the end.
			foreach (string id in widget_ids)
			{
				button = panel.Find(id, true) as Button;
				button.IsChecked = false;
			}

			//켜기
			TalretecParameterSet glowSet = uiHelper.GetParameterSet(ParameterType.InsertGenuineShape, -1, -1);
			if (glowSet == null)
				return;
			string glow_id = null;
						
			// Glow counts as on only when item 592 exists and is nonzero; a missing item and a
			// zero value both check IDC_Effect0.
			if (glowSet.ItemExist(592) && glowSet.GetUInt(592)!=0)
			{
				// Example: index 3 checks IDC_Effect4; an index outside 0 to 4 leaves glow_id
				// null, so no button is checked.
				switch (uiHelper.GetShapeGlowIndex())
				{
					case 0:
						glow_id = "IDC_Effect1";
						break;
					case 1:
						glow_id = "IDC_Effect2";
						break;
					case 2:
						glow_id = "IDC_Effect3";
						break;
					case 3:
						glow_id = "IDC_Effect4";
						break;
					case 4:
						glow_id = "IDC_Effect5";
						break;
					default:
						break;
				}
			}
			else
			{
				glow_id = "IDC_Effect0";
			}
			// The set is disposed before any button is touched; only glow_id is carried forward.
			glowSet.Dispose();

			if (glow_id != null)
			{
				button =  panel.Find(glow_id, true) as Button;
				button.IsChecked = true;
			}
		}

		/// <summary>
		/// Chart path: unlike the shape path it does not consult the parameter set, and it
		/// refreshes the preset images before choosing a button.
		/// </summary>
		private void ChartGlowUpdate(Widget widget, int flag)
		{
			if (!(widget is Panel panel))
				return;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordUIImageManager imageProvider = frame.FrameProxy.GetUIImageManager();

			Button button = null;

			//끄기
			string[] widget_ids = { "IDC_Effect0",
									"IDC_Effect1",
									"IDC_Effect2",
									"IDC_Effect3",
									"IDC_Effect4",
									"IDC_Effect5" };

			foreach (string id in widget_ids)
			{
				button = panel.Find(id, true) as Button;
				button.IsChecked = false;
			}

			// The loop starts at 1 so IDC_Effect0 keeps its own image; button i gets drawn item i
			// - 1, so IDC_Effect1 shows item 0 and IDC_Effect5 shows item 4.
			for(int i = 1; i < widget_ids.Length; i++)
			{
				// Each image is drawn for the insert-genuine-shape action at 26 by 26 and then
				// wrapped as a control image for the button.
				IntPtr hbitmap_default = imageProvider.GetDrawItem((int)HwordDefine.ActionID.INSERT_GENUINE_SHAPE,(uint)0,i-1, 26, 26, 0);
				button = panel.Find(widget_ids[i], true) as Button;
				var image = Talretec.Controls.Image.CreateFromHBitmap(HwordApp.ControlEngine, hbitmap_default);

				button.Image = image;
			}

			//켜기
			int chartShapeGlowType = uiHelper.GetChartShapeGlowIndex();
			int chartGlowIndex = -1;

			// The chart index is shifted up by one: -1 gives 0 (IDC_Effect0), 0 gives 1, and 4
			// gives 5; any other value keeps -1.
			switch (chartShapeGlowType)
			{
				case -1:
					chartGlowIndex = 0;
					break;
				case 0:
					chartGlowIndex = 1;
					break;
				case 1:
					chartGlowIndex = 2;
					break;
				case 2:
					chartGlowIndex = 3;
					break;
				case 3:
					chartGlowIndex = 4;
					break;
				case 4:
					chartGlowIndex = 5;
					break;
				default:
					break;
			}

			// The range check guards the array access, so an unmatched index checks no button.
			if (chartGlowIndex >= 0 && chartGlowIndex < widget_ids.Length)
			{
				ITalretecView view = panel.Find(widget_ids[chartGlowIndex], true);

				var checkableView = view as ITalretecCheckable;

				checkableView.IsChecked = true;
			}
			
		}
	}
}
