/*
 * Runs the action with one symbol string at item 28672. The string is the first entry of the
 * recent symbols for the app name or, when that list is null or empty, the one chosen in a modal
 * InsertSymbolDlg. The method fails without a current frame or UI helper, when the dialog is not
 * confirmed or returns no item 0, or when ExecuteSetAction fails.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Hsl.Define;
using System;
using System.Collections.Generic;

namespace Hsl.Actor.Insert
{
    class InsertRecentSymbolActor : HslFrameActor
	{
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame currentMainFrame = HslApp.Instance.Current;
            if (currentMainFrame == null)
            {
                return false;
            }
            if (currentMainFrame.GetUIHelper() == null)
            {
                return false;
            }
            List<string> recentSymbols = ((RecentManager)HslApp.RecentManager).GetRecentSymbols(HslApp.PathManager.AppName);
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            if (recentSymbols == null || recentSymbols.Count < 1)
            {
                InsertSymbolDlg insertSymbolDlg = new InsertSymbolDlg(HslApp.ControlEngine);
                insertSymbolDlg.Set = new TalretecParameterSet(0);
                bool? flag = insertSymbolDlg.ShowDialog();
                // Only a result of true continues; false and null both dispose the set and fail.
                if (flag.GetValueOrDefault() == true && flag.HasValue)
                {
                    if (insertSymbolDlg.Set.ItemExist(0))
                    {
                        talretecParameterSet.SetString(28672, insertSymbolDlg.Set.GetString(0));
                    }
                    else
                    {
                        talretecParameterSet.Dispose();
                        return false;
                    }
                }
                else
                {
                    talretecParameterSet.Dispose();
                    return false;
                }
            }
            else
            {
                talretecParameterSet.SetString(28672, recentSymbols[0]);
            }
            // The set is disposed only after a successful run.
            if (currentMainFrame.ExecuteSetAction(base.ActionId, talretecParameterSet))
            {
                talretecParameterSet.Dispose();
                talretecParameterSet = null;
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
