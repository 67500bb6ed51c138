using Talretec.Controls;
using TalretecParameterSetModule;
using TalretecOfficeModule;
using System.Windows;

namespace Hsl.Actor.File
{
    /// <summary>
    /// GoogleDriveDlgActor reuses OpenGoogleDriveDlgActor unchanged, and SaveGoogleDriveDlgActor
    /// replaces SaveActor's popup with the GOOGLE_DRIVE network save dialog, passing it the engine
    /// set and returning its result.
    /// </summary>
    class GoogleDriveDlgActor : OpenGoogleDriveDlgActor
    {
    }

    class SaveGoogleDriveDlgActor : SaveActor
    {
        protected override int OnPopup(ref TalretecParameterSet engineSet)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.GOOGLE_DRIVE, engineSet);
        }
    }
}
