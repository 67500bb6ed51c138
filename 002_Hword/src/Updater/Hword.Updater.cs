/*
 * Defines updaters that refresh UI widgets from the application state: color buttons, check boxes,
 * visibility rules, status bar panes, the preview status bar and the status bar context menu
 * entries. Each updater overrides OnUpdate, OnVisible or ForcedUpdate and reads state on demand
 * from HwordApp, HwordFrameManager.Instance.ActiveFrame, the UI helper's parameter sets or the
 * engine proxies; none of them caches anything between calls. Status bar panes turn the active
 * frame's document and marker into captions. The context menu updaters then look up those pane
 * buttons by id and copy their captions into a RightCaptionButton, so they show whatever the pane
 * last displayed. HwordUpdaterFactory falls back to a plain HwordUpdater whenever the base factory
 * has no match.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HwordAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Hword.Util;
using System.Windows.Interop;

namespace Hword.Updater
{
    /// <summary>
    /// Fills a ColorButton from the parameter set of a chosen type, plus the shared color scheme
    /// set. Subclasses supply the concrete type, or override GetParameterType to pick it at update
    /// time.
    /// </summary>
    abstract class HwordColorButtonWSUpdater : HwordUpdater
    {
        private HwordAppModule.ParameterType parameterType;
        public HwordColorButtonWSUpdater(HwordAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        /// <summary>
        /// Returns the type fixed at construction; OnUpdate calls this rather than reading the
        /// field, so an override takes effect there.
        /// </summary>
        protected virtual HwordAppModule.ParameterType GetParameterType()
        {
            return parameterType;
        }

        /// <summary>
        /// Returns quietly if there is no widget, no UI helper or a widget that is not a
        /// ColorButton, leaving the button unchanged. When the parameter set is missing, it clears
        /// the caption and color instead, so no stale color remains.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();

            if (uiHelper == null)
                return;

            ColorButton colorButton = widget as ColorButton;

            if (colorButton == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(GetParameterType());

            if (paramSet == null)
            {
                colorButton.Caption = "";
                colorButton.ColorInfo = null;
                return;
            }


            //자동
            colorButton.Caption = HwordApp.StringManager.GetString("IDS_Auto");


            ColorInfo colorInfo = null;
            // Slot 0 holding 12 keeps the automatic caption and leaves colorInfo null; any other
            // value switches to the color caption and a ColorInfo converted from the set.
            bool bIsAuto = (12 == paramSet.GetUInt(0));
            
            if (false == bIsAuto)
            {
                colorButton.Caption = HwordApp.StringManager.GetString("IDS_Color");
                colorInfo = ParameterSetUtil.ToColorInfo(paramSet);
            }

            // The scheme set is read and converted even when colorInfo is null, but it is attached
            // only to a non-null colorInfo.
            TalretecParameterSet colorSchemeSet = uiHelper.GetParameterSet(ParameterType.ID_PT_COLOR_SCHEME);

            if (colorSchemeSet != null)
            {
                ColorScheme colorScheme = ParameterSetUtil.ToColorScheme(colorSchemeSet);

                if (colorInfo != null)
                {
                    colorInfo.ColorSchemeRef = colorScheme;
                }
            }                  

            // Assigned last, so the button gets either null (automatic or no color) or a ColorInfo
            // that already carries its scheme.
            colorButton.ColorInfo = colorInfo;  
        }
    }

    /// <summary>
    /// Drives a checkable widget that stands for "no color": it is checked exactly when the
    /// parameter set of the given type converts to a null ColorInfo.
    /// </summary>
    class HwordNoneColorUpdater : HwordUpdater
    {
        private HwordAppModule.ParameterType parameterType;
        public HwordNoneColorUpdater(HwordAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        protected virtual HwordAppModule.ParameterType GetParameterType()
        {
            return parameterType;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();

            if (uiHelper == null)
                return;

            ITalretecCheckable checkable = widget as ITalretecCheckable;

            if (checkable == null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetParameterSet(GetParameterType());

            // The set is passed on without a null check, so the checked state rests entirely on
            // what ToColorInfo returns for it.
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(paramSet);

            if (colorInfo == null)
            {
                checkable.IsChecked = true;
            }
            else
            {
                checkable.IsChecked = false;
            }
        }
    }


    /// <summary>
    /// DisableOnlineService 가 1일경우 View를 숨김.
    /// </summary>
    class CollapseDisableOnlineServiceUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Compares the integer option with 1, so any other value, including 0, keeps the widget
        /// shown.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            return !(HwordApp.Framework.GetOption("DisableOnlineService") == 1);
        }
    }


    /// <summary>
    /// Overrides rather than extends the parent's rule: only the TalroTo flag is checked here, and
    /// DisableOnlineService has no effect on this widget.
    /// </summary>
    class CollapseTalroToUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            return !HwordApp.Framework.IsOption("TalroTo");
        }
    }

    /// <summary>
    /// Hides the widget only when both flags are set; with one flag or none it stays visible.
    /// </summary>
    class CollapseDisableOnlineAndTalroToUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            return ((HwordApp.Framework.IsOption("TalroTo")) && (HwordApp.Framework.IsOption("DisableOnlineService"))) ? false : true;
        }
    }

    /// <summary>
    /// Hides the widget when either flag is set; it shows only if neither is set.
    /// </summary>
    class CollapseDisableOnlineOrTalroToUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            return ((HwordApp.Framework.IsOption("TalroTo")) || (HwordApp.Framework.IsOption("DisableOnlineService"))) ? false : true;
        }
    }

    class CollapseDisableOnlineOrUsesPaidTransUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Returns false for every widget, so OnVisible always collapses it whatever the options
        /// hold.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            //모두 사용 못함
            return false;    
        }
    }


    /// <summary>
    /// Base for the visibility rules above: subclasses override only IsVisible, and this class maps
    /// the result onto the widget.
    /// </summary>
    class HwordIsVisibleUpdater : HwordUpdater
    {
        public virtual bool IsVisible(Widget widget)
        {
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // False maps to Collapse, not to a hidden state, so the widget gives up its layout
            // space.
            widget.Visibility = (IsVisible(widget) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse);
        }
    }

    public class HwordUpdaterFactory : UpdaterFactory
    {
        /// <summary>
        /// Never returns null: a name the base factory does not know still yields a plain
        /// HwordUpdater.
        /// </summary>
        public override IUpdater Create(string updaterName)
        {
            IUpdater updater = null;

            updater = base.Create(updaterName);

            if (updater != null)
                return updater;

            return (new HwordUpdater());
        }
    }

    /// <summary>
    /// 상태표시줄 pp,pppp 표시 업데이트
    /// </summary>
    class SBPanePageInfoUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows "current/total" plus the localized page word. With the marker at 0 and 12 pages,
        /// the result is "1/12 " followed by the word; ar-SA swaps the two numbers to "12/1".
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame) return;

            int totalPage = frame.Document.GetTotalPage();
            // The marker value is raised by one before display, so its first page shows as 1.
            int currPage = frame.Marker.GetCurrentPage() + 1;
            string strPage = HwordApp.StringManager.GetString("IDS_Page");
            string culture = HwordApp.PathManager.CultureName;
            if (culture.Equals("ar-SA"))
            {
                button.Caption = string.Format("{1}/{0} {2}", currPage, totalPage, strPage);/// ar-SA 문화권에서 출력할 포멧.
            }
            else
            {
                button.Caption = string.Format("{0}/{1} {2}", currPage, totalPage, strPage);
            }
        }
    }

    /// <summary>
    /// 상태표시줄 글자 수 표시 업데이트
    /// </summary>
    class SBPaneWordCountUpdater : HwordUpdater
    {
        /// <summary>
        /// Both counts honor IsShowTotalDocStatistics. A positive selection count shows
        /// "selected/total" or, if the total is 0, the selection alone; otherwise only the total is
        /// shown.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame) return;

            int wordCount = frame.Document.GetWordCount(frame.IsShowTotalDocStatistics);
            int selWordCount = frame.Document.GetSelectedWordCount(frame.FrameProxy, frame.IsShowTotalDocStatistics);

            string wordText = HwordApp.StringManager.GetString("IDS_INDICATOR_WORDTEXT");
            string culture = HwordApp.PathManager.CultureName;
            // The ar-SA branch builds the same strings without a space before the word text; for
            // example, 5 selected of 120 gives "5/120" joined directly to the text.
            if (culture.Equals("ar-SA"))
            {
                if (selWordCount > 0)
                {
                    if(wordCount == 0)
                    {
                        button.Caption = string.Format("{0}{1}", selWordCount, wordText);
                    }
                    else
                    {
                        button.Caption = string.Format("{0}/{1}{2}", selWordCount, wordCount, wordText);
                    }

                }
                else
                {
                    button.Caption = string.Format("{0}{1}", wordCount, wordText);
                }
            }
            else
            {
                if (selWordCount > 0)
                {
                    if (wordCount == 0)
                    {
                        button.Caption = string.Format("{0} {1}", selWordCount, wordText);
                    }
                    else
                    {
                        button.Caption = string.Format("{0}/{1} {2}", selWordCount, wordCount, wordText);
                    }
                }
                else
                {
                    button.Caption = string.Format("{0} {1}", wordCount, wordText);
                }
            }
        }
    }
    /// <summary>
    /// 상태표시줄 입력 모드 업데이트
    /// </summary>
    class SBPaneOverUpdater : HwordUpdater
    {
        /// <summary>
        /// The caption is one of two localized strings, chosen by the engine's overwrite mode;
        /// there is no third state.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            string strOver = "";
            if (HwordApp.Instance.EngineProxy.IsOverwriteMode())
                strOver = HwordApp.StringManager.GetString("IDS_MODE_OVERWRITE");
            else
                strOver = HwordApp.StringManager.GetString("IDS_UNDO_INSERT");

            button.Caption = strOver;
        }
    }


    /// <summary>
    /// 상태표시줄 변경 내용 추적 업데이트
    /// </summary>
    class SBPaneTrackChangeUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows the on or off string from the document's tracking state, and does nothing while
        /// there is no active frame.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame) return;

            if (frame.Document.IsTracking())
            {
                button.Caption = HwordApp.StringManager.GetString("IDS_TRACKANGE_ON");
            }
            else
            {
                button.Caption = HwordApp.StringManager.GetString("IDS_TRACKANGE_OFF");
            }
        }
    }

    /// <summary>
    /// 상태표시줄 축소/확대 슬라이드 바 업데이트
    /// </summary>
    class StatusBarSliderUpdater : HwordUpdater
    {
        /// <summary>
        /// Reads the view defaults through a freshly created action and sets the slider to the zoom
        /// ratio as a percentage. A stored ratio of 1.25 gives a slider value of 125.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet((int)HwordAppModule.ParameterType.ID_PT_VIEW);
            TalretecAction action = HwordAppModule.HwordActionManager.GetInstance().CreateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 54018);
            // GetDefault fills parameterSet, which has to happen before the zoom ratio can be read
            // from it.
            action.GetDefault(parameterSet);
            Slider slider = widget as Slider;
            if (slider != null)
            {
                float percent = (float)(parameterSet.GetFloat((int)HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO) * 100);
                slider.Cur =	(double) percent;
            }
            // The action and the set are disposed on every path, including when the widget is not
            // a Slider.
            action.Dispose();
            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    /// <summary>
    /// 상태표시줄 축소/확대 조정 업데이트
    /// </summary>
    class ZoomDlgUpdater : HwordUpdater
    {
        /// <summary>
        /// Same default-reading sequence as the slider updater, but the caption is written only for
        /// a Button hosted in the status bar container; other widgets are left alone.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            TalretecParameterSet parameterSet = new TalretecParameterSet((int)HwordAppModule.ParameterType.ID_PT_VIEW);
            TalretecAction action = HwordAppModule.HwordActionManager.GetInstance().CreateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), HwordFrameManager.Instance.ActiveFrame.Document, 54018);
            action.GetDefault(parameterSet);
            Button button = widget as Button;
            if (button != null && button.ContainerType == ContainerType.statusbar)
            {
                // (HwordViewParameter::HWORD_ZOOM_FIT_PAGE < display part >
                // 0 : 사용자 지정   1 : 쪽 맞춤  2 : 폭맞춤)
                string message;
                int zoomType = parameterSet.GetUInt((int)HwordViewParameter.HWORD_PARAM_ZOOM_TYPE);//0x0200
                // The fit width, fit page and fit text zoom types each show their own string; any
                // other type falls through to a numeric percentage.
                if (zoomType == (int)HwordViewParameter.HWORD_ZOOM_FIT_WIDTH)
                {
                    message = HwordApp.StringManager.GetString("IDS_ZoomWidth");
                }
                else if (zoomType == (int)HwordViewParameter.HWORD_ZOOM_FIT_PAGE)
                {
                    message = HwordApp.StringManager.GetString("IDS_ZoomFit");
                }
                else if (zoomType == (int)HwordViewParameter.HWORD_ZOOM_FIT_TEXT)
                {
                    message = HwordApp.StringManager.GetString("IDS_ZoomFitText");
                }
                else
                {
                    // The ratio is scaled by 100 and rounded. For example, 0.857 becomes 85.7 and
                    // then "86%".
                    float percent = (float)(parameterSet.GetFloat((int)HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO) * 100f);
                    StringBuilder strB = new StringBuilder();
                    strB.AppendFormat("{0}%", Math.Round(percent));
                    message = strB.ToString();
                }
                button.Caption = message;
            }
            action.Dispose();
            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    /// <summary>
    /// 미리보기 상태표시줄 페이지 정보 업데이트
    /// </summary>
    class PreviewSBPaneInfoUpdater : HwordUpdater
    {
        /// <summary>
        /// Width and height pairs in millimetres, one row per index. A matching row's index is used
        /// directly as the index into the IDD_PaperType data source.
        /// </summary>
        static float[,] PageSizeData = new float[,] { 
                                                      { 279.4f, 335.3f }, { 215.9f, 279.4f }, { 182f, 257f }, 
                                                      { 257f, 364f}, { 210f, 297f }, { 297f, 420f }, 
                                                      { 215.9f, 355.6f }, { 105f, 148f }, { 148f, 210f },
                                                      { 148f, 225f }, { 176f, 248f }, { 184.1f, 266.7f }, 
                                                      { 215.9f, 329.9f }, { 110f, 220f }, { 162f, 229f }, 
                                                      { 176f, 250f }, { 98.4f, 190.5f }, { 230f, 279.4f },
                                                      { 159f, 234f}
                                                     };

        /// <summary>
        /// Builds one label from three parts separated by "  |  ": lower-cased page info, the paper
        /// size caption and the zoom info.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (null == frame) return;

            int total = frame.Marker.GetTotalPage();
            int curr = frame.Marker.GetCurrentPage() + 1;
            string strPage = HwordApp.StringManager.GetString("IDS_Page");
            string pageInfo = string.Empty;
            string culture = HwordApp.PathManager.CultureName;
            strPage = strPage.ToLower();
            if (culture.Equals("ar-SA"))
                pageInfo = string.Format("{1}/{0} {2}", curr, total, strPage);/// ar-SA 문화권에서 출력할 포멧.
            else
                pageInfo = string.Format("{0}/{1} {2}", curr, total, strPage);

            DataSource paperTypeDataSource = HwordApp.DataSourceManager.GetAt("IDD_PaperType");
            // If no table row matches, this default picks the last entry of the paper type data
            // source.
            int tempIndex = paperTypeDataSource.Count - 1;
            Data tempPageSize;

            int pageWidth = 0, pageHeight = 0;
            // The page size arrives in twips and is converted to millimetres before it is compared
            // with the table.
            frame.Marker.GetCurrentPageSize(ref pageWidth, ref pageHeight);

            float realWidth = HwordUnitConverter.ConvertTwipToMilli(pageWidth);
            float realHeight = HwordUnitConverter.ConvertTwipToMilli(pageHeight);
            // The first row within 1 mm on both axes wins. A portrait page of 210.4 by 296.8
            // matches a {210, 297} row; a landscape page is compared with the width and height
            // swapped.
            for (int i = 0; i < PageSizeData.GetLength(0); i++)
            {
                if (!(frame.Marker.IsPagePortrait()))
                {
                    if ((Math.Abs(PageSizeData[i, 0] - realHeight) < 1)
                        && (Math.Abs(PageSizeData[i, 1] - realWidth) < 1))
                    {
                        tempIndex = i;
                        break;
                    }
                }
                else
                {
                    if ((Math.Abs(PageSizeData[i, 0] - realWidth) < 1)
                        && (Math.Abs(PageSizeData[i, 1] - realHeight) < 1))
                    {
                        tempIndex = i;
                        break;
                    }
                }
            }

            tempPageSize = paperTypeDataSource.GetAt(tempIndex);
            string sizeInfo = HwordApp.StringManager.GetString("IDS_PaperSize") + " : " + tempPageSize.Caption;

            int percent = 0;
            // Property 99 selects the zoom text: 2 gives the width string, 1 the fit string, and
            // anything else leads to further property reads.
            HwordApp.Instance.EngineSiteProxy.GetProperty(99u, ref percent);
            string ratio;
            if (percent == 2)
                ratio = HwordApp.StringManager.GetString("IDS_ZoomWidth");
            else if (percent == 1)
                ratio = HwordApp.StringManager.GetString("IDS_ZoomFit");
            else
            {
                int value = 0;
                HwordApp.Instance.EngineSiteProxy.GetProperty(100u, ref value);
                // Property 99 equal to 4 together with property 100 equal to 1 shows the multiple
                // pages string; every other combination shows property 101 as an integer
                // percentage.
                if ((percent == 4) && (value == 1))
                {
                    ratio = HwordApp.StringManager.GetString("IDS_MultiplePages");
                }
                else
                {
                    int zoomRatio = 0;
                    HwordApp.Instance.EngineSiteProxy.GetProperty(101u, ref zoomRatio);
                    StringBuilder strB = new StringBuilder();
                    strB.AppendFormat("{0}%", Math.Round((double)zoomRatio));
                    ratio = strB.ToString();
                }
            }

            string zoomInOutInfo = HwordApp.StringManager.GetString("IDS_ZoomInOut");
            string ratioInfo = string.Format("{0} : {1}", zoomInOutInfo, ratio);

            // For example, this gives "1/3 page  |  " followed by the paper size part, then "  |
            // " and the zoom part.
            label.Caption = string.Format("{0}  |  {1}  |  {2}", pageInfo, sizeInfo, ratioInfo);
        }
    }


    /// <summary>
    /// Context menu entry for the page pane: a fixed caption, a check state from the
    /// StatusbarManager "PageInfo" flag, and the pane's current caption parsed into RightCaption.
    /// </summary>
    class StatusBarPageInfoCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            RightCaptionButton rightCaptionButton = widget as RightCaptionButton;

            if (rightCaptionButton != null)
            {
                ITalretecView talretecView = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarPageInfo");
                // The pane button is looked up by id, so if that pane is missing, RightCaption
                // keeps its previous value.
                rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_Page");
                rightCaptionButton.IsChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("PageInfo"); ;
                Button statusBarButton = talretecView as Button;

                if (statusBarButton != null)
                {
                    string caption = HwordUtil.ParseStatusBarInfo(statusBarButton.Caption);
                    rightCaptionButton.RightCaption = caption;
                }
            }
        }

        /// <summary>
        /// A forced refresh just runs the normal update with flag 0; OnUpdate ignores the flag.
        /// </summary>
        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// Same pattern as the page entry, using the word pane and the "WordInfo" flag.
    /// </summary>
    class StatusBarWordInfoCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            RightCaptionButton rightCaptionButton = widget as RightCaptionButton;

            if (rightCaptionButton != null)
            {
                ITalretecView talretecView = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarWordInfo");
                rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_Word");
                rightCaptionButton.IsChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("WordInfo");
                Button statusBarButton = talretecView as Button;

                if (statusBarButton != null)
                {
                    string caption = HwordUtil.ParseStatusBarInfo(statusBarButton.Caption);
                    rightCaptionButton.RightCaption = caption;
                }
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// The input mode entry copies the pane caption in brackets with a leading space, for example "
    /// [" caption "]".
    /// </summary>
    class StatusBarOverCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            RightCaptionButton rightCaptionButton = widget as RightCaptionButton;

            if (rightCaptionButton != null)
            {
                ITalretecView talretecView = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarOver");
                rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_IndicatorOver");
                rightCaptionButton.IsChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("Over"); ;
                Button statusBarButton = talretecView as Button;

                if (statusBarButton != null)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat(" [{0}]", statusBarButton.Caption);
                    rightCaptionButton.RightCaption = builder.ToString();
                }
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// Same as the input mode entry but for track changes, with no leading space before the
    /// bracket.
    /// </summary>
    class StatusBarTrackChangeCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            RightCaptionButton rightCaptionButton = widget as RightCaptionButton;

            if (rightCaptionButton != null)
            {
                ITalretecView talretecView = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarTrackChange");
                rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_TrackChanges");
                rightCaptionButton.IsChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("TrackChange"); ;
                Button statusBarButton = talretecView as Button;

                if (statusBarButton != null)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("[{0}]", statusBarButton.Caption);
                    rightCaptionButton.RightCaption = builder.ToString();
                }
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// The check state comes from the StatusbarManager "ViewMode" flag; the found buttons are not
    /// read.
    /// </summary>
    class StatusBarViewModeCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            if (button != null)
            {
                ITalretecView[] statusBarButtons = 
                    new ITalretecView[] { HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarZoomWidth"),
                                     HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarFitPage")
                                   };

                bool isChecked = true;
                if (statusBarButtons != null)
                {
                    foreach (ITalretecView statusBarButton in statusBarButtons)
                    {
                        isChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("ViewMode");
                    }
                }
                button.Caption = HwordApp.StringManager.GetFormatString("IDS_SBPaneViewMode");
                button.IsChecked = isChecked;
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// The check state defaults to true and reads the "ZoomSlider" flag only when the slider pane
    /// exists.
    /// </summary>
    class StatusBarZoomSliderCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            if (button != null)
            {
                ITalretecView visibilityItem = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarSlider");
                bool isChecked = true;
                if (visibilityItem != null)
                {
                    isChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("ZoomSlider");
                }

                button.Caption = HwordApp.StringManager.GetFormatString("IDS_SBPaneZoomSlider");
                button.IsChecked = isChecked;
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// The caption is fixed and the check state mirrors the StatusbarManager "ZoomInfo" flag.
    /// </summary>
    class StatusBarZoomInfoCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;

            if (button != null)
            {
                ITalretecView[] visibilityItems = 
                    new ITalretecView[] { HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarZoomDec"),
                                     HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarZoomInc"),
                                     HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarZoomDlg")
                                   };

                bool isChecked = true;
                if (visibilityItems != null)
                {
                    foreach (ITalretecView visibilityItem in visibilityItems)
                    {
                        isChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("ZoomInfo");
                    }
                }

                button.Caption = HwordApp.StringManager.GetFormatString("IDS_ZoomDlg");
                button.IsChecked = isChecked;
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }

    /// <summary>
    /// Reads the keyboard's caps lock state through Windows Forms when it updates, and shows it as
    /// a bracketed set or release string next to the caption.
    /// </summary>
    class StatusBarCapslockCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is Button)
            {
                RightCaptionButton rightCaptionButton = widget as RightCaptionButton;
                bool on = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Capital);

                rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_StatusBarCapsLock");
                if (on)
                {
                    rightCaptionButton.RightCaption = "[" + HwordApp.StringManager.GetString("IDS_STATUS_SET") + "]";
                }
                else
                {
                    rightCaptionButton.RightCaption = "[" + HwordApp.StringManager.GetString("IDS_STATUS_RELEASE") + "]";
                }
                // The check state tracks whether the caps lock pane is enabled in the
                // StatusbarManager, separately from the key state shown on the right.
                rightCaptionButton.IsChecked = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("Capslock");
            }
        }

        protected override void ForcedUpdate(Widget widget)
        {
            OnUpdate(widget, 0);
        }
    }


    /// <summary>
    /// Unlike the other entries, the check state comes from the preview pane's own Visibility
    /// (anything other than Collapse counts as checked), not from the StatusbarManager. It has no
    /// ForcedUpdate override.
    /// </summary>
    class PreviewStatusBarInfoCtxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecView visibilityItem = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_PreviewStatusBarInfo");
            bool isChecked = false;
            
            if (visibilityItem != null)
            {
                isChecked = (visibilityItem.Visibility != AttrType.Visibility.Collapse) ? true : false;
            }

            RightCaptionButton rightCaptionButton = widget as RightCaptionButton;
            rightCaptionButton.Caption = HwordApp.StringManager.GetFormatString("IDS_Page");
            rightCaptionButton.IsChecked = isChecked;
            
            // If the pane is missing or is not a Button, only the caption and check state are set.
            Button statusBarButton = visibilityItem as Button;
            if (statusBarButton != null)
            {
                string caption = HwordUtil.ParseStatusBarInfo(statusBarButton.Caption);
                rightCaptionButton.RightCaption = caption;
            }
        }
    }

    /// <summary>
    /// Shows the caps lock label only while the key is locked and the "Capslock" pane is enabled;
    /// otherwise it is collapsed.
    /// </summary>
    class StatusBarCapslockUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            Label label = widget as Label;
            bool on = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Capital);
            bool isVisibility = HwordFrameManager.Instance.ActiveFrame.StatusbarManager.GetVisible("Capslock");


            if (on && isVisibility != false)
            {
                label.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                label.Visibility = AttrType.Visibility.Collapse;
            } 
            // The separator copies the label's visibility, so it appears and disappears together
            // with the caps lock label.
            ITalretecView view = HwordApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarSeparator5");
            if (view != null)
            {
                view.Visibility = label.Visibility;
            }       
        }
    }
}
