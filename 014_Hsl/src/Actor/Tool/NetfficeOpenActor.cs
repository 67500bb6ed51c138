/*
 * Opens a document either from a FilePath argument or through the Netffice open dialog. With a
 * path, the file is opened directly. Without one, the module must be usable and its protocol
 * initialized, and the dialog is shown once an existing session is found or a login succeeds. A
 * failed open or login sends NetfficeOpen_00 or NetfficeOpen_01 to the chat bot failure command.
 */
using Hsl.Dlg;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Tool
{
    class NetfficeOpenActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {

            // A null argument or dictionary fails at once, with no failure code sent.
            if (args == null || args.ArgDic == null)
                return false;


            if (args.ArgDic.TryGetValue("FilePath", out var filePath))
            {
                var res = HslFileManager.Instance.OpenDocument(filePath, true, false, false, false);
                if (false == res)
                {
                    args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeOpen_00");
                    return false;
                }
            }
            else
            {
                var netffice = new NetfficeUtilProxy();

                // An unusable or uninitialized module returns false without sending a failure
                // code.
                if (false == netffice.IsUsable())
                {
                    return false;
                }

                if (false == netffice.InitProtocolModule())
                {                    
                    return false;
                }

                // Login is tried only when no session is found, because || short-circuits.
                if (true == netffice.FindSessionByNetfficeDriveUrl() || true == NetfficeUtil.LoginNetffice())
                {
                    NetfficeUtil.ShowNetfficeOpenDlg();
                    return true;
                }

                // This line is reached only when login fails, so the failure code is sent when
                // the dialog could not be shown.
                args.Engine.Framework.ExecuteCommand("TalretecChatBot_FailExecuteCommand", "NetfficeOpen_01");
                return false;
            }

            return true;
        }
    }
}
