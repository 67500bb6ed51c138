/*
 * When run, opens the subscription URL from the engine's PathManager with the shell's open verb,
 * then shows a fixed info message found by its string key. Returns false only when args is null.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using TalretecOfficeModule;
using Hsl.Dlg;

namespace Hsl.Actor.Tool
{
    class DramezaDocsSubscriptionActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            NativeMethods.ShellExecute(IntPtr.Zero, "open", args.Engine.PathManager.DramezaDocsSubscriptionUrl, null, null, ShowCommands.SW_SHOW);
            args.Engine.Framework.InfoMessageUsingKey("IDS_DramezaDocsSubscriptionMsg");

            return true;
        }
    }
}
