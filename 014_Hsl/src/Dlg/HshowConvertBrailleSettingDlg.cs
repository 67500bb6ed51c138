/*
 * Fills the braille conversion dialog's font combo with the system font faces, each shown with a
 * type icon. It needs the current app frame, that frame's text font helper and the engine's font
 * list manager. If any of these is null, it returns before the combo is changed.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using HslAppModule;
using static HslAppModule.HslTextFontHelper;

namespace Hsl.Dlg
{
	internal sealed class HshowConvertBrailleSettingDlg : ConvertBrailleSettingDlg
	{
		public HshowConvertBrailleSettingDlg(Engine engine) : base(engine)
		{
		}

		protected override void SetFontComboList(Combo fontCombo)
		{

			HslFrame appFrame = HslApp.Instance.Current;
			if (appFrame == null)
				return;

			HslTextFontHelper textFontHelper = appFrame.GetTextFontHelper();
			if (textFontHelper == null)
				return;

			FontListInfoManager fontListInfoManager = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;
			if (fontListInfoManager == null)
				return;

            // Existing entries are cleared first, so calling this again does not add the fonts
            // twice.
            if (0 < fontCombo.Count)
                fontCombo.Clear();

            List<KeyValuePair<string, bool>> fontTypeFaces = textFontHelper.GetSystemFontTypeFaces();
            if (null != fontTypeFaces && fontTypeFaces.Count > 0)
            {
                // Each pair's name and flag together pick an image index, and the font list
                // manager turns that index into the icon shown next to the name.
                foreach (KeyValuePair<string, bool> fontTypeFace in fontTypeFaces)
                    fontCombo.Add(new Data(fontTypeFace.Key, fontListInfoManager.GetFontTypeImage(textFontHelper.GetFontImageIndex(fontTypeFace.Key, fontTypeFace.Value))));
            }
        }
	}
}
