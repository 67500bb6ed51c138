/*
 * A SaveActor whose popup step is replaced by the DROPBOX network save dialog, passing it the
 * engine set and returning its int result.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    class SaveDropboxDlgActor : SaveActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.DROPBOX, engineSet);
        }

    }
}
