/*
 * YandexDiskDlgActor reuses OpenYandexDiskDlgActor as is, and SaveYandexDiskDlgActor replaces
 * SaveActor's popup with the YANDEX_DISK network save dialog, passing it the engine set and
 * returning its result.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    class YandexDiskDlgActor : OpenYandexDiskDlgActor
    {
    }

    class SaveYandexDiskDlgActor : SaveActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.YANDEX_DISK, engineSet);
        }
    }
}
