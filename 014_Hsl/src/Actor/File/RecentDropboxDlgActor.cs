/*
 * Pairs two frame actors for the DROPBOX cloud type: one opens the network file-open dialog and
 * returns its result, the other toggles login through LogInOut and then returns whatever the base
 * run returns.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    class OpenDropboxDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.DROPBOX);
        }
    }

    class LogInDropboxDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // LogInOut returns nothing used here, so the result of this run comes only from the
            // base OnRun.
            NetworkFileDlgUtil.LogInOut(CloudServiceType.DROPBOX);

            return base.OnRun(args);
        }
    }
}
