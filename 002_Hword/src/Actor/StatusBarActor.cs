/*
 * Actors for clicks on status bar panes. Most of them forward to another command through the actor
 * manager. The page info pane opens GotoDlg and the word count pane runs DocStatisticsDlg, while
 * the other panes run ToggleInputMode or TrackChanges. The zoom slider builds action 54018 with
 * its default parameters and executes it with the slider value divided by 100.
 */
using Talretec;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using System;
using System.Windows;

namespace Hword.Actor
{
    class SBPanePageInfoActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Command command = HwordApp.CommandManager.GetCommand("GotoDlg");
            if (command != null)
            {
                // A command whose name ends in Dlg is queued on the dispatcher at Send priority
                // rather than run inside this click handler; any other command runs at once.
                if (command.Name.EndsWith("Dlg"))
                {
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        HwordApp.ActorManager.Run(command, null);
                    }), System.Windows.Threading.DispatcherPriority.Send, null);
                }
                else
                {
                    HwordApp.ActorManager.Run(command, null);
                }
            }
            return true;
        }
    }

    class SBPaneWordCountActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordApp.ActorManager.Run("DocStatisticsDlg");
            return true;
        }
    }

    class SBPaneOverActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordApp.ActorManager.Run("ToggleInputMode");
            return true;
        }
    }

    class SBPaneTrackChangeActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordApp.ActorManager.Run("TrackChanges");
            return true;
        }
    }

    class StatusBarSliderActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;
            TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet(41);
            TalretecParameterSetModule.TalretecAction action = HwordActionManager.GetInstance().CreateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 54018);
            // Defaults are loaded first, so only items 512 and 513 are overridden below.
            action.GetDefault(paramSet);
            Slider slider = args.Sender as Slider;
            if (slider != null)
            {
                paramSet.SetUInt(512, 4, 0);
                // A slider value of 150, for example, becomes 1.5f.
                float value = Convert.ToSingle(slider.Value / 100.00);
                paramSet.SetFloat(513, 10, value);
                result = action.Execute(paramSet);
            }
            // Both objects are disposed on every path; when the sender is not a Slider, nothing
            // executes and false is returned.
            action.Dispose();
            paramSet.Dispose();
            paramSet = null;

            return result;
        }
    }
}
