/*
 * Handles a pick from a Symbol control: it reads the selected string, adds it to the recent
 * symbols for the app name, then creates the HSLAID_INSERT_RECENT_SYMBOL action and executes it
 * with the string at item 28672, returning whether that succeeded.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls;
using Hsl.Define;
using System.Collections.Generic;

namespace Hsl.Actor.Insert
{
    class InsertRecentSymbolListActor : HslFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
        {
            Symbol symbol = args.Sender as Symbol;
            // The sender must be a Symbol with a selection; a negative SelectedIndex means none.
            if (symbol == null || symbol.SelectedIndex < 0)
            {
                return false;
            }
            HslFrame currentMainFrame = HslApp.Instance.Current;
            if (currentMainFrame == null)
            {
                return false;
            }
            if (currentMainFrame.GetUIHelper() == null)
            {
                return false;
            }
            string @string = symbol.Items.GetString(symbol.SelectedIndex);
            if (string.IsNullOrEmpty(@string))
            {
                return false;
            }
            ((OfficeControlEngine)HslApp.ControlEngine).RecentManager.AddRecentSymbol(HslApp.PathManager.AppName, new List<string>
            {
                @string
            });
            // The symbol is recorded as recent before the action runs, so it stays in the list
            // even when Execute fails.
            TalretecAction talretecAction = currentMainFrame.CreateAction(HslAID.HSLAID_INSERT_RECENT_SYMBOL);
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(0);
            talretecParameterSet.SetString(28672, @string);
            if (talretecAction.Execute(talretecParameterSet))
            {
                talretecAction.Dispose();
                talretecAction = null;
                talretecParameterSet.Dispose();
                talretecParameterSet = null;
                return true;
            }
            talretecAction.Dispose();
            return false;
        }
    }
}
