/*
 * Drives the table border color button. The base receives the table outline color property, and
 * OnIsEnabled enables the button only while the caret is in a table. OnUpdate reads color property
 * 13 and converts it through OnGetColorInfo, which falls back to black. It then ties the color to
 * the UI helper's color scheme when one exists and assigns it to the button.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HwordAppModule;
using HwordDefine;
using Hword;
using Hword.Util;

namespace Hword.Updater.Table
{
	class TableBorderColorUpdater : HwordColorButtonUpdater
	{
		public TableBorderColorUpdater()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_TABLE_OUTLINE_COLOR)
        {
        }

		/// <summary>
		/// Example: a null set returns black directly, and a set that ParameterSetUtil cannot
		/// convert also ends at black.
		/// </summary>
		protected override Talretec.Controls.Widgets.ColorInfo OnGetColorInfo(TalretecParameterSetModule.TalretecParameterSet set)
		{
			if (set == null)
				return HwordParameterSetUtil.ToColorInfo((UInt32) HwordDefine.WindowsColors.Black);

			Talretec.Controls.Widgets.ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(set);
			if (colorInfo == null)
				colorInfo = HwordParameterSetUtil.ToColorInfo((UInt32) HwordDefine.WindowsColors.Black);

			return colorInfo;
		}

		/// <summary>
		/// Enabled only when a marker exists and the caret is inside a table.
		/// </summary>
		protected override bool OnIsEnabled()
		{
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordAppModule.HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
			if (marker == null)
				return false;

			if (!marker.IsCaretInTable())
				return false;

			return true;
		}

		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			base.OnUpdate(widget, flag);

            Talretec.Controls.Widgets.ColorButton btn = widget as Talretec.Controls.Widgets.ColorButton;
            if (btn == null)
                return;

            TalretecParameterSetModule.TalretecParameterSet scheme = HwordApp.Instance.EngineSiteProxy.GetColorProperty(13u);
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			// The shown color comes from color property 13, not from the property handed to the
			// base constructor.
			Talretec.Controls.Widgets.ColorInfo colorInfo = OnGetColorInfo(scheme);
			TalretecParameterSetModule.TalretecParameterSet colorScheme = uiHelper.GetParameterSet(HwordAppModule.ParameterType.ColorScheme);
			// With a scheme, the color gets a scheme reference before it is assigned; without one
			// it is assigned with no reference.
			if (colorScheme != null)
			{
				Talretec.Controls.Widgets.ColorScheme colorSchemeRef = ParameterSetUtil.ToColorScheme(colorScheme);
				if(colorInfo == null)
                {
                    btn.ColorInfo = null;
                    return;
                }
                else
					colorInfo.ColorSchemeRef = colorSchemeRef;
			}

            btn.ColorInfo = colorInfo;
        }
	}
}
