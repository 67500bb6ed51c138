/*
 * Workspace panel that translates the presentation through the current frame's translate manager.
 * Init subscribes to Initialized and VisibilityChanged; OnInitialized then takes the manager from
 * the current frame, finds the controls, attaches handlers and fills the language combos through
 * InitializeCombo. Each time the panel becomes visible it checks the web connection and session,
 * refills the combos when no translation is running and warns about server problems. Update
 * refreshes progress on the dispatcher and reports the manager's last error once. The isInitialize
 * flag guards the combos, and chosen languages are saved as recent values under "HShow".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hsl.Dlg
{
    public class TranslateWS : WorkspaceItem
    {
        /// <summary>
        /// Error codes compared with GetLastErrorCode in TranslateLastError, each selecting its own
        /// handling there.
        /// </summary>
        private const int TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT = 211;
        private const int TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT = 212;
        private const int TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN = 213;
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_FREE = 1;
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT = 2;
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_EXPERT = 4;

        /// <summary>
        /// Values returned by GetTranslateState; Update reports errors only in states from PROGRESS
        /// upward except CANCEL, and OnVisibilityChanged rebuilds the combos only in NOT_AVAILABLE
        /// or STANDBY.
        /// </summary>
        private const int TRANSLATE_STATE_NOT_AVAILABLE = 0;
        private const int TRANSLATE_STATE_STANDBY = 1;
        private const int TRANSLATE_STATE_PROGRESS = 2;
        private const int TRANSLATE_STATE_CANCEL = 3;

        /// <summary>
        /// Flag value that sends Update down the progress refresh path; UPDATE_ALL is passed to the
        /// payment controls' Update.
        /// </summary>
        private const int UPDATE_TRANSLATE_PROGRESS = 4096;
        private const int UPDATE_ALL = -1;

        /// <summary>
        /// Button sets passed to WarningMessage, and the value it returns when OK is chosen.
        /// </summary>
        private const int MESSAGE_BUTTON_OK = 0;
        private const int MESSAGE_BUTTON_OK_CANCEL = 1;
        private const int MESSAGE_RESULT_OK = 1;

        #region 멤버 변수, 속성
        private HslAppModule.HslTranslateManager translateManager = null;
        /// <summary>
        /// Lists emptied and collapsed by RemoveAllTranslateItem.
        /// </summary>
        private List<List> translateLists = new List<List>();
        private Combo documentLangCombo = null;
        private Combo translateLangCombo = null;
        private Button translateButton = null;
        private Button resetButton = null;
        private Button paymentButton = null;
        private Label chargedAmountLabel = null;
        private Progress translateProgress = null;
        private Label progressLabel = null;
        private Button AllOverwriteButton = null;
        /// <summary>
        /// Set by InitializeCombo only after both combos are filled and selected; while false,
        /// InitializeCombo rebuilds the lists and documentLangCombo_BindCommanding does nothing.
        /// </summary>
        private bool isInitialize = false;

        /// <summary>
        /// Makes any repeated Dispose call return at once.
        /// </summary>
        private bool disposed;
        #endregion

        public TranslateWS()
            : base(HslApp.ControlEngine)
        {
        }

        #region Initialize, Dispose..
        /// <summary>
        /// Must run before the panel is initialized, since OnInitialized only runs if its handler
        /// is already attached; the panel also starts disabled.
        /// </summary>
        public void Init()
        {
            this.IsEnabled = false;

            this.Initialized += new EventHandler(OnInitialized);
            this.VisibilityChanged += new EventHandler(OnVisibilityChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Removing a new delegate works because delegates compare equal by target and
                // method, so this detaches the handlers added in Init.
                this.Initialized -= new EventHandler(OnInitialized);
                this.VisibilityChanged -= new EventHandler(OnVisibilityChanged);
                // 매니져 삭제
                translateManager = null;

                // 컨트롤 핸들 삭제
                documentLangCombo = null;
                translateLangCombo = null;
                translateButton = null;
                resetButton = null;
                paymentButton = null;
                chargedAmountLabel = null;
                translateProgress = null;
                progressLabel = null;
                AllOverwriteButton = null;

                // 리스트 원소 삭제
                if (translateLists != null)
                {
                    translateLists.Clear();
                    translateLists = null;
                }
            }
            // base.Dispose runs before the flag is set, whether disposing is true or false.
            base.Dispose(disposing);
            disposed = true;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            // 매니저 생성 및 초기화
            HslFrame currentFrame = HslApp.Instance.Current;
            // With no current frame the manager and controls stay null, and every later method
            // that checks translateManager does nothing.
            if (currentFrame == null)
                return;
            translateManager = currentFrame.FrameProxy.GetTranslateManager();

            documentLangCombo = this.Find("IDC_DOCUMENT_LANGUAGE", true) as Talretec.Controls.Widgets.Combo;
            // Each missing control stops setup here, leaving the later fields null and the combos
            // unfilled; handlers already attached to earlier controls stay attached.
            if (documentLangCombo == null)
            {
                return;
            }
            documentLangCombo.BindCommanding += new EventHandler(documentLangCombo_BindCommanding);

            translateLangCombo = this.Find("IDC_TRANSLATE_LANGUAGE", true) as Talretec.Controls.Widgets.Combo;
            if (translateLangCombo == null)
            {
                return;
            }
            translateLangCombo.BindCommanding += new EventHandler(translateLangCombo_BindCommanding);

            translateButton = this.Find("IDC_BUTTON_TRANSLATE", true) as Talretec.Controls.Widgets.Button;
            if (translateButton == null)
            {
                return;
            }
            translateButton.BindCommanding += new EventHandler(translateButton_BindCommanding);

            resetButton = this.Find("IDC_BUTTON_RESET_TRANSLATE", true) as Talretec.Controls.Widgets.Button;
            if (resetButton == null)
            {
                return;
            }
            resetButton.BindCommanding += new EventHandler(resetButton_BindCommanding);

            // The payment button and charged amount label get no handler; they are kept so
            // TranslateLastError can refresh them.
            paymentButton = this.Find("IDC_TranslateAdditionalPayment", true) as Talretec.Controls.Widgets.Button;
            if (paymentButton == null)
            {
                return;
            }

            chargedAmountLabel = this.Find("IDC_TranslatePaidCapacity", true) as Talretec.Controls.Widgets.Label;
            if (chargedAmountLabel == null)
            {
                return;
            }

            translateProgress = this.Find("IDC_Translate_ProgressBar", true) as Talretec.Controls.Widgets.Progress;
            if (translateProgress == null)
            {
                return;
            }

            progressLabel = this.Find("IDC_Translate_ProgressLabel", true) as Talretec.Controls.Widgets.Label;
            if (progressLabel == null)
            {
                return;
            }

            AllOverwriteButton = this.Find("IDC_BUTTON_TRANSLATE_COPY", true) as Talretec.Controls.Widgets.Button;
            if (AllOverwriteButton == null)
            {
                return;
            }

            // 초기화 호출
            InitializeCombo(documentLangCombo, translateLangCombo);
        }

        private bool CheckEnableWeb()
        {
            // 넷피스 드라이브 웹 상태 체크
            TalretecOfficeModule.NetfficeUtilProxy officeProxy = new TalretecOfficeModule.NetfficeUtilProxy();

            // Asks the shared helper whether the web drive address can be reached; the string ids
            // and the last argument are passed straight through.
            EnableWebState state = Talretec.Controls.HelpUtil.CheckEnableWeb(HslApp.ControlEngine, officeProxy.GetNetfficeDriveUrl(),
                "IDS_InternetCheck", "IDS_AppName", true);

            // Fail shows a network warning and returns false; Cancel returns false without a
            // message; any other state counts as reachable.
            if (state == EnableWebState.Fail)
            {
                string failedMessage = HslApp.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED");
                HslApp.ControlEngine.Framework.WarningMessage(failedMessage, HslApp.ControlEngine.StringManager.AppName);
                return false;
            }                
            else if (state == EnableWebState.Cancel)
            {
                return false;
            }

            return true;
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // Only a change to Visible does anything; hiding the panel is ignored.
            if (this.VisibilityStatus == AttrType.Visibility.Visible)
            {
                // Without a web connection nothing below runs: the session is not checked and the
                // combos keep their old items.
                if( !CheckEnableWeb() )
                {
                    return;
                }

                HslFrame currentFrame = HslApp.Instance.Current;
                if (currentFrame != null)
                {
                    currentFrame.CheckTranslatorValidSession();
                }

                // WS 표시 시 재체크
                if (translateManager != null)
                {
                    // 번역중이 아닌 상태에서 번역창이 visibility 상태가 변경되기 때문에 재초기화 한다
                    if (translateManager.GetTranslateState() == TRANSLATE_STATE_NOT_AVAILABLE ||
                        translateManager.GetTranslateState() == TRANSLATE_STATE_STANDBY)
                    {
                        // Clearing the flag lets InitializeCombo below rebuild both lists; in the
                        // PROGRESS or CANCEL states the flag stays set and the combos keep their
                        // current languages.
                        isInitialize = false;
                    }

                    InitializeCombo(documentLangCombo, translateLangCombo);

                    // 번역 서버 상태 체크
                    if (!translateManager.CheckTranslateNetworkState())
                    {
                        ((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(HslApp.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED"),
                                                                                "", MESSAGE_BUTTON_OK);
                        return;
                    }

                    // 사용가능한 번역 서버가 아닌경우
                    if (translateManager.GetIsPaymentFlag(0))
                    {
                        ((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(HslApp.StringManager.GetString("IDS_TRANS_STATUS_SERVICE_ISNT_AVAILABLE"),
                                                                               "", MESSAGE_BUTTON_OK);
                    }
                }
            }
        }

        /// <summary>
        /// 콤보에 바인딩된 커맨드 - 문서 콤보(문서 언어) 커맨드
        /// </summary>
        private void documentLangCombo_BindCommanding(object sender, EventArgs e)
        {
            // Commands that arrive before InitializeCombo has finished are ignored, including any
            // raised while it is still rebuilding this combo.
            if (translateManager == null)
            {
                return;
            }
            
            // 아직 초기화 전이면 건너 뜀
            if (isInitialize == false)
            {
                return;
            }

            // 선택된 문서 언어
            int index = documentLangCombo.SelectedIndex;

            // 선택된 문서 언어에 해당하는 번역 가능 언어 리턴
            List<string> translateList = translateManager.GetTranslateLanguage(index);

            // When the manager has no target languages for this source, the target combo is
            // disabled and nothing is saved as recent.
            if (translateList == null)
            {
                translateLangCombo.IsEnabled = false;
                return;
            }

            translateLangCombo.IsEnabled = true;

            // 번역 언어 데이터를 지우고 재 초기화
            translateLangCombo.Clear();
            foreach (string languageName in translateList)
            {
                translateLangCombo.Add(new Data(languageName));
            }

            // 항상 처음 번역 언어를 선택하고 하이라이팅한다.
            translateLangCombo.SelectedIndex = 0;

            // Both choices are saved as the recent pair, so the next InitializeCombo restores this
            // source and the first target unless the target is changed later.
            HslApp.RecentManager.SetTranslateLanguage("HShow", "SourceLanguage", documentLangCombo.Text);
            HslApp.RecentManager.SetTranslateLanguage("HShow", "TargetLanguage", translateLangCombo.Text);

            // Shows both combos and both buttons again.
            EnableControl(true);
        }

        /// <summary>
        /// 콤보에 바인딩된 커맨드 - 대상 콤보(번역 언어) 커맨드
        /// </summary>
        private void translateLangCombo_BindCommanding(object sender, EventArgs e)
        {
            if (translateManager != null)
            {
                translateManager.SetTranslateLanguageCode(translateLangCombo.SelectedIndex);
            }
            // Only the index is sent to the manager as the language code; the target choice is
            // saved as recent even when there is no manager.
            HslApp.RecentManager.SetTranslateLanguage("HShow", "TargetLanguage", translateLangCombo.Text);
        }

        /// <summary>
        /// 번역 버튼에 바인딩된 커맨드
        /// </summary>
        private void translateButton_BindCommanding(object sender, EventArgs e)
        {
            // 리스트 리셋
            RemoveAllTranslateItem();
        }

        /// <summary>
        /// 초기화 버튼에 바인딩된 커맨드
        /// </summary>
        private void resetButton_BindCommanding(object sender, EventArgs e)
        {
            // 리스트 리셋
            RemoveAllTranslateItem();
        }
        #endregion

        #region override
        /// <summary>
        /// 업데이트
        /// </summary>
        public override void Update(int flag)
        {
            // 아직 초기화 전이면 패스한다
            if (translateManager == null)
            {
                return;
            }

            // Visibility 상태가 아니면 바로 리턴(밑에 Runcommand를 불러  Visibility false상태가 되면 비정상 종료된다)
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.FrameWindow == null)
            {
                return;
            }

            if (frame.FrameWindow.IsUpdateLock)
            {
                return;
            }

            // 크기 변경중일때는 웹 상태 확인 안한다 (확대/축소를 계속 클릭할 시 UI스레드 막혀, 문서창 크기 조절 안됨, 버튼 비활성 안됨등의 문제 발생)
            bool IsResizing = false;
            if (frame != null)
            {
                IsResizing = frame.IsResizingStarted;
            }

            if (IsResizing == false)
            {
                // 회원 웹상태 체크 (불러오기 웹 상태 체크에 statusSendSignal Emit 하면 무한 재귀 빠지므로 따로 처리)
                Impl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The session check is queued at Background priority, so it runs after pending
                    // higher-priority work on the UI thread rather than inside this Update call.
                    if (frame != null)
                    {
                        frame.CheckTranslatorValidSession();
                    }
                }), System.Windows.Threading.DispatcherPriority.Background);
            }

            if (flag == UPDATE_TRANSLATE_PROGRESS)
            {
                // The progress refresh is queued at Send, the highest dispatcher priority, and
                // base.Update runs inside it after the controls are set.
                Impl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    double progress = translateManager.GetProgressValue();

                    // 번역 진행중인 경우 프로그레스, 라벨을 보이고
                    if (progress >= 0)
                    {
                        // A progress of zero or more shows the bar and label and enables the
                        // copy-all button; a negative value hides them and disables the button.
                        translateProgress.Visibility = AttrType.Visibility.Visible;
                        progressLabel.Visibility = AttrType.Visibility.Visible;
                        AllOverwriteButton.IsEnabled = true;

                        // ProgressBar에 Progress Value 설정
                        translateProgress.Cur = progress;
                        // The label is the value with a percent sign, e.g. 42 shows "42%".
                        progressLabel.Caption = string.Format("{0}%", progress.ToString());
                    }
                    // 번역 중이 아니면
                    else
                    {
                        translateProgress.Visibility = AttrType.Visibility.Hidden;
                        progressLabel.Visibility = AttrType.Visibility.Hidden;
                        AllOverwriteButton.IsEnabled = false;
                    }

                    // The caption follows the state: CANCEL gets the cancel caption, every other
                    // state the translate caption.
                    if (translateManager.GetTranslateState() == TRANSLATE_STATE_CANCEL)
                    {
                        translateButton.Caption = HslApp.StringManager.GetString("IDS_CancelTranslate");
                    }
                    else
                    {
                        translateButton.Caption = HslApp.StringManager.GetString("IDS_TranslateCaption");
                    }
                    // 업데이트해서 아래쪽 번역 에러 다이얼로그 실행, 번역 상태 리턴 보다 위쪽에 작성
                    base.Update(flag);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
            else
            {
                // 번역 에러가 발생하면
                if (translateManager.IsErrorState() && translateManager.GetTranslateState() >= 
                                                        TRANSLATE_STATE_PROGRESS && 
                                                        translateManager.GetTranslateState() != TRANSLATE_STATE_CANCEL)
                {
                    // The condition admits PROGRESS and any higher state except CANCEL, so an
                    // error raised in STANDBY is not reported here. Clearing the flag before
                    // reporting shows each error once; later Updates skip this branch until the
                    // manager flags a new one.
                    translateManager.SetErrorState(false);

                    // 마지막 오류를 알려준다
                    TranslateLastError();
                }
                // Outside the progress path base.Update runs at once, after any error message has
                // closed.
                base.Update(flag);
            }
        }
        #endregion

        #region Interface 변수 및 함수

        private void InitializeCombo(Talretec.Controls.Widgets.Combo docLangCombo, Talretec.Controls.Widgets.Combo transLangCombo)
        {
            if (translateManager == null)
            {
                return;
            }

            // 이미 초기화된 상태면 재초기화 하지 않는다.
            if (isInitialize == true)
            {
                return;
            }

            // Notifies the manager before its language lists are read.
            translateManager.OnTranslateLanguageStart();
            
            // 문서 언어 
            List<string> docLangList = translateManager.GetDocumentLanguage();

            // With no source languages the source combo is disabled and isInitialize stays false,
            // so the next call tries again.
            if (docLangList == null)
            {
                docLangCombo.IsEnabled = false;
                return;
            }

            docLangCombo.Clear();
            foreach (string languageName in docLangList)
            {
                docLangCombo.Add(new Data(languageName));
            }

            // 빠른 설정 값이 있으면 저장된 값으로 초기화, 문서 언어/번역 언어 콤보에 항목추가 및 선택된 언어 코드 셋팅
            int infoDocLang = 0;

            //최근 선택한 문서 언어 셋팅
            string recentDocLang = HslApp.RecentManager.GetTranslateLanguage("HShow", "SourceLanguage");
            // The recent source name is looked up among the new items; an empty value or a name
            // that FindString does not find (-1) falls back to index 0.
            if (!string.IsNullOrEmpty(recentDocLang))
            {
                infoDocLang = docLangCombo.FindString(recentDocLang);
                if (infoDocLang == -1)
                {
                    infoDocLang = 0;
                }
            }

            // The manager's code and the combo selection use the same index, and the target list
            // is read for that index.
            translateManager.SetDocumentLanguageCode(infoDocLang);
            docLangCombo.SelectedIndex = infoDocLang;
            // 선택된 문서 언어에 해당하는 번역 언어 리턴
            List<string> transLangList = translateManager.GetTranslateLanguage(infoDocLang);

            // Same retry rule: the target combo is disabled and the flag stays false.
            if (transLangList == null)
            {
                transLangCombo.IsEnabled = false;
                return;
            }

            // 번역 언어 데이터를 지우고 재 초기화
            transLangCombo.Clear();
            foreach (string languageName in transLangList)
            {
                transLangCombo.Add(new Data(languageName));
            }

            // 최근 선택한 번역 언어 셋팅
            int infoTransLang = 0;
            string recentTransLang = HslApp.RecentManager.GetTranslateLanguage("HShow", "TargetLanguage");
            if (!string.IsNullOrEmpty(recentTransLang))
            {
                // Same fallback for the recent target name: not found gives index 0.
                infoTransLang = transLangCombo.FindString(recentTransLang);
                if (infoTransLang == -1)
                {
                    infoTransLang = 0;
                }
            }

            translateManager.SetTranslateLanguageCode(infoTransLang);
            transLangCombo.SelectedIndex = infoTransLang;

            // Reached only when both lists were filled, so a failed step above leaves the flag
            // false and the whole build repeats on the next call.
            isInitialize = true;
        }

        /// <summary>
        /// 문서 언어와 번역 언어 선택여부에 따른 컨트롤 활성화
        /// </summary>
        private void EnableControl(bool enable)
        {
            // false hides both combos and both buttons; true shows them again.
            if (enable == false)
            {
                documentLangCombo.Visibility = AttrType.Visibility.Hidden;
                translateLangCombo.Visibility = AttrType.Visibility.Hidden;
                translateButton.Visibility = AttrType.Visibility.Hidden;
                resetButton.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                documentLangCombo.Visibility = AttrType.Visibility.Visible;
                translateLangCombo.Visibility = AttrType.Visibility.Visible;
                translateButton.Visibility = AttrType.Visibility.Visible;
                resetButton.Visibility = AttrType.Visibility.Visible;
            }
        }

        /// <summary>
        /// 리스트의 모든 항목 제거, 부모 컨테이너 숨기기
        /// </summary>
        private void RemoveAllTranslateItem()
        {
            // Each list is emptied and its parent collapsed, so an emptied list takes no space in
            // the panel.
            foreach (List list in translateLists)
            {
                list.Clear();
                list.Parent.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }

        private void TranslateLastError()
        {
            if (translateManager == null)
            {
                return;
            }

            TalretecOfficeModule.TalretecTranslatorSessionUIProxy sessionProxy = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();

            // -1 means there is no error to report; an empty message is not reported either.
            int errorCode = translateManager.GetLastErrorCode();

            if (errorCode == -1)
            {
                return;
            }

            string errorMsg = translateManager.GetLastErrorMessage();

            if (string.IsNullOrEmpty(errorMsg))
            {
                return;
            }

            switch (errorCode)
            {
                // Daily limit: the remaining amount is refreshed first. With the payment flag set,
                // the user may choose OK to run the TranslateLogIn command, after which the
                // payment button and charged amount label are refreshed. Without the flag only the
                // message is shown.
                case TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT:
                    // 현재 남은 무료 번역 횟수를 리프레쉬 한다
                    translateManager.RefreshPaidRemainAmount();

                    if (translateManager.GetIsPaymentFlag(TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT))
                    {
                        if (((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(errorMsg, "", MESSAGE_BUTTON_OK_CANCEL) == MESSAGE_RESULT_OK)
                        {
                            Talretec.Controls.Command command = HslApp.CommandManager.GetCommand("TranslateLogIn");

                            // 유료 결제창을 보여준다
                            HslApp.ActorManager.Run(command);

                            if (paymentButton != null && chargedAmountLabel != null)
                            {
                                paymentButton.Update(UPDATE_ALL);
                                chargedAmountLabel.Update(UPDATE_ALL);
                            }
                        }
                    }
                    else
                    {
                        ((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(errorMsg, "", MESSAGE_BUTTON_OK);
                    }
                    break;

                    // 유료 사용 건수가 초과된 경우
                case TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT:
                    {
                        // Charged amount exceeded: OK opens the user payment address from the
                        // session proxy with Process.Start; any exception from starting it is
                        // caught and ignored, so the report ends normally.
                        if (((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(errorMsg, "", MESSAGE_BUTTON_OK_CANCEL) == MESSAGE_RESULT_OK)
                        {
                            // 외부 브라우저 호출(charge입력)로 사용자에게 거래 이력 확인 URL 오픈
                            try
                            {
                                System.Diagnostics.Process.Start(sessionProxy.GetUserPaymentUrl());
                            }
                            catch (Exception)
                            {
                                ;
                            }
                        }
                    }
                    break;
                // Invalid token: after the message the user is logged out and the remaining
                // amounts are refreshed.
                case TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN:
                    {
                        ((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(errorMsg, "", MESSAGE_BUTTON_OK);
                        Hsl.Actor.Tool.NetfficeUtil.LogoutNetffice();

                        // 현재 남은 무료/유료 번역 횟수를 리프레쉬 한다
                        translateManager.RefreshPaidRemainAmount();
                    }
                    break;
                // Any other code only shows the message with an OK button.
                default:
                    ((Talretec.Controls.Framework)HslApp.Framework).WarningMessage(errorMsg, "", MESSAGE_BUTTON_OK);
                    break;
            }
        }
        #endregion

    }
}
