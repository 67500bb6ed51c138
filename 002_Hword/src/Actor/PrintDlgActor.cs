/*
 * Drives the print dialog. A custom converter copies print options, including nested section-range
 * arrays, between engine ids and dialog ids, and adds a preview status derived from the active
 * frame. Two handlers serve the dialog: one checks a typed page range with the document's marker,
 * and the other saves the current settings and switches the frame into preview mode. After a
 * successful execute, the active view is told to draw its content again.
 */
using System.Windows;

using Talretec.Controls;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    class PrintDlgActor : HwordDlgActor
    {
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // A hand-written converter is needed because some items change id or type between the
            // sides, the section ranges are nested arrays, and some items exist on one side only.
            return new PrintDlgParameterSetConvert((int)HwordDlgSetId.HIDP_HWP_CLASS_PRINT, SetId);
        }

        /// <summary>
        /// Converts the dialog's current set to engine ids and passes it to
        /// SerializePrintSettingData with true. Only then does it start preview, so the preview
        /// frame can use the settings just stored. If there is no active frame, nothing happens.
        /// </summary>
        private void PrintDlgActor_ExecutePreview(object sender, System.Windows.RoutedEventArgs e)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

            if (frame == null)
                return;

            TalretecParameterSet engineSet = ParameterSetConverter.ToEngineSet(Dlg.Set);
            // 저장
            frame.FrameProxy.GetUIHelper().SerializePrintSettingData(engineSet, true);

            // 미리보기
            HwordFrameManager.Instance.ActiveFrame.StartPreviewFrameMode();
        }

        /// <summary>
        /// Checks the range text typed in the dialog with the document marker. Invalid text shows a
        /// warning and sets result to false; valid text sets it to true. With no frame or null
        /// args, result is left as the dialog set it.
        /// </summary>
        private void PrintDlgActor_CheckPrintRange(object sender, Talretec.Office.Dlg.PrintDlg_HWord.CheckPrintRangeEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            if (args != null)
            {
                string rangeText = args.rangeText;

                if (!frame.Marker.IsValidPrintRange(rangeText))
                {
                    HwordApp.Framework.WarningMessageUsingKey("IDS_INVALID_PRINT_RANGE_STRING");
                    args.result = false;
                    return;
                }
                args.result = true;
            }
        }

        /// <summary>
        /// 执行设置，如果用户点击确定，执行设置操作。
        /// </summary>
        /// <param name="set">参数集。</param>
        /// <returns>是否成功。</returns>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            // The view is told to draw content only when the base execute succeeded and a frame is
            // active. In every case the base result is returned unchanged.
            bool ret = base.OnExecute(set);
            if (ret)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                if (frame == null)
                    return ret;

                frame.ActiveView.GetViewProxy().SetDrawContent(true);
            }

            return ret;
        }

        #region Private
        /// <summary>
        /// Copies each print item only when it is present in the source set, so an item the source
        /// lacks stays absent in the target instead of being written with a default value.
        /// </summary>
        private class PrintDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Class ids for the new top-level sets: dialog-side for ToDlgSet and engine-side for
            /// ToEngineSet.
            /// </summary>
            private int dlgSetId;
            private int engineSetId;

            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Builds the dialog-side set from the engine's print settings. Plain items keep their
            /// type, RANGE_SECTION is rebuilt level by level under dialog ids, and PREVIEW_STATUS
            /// is computed from the active frame rather than copied.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGEOPTION))
                {
                    // The range option is a UL value on both sides. The page-which items below are
                    // read with GetUInt and written as DW.
                    dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGEOPTION, (int)TalretecParameterInfo.UL, engineSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGEOPTION));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGEWHICH))
                {
                    dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGEWHICH, (int)TalretecParameterInfo.DW, engineSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGEWHICH));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIES))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIES, (int)TalretecParameterInfo.I, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIES));
                }
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIESPERPAGE))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIESPERPAGE, (int)TalretecParameterInfo.I, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIESPERPAGE));
                }
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGESIZEOPTION))
                {
                    // The page size option is read as an int and written with WI. The copies items
                    // above use I.
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGESIZEOPTION, (int)TalretecParameterInfo.WI, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGESIZEOPTION));
                }

                // RANGE_SECTION is an array of sub-sets, and each sub-set may hold its own
                // SECTION_ARRAY. For example, an engine array of 2 entries whose first entry holds
                // 3 sections becomes a dialog array of 2 sub-sets, the first carrying its own
                // array of 3 items.
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION))
                {
                    TalretecParameterArray subSetArray = engineSet.GetItemArray((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION);
                    TalretecParameterSet subSet = null;
                    // The dialog array is sized to the engine count, and index i in the engine
                    // always maps to index i in the dialog, so order is preserved.
                    TalretecParameterArray subSetArrayDlg = new TalretecParameterArray(subSetArray.GetCount());

                    for (int i = 0; i < subSetArray.GetCount(); i++)
                    {
                        TalretecParameterSet subSetDlg = new TalretecParameterSet((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_ITEM);

                        subSet = subSetArray.GetItemSet(i);

                        // The range string and page-which are copied into the sub-set only when
                        // present, as at the top level.
                        if (subSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE))
                        {
                            string sectionStr = subSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE);
                            subSetDlg.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_STR_RANGE, sectionStr);
                        }

                        if (subSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH))
                        {
                            int pageWhich = subSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH);
                            subSetDlg.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_PAGEWHICH, (int)TalretecParameterInfo.DW, pageWhich);
                        }

                        if (subSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY))
                        {
                            TalretecParameterArray sectionArray = subSet.GetItemArray((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY);
                            TalretecParameterSet sectionSet = null;
                            TalretecParameterArray sectionArrayDlg = new TalretecParameterArray(sectionArray.GetCount());

                            for (int j = 0; j < sectionArray.GetCount(); j++)
                            {
                                sectionSet = sectionArray.GetItemSet(j);
                                TalretecParameterSet sectionSetDlg = new TalretecParameterSet((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM);

                                // Inside a section entry, the text, page, line and position are
                                // read without an ItemExist check, so every entry of the engine's
                                // section array is expected to carry all four.
                                string sectionText = sectionSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT);
                                sectionSetDlg.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_SECTION_TEXT, sectionText);

                                int page = sectionSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE);
                                sectionSetDlg.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_PAGE, (int)TalretecParameterInfo.DW, page);

                                int line = sectionSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE);
                                sectionSetDlg.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_LINE, (int)TalretecParameterInfo.DW, line);

                                int pos = sectionSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS);
                                sectionSetDlg.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY_ITEM_POS, (int)TalretecParameterInfo.DW, pos);

                                // Each temporary set and array is disposed right after it is
                                // stored into its parent: section items into the section array,
                                // that array into the sub-set, and the sub-set into the top-level
                                // array.
                                sectionArrayDlg.SetItemSet(j, sectionSetDlg);
                                sectionSetDlg.Dispose();
                                sectionSetDlg = null;
                            }
                            subSetDlg.SetItemArray((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION_SECTION_ARRAY, sectionArrayDlg);
                            sectionArrayDlg.Dispose();
                            sectionArrayDlg = null;
                        }
                        subSetArrayDlg.SetItemSet(i, subSetDlg);
                        subSetDlg.Dispose();
                        subSetDlg = null;
                    }
                    dlgSet.SetItemArray((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SECTION, subSetArrayDlg);
                    subSetArrayDlg.Dispose();
                    subSetArrayDlg = null;
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE))
                {
                    dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE, (int)TalretecParameterInfo.DW, engineSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH))
                {
                    dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH, (int)TalretecParameterInfo.DW, engineSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS))
                {
                    dlgSet.SetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS, (int)TalretecParameterInfo.DW, engineSet.GetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_FILENAME))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_FILENAME, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_FILENAME));
                }

                // The engine item SEPARATED becomes the dialog item RANGE_SEPARATED; ToEngineSet
                // maps it back the same way.
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_SEPARATED))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SEPARATED, (int)TalretecParameterInfo.WI, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_SEPARATED));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_STR_RESULT))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_STR_RESULT, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_STR_RESULT));
                }

                // The engine's OUTPUT string fills two dialog items, OUTPUT and OUTPUT_POST, with
                // the same value.
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT));
                }
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_POST, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT));
                }
                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX1))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX1, (int)TalretecParameterInfo.WI, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX1));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX2))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX2, (int)TalretecParameterInfo.WI, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX2));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX3))
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX3, (int)TalretecParameterInfo.WI, engineSet.GetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX3));
                }

                if (engineSet.ItemExist((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT_DIO))
                {
                    dlgSet.SetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_DIO, engineSet.GetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT_DIO));
                }

                // Preview status is 0 when the frame window is hidden or the frame is already in
                // preview mode, and 1 otherwise. The active frame is read directly here, so the
                // converter expects one to exist.
                if (HwordFrameManager.Instance.ActiveFrame.FrameWindow.IsVisible() == false)
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PREVIEW_STATUS, (int)TalretecParameterInfo.WI, 0);
                }
                else
                {
                    dlgSet.SetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PREVIEW_STATUS, (int)TalretecParameterInfo.WI, HwordFrameManager.Instance.ActiveFrame.IsPreviewFrameMode() ? 0 : 1);
                }

                return dlgSet;
            }

            /// <summary>
            /// Reverses ToDlgSet for the shared items, with the same existence checks and type
            /// codes. It does not rebuild RANGE_SECTION or PREVIEW_STATUS, and it adds three
            /// dialog-only items at the end.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                #region 同样绑定的参数
                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGEOPTION))
                {
                    engineSet.SetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGEOPTION, (int)TalretecParameterInfo.UL, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGEOPTION));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_RANGE, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGEWHICH))
                {
                    engineSet.SetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGEWHICH, (int)TalretecParameterInfo.DW, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGEWHICH));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIES))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIES, (int)TalretecParameterInfo.I, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIES));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIESPERPAGE))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_COPIESPERPAGE, (int)TalretecParameterInfo.I, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_COPIESPERPAGE));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGESIZEOPTION))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PAGESIZEOPTION, (int)TalretecParameterInfo.WI, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PAGESIZEOPTION));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS))
                {
                    engineSet.SetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS, (int)TalretecParameterInfo.DW, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_PRINT_OPEN_STATUS));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE))
                {
                    engineSet.SetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE, (int)TalretecParameterInfo.DW, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_COUNTPERPAGE));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH))
                {
                    engineSet.SetUInt((int)HwordEngineSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH, (int)TalretecParameterInfo.DW, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_OPEN_PAGEWHICH));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_FILENAME))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_FILENAME, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_FILENAME));
                }

                // The dialog item RANGE_SEPARATED goes back to the engine item SEPARATED.
                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SEPARATED))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_SEPARATED, (int)TalretecParameterInfo.WI, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_RANGE_SEPARATED));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_STR_RESULT))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_STR_RESULT, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_STR_RESULT));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT));
                }

                // OUTPUT_POST is written to the same engine OUTPUT item after OUTPUT. When both
                // exist in the dialog set, OUTPUT_POST's value is the one the engine receives.
                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_POST))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_POST));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX1))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX1, (int)TalretecParameterInfo.WI, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX1));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX2))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX2, (int)TalretecParameterInfo.WI, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX2));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX3))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_CHECKBOX3, (int)TalretecParameterInfo.WI, dlgSet.GetInt((int)HwordDlgSetId.HIDP_HWP_PRINT_CHECKBOX3));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_DIO))
                {
                    engineSet.SetString((int)HwordEngineSetId.HIDP_HWP_PRINT_OUTPUT_DIO, dlgSet.GetString((int)HwordDlgSetId.HIDP_HWP_PRINT_OUTPUT_DIO));
                }

                #endregion
                #region 独有的参数
                // These three items are read from the dialog with GetUInt and stored through
                // SetInt with type CH. ToDlgSet never writes them, so they only flow from the
                // dialog to the engine.
                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_DH))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_DH, (int)TalretecParameterInfo.CH, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_DH));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_HNSH))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_HNSH, (int)TalretecParameterInfo.CH, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_HNSH));
                }

                if (dlgSet.ItemExist((int)HwordDlgSetId.HIDP_HWP_PRINT_YDXZWHDB))
                {
                    engineSet.SetInt((int)HwordEngineSetId.HIDP_HWP_PRINT_YDXZWHDB, (int)TalretecParameterInfo.CH, dlgSet.GetUInt((int)HwordDlgSetId.HIDP_HWP_PRINT_YDXZWHDB));
                }
                #endregion

                return engineSet;
            }
        }
        #endregion
    }
}
