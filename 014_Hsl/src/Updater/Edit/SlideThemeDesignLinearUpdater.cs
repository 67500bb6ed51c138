/*
 * Fills and refreshes an owner-drawn theme design gallery held in a Linear. On its first update
 * the Linear is empty, and RearrangeControl builds one expander around a three-column list of
 * fifteen items. Each item starts with an empty placeholder image whose RequestSource event asks
 * for the real drawing. Later updates clear any selection. When the helper's theme design name
 * differs from the expander caption, they rename the caption and replace every placeholder image,
 * which makes the thumbnails request drawing again.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Foundation.Interface;
using System.Windows;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Edit
{
	class SlideThemeDesignLinearUpdater : HslOwnerDrawUpdater
	{
		/// <summary>
		/// With three columns, the fifteen items lay out as five rows.
		/// </summary>
		const int m_ColCount = 3;
		/// <summary>
		/// This must equal the number of strings in m_ItemStrings, because a sized array
		/// initializer with a different count does not compile.
		/// </summary>
		const int m_ItemCount = 15;
		/// <summary>
		/// String IDs that are assigned in order as item captions, so entry i labels item i.
		/// </summary>
		string[] m_ItemStrings;
		/// <summary>
		/// Resolved through the command manager when the list is built, so choosing an item runs
		/// that command.
		/// </summary>
		string CommandName { get; set; }

		public SlideThemeDesignLinearUpdater()
		{
			// Every placeholder image uses this size, both when the list is built and when the
			// thumbnails are refreshed.
			ImageWidth = 135;
			ImageHeight = 102;
            m_ItemStrings = new string[m_ItemCount] { "IDS_TitleThemeDesign", "IDS_ContentsThemeDesign",
                "IDS_SubtitleThemeDesign", "IDS_PaperThemeDesign", "IDS_ThemeDesign1", "IDS_ThemeDesign2", "IDS_ThemeDesign3", "IDS_ThemeDesign4",
                "IDS_ThemeDesign5", "IDS_ThemeDesign6", "IDS_ThemeDesign7", "IDS_ThemeDesign8", "IDS_ThemeDesign9", "IDS_ThemeDesign10",
                "IDS_EndThemeDesign" }; 
			CommandName = "SlideThemeDesignList";   // 단축 메뉴에서 사용.			
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;

			Linear linear = widget as Linear;
			if (linear == null)
				return;

			foreach (Expander expander in linear.Children)
			{
				var childList = expander.Child as Talretec.Controls.Widgets.List;
				if (childList == null)
					continue;

				// Selections are cleared on every update, so no thumbnail stays selected after a
				// refresh.
				childList.SelectedIndex = -1;
			}


			//select the layout of working slide
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			bool bRearrange = false;
			// An empty Linear means the gallery has not been built yet. It is built here, and the
			// method returns without the caption check.
			if (linear.Count == 0)
				bRearrange = true;

			if (bRearrange == true)
			{
				RearrangeControl(linear);
				return;
			}


			// Only the first child is examined, because RearrangeControl adds exactly one
			// expander.
			var thumbnailView = linear.GetAt(0) as Expander;
			if (thumbnailView == null)
				return;

			string themeName = uiHelper.GetThemeDesignName();
			// The refresh happens only when the theme name changed, so an unchanged theme does not
			// ask for every thumbnail to be redrawn.
			if (thumbnailView.Caption != themeName)
			{
				thumbnailView.Caption = themeName;
				var childList = thumbnailView.Child as Talretec.Controls.Widgets.List;
				if (childList != null)
				{
					foreach (Data item in childList.ItemsSource)
					{
						item.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight);	// 프록시 이미지 생성 요청.
						item.Image.Tag = new HslOwnerDrawingInfo(0, item, 0, widget);
						// Each new image gets its own handler, so redrawing is requested anew for
						// all items.
						item.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
					}
				}
			}
		}

		private void RearrangeControl(Linear linear)
		{
			// The Linear is cleared before the frame check. With no frame it stays empty, and the
			// next update tries to build it again.
			linear.Clear();

			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			string themeName = frame.GetSlideMasterName();
			int index = 0;

			var thumbnailView = Expander.Create(HslApp.ControlEngine);
			thumbnailView.Caption = themeName;

			var childList = Talretec.Controls.Widgets.List.Create(HslApp.ControlEngine, null);
            // index is 0 here, so the single list gets the Id "0" and each item's drawing info
            // uses index 0.
            childList.Id = index.ToString();
			childList.CommandRef = HslApp.CommandManager.GetCommand(CommandName);
			childList.ColCount = m_ColCount;
			childList.Style = ListItemStyle.BottomText;
            for (int i = 0; i < m_ItemCount; i++)
			{
				Data data = new Data();
				data.Caption = m_ItemStrings[i];
				data.Image = Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, ImageWidth, ImageHeight); //png 대신 null image를 넣어줌.
				data.Image.Tag = new HslOwnerDrawingInfo(index, data, 0, linear);
				data.Image.RequestSource += new RoutedEventHandler(Image_RequestSource);
				childList.Add(data);
			}

			thumbnailView.Child = childList;
			linear.Add(thumbnailView);
		}

        protected override bool IsCheckVisibleWidget()
        {
            return false;
        }
    }
}
