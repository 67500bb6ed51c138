/*
 * Dialog actor for editing a theme font set. Before defaults are read, it finds the gallery
 * control that raised the command and stores that control's selected item data in the parameter
 * set. Its nested converter copies the theme name and six fonts between the engine set and the
 * dialog set. The six fonts are heading and body fonts for Chinese, Latin and Japanese text.
 */
using System.Text;
using TalretecParameterSetModule;
using Hsl.Define;
using HslAppModule;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.DesignMG {
    class EditFontActor : HslDlgActor {
        /// <summary>
        /// Item id used by OnPreGetDefault and OnUpdateEngineSet for the fetched item data. The
        /// converter uses EditThemeDataItemId instead.
        /// </summary>
        private const int EditThemeItemId = 28672;
        private const int EditThemeDataItemId = 28673;

        /// <summary>
        /// Two-way field mapping between engine and dialog sets. The dialog set id comes from the
        /// constructor, and OnCreateParameterSetConverter passes 0 for it.
        /// </summary>
        private class CreateThemeFontDlgParameterSetConvert : IParameterSetConverter {
            private int dlgSetId;
            private int engineSetId;
            public CreateThemeFontDlgParameterSetConvert(int dlgSetId, int engineSetId) {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Creates the dialog set and, only when an EditThemeDataItemId item exists, copies
            /// seven strings from it. Otherwise the dialog set is returned empty.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet) {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                var fontSet = engineSet.GetItemSet(EditThemeDataItemId);
                // Each engine value id maps to one dialog index. ToEngineSet uses the same pairs
                // in reverse, so a new font field must be added to both methods.
                if (fontSet != null) {
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_ThemeName, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_ChineseHeadingFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_CHINESE));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_ChineseBodyFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_CHINESE));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_LatinHeadingFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_LATIN));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_LatinBodyFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_LATIN));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_JapaneseHeadingFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_JAPANESE));
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeFont_JapaneseBodyFont, fontSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_JAPANESE));
                }
                return dlgSet;
            }

            /// <summary>
            /// Unlike the color converter, this never returns null. It always builds a new font set
            /// from all seven dialog strings.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet) {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                // The inner font set is tagged with the Theme_ThemeFont item set id and stored
                // under EditThemeDataItemId, where ToDlgSet looks for it.
                TalretecParameterSet fontSet = new TalretecParameterSet((int)EN_ITEM_SET_ID.Theme_ThemeFont);

                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_ThemeName));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_CHINESE, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_ChineseHeadingFont));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_CHINESE, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_ChineseBodyFont));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_LATIN, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_LatinHeadingFont));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_LATIN, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_LatinBodyFont));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_HEADING_JAPANESE, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_JapaneseHeadingFont));
                fontSet.SetString((int)EN_ITEM_VALUE_ID.VALUE_THEMEFONT_BODY_JAPANESE, dlgSet.GetString((int)EN_PARAM_INDEX.CreateThemeFont_JapaneseBodyFont));

                engineSet.SetItemSet(EditThemeDataItemId, fontSet);

                return engineSet;
            }
        }

        /// <summary>
        /// Fetches the selected item's data into set under EditThemeItemId. It returns early and
        /// leaves set unchanged when there is no frame, no editable control, a non-numeric control
        /// id, or no UI helper.
        /// </summary>
        protected override void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args) {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取SelectEditable
            ITalretecSelectEditable editable = null;
            bool addByIndex = false;
            // More than one added datum means a specific item is targeted. The control then comes
            // from AddedDatas[1], and a multi-select control supplies ExecuteIndex in place of
            // SelectedIndex.
            if (args.AddedDatas.Count > 1) {
                addByIndex = true;
            }
            if (addByIndex) {
                editable = args.AddedDatas[1] as ITalretecSelectEditable;
            } else {
                editable = args.Sender as ITalretecSelectEditable;
            }
            if (editable == null) return;

            int groupIndex = OnGetGroupIndex(editable.Id);
            if (groupIndex == -1) return;
            int itemIndex = editable.SelectedIndex;
            if (addByIndex) {
                ITalretecMultiSelectEditable multiEditable = editable as ITalretecMultiSelectEditable;
                if (multiEditable != null) {
                    itemIndex = multiEditable.ExecuteIndex;
                }
            }

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Example: control id "1" with SelectedIndex 0 and one added datum fetches
            // GetParameterSet(DocSummaryInfo, 1, 0).
            TalretecParameterSet dataSet = uiHelper.GetParameterSet(ParameterType.DocSummaryInfo, groupIndex, itemIndex);
            set.SetItemSet(EditThemeItemId, dataSet);
        }

        /// <summary>
        /// Parses the control id as the group number, for example "4" gives 4. A rejected id gives
        /// -1, which OnPreGetDefault treats as no group.
        /// </summary>
        protected int OnGetGroupIndex(string id) {
            int result = 0;
            if (!int.TryParse(id, out result))
                return -1;
            return result;
        }

        /// <summary>
        /// Reads the EditThemeItemId item from the actor's EngineSet property, not from the
        /// argument, and copies it into the given set.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet) {
            TalretecParameterSet dataSet = EngineSet.GetItemSet(EditThemeItemId);
            engineSet.SetItemSet(EditThemeItemId, dataSet);
        }

        /// <summary>
        /// Dialog set id 0 and this actor's SetId go to the converter.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter() {
            return new EditFontActor.CreateThemeFontDlgParameterSetConvert(0, this.SetId);
        }
    }
}
