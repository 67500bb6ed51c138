/*
 * Saves the current frame's document. With a FilePath argument it saves there directly; otherwise
 * it runs the SaveNetfficeDlg actor. A failed direct save sends NetfficeSave_00 and a failed
 * dialog run sends NetfficeSave_01 to the chat bot failure command.
 */
using Hsl.Dlg;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
    class NetfficeSaveAsActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.ArgDic == null)
                return false;

            // A missing frame fails before either path runs, with no failure code sent.
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            if (!args.ArgDic.TryGetValue("FilePath", out var filePath))
            {                
                // The dialog actor is run with no arguments.
                bool isRun = HslApp.ActorManager.Run("SaveNetfficeDlg", null);
                if (false == isRun)
                {
                    args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeSave_01");
                    return false;
                }
            }
            else
            {
                var res = HslFileManager.Instance.SaveDocument(frame, filePath, true);
                if (false == res)
                {
                    args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeSave_00");
                    return false;
                }
            }

            return true;
        }
    }
}
