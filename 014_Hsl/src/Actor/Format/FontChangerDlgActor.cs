/*
 * Connects a font-replacement dialog to the current frame. On the first initialization the actor
 * subscribes to the dialog's ExecuteReplace event. When that event fires, the dialog set is
 * converted to an engine set and run as the replace-typeface action on the current frame. The
 * nested converter carries one string into the dialog and two strings back to the engine.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Hsl.Define;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using Hsl.Dlg;
using HslAppModule;

namespace Hsl.Actor.Format
{
    class FontChangerDlgActor : HslDlgActor
	{
		protected override bool OnInit(HslCommand command)
		{
			// IsInit is sampled before base.OnInit runs, and the handler is added only when it was
			// false at that point, so an actor that is already initialized does not subscribe a
			// second time.
			bool registered = IsInit;

			if (!base.OnInit(command))
				return false;

			if (!registered)
                (Dlg as FontChangerDlg).ExecuteReplace += new RoutedEventHandler(FontChangerDlgActor_ExecuteReplace);

			return true;
		}
		protected override IParameterSetConverter OnCreateParameterSetConverter()
		{
			return new FontChangerDlgParameterSetConvert(0, SetId);
		}

		void FontChangerDlgActor_ExecuteReplace(object sender, RoutedEventArgs e)
		{
			HslFrame frame = HslApp.Instance.Current;
			// With no current frame or no text font helper, the event is ignored and nothing is
			// replaced.
			if (frame == null) return;
			if (frame.GetTextFontHelper() == null) return;

			TalretecParameterSet set = ParameterSetConverter.ToEngineSet(Dlg.Set);
			frame.ExecuteSetAction(HslAID.HSLAID_REPLACE_FONT_TYPEFACE, set);
			set.Dispose();
		}

		private class FontChangerDlgParameterSetConvert : IParameterSetConverter
		{
			private int dlgSetId;
			private int engineSetId;

			public FontChangerDlgParameterSetConvert(int dlgSetId, int engineSetId)
			{
				this.dlgSetId = dlgSetId;
				this.engineSetId = engineSetId;
			}
			public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
			{
				TalretecParameterSet dlgSet = new TalretecParameterSet(this.dlgSetId);
				// Only engine item 16384 is carried into the dialog, as item 2; when it is missing
				// the dialog set stays empty.
				if (engineSet.ItemExist(16384))
				{
					dlgSet.SetString(2,
						engineSet.GetString(16384));
				}
				return dlgSet;
			}
			public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
			{
				TalretecParameterSet engineSet = new TalretecParameterSet(this.engineSetId);
				// Both dialog strings are read without an existence check: item 2 goes back to
				// 16384, the same item ToDlgSet fills, and item 1 goes to 16385.
				engineSet.SetString(16384,
					dlgSet.GetString(2));
				engineSet.SetString(16385,
					dlgSet.GetString(1));
				return engineSet;
			}
		}
	}
}
