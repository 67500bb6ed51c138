/*
 * Pairs two frame actors for the YANDEX_DISK cloud type: one returns the result of the network
 * file-open dialog, the other calls LogInOut and then returns the base run's result.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    class OpenYandexDiskDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.YANDEX_DISK);
        }
    }

    class LogInYandexDiskDlgActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Any outcome of LogInOut is ignored; only the base OnRun decides what is returned.
            NetworkFileDlgUtil.LogInOut(CloudServiceType.YANDEX_DISK);

            return base.OnRun(args);
        }
    }
}
