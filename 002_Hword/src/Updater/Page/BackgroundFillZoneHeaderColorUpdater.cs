/*
 * Sets a colour button in the background-fill zone header to the colour stored for it in the shade
 * parameter set. OnUpdate maps the button's Id to a numeric item key and reads the shade set from
 * the UI helper. It then takes that item's subset, converts it to colour info and disposes the
 * subset. Finally it assigns the colour to the button with the button's events locked.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using TalretecParameterSetModule;
using Talretec.Office.Util;

namespace Hword.Updater.Page
{
	class BackgroundFillZoneHeaderColorUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if (uiHelper == null)
				return;

			if (widget == null)
				return;

			Talretec.Controls.Widgets.ColorButton colorButton = widget as Talretec.Controls.Widgets.ColorButton;

			if (colorButton == null || colorButton.Id == null)
				return;

			int commandid = -1;
			// Each of the seven recognised Ids selects its own item key; any other Id leaves
			// commandid at -1.
			switch (colorButton.Id)
			{
				case "IDC_Bright":
					commandid = 40963;
					break;
				case "IDC_Dark":
					commandid = 40962;
					break;
				case "IDC_Effect1":
					commandid = 40966;
					break;
				case "IDC_Effect2":
					commandid = 40967;
					break;
				case "IDC_Effect3":
					commandid = 40968;
					break;
				case "IDC_Effect4":
					commandid = 40969;
					break;
				case "IDC_Effect5":
					commandid = 40970;
					break;
				default:
					break;
			}

			TalretecParameterSet colorParamSet = uiHelper.GetParameterSet(ParameterType.InsertShade, -1, -1);
			if (colorParamSet == null)
				return;

			Talretec.Controls.Widgets.ColorScheme scheme = ParameterSetUtil.ToColorScheme(colorParamSet);

			// The subset is looked up by the key chosen in the switch above, inside the shade set
			// read just before.
			TalretecParameterSet parameterSet = colorParamSet.GetItemSet(commandid);

			Talretec.Controls.Widgets.ColorInfo info = ParameterSetUtil.ToColorInfo(parameterSet);

			// The subset is disposed right after conversion, so the converted info is the only
			// value carried forward.
			parameterSet.Dispose();
			parameterSet = null;

			// Events are locked only around the assignment and unlocked right after, so setting
			// ColorInfo here is not handled as if the user had picked a colour.
			colorButton.IsEventLock = true;
			colorButton.ColorInfo = info;
			colorButton.IsEventLock = false;
		}
	}
}
