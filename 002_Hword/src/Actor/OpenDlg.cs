/*
 * Actors that link menu commands to NetworkFileDlgUtil for Dropbox, Google Drive and Yandex Disk.
 * Each open, save or log-in actor passes its CloudServiceType to the matching static method.
 * DropboxDlgActor, GoogleDriveDlgActor and YandexDiskDlgActor add nothing to the open actors they
 * inherit from.
 */
using Talretec.Controls;
using TalretecOfficeModule;

namespace Hword.Actor
{
    #region 드롭박스
    /// <summary>
    /// 드롭박스
    /// </summary>
    internal class DropboxDlgActor : OpenDropboxDlgActor
    {
    }

    /// <summary>
    /// 드롭박스 저장 다이얼로그 출력
    /// </summary>
    internal class SaveDropboxDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The save dialog method handles sign-in itself when no session exists.
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.Dropbox);
        }
    }

    /// <summary>
    /// 드롭박스 열기 다이얼로그 출력
    /// </summary>
    internal class OpenDropboxDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.Dropbox);
        }
    }

    /// <summary>
    /// 드롭박스 로그인/로그아웃 다이얼로그 출력
    /// </summary>
    internal class LogInDropboxDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // LogInOut returns nothing, so the actor returns whatever the base OnRun returns.
            NetworkFileDlgUtil.LogInOut(CloudServiceType.Dropbox);

            return base.OnRun(args);
        }
    }
    #endregion

    #region 구글드라이브
    /// <summary>
    /// 구글드라이브
    /// </summary>
    internal class GoogleDriveDlgActor : OpenGoogleDriveDlgActor
    {
    }

    /// <summary>
    /// 구글드라이브 저장 다이얼로그 출력
    /// </summary>
    internal class SaveGoogleDriveDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileSaveDlg(CloudServiceType.GoogleDrive);
        }
    }

    /// <summary>
    /// 구글드라이브 열기 다이얼로그 출력
    /// </summary>
    internal class OpenGoogleDriveDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            return NetworkFileDlgUtil.ShowNetworkFileOpenDlg(CloudServiceType.GoogleDrive);
        }
    }

    /// <summary>
    /// 구글드라이브 로그인/로그아웃 다이얼로그 출력
    /// </summary>
    internal class LogInGoogleDriveDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            NetworkFileDlgUtil.LogInOut(CloudServiceType.GoogleDrive);

            return base.OnRun(args);
        }
    }
    #endregion

    #region 얀덱스디스크
    /// <summary>
    /// 얀덱스디스크
    /// </summary>
    internal class YandexDiskDlgActor : OpenYandexDiskDlgActor
    {
    }
    #endregion
}
