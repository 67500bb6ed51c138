/*
 * Runs the cloud-service save, open and sign-in/sign-out flows through a protocol proxy created
 * per call for the chosen service type. Each flow first initializes the proxy's protocol module
 * and stops if that fails. Then, when no session exists and the internet check passes, it triggers
 * sign-in before looking for a session again. Only when a session is present is the network file
 * dialog built, filtered, shown and disposed, and its chosen path handed to the file manager to
 * save the current frame's document or open a file. The proxy is disposed at the end of each flow
 * that got past initialization.
 */
using System.Text;
using System.IO;
using Talretec.Office.Util;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;

using TalretecOfficeModule;
using Hsl.Define;
using Hsl.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class NetworkFileDlgUtil
    {
        /// <summary>
        /// 공유 문서 저장용 대화 상자 오픈
        /// </summary>
        /// <param name="serviceType">사용할 클라우드 서비스 종류</param>
        /// <param name="engineSet">엔진에 넘길 매개변수</param>
        /// <returns>Actor의 처리 결과</returns>
        public static int ShowNetworkFileSaveDlg(CloudServiceType serviceType, TalretecParameterSet engineSet)
        {
            // 문서에 해당하는 Frame을 찾는다.
            HslFrame frame = HslApp.Instance.Current;
            // Without a current frame there is no document to save, so the flow returns 0 before
            // any cloud proxy is created.
            if (frame == null)
                return 0;

            TalretecCloudServiceUtilProxy util = new TalretecCloudServiceUtilProxy(serviceType);
            if (!util.InitProtocolModule())
                return 0;

            // FindSession is checked twice: here to decide whether to sign in, and again below
            // because sign-in may or may not have produced a session. With no internet connection,
            // sign-in is skipped and the second check alone decides.
            if (!util.FindSession() &&  CloudServiceUtil.CheckInternetConnected(HslApp.ControlEngine, util))
            {
                CloudServiceUtil.SignInCloudService(HslApp.ControlEngine, serviceType);
            }

            if (util.FindSession())
            {
                string fileName;

                // The name comes from the engine set's user file path when that item exists, else
                // from the document title. GetFileName drops any directory so only the name is
                // prefilled, e.g. a path ending in \docs\report yields report.
                if ((engineSet != null) && engineSet.ItemExist((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath))
                    fileName = System.IO.Path.GetFileName(engineSet.GetString((int)HDEngineSet.eHDEngineSetId.HWPParam_m_bsUserFilePath));
                else
                    fileName = System.IO.Path.GetFileName(frame.GetDocumentTitle());
      
                HshowNetworkFileDlg dlg = new HshowNetworkFileDlg(HslApp.ControlEngine, NetworkFileDlg.NetworkFileDlgType.networkfile_type_save, serviceType);

                string filter = HslApp.ControlEngine.StringManager.GetString("IDS_SaveFileFilter");
                dlg.AddFilter(filter);

                dlg.SetDefaultFileName(fileName);

                // ShowDialog returns a nullable bool and only an explicit true counts as
                // confirmation, so cancel or close leave the document unsaved.
                if (dlg.ShowDialog() == true)
                {
                    string pathname = dlg.GetPathName();

                    // An empty path from the dialog skips the save; otherwise the current frame's
                    // document is saved to the chosen path with true as the third argument.
                    if (!string.IsNullOrEmpty(pathname))
                    {
                        // 다른 이름으로 저장
                        HslFileManager.Instance.SaveDocument(frame, pathname, true);
                    }
                }

                dlg.Dispose();
            }

            util.Dispose();

            // The return value is 0 on every path, whether or not a save happened.
            return 0;
        }

        /// <summary>
        /// Opens a file from the cloud service after the same initialize, sign-in and session steps
        /// as the save flow, showing an open dialog with the all-files filter followed by the
        /// program's own filter.
        /// </summary>
        public static bool ShowNetworkFileOpenDlg(CloudServiceType serviceType)
        {
            bool result = false;

            TalretecCloudServiceUtilProxy util = new TalretecCloudServiceUtilProxy(serviceType);
            if (!util.InitProtocolModule())
                return false;

            if (!util.FindSession() &&  CloudServiceUtil.CheckInternetConnected(HslApp.ControlEngine, util))
            {
                CloudServiceUtil.SignInCloudService(HslApp.ControlEngine, serviceType);
            }

            if (util.FindSession())
            {
                HshowNetworkFileDlg dlg = new HshowNetworkFileDlg(HslApp.ControlEngine, NetworkFileDlg.NetworkFileDlgType.networkfile_type_open, serviceType);

                // 전체 파일 형식
                string filter = HslApp.ControlEngine.StringManager.GetString("IDS_AllFileFilter");
                dlg.AddFilter(filter);

                // 해당 프로그램 파일 형식
                filter = HslApp.ControlEngine.StringManager.GetString("IDS_OpenFileFilter");
                dlg.AddFilter(filter);

                // PowerPoint는 기본값으로 pptx를 선택하도록 정의함.
                dlg.SetDefaultExt(".pptx");

                if (dlg.ShowDialog() == true)
                {
                    string path = dlg.GetPathName();

                    if (!string.IsNullOrEmpty(path))
                    {
                        // OpenDocument receives the chosen path followed by true and three false
                        // flags; an empty path opens nothing.
                        HslFileManager.Instance.OpenDocument(path, true, false, false, false);
                    }
                }

                dlg.Dispose();
            }

            util.Dispose();

            return result;
        }

        /// <summary>
        /// 공유 서비스에 로그인/로그아웃
        /// </summary>
        /// <param name="serviceType">사용할 클라우드 서비스 종류</param>
        public static void LogInOut(CloudServiceType serviceType)
        {
            TalretecCloudServiceUtilProxy util = new TalretecCloudServiceUtilProxy(serviceType);
            if (!util.InitProtocolModule())
                return;

            // With a session present the call acts as sign-out after a Yes/No confirmation naming
            // the account; without one it acts as sign-in, attempted only when the internet check
            // passes.
            if (util.FindSession())
            {
                string message = string.Format(HslApp.ControlEngine.StringManager.GetFormatString("IDS_SignOutQuestion"), util.GetAccountId());

                if (MessageBox.Show(HslApp.ControlEngine, message, HslApp.ControlEngine.StringManager.AppName,
                    MessageBox.ButtonStyle.YesNo, MessageBox.IconStyle.Warning) == MessageBox.Result.Yes)
                {
                    // TFCLastDirPath 정보 비우기
                    HslApp.ControlEngine.RecentManager.ClearTFCLastDirPath(serviceType.ToString());

                    // Logout runs only on Yes; on No both the session and the stored last
                    // directory for this service stay as they were.
                    util.Logout();
                }
            }
            else
            {
                if (CloudServiceUtil.CheckInternetConnected(HslApp.ControlEngine, util))
                {
                    CloudServiceUtil.SignInCloudService(HslApp.ControlEngine, serviceType);
                }
            }
            util.Dispose();
        }
    }
}
