/*
 * Shows the language settings dialog modally and reports true whatever the dialog returns.
 */
using Talretec.Controls;
using Talretec.Office.Dlg.Other_Dlg;

namespace Hsl.Actor.File
{
	class LanguageDlgActor : HslFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			LanguageSettingsDlg d = new LanguageSettingsDlg(args.Engine);
			if (d == null) return false;
			d.ShowDialog();
			return true;
		}
	}
}
