/*
 * Actors for creating, previewing and opening documents, opening other document types, setting the
 * language, pruning the recent-file list and checking product certification. Most act on
 * HwordFrameManager's active frame, and NewActor and RecentFileListActor return true from
 * OnIsShowLauncher. RecentFileListActor picks its route from the selected entry: a network drive
 * entry, a cloud web path matched by server URL, or a local file. Each remote route confirms a
 * session and that the file exists before opening it with the engine's default open type.
 * DeleteNonFileActor rebuilds the recent list by clearing it and re-adding only the entries it
 * keeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using TalretecOfficeModule;
using Talretec.Office.Util;
using HwordAppModule;

namespace Hword.Actor
{
    /// <summary>
    /// 새로 만들기
    /// </summary>
    internal class NewActor : HwordFrameActor
    {
        /// <summary>
        /// On the start page the frame has no view: the new document goes into it and closes the
        /// start page (HwordFrame.OpenNewDocument), instead of the closing making one first.
        /// </summary>
        protected override bool OnIsShowLauncher()
        {
            return true;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Without an active view the new document is opened in this frame; with one, a fresh
            // frame in FileOpen mode is created for it.
            if (HwordFrameManager.Instance.ActiveFrame.ActiveView == null)
            {
                HwordFrameManager.Instance.ActiveFrame.OpenNewDocument(false);                
            }
            else
            {
                HwordFrame newFrame = HwordFrameManager.Instance.CreateFrame(HwordDefine.FrameModeFlag.FileOpen);
                if (newFrame == null)
                    return false;

                // If the new document fails to open, the just-created frame is closed so no empty
                // frame is left behind, and false is returned.
                if (!newFrame.OpenNewDocument(false))
                {
                    HwordFrameManager.Instance.CloseFrame(newFrame);
                    return false;
                }

                // The frame is shown only after its document has opened.
                newFrame.ShowFrame(true);
            }

            return true;
        }
    }

    /// <summary>
    /// 다른 종류 문서 열기 기본 액터
    /// </summary>
    internal class TypeDocumentBaseActor : HwordFrameActor
    {

        /// <summary>
        /// Subclasses set this in their constructors; while it is empty, OnRun returns false
        /// without trying to open anything.
        /// </summary>
        protected string DocType { get; set; }
        public TypeDocumentBaseActor()
        {
            DocType = "";
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (string.IsNullOrEmpty(DocType))
                return false;

            // The extension string is passed to OpenOfficeFile as is: HCellTypeDocumentActor uses
            // ".nxl" and HShowTypeDocumentActor uses ".show".
            return Talretec.Office.Util.OfficeUtil.OpenOfficeFile(HwordApp.ControlEngine, DocType);
        }
    }

    internal class HCellTypeDocumentActor : TypeDocumentBaseActor
    {
        public HCellTypeDocumentActor()
        {
            DocType = ".nxl";
        }
    }

    internal class HShowTypeDocumentActor : TypeDocumentBaseActor
    {
        public HShowTypeDocumentActor()
        {
            DocType = ".show";
        }
    }

    #region 미리보기
    /// <summary>
    /// 미리보기
    /// </summary>
    internal class PreviewActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameManager.Instance.ActiveFrame.StartPreviewFrameMode();
            return true;
        }
    }

    /// <summary>
    /// 미리보기 닫기
    /// </summary>
    internal class ClosePreviewActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameManager.Instance.ActiveFrame.EndPreviewFrameMode();
            return true;
        }
    }

    /// <summary>
    /// 현재 쪽에서 편집하기
    /// </summary>
    internal class EditCurrentPageActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            // The page is read before preview mode ends and is checked against the page total read
            // afterwards.
            int preCurrentPage = frame.Marker.GetCurrentPage();

            // 편집 보기
            HwordFrameManager.Instance.ActiveFrame.EndPreviewFrameMode();
            int totalPageCount = frame.Marker.GetTotalPage();

            // The check treats the page as zero-based and the +1 passes a one-based number, so
            // page index 2 of 5 pages goes to page 3; an index outside 0 to total-1 skips the
            // jump.
            if (preCurrentPage >= 0 && preCurrentPage < totalPageCount)
            {
                frame.Marker.GotoWhatNumber(0, preCurrentPage + 1, 0);
            }

            return true;
        }
    }
    #endregion 미리보기

    /// <summary>
    /// 최근파일 목록을 더블 클릭했을 때 처리
    /// </summary>
    internal class RecentFileListActor : HwordFrameActor
    {
        /// <summary>
        /// The start page stays until the file is open (HwordFrame.OpenDocument closes it), so
        /// picking a recent file makes no blank document first.
        /// </summary>
        protected override bool OnIsShowLauncher()
        {
            return true;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The sender must be a RecentFileList widget; any other sender gives false.
            Talretec.Controls.Widgets.RecentFileList widget = args.Sender as Talretec.Controls.Widgets.RecentFileList;

            if (widget != null)
            {
                // Network drive entries are recognised by a flag in the selected data, not by
                // their path.
                if (widget.SelectedData.IsNetffice == true)
                {
                    bool bExist = false;
                    TalretecOfficeModule.NetfficeUtilProxy netfficeModule = new NetfficeUtilProxy();
                    // The module must be usable and initialised. If no session matches the drive
                    // URL a login is tried, and a failed login disposes the module and returns
                    // false.
                    if (!netfficeModule.IsUsable())
                        return false;

                    if (!netfficeModule.InitProtocolModule())
                        return false;

                    if (netfficeModule.FindSessionByNetfficeDriveUrl() == true)
                    {                     
                        bExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(widget.CurrentWebFilePath, netfficeModule);
                    }
                    else
                    {                        
                        if (Talretec.Office.Util.NetfficeUtil.Login(HwordApp.ControlEngine, true) == true)
                        {                            
                            bExist = Talretec.Office.Util.PathUtil.NetfficeFileExist(widget.CurrentWebFilePath, netfficeModule);
                        }
                        else
                        {
                            netfficeModule.Dispose();
                            return false;
                        }
                    }

                    netfficeModule.Dispose();

                    // An existing file opens with the open type read from the engine's
                    // DefaultOpenType property, cast to HwordDefine.OpenType. A missing file shows
                    // a warning containing its path and returns false.
                    if (bExist == true)
                    {
                        int openType = 0;
                        HwordApp.Instance.EngineSiteProxy.GetProperty((uint)Hncp.TalretecProperty.PropertyString.DefaultOpenType, ref openType);
                        return HwordFrameManager.Instance.ActiveFrame.OpenDocument(widget.CurrentWebFilePath, (HwordDefine.OpenType)openType, HwordDefine.OpenAttr.RECENTFILE_OPEN);
                    }
                    else
                    {
                        string formatString = HwordApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.Normal);
                        string sMsg = string.Format(formatString, widget.CurrentWebFilePath);
                        HwordApp.ControlEngine.Framework.WarningMessage(sMsg);
                        return false;
                    }
                }
                else if (Talretec.Util.PathUtil.IsWebPath(widget.SelectedData.PathName))
                {
                    TalretecOfficeModule.CloudServiceType serviceType = CloudServiceType.Undefined;
                    // The service is chosen by which configured server URL the path contains,
                    // checked in the order Dropbox, Google Drive, Yandex Disk; a path that matches
                    // none is not opened.
                    if (widget.SelectedData.PathName.Contains(HwordApp.ControlEngine.PathManager.DropboxServerUrl))
                    {
                        serviceType = CloudServiceType.Dropbox;
                    }
                    else if (widget.SelectedData.PathName.Contains(HwordApp.ControlEngine.PathManager.GoogleDriveServerUrl))
                    {
                        serviceType = CloudServiceType.GoogleDrive;
                    }
                    else if (widget.SelectedData.PathName.Contains(HwordApp.ControlEngine.PathManager.YandexDiskServerUrl))
                    {
                        serviceType = CloudServiceType.YandexDisk;
                    }
                    else
                    {
                        //Cloud에 해당되는 경로가 아닐 경우
                        return false;
                    }

                    TalretecOfficeModule.TalretecCloudServiceUtilProxy cloudUtilModule = new TalretecOfficeModule.TalretecCloudServiceUtilProxy(serviceType);
                    if (!cloudUtilModule.InitProtocolModule())
                        return false;

                    // Unlike in NetworkFileDlgUtil, a failed internet check or a failed sign-in
                    // ends the actor here with false.
                    if (!cloudUtilModule.FindSession())
                    {
                        if (!Talretec.Office.Util.CloudServiceUtil.CheckInternetConnected(HwordApp.ControlEngine, cloudUtilModule))
                        {
                            return false;
                        }

                        // 서비스로그인이 안되어 있으면 자동으로 다이얼로그를 띄워서 서비스로그인 시건다.
                        if (Talretec.Office.Util.CloudServiceUtil.SignInCloudService(HwordApp.ControlEngine, serviceType) != true)
                        {
                            return false;
                        }
                    }


                    bool bExist = false;
                    if (cloudUtilModule.FindSession() == true)
                    {
                        // Existence is checked with the web file path while the session is live,
                        // and the module is disposed afterwards.
                        bExist = cloudUtilModule.IsExistItem(widget.CurrentWebFilePath);
                        cloudUtilModule.Dispose();
                    }
                    else
                    {
                        cloudUtilModule.Dispose();
                        return false;
                    }

                    if (bExist == true)
                    {
                        int openType = 0;
                        HwordApp.Instance.EngineSiteProxy.GetProperty((uint)Hncp.TalretecProperty.PropertyString.DefaultOpenType, ref openType);
                        return HwordFrameManager.Instance.ActiveFrame.OpenDocument(widget.CurrentWebFilePath, (HwordDefine.OpenType)openType, HwordDefine.OpenAttr.RECENTFILE_OPEN);
                    }
                    else
                    {
                        string formatString = HwordApp.ControlEngine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.Normal);
                        string sMsg = string.Format(formatString, widget.CurrentWebFilePath);
                        HwordApp.ControlEngine.Framework.WarningMessage(sMsg);
                        return false;
                    }
                }

                // Local entries open from CurrentFileInfo.FullName with no existence check here.
                int openTypeLocal = 0;
                HwordApp.Instance.EngineSiteProxy.GetProperty((uint)Hncp.TalretecProperty.PropertyString.DefaultOpenType, ref openTypeLocal);
                return HwordFrameManager.Instance.ActiveFrame.OpenDocument(widget.CurrentFileInfo.FullName, (HwordDefine.OpenType)openTypeLocal, HwordDefine.OpenAttr.RECENTFILE_OPEN);
            }
            return false;
        }
    } //class RecentFileListActor

    /// <summary>
    /// 언어설정 액터
    /// </summary>
    internal class LanguageDlgActor : Talretec.Controls.IActor
    {
        #region IActor 멤버

        public bool Run(Talretec.Controls.RunEventArgs args)
        {
            // The DRM check on the command runs before the dialog is created; if it fails, nothing
            // is shown.
            if (!HwordApp.ControlEngine.FrameSite.CheckDRMExecute(args.Command, null))
            {
                return false;
            }

            Talretec.Office.Dlg.Other_Dlg.LanguageSettingsDlg dlg = new Talretec.Office.Dlg.Other_Dlg.LanguageSettingsDlg(args.Engine);
            if (null == dlg)
            {
                return false;
            }
            // The dialog is modal and is disposed as soon as it closes.
            dlg.ShowDialog();
            dlg.Dispose();
            return true;
        }

        #endregion

        #region IDisposable 멤버

        /// <summary>
        /// Nothing to release, since the dialog is disposed inside Run.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }

    /// <summary>
    /// 최근문서 목록을 바로 볼 때, 없는파일을 목록에서 삭제 및 없는 링크파일 삭제
    /// </summary>
    internal class DeleteNonFileActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The full list is taken out, the manager's list is cleared, and the entries that
            // survive are re-added one by one.
            List<Talretec.Controls.Manager.RecentFileData> recentfile_list = args.Engine.RecentManager.GetRecentFileListInfos(null);
            
            // Reversing sets the order in which entries are re-added; the final order depends on
            // where AddRecentFileList places each entry.
            recentfile_list.Reverse();
            
            args.Engine.RecentManager.ClearRecentFileList();

            bool notOtherApp = !args.Engine.FrameSite.UseOtherAppRecentFileList;
            foreach (Talretec.Controls.Manager.RecentFileData data in recentfile_list)
            {
                // When other apps' recent lists are not in use, entries from other apps are kept
                // without any check.
                if (notOtherApp && data.AppName != args.Engine.PathManager.AppName)
                {
                    args.Engine.RecentManager.AddRecentFileList(data);
                }
                else if (Talretec.Util.PathUtil.IsWebPath(data.PathName) == true && data.PathName.Contains("netffice") == true)
                {
                    NetfficeUtilProxy NetfficeUtil = new NetfficeUtilProxy();
                    // A network drive entry is kept only when the module is usable and
                    // initialised, its session is valid and the file is found. Otherwise the entry
                    // is dropped and no shortcut is deleted.
                    if (NetfficeUtil.IsUsable() && NetfficeUtil.InitProtocolModule() && NetfficeUtil.IsSessionValid() == 1)
                    {
                        // After the drive root the path reads /folder/file. With root R, R +
                        // "/F1/abc" splits into "", "F1", "abc", so folderid is "F1", and removing
                        // the root length plus 2 + 2 characters leaves fileid "abc".
                        int length = NetfficeUtil.GetNetfficeDriveRootItem().GetUrlPath().Length;
                        string folderid = data.PathName.Remove(0, length).Split('/')[1];
                        string fileid = data.PathName.Remove(0, length + folderid.Length + 2);

                        if (NetfficeUtil.FileExists(folderid, fileid) == 1)
                        {
                            args.Engine.RecentManager.AddRecentFileList(data);
                        }
                    }
                }
                else if (File.Exists(data.PathName))
                {
                    args.Engine.RecentManager.AddRecentFileList(data);
                }
                else
                {
                    // A missing local file is dropped, and its shortcut, named after the file plus
                    // .lnk in the app data recent folder, is deleted if present.
                    string filename = args.Engine.PathManager.AppDataRecentDir + Path.GetFileName(data.PathName) + ".lnk";
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
            }
            recentfile_list.Clear();
            recentfile_list = null;
            return true;
        }
    }

    /// <summary>
    /// 제품 인증 확인
    /// </summary>
    internal class MellevanConnectDlgActor : HwordFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Exit runs only when InvalidateProductID succeeds and ValidateProductID then fails;
            // every path disposes the proxy and returns false.
            TalretecOfficeModule.TalretecCertificationProxy certification = new TalretecOfficeModule.TalretecCertificationProxy();
            if (!certification.InvalidateProductID())
            {
                certification.Dispose();
                return false;
            }

            if (certification.ValidateProductID())
            {
                certification.Dispose();
                return false;
            }

            certification.Dispose();
            HwordApp.ControlEngine.ActorManager.Run("Exit", null);
            return false;
        }
    }
}
