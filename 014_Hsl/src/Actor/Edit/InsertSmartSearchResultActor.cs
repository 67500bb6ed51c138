/*
 * Inserts text from command arguments into the current frame through a set-based action, picking
 * the action id from an optional "Position" argument. The run fails early when there is no current
 * frame, no marker, or no argument dictionary.
 */
using TalretecParameterSetModule;
using Talretec.Controls;
using HslAppModule;
using System.Windows;

namespace Hsl.Actor.Edit
{
    internal class InsertSmartSearchResultActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // A missing marker stops the insert before the arguments are even read.
            HslAppModule.HslMarker marker = frame.GetMarker();
            if (marker == null)
            {
                return false;
            }

            if (args == null || args.ArgDic == null)
            {
                return false;
            }

            // Without a "Position" key, ActionId keeps whatever value the actor already has.
            if (args.ArgDic.ContainsKey("Position"))
            {
                string insPosition = args.ArgDic["Position"];
                switch (insPosition)
                {
                    case "TextBox":
                        ActionId = 45434;
                        break;
                    case "SlideNote":
                        ActionId = 32980;
                        break;
                    default:
                        // Any other position, for example "Title", reports failure through the
                        // FailExecuteCommand command with "InsertText_01" and inserts nothing.
                        HslApp.Framework.ExecuteCommand("FailExecuteCommand", "InsertText_01");
                        return false;
                }
            }

            // A missing "Text" key inserts an empty string rather than failing.
            string insString = string.Empty;
            if (args.ArgDic.ContainsKey("Text"))
            {
                insString = args.ArgDic["Text"];
            }

            // The set uses id 12375 and carries only the text under key 28672; it is disposed
            // right after the action returns, and the action's result is what the run reports.
            TalretecParameterSet engineSet = new TalretecParameterSet(12375);
            engineSet.SetString(28672, insString);

            bool ret = frame.ExecuteSetAction(ActionId, engineSet);
            engineSet.Dispose();

            return ret;
        }
    }
}
