using System.Text;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using PathUtil = Talretec.Office.Util.PathUtil;
using TalretecOfficeModule;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor.Launcher
{
    /// <summary>
    /// 최근 실행파일 목록 버튼을 눌렀을때 우측 메뉴에 해당하는 창을 보여주고 문서 새로 만들기를 실행하려는 경우 사용하는 Actor
    /// </summary>
    class LauncherNewDocumentActor : HwordLauncherActor
    {

        /// <summary>
        /// 새문서 만들기 메뉴에 대한 본문 종류를 반환합니다.
        /// </summary>
        /// <returns>LauncherBodyType</returns>
        public override LauncherBodyType GetBodyType()
        {
            // This body type selects the new-document panel for the start screen.
            return LauncherBodyType.NewDocument; // 새문서 작성의 경우 새문서 만들기 메뉴를 표시.
        }

        /// <summary>
        /// Always true, so the launcher panel is shown for this command.
        /// </summary>
        protected override bool OnIsShowLauncher()
        {
            return true;
        }


        /// <summary>
        /// 액터를 실행합니다.
        /// </summary>
        /// <param name="args">컨트롤에서 넘어온 파라미터 값을 포함하고 있는 이벤트 정보 입니다.</param>
        /// <returns>정상적으로 동작 되었는지 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args.CommandType == CommandType.Done_Click)
            {
                // The ${App} and ${Culture} tokens are resolved by PathToAbsolute below, so the
                // template is taken from the folder for the current UI culture.
                string documentPath = "${App}\\Hword\\Docx\\${Culture}\\";
                // The template file name comes from a localized string, so each culture can ship
                // its own default template.
                string documentName = HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME", false) + ".hwdt";

                documentPath = PathUtil.PathToAbsolute(documentPath); 
                string templatePath = documentPath + documentName;

                HwordFrame hwordFrame = (HwordFrameManager.Instance.ActiveFrame as HwordFrame);

                if (hwordFrame.OpenDocument(templatePath, OpenType.OPEN_NEWFRAME, OpenAttr.NEWDOCUMENT_OPEN, false))
                {
                    // 새문서로 이전하여 Launcher 숨김.
                    if( hwordFrame.FrameWindow != null )
                    {
                        // Close the launcher only after the new frame has opened; if no frame
                        // window exists, the document still counts as opened.
                        hwordFrame.FrameWindow.Launcher.Close();
                    }                    
                    return true;
                }
                // A failed open leaves the launcher showing, so the user stays on the new-document
                // panel.
                return false;
            }
            // Anything other than a button press falls back to the base launcher behaviour.
            return base.OnRun(args);
        }
    }

    /// <summary>
    /// 추가 컨텐츠 다운로드 버튼을 눌렀을때 우측 메뉴에 해당하는 창을 보여주고 처리하는 Actor
    /// </summary>
    class LauncherContentsDownloadActor : HwordLauncherActor
    {
        
        /// <summary>
        /// 추가된 LAUNCHER_BODY_TYPE.LAUNCHER_CONTENTS_DOWNLOAD_BODY 메뉴에 대한 액터.
        /// </summary>
        /// <returns>LauncherBodyType</returns>
        public override LauncherBodyType GetBodyType()
        {            
            return LauncherBodyType.ContentDownload;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }        
    }

    /// <summary>
    /// 공유 무료 글꼴 배너 버튼을 눌렀을때 우측 메뉴에 해당하는 창을 보여주고 처리하는 Actor
    /// </summary>
    class LauncherPublicFreeFontBannerActor : HwordLauncherActor
    {
        
        /// <summary>
        /// 공유 무료 글꼴 배너 메뉴에 대한 본문 종류를 반환합니다.
        /// </summary>
        /// <returns>LauncherBodyType</returns>
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.PublicFreeFontDownloadBanner;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }

    /// <summary>
    /// Shows the all-apps panel on the start screen; it adds no run logic of its own.
    /// </summary>
    class LauncherViewAllAppsActor : HwordLauncherActor
    {
        
        /// <summary>
        /// 모든 앱 보기 메뉴에 대한 본문 종류를 반환합니다.
        /// </summary>
        /// <returns>LauncherBodyType</returns>
        public override LauncherBodyType GetBodyType()
        {
            return LauncherBodyType.ViewAllApps;
        }

        protected override bool OnIsShowLauncher()
        {
            return true;
        }
    }
}
