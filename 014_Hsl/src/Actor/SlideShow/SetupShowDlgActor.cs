/*
 * Drives the slide-show setup dialog. The actor creates a converter that copies settings between
 * the engine's slide-show set and the dialog's set in both directions. On first initialization it
 * hooks a check through HslDRMManagerProxy onto the dialog's commands and gives the dialog a site
 * that resolves stamp icon paths. ToDlgSet gathers cursor, ink, page range, resolution, stamp,
 * subtitle, emphasis, switch and monitor settings, and ToEngineSet writes the edited values back
 * under engine ids. IsSetupStamp, captured when the converter is created, adds a stamp-visible
 * flag to the dialog set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Hsl.Dlg;
using Hsl.Define;
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec;
using TalretecParameterSetModule;

namespace Hsl.Actor.SlideShow
{
    class SetupShowDlgActor : HslDlgActor
    {
        /// <summary>
        /// When true, the converter marks the stamp controls as visible in the dialog set. The bool
        /// is passed by value at converter creation, so a later change does not reach a converter
        /// that already exists.
        /// </summary>
        protected bool IsSetupStamp
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to false. SetupStampDlgActor's constructor runs after this one and sets it to
        /// true.
        /// </summary>
        public SetupShowDlgActor()
        {
            IsSetupStamp = false;
        }

        /// <summary>
        /// The dialog set id is 0 and the engine set id is this actor's SetId. The current
        /// IsSetupStamp value is fixed into the converter here.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new SetupShowDlgParameterSetConvert(0, SetId, IsSetupStamp);
        }

        /// <summary>
        /// IsInit is read before base.OnInit, so the handler and site are attached only on a call
        /// made while the actor was not yet initialized. If base initialization fails, false is
        /// returned before anything is attached.
        /// </summary>
        protected override bool OnInit(HslCommand command)
        {
            bool isInit = IsInit;
            if (!base.OnInit(command))
            {
                return false;
            }
            if (!isInit)
            {
                (Dlg as Talretec.Controls.Views.Dialog).CheckDRMCommand += new Dialog.DRMEventHandler(Dlg_CheckDRMCommand);
                (Dlg as SetupShowDlg).Site = new SetupShowDlgSite();
            }
            return true;
        }

        /// <summary>
        /// Sets Handled to the result of CheckActionExecute for the sending widget's Id and the
        /// frame window handle. When there is no current frame, or the sender is not a Widget,
        /// Handled is false.
        /// </summary>
        void Dlg_CheckDRMCommand(object sender, DRMEventArgs e)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                e.Handled = false;
                return;
            }
            Widget widget = sender as Widget;
            if (null == widget)
            {
                e.Handled = false;
                return;
            }
            bool bRet = HslDRMManagerProxy.GetInstance().CheckActionExecute(widget.Id, frame.FrameWindow.GetWindowHandle(true));
            e.Handled = bRet;
        }

        /// <summary>
        /// Resolves a stamp type number to the file path of its PNG icon.
        /// </summary>
        class SetupShowDlgSite : ISetupShowDlgSite
        {
            /// <summary>
            /// Types 0 to 9 each select one PNG resource id. Any other value, negatives included,
            /// returns string.Empty without building a path.
            /// </summary>
            public string GetStampPath(int type)
            {
                int iResource = 0;
                switch (type)
                {
                    case 0:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_YES;
                        break;
                    case 1:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_NO;
                        break;
                    case 2:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_UP;
                        break;
                    case 3:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_DOWN;
                        break;
                    case 4:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_GOOD;
                        break;
                    case 5:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_HEIGHT;
                        break;
                    case 6:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_MAX_HEIGHT;
                        break;
                    case 7:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_QUESTION;
                        break;
                    case 8:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_SHOW;
                        break;
                    case 9:
                        iResource = (int)HslDef.BmpResource.HSL_PNG_SHOW_STAMP_SPACE;
                        break;
                    default:
                        return string.Empty;
                }
                // The chosen resource id is combined with the PNG resource file type to get the
                // path.
                return HslAppModule.HslBasePath.GetIconFilePath((int)HslDef.HslResourceFileType.HSL_RC_PNG, iResource);
            }
        }

        /// <summary>
        /// Holds the dialog and engine set ids plus the stamp flag captured at creation. ToDlgSet
        /// builds a new dialog set from an engine set, and ToEngineSet builds a new engine set from
        /// the edited dialog set.
        /// </summary>
        class SetupShowDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            bool m_IsSetupStamp;
            public SetupShowDlgParameterSetConvert(int dlgSetId, int engineSetId, bool isSetupStamp)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                m_IsSetupStamp = isSetupStamp;
            }

            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet dlgSet = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);
                // The engine play type travels in the dialog-type slot, and ToEngineSet reads it
                // back from the same slot.
                dlgSet.SetInt((uint)HslDef.HslDialogType.HSL_PROPERTY_DLG_TYPE, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_PLAY_TYPE));
                // STAMP_VISIBLE = 1 is added only for the stamp flavour of the dialog; otherwise
                // the item is absent from the set.
                if (m_IsSetupStamp)
                {
                    dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.STAMP_VISIBLE, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, 1);
                }
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_COLOR, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_ARROW_COLOR));
                dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_WIDTH, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, engineSet.GetUInt((int)HslDef.SlideShowIds.IDC_ARROW_WIDTH_STYLE));
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_INDEX, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_CURSOR_STYLE));
                // The custom cursor sub-set is stored under CURSOR_SET as the same object
                // GetItemSet returned. No separate copy is made here.
                TalretecParameterSetModule.TalretecParameterSet cursorSet = engineSet.GetItemSet((int)HslDef.SlideShowIds.IDC_CUSTOM_PEN_CURSOR);
                TalretecParameterSetModule.TalretecParameterSet dlgCusorSet = cursorSet;
                dlgSet.SetItemSet((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_SET, dlgCusorSet);
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.INK_WIDTH_INDEX, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_INK_WIDTH_STYLE_INDEX));
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_TYPE));
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_TYPE, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_SHOW_TYPE));
                // curIndex, read from IDC_SHOW_PAGE_RANGE, is the base for both range ends below.
                // It is also passed to the dialog as PAGE_NOW.
                int curIndex = engineSet.GetUInt((int)HslDef.SlideShowIds.IDC_SHOW_PAGE_RANGE);
                dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.PAGE_NOW, 8, curIndex);
                int totalPageCount = engineSet.GetInt((int)HslDef.SlideShowIds.IDC_TOTAL_SHOW_PAGE);
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.PAGE_COUNT, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, totalPageCount);
                int startPageIndex = 0;
                int endPageIndex = 0;
                // For a page-range show, the stored start and end are offsets added to curIndex.
                // For any other range type, the range runs from curIndex across all pages; for
                // example, curIndex 1 with 10 pages gives 1 to 10.
                if (engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_SHOW_TYPE) == (int)HslDef.HslPresentationRangeType.HSL_PR_TYPE_RANGE)
                {
                    startPageIndex = curIndex + engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_START_INDEX);
                    endPageIndex = curIndex + engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_END_INDEX);
                }
                else
                {
                    startPageIndex = curIndex;
                    endPageIndex = curIndex + totalPageCount - 1;
                }
                // Both ends are capped at the page count. Example: curIndex 1 with offsets 2 and
                // 12 over 10 pages gives 3 and 13, and the end is capped to 10.
                startPageIndex = Math.Min(startPageIndex, totalPageCount);
                endPageIndex = Math.Min(endPageIndex, totalPageCount);
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_START_INDEX, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, startPageIndex);
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_END_INDEX, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, endPageIndex);

                //自定义放映
                if (engineSet.ItemExist((int)HslDef.SlideShowIds.IDC_SHOW_CUNSTOM_INDEX))
                {
                    // The custom show index is copied only when the engine set has one; otherwise
                    // CUSTOM_INDEX is absent from the dialog set.
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.CUSTOM_INDEX, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_CUNSTOM_INDEX));
                }
                // The dialog's resolution value is one more than the engine's, and ToEngineSet
                // subtracts the 1 again. Engine 0 shows as 1 and returns as 0.
                dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.RESOLUTION, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_RESOLUTION_TYPE) + 1);
                dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.PROGRESS_POSITION, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_PROGRESS_POSITION));
                // Stamp position is a nested set whose items 16385 and 16386 feed the horizontal
                // and vertical state. When the nested set is missing, both dialog items are left
                // out.
                TalretecParameterSetModule.TalretecParameterSet stampPos = engineSet.GetItemSet((int)HslDef.SlideShowIds.IDC_SHOW_STAMP_POSITION);
                if (null != stampPos)
                {
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.STAMP_POSITION_HSTATE, (uint)TalretecParameterSetType.HST_INT, stampPos.GetInt(16385));
                    dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.STAMP_POSITION_VSTATE, 8, stampPos.GetInt(16386));
                }
                dlgSet.SetUInt((uint)HslDef.HslSetUpShowDlgControlID.SHOW_MONITOR, (uint)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, engineSet.GetInt((int)HslDef.SlideShowIds.IDC_SHOW_MONITOR));
                // Subtitle and emphasis styles share one layout: 16385 text, 16386 opacity, 16388
                // fade-in, 16387 fade-out and 16389 color. ToEngineSet uses the same pairing when
                // it rebuilds them.
                TalretecParameterSetModule.TalretecParameterSet subtitleStyleSet = engineSet.GetItemSet((int)HslDef.SlideShowIds.IDC_SUBTITLE_STYLE);
                if (null != subtitleStyleSet)
                {
                    dlgSet.SetString((uint)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_TEXT, subtitleStyleSet.GetString(16385));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_OPACITY, (uint)TalretecParameterSetType.HST_INT, subtitleStyleSet.GetInt(16386));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_FADE_IN, (uint)TalretecParameterSetType.HST_INT, subtitleStyleSet.GetInt(16388));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_FADE_OUT, (uint)TalretecParameterSetType.HST_INT, subtitleStyleSet.GetInt(16387));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_COLOR, (uint)TalretecParameterSetType.HST_INT, subtitleStyleSet.GetInt(16389));
                }

                TalretecParameterSetModule.TalretecParameterSet emphasisStyleSet = engineSet.GetItemSet((int)HslDef.SlideShowIds.IDC_EMPHASIS_STYLE);
                if (null != emphasisStyleSet)
                {
                    dlgSet.SetString((uint)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_TEXT, emphasisStyleSet.GetString(16385));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_OPACITY, (uint)TalretecParameterSetType.HST_INT, emphasisStyleSet.GetInt(16386));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_FADE_IN, (uint)TalretecParameterSetType.HST_INT, emphasisStyleSet.GetInt(16388));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_FADE_OUT, (uint)TalretecParameterSetType.HST_INT, emphasisStyleSet.GetInt(16387));
                    dlgSet.SetInt((uint)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_COLOR, (uint)TalretecParameterSetType.HST_INT, emphasisStyleSet.GetInt(16389));
                }
                // With no current frame or UI helper, the set returns here without the switch
                // array, the monitor list or the current monitor info.
                HslFrame frame = HslApp.Instance.Current;
                if (null == frame)
                {
                    return dlgSet;
                }
                HslUIHelper uiHelper = frame.GetUIHelper();
                if (null == uiHelper)
                {
                    return dlgSet;
                }
                TalretecParameterSetModule.TalretecParameterSet switchSet = engineSet.GetItemSet((int)HslDef.SlideShowIds.IDC_SWIITCH_SHOW);
                if (null != switchSet)
                {
                    // The switch settings are the array under item 16384 of the nested switch set.
                    // They are copied only when that set exists.
                    TalretecParameterSetModule.TalretecParameterArray switchArray = switchSet.GetItemArray(16384);
                    dlgSet.SetItemArray((int)HslDef.HslSetUpShowDlgControlID.SWITCH, switchArray);
                }
                // Each monitor description goes into the array at its position in the list, so the
                // array length equals the number of descriptions.
                List<string> monitorInfoDescList = uiHelper.GetMonitorInfoDesc();
                TalretecParameterSetModule.TalretecParameterArray monitorInfoArray = new TalretecParameterSetModule.TalretecParameterArray(monitorInfoDescList.Count);
                int i = 0;
                foreach (string info in monitorInfoDescList)
                {
                    monitorInfoArray.SetString(i++, info);
                }
                dlgSet.SetItemArray((uint)HslDef.HslSetUpShowDlgControlID.MONITOR_INFO_LIST, monitorInfoArray);
                // The current monitor info set comes from the UI helper with -1 for both index
                // arguments and is stored as returned.
                TalretecParameterSetModule.TalretecParameterSet currentMonitorInfo = uiHelper.GetParameterSet(HslAppModule.ParameterType.HSL_PARAM_MONITOR_INFO_SET, -1, -1);
                dlgSet.SetItemSet((uint)HslDef.HslSetUpShowDlgControlID.CURRENT_MONITOR_INFO, currentMonitorInfo);

                return dlgSet;

            }

            /// <summary>
            /// Builds a fresh engine set from the dialog. STAMP_VISIBLE, PAGE_NOW, PAGE_COUNT, the
            /// monitor list and the switch array are not written back.
            /// </summary>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet engineSet = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_SHOW_PLAY_TYPE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslDialogType.HSL_PROPERTY_DLG_TYPE));
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_ARROW_COLOR, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_COLOR));
                engineSet.SetUInt((int)HslDef.SlideShowIds.IDC_ARROW_WIDTH_STYLE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, dlgSet.GetUInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_WIDTH));
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_CURSOR_STYLE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_INDEX));
                // The cursor sub-set from the dialog is stored as GetItemSet returns it.
                engineSet.SetItemSet((int)HslDef.SlideShowIds.IDC_CUSTOM_PEN_CURSOR, dlgSet.GetItemSet((uint)HslDef.HslSetUpShowDlgControlID.CURSOR_SET));
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_INK_WIDTH_STYLE_INDEX, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.INK_WIDTH_INDEX));
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_SHOW_TYPE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE));
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_RANGE_SHOW_TYPE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_TYPE));
                // The range type just written decides which extra items follow. A page range gets
                // start and end indexes, a custom show gets its custom index, and any other type
                // gets neither.
                if (engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_SHOW_TYPE) == (int)HslDef.HslPresentationRangeType.HSL_PR_TYPE_RANGE)
                {
                    // The dialog's start and end values are copied back unchanged.
                    engineSet.SetInt((int)HslDef.SlideShowIds.IDC_RANGE_START_INDEX, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_START_INDEX));
                    engineSet.SetInt((int)HslDef.SlideShowIds.IDC_RANGE_END_INDEX, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.RANGE_END_INDEX));
                }
                else if (engineSet.GetInt((int)HslDef.SlideShowIds.IDC_RANGE_SHOW_TYPE) == (int)HslDef.HslPresentationRangeType.HSL_PR_TYPE_CUSTOM)
                {
                    engineSet.SetInt((int)HslDef.SlideShowIds.IDC_SHOW_CUNSTOM_INDEX, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.CUSTOM_INDEX));
                }
                // Reverses the +1 from ToDlgSet, so dialog resolution 1 becomes engine value 0.
                engineSet.SetInt((int)HslDef.SlideShowIds.IDC_SHOW_RESOLUTION_TYPE, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_INT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.RESOLUTION) - 1);
                // The stamp position set, id 569, is always created and stored, even when ToDlgSet
                // found no stamp position in the engine set.
                TalretecParameterSetModule.TalretecParameterSet stampPos = new TalretecParameterSetModule.TalretecParameterSet(569);
                stampPos.SetInt(16385, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.STAMP_POSITION_HSTATE));
                stampPos.SetUInt(16386, 8, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.STAMP_POSITION_VSTATE));
                engineSet.SetItemSet((int)HslDef.SlideShowIds.IDC_SHOW_STAMP_POSITION, stampPos);
                engineSet.SetUInt((int)HslDef.SlideShowIds.IDC_SHOW_PROGRESS_POSITION, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.PROGRESS_POSITION));
                engineSet.SetUInt((int)HslDef.SlideShowIds.IDC_SHOW_MONITOR, (int)TalretecParameterSetModule.TalretecParameterSetType.HST_UINT, dlgSet.GetInt((uint)HslDef.HslSetUpShowDlgControlID.SHOW_MONITOR));
                // The subtitle and emphasis sets are both created with set id 570 and always
                // stored. They use the same item numbering ToDlgSet read them with.
                TalretecParameterSetModule.TalretecParameterSet subtitleStyleSet = new TalretecParameterSetModule.TalretecParameterSet(570);
                subtitleStyleSet.SetString(16385, dlgSet.GetString((int)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_TEXT));
                subtitleStyleSet.SetInt(16386, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_OPACITY));
                subtitleStyleSet.SetInt(16388, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_FADE_IN));
                subtitleStyleSet.SetInt(16387, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_FADE_OUT));
                subtitleStyleSet.SetInt(16389, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.SUBTITLE_STYLE_COLOR));
                engineSet.SetItemSet((int)HslDef.SlideShowIds.IDC_SUBTITLE_STYLE, subtitleStyleSet);

                TalretecParameterSetModule.TalretecParameterSet emphasisStyleSet = new TalretecParameterSetModule.TalretecParameterSet(570);
                emphasisStyleSet.SetString(16385, dlgSet.GetString((int)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_TEXT));
                emphasisStyleSet.SetInt(16386, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_OPACITY));
                emphasisStyleSet.SetInt(16388, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_FADE_IN));
                emphasisStyleSet.SetInt(16387, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_FADE_OUT));
                emphasisStyleSet.SetInt(16389, (int)TalretecParameterSetType.HST_INT, dlgSet.GetInt((int)HslDef.HslSetUpShowDlgControlID.EMPHASIS_STYLE_COLOR));
                engineSet.SetItemSet((int)HslDef.SlideShowIds.IDC_EMPHASIS_STYLE, emphasisStyleSet);

                return engineSet;
            }
        }
    }
}
