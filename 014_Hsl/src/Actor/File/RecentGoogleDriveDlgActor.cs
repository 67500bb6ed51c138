/*
 * Pairs two frame actors for the GOOGLE_DRIVE cloud type: one returns the result of the network
 * file-open dialog, the other calls LogInOut and then returns the base run's result.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    class OpenGoogleDriveDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.GOOGLE_DRIVE);
        }
    }

    class LogInGoogleDriveDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Nothing from LogInOut is checked; the reported outcome comes only from the base
            // OnRun.
            NetworkFileDlgUtil.LogInOut(CloudServiceType.GOOGLE_DRIVE);

            return base.OnRun(args);
        }

    }

}
