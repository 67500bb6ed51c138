/*
 * Updates the view and print-preview UI: the open-window list, the zoom caption and zoom combo,
 * print-preview enable states and the split-screen check marks. Methods that need the frame read
 * it from HslApp.Instance.Current. When there is none, they leave the widget unchanged or report
 * false. The window list pairs each of the frame manager's sorted windows with the app frames that
 * own it, matched by window equality. The split-screen updaters share one base test that compares
 * the normal view's split type with the type each subclass passes in.
 */
using System;
using Hsl.Define;
using HslAppModule;
using System.Text;
using System.Collections.Generic;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls;

namespace Hsl.Updater.View
{
    class WindowListUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            WindowList list = widget as WindowList;
            if (null == list)
                return;
            #region 1. 获取基于Z序排列的FrameWindow
            // For each window in the manager's order, the code scans all app frames for the one
            // whose FrameWindow equals it. The work grows with windows times frames.
            List<FrameWindow> frameList = HslApp.FrameManager.GetSortedFrames();
            Dictionary<string, FrameWindow> frames = new Dictionary<string, FrameWindow>();
            HslFrame frame = null;
            foreach (FrameWindow f in frameList)
            {
                for (int i = 0, count = HslApp.Instance.GetFrameCount(); i < count; i++)
                {
                    frame = HslApp.Instance.GetAt(i);

                    if (frame.FrameWindow.Equals(f))
                    {
						// The key is the document path, or the title when the path is null or
						// empty, and a null title skips the frame. Dictionary.Add throws if two
						// frames produce the same key.
						string path = !string.IsNullOrEmpty(frame.GetDocumentPath()) ? frame.GetDocumentPath():frame.GetDocumentTitle();
						if (path != null)
							frames.Add( path, f );
                    }
                }
            }
            #endregion
            #region 2. 初始化窗口列表
            // The whole key-to-window map is handed to the list in one call.
            list.SetWindowList(frames, true);
            #endregion
        }
    }
	//显示比例缩放根菜单
	class ZoomDlgUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			Button button = widget as Button;
			if(null == button)
				return;
			// Only tool-box buttons show the zoom as their caption; for example, a zoom of 75
			// gives "75%". Buttons in other containers keep their own caption.
			if(button.ContainerType == ContainerType.ToolBox)
			{
				
				HslFrame frame = HslApp.Instance.Current;
				if(null == frame)
					return;
				HslUIHelper ui = frame.GetUIHelper();
				if(null == ui)
					return;
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat("{0}%",ui.GetZoom());
				button.Caption = builder.ToString();
			}
		}
	}
	//标尺参考线设置
	class GridGuidelineDlgUpdater : HslUpdater
	{
	}

	//百分比下拉框更新
	class ZoomListUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			Combo combo = widget as Combo;
			if(null == combo)
				return;
			HslFrame frame = HslApp.Instance.Current;
			if(null == frame)
				return;
			HslAppModule.HslUIHelper ui = frame.GetUIHelper();
			if(null == ui)
				return;
			// Fit zoom takes the first entry and wins over the numeric zoom value.
			if(ui.IsFitZoom())
			{
				combo.SelectedIndex = 0;
				return;
			}
			// The preset zooms map to combo entries 1 to 10. The combo's entries must therefore
			// run in the order fit, 25, 33, 50, 66, 75, 100, 150, 200, 300, 400.
			switch(ui.GetZoom())
			{
				case 25:
					combo.SelectedIndex = 1;
					return;
				case 33:
					combo.SelectedIndex = 2;
					return;
				case 50:
					combo.SelectedIndex = 3;
					return;
				case 66:
					combo.SelectedIndex = 4;
					return;
				case 75:
					combo.SelectedIndex = 5;
					return;
				case 100:
					combo.SelectedIndex = 6;
					return;
				case 150:
					combo.SelectedIndex = 7;
					return;
				case 200:
					combo.SelectedIndex = 8;
					return;
				case 300:
					combo.SelectedIndex = 9;
					return;
				case 400:
					combo.SelectedIndex = 10;
					return;
				default:
					// Any other zoom is shown as text without selecting an entry; for example, 120
					// shows "120%".
					combo.SetNoneEditableText(new Data(string.Format("{0}%",ui.GetZoom())));
					return;
						
			}
		}
	}

	class PrevPageUpdater : HslUpdater
	{
	}

	class NextPageUpdater : HslUpdater
	{
	}
	class PreviewTargetButtonUpdater:HslUpdater
	{
		/// <summary>
		/// The button is enabled only when the base check passes and the current frame enables the
		/// preview target action.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if(!base.OnIsEnabled())
				return false;
			HslFrame frame = HslApp.Instance.Current;
			if(null == frame)
				return false;
			return frame.IsEnabledAction(53720,true);
		}
		protected override string GetDRMCommandName()
		{
			return "PreviewTargetButton";
		}
	}
	class PreviewTargetSlideUpdater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout1Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout2Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout3Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout4Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout6Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetHandout9Updater : HslCheckableUpdater
	{
	}

	class PreviewTargetViewNoteUpdater : HslCheckableUpdater
	{
	}

	class PreviewTargetViewOutlineUpdater : HslCheckableUpdater
	{
	}

	class PageDirectionVertUpdater : HslCheckableUpdater
	{
	}

	class PageDirectionHorizUpdater : HslCheckableUpdater
	{
	}

	class NoteLineUpdater : HslCheckableUpdater
	{
	}

	class PreViewColorTypeColorUpdater : HslCheckableUpdater
	{
	}

	class PreViewColorTypeGrayscaleUpdater : HslCheckableUpdater
	{
	}

	class PreViewColorTypeBWUpdater : HslCheckableUpdater
	{
	}

	class ScaleToFitPaperUpdater : HslCheckableUpdater
	{
	}

	class SlideBorderUpdater : HslCheckableUpdater
	{
	}

	class PrintHiddenSlideUpdater:HslCheckableUpdater
	{
	}

	class PrintMemoUpdater : HslCheckableUpdater
	{
	}

	class PrintInkUpdater : HslCheckableUpdater
	{
	}
	class PrintOrderButtonUpdater:HslUpdater
	{
		/// <summary>
		/// Uses the same two-step enable test as the preview target button, with the print order
		/// action's id.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if(!base.OnIsEnabled())
				return false;
			HslFrame frame = HslApp.Instance.Current;
			if(null == frame)
				return false;
			return frame.IsEnabledAction(53721,true);
		}
		protected override string GetDRMCommandName()
		{
			return "PrintOrderButton";
		}
	}
	class PrintOrderHorizUpdater : HslCheckableUpdater
	{
	}

	class PrintOrderVertUpdater : HslCheckableUpdater
	{
	}
	class PreviewCloseUpdater:HslUpdater
	{
	}
	class GotoFirstPageUpdater : HslUpdater
	{
	}
	class GotoLastPageUpdater : HslUpdater
	{
	}
	class PreviewZoomIncUpdater : HslUpdater
	{
	}

	class PreviewZoomDecUpdater : HslUpdater
	{
	}

	class EditCurrentSlideUpdater : HslUpdater
	{
	}

	//拆分画面设置
	class SplitScreenTypeUpdater : HslCheckableUpdater
	{
		/// <summary>
		/// Shared by the four split-screen updaters. It returns true only when the current frame's
		/// layout manager reports the given split type, and false when the frame, the manager or
		/// the property is missing.
		/// </summary>
		protected bool IsChecked(HslDef.HslSplitScreenType type)
		{
			HslFrame frame = HslApp.Instance.Current;
			if(null == frame)
				return false;
			Hsl.Layout.HslLayoutManager mgr = frame.LayoutManager;
			if (null == mgr)
				return false;
			Hsl.Layout.HslNormalViewProperty property = mgr.NormalViewProperty;
			if (null == property)
				return false;
			if (property.SplitScreenType == type)
				return true;
			else
				return false;
		}
	}

	class SplitScreenNoneUpdater :SplitScreenTypeUpdater
	{
		/// <summary>
		/// Each subclass passes its own split type, so at most one of the four items is checked at
		/// a time.
		/// </summary>
		protected override bool OnIsChecked()
		{
			return IsChecked(HslDef.HslSplitScreenType.eScreenTypeSplitNone);
		}
	}

	class SplitScreenHorizUpdater : SplitScreenTypeUpdater
	{
		protected override bool OnIsChecked()
		{
			return IsChecked(HslDef.HslSplitScreenType.eScreenTypeSplitHoriz);
		}
	}

	class SplitScreenVertUpdater : SplitScreenTypeUpdater
	{
		protected override bool OnIsChecked()
		{
			return IsChecked(HslDef.HslSplitScreenType.eScreenTypeSplitVert);
		}
	}

	class SplitScreenAllUpdater : SplitScreenTypeUpdater
	{
		protected override bool OnIsChecked()
		{
			return IsChecked(HslDef.HslSplitScreenType.eScreenTypeSplitAll);
		}
	}
}
