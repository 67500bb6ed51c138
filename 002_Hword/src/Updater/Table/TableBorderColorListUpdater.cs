/*
 * Keeps the table border color picker in step with the document. The base and GetParameterType
 * both use BorderOutline. On each update, after null checks on widget, UI helper and picker, it
 * first resets the picker's scheme and palette when the marker reports that the color scheme has
 * changed. It then reads the current border outline color and shows it as the picker's current
 * color, or clears it when the color cannot be resolved.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using Hword;
using HwordAppModule;
using HwordDefine;

namespace Hword.Updater.Table
{
	class TableBorderColorListUpdater : HwordColorPickerUpdater
	{
		/// <summary>
		/// The type given to the base matches the one GetParameterType returns; both name
		/// BorderOutline.
		/// </summary>
		public TableBorderColorListUpdater() : base(HwordAppModule.ParameterType.BorderOutline)
        {			
        }

		protected override HwordAppModule.ParameterType GetParameterType()
		{
            return HwordAppModule.ParameterType.BorderOutline;
		}

		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if(widget == null)
				return;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if(uiHelper == null)
				return;

			ColorPicker colorPicker = widget as ColorPicker;
			if(colorPicker == null)
				return;

			// The scheme is refreshed before the current color is read, so the color set below is
			// shown against the updated palette.
			if (HwordFrame.GetMarker().IsChangedColorScheme(ParameterSetUtil.ToColorSchemeParameterSet(colorPicker.ColorScheme)))
			{
				TalretecParameterSetModule.TalretecParameterSet setDefaltSchemeColor = uiHelper.GetParameterSet(HwordAppModule.ParameterType.ColorScheme);
				if (setDefaltSchemeColor != null)
				{
					Talretec.Controls.Widgets.ColorScheme defaultColorScheme = ParameterSetUtil.ToColorScheme(setDefaltSchemeColor);
					colorPicker.ColorScheme = defaultColorScheme;

					// The ten palette entries are given by scheme style instead of literal color:
					// two light/dark pairs, then six accents.
					Talretec.Controls.Widgets.ColorInfo[] buffer = {
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Light1),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Dark1),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Light2),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Dark2),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent1),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent2),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent3),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent4),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent5),
																	  new Talretec.Controls.Widgets.ColorInfo(ColorSchemeStyle.Accent6)
																  };

					colorPicker.SetDefaultPaletteColors(buffer, null);
				}
			}

			TalretecParameterSetModule.TalretecParameterSet setColor = uiHelper.GetParameterSet(GetParameterType());
			Talretec.Controls.Widgets.ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(setColor);

			TalretecParameterSetModule.TalretecParameterSet scheme = HwordApp.Instance.EngineSiteProxy.GetColorProperty(13u);

			// bCheck true means no current color is shown. Example: a missing set or a failed
			// conversion clears it, and so does a non-system color while color property 13 returns
			// null. A system color is still shown when that property is null.
			bool bCheck = false;
			if (setColor == null || colorInfo == null)
				bCheck = true;
			else if (colorInfo.Type != ColorInfoType.SystemColor && scheme == null)
				bCheck = true;

			if (!bCheck)
				colorPicker.CurrentColor = ParameterSetUtil.ToColorInfo(setColor);
			else
				colorPicker.CurrentColor = null;
		}
	}
}
