/*
 * Starts presenter mode only when at least two monitors are reported. Otherwise it shows a
 * warning, and if the user answers No, it opens the presenter help page and launches the desk.cpl
 * control panel applet through RunDll32. Returning true on that path skips the base execution.
 */
using System;
using System.Linq;
using System.Text;
using TalretecParameterSetModule;
using Talretec.Controls;
using HslAppModule;
using Talretec.Controls.Native;

namespace Hsl.Actor.SlideShow
{
    internal class PresenterModeShowActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            HslFrame Frame = HslApp.Instance.Current;
            if (null == Frame)
                return false;
            HslUIHelper Helper = Frame.GetUIHelper();
            if (Helper == null)
                return false;
            // A count of 0 or 1 leads to the warning; 2 or more falls through to the base action.
            if (Helper.GetMonitorInfoDesc().Count < 2)
            {
                if (MessageBox.Show(HslApp.ControlEngine, HslApp.ControlEngine.StringManager.GetString("IDS_PRESENTATOR_MONITOR_COUNT"), HslApp.ControlEngine.StringManager.AppName, MessageBox.ButtonStyle.YesNo, MessageBox.IconStyle.Warning) == MessageBox.Result.No)
                {
                    HelpUtil.DoDlgHelp(HslApp.ControlEngine, "/slide_show/presentor.htm");
                    string s = "RunDll32.exe";
                    string lpParameters = "shell32.dll Control_RunDLL desk.cpl,,3";

                    NativeMethods.ShellExecute(new IntPtr(0), "open", s, lpParameters, null, ShowCommands.SW_SHOW);
                }

                return true;
            }
            return base.OnExecute(set);
        }
    }
}
