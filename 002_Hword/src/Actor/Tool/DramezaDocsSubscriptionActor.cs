/*
 * Opens the subscription URL from the engine's path manager with the shell "open" verb, then shows
 * an info message. A null args fails the command before anything runs.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hword.Actor.Tool
{
    class DramezaDocsSubscriptionActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            NativeMethods.ShellExecute(new IntPtr(0), "open", args.Engine.PathManager.DramezaDocsSubscriptionUrl, null, null, ShowCommands.SW_SHOW);

            var engine = args.Engine; 
            engine.Framework.InfoMessageUsingKey("IDS_DramezaDocsSubscriptionMsg");
            return true;
        }
    }
}
