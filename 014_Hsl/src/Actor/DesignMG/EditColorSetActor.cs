/*
 * Dialog actor for editing a theme color set. Before defaults are read, it finds the gallery
 * control that raised the command and stores that control's selected item data in the parameter
 * set. Its nested converter maps between the engine set layout and the dialog set layout. When
 * building the dialog side, the converter also attaches the plugin scheme list and the default
 * scheme list.
 */
using System.Text;
using TalretecParameterSetModule;
using Hsl.Define;
using Hslh = Hsl.Define.HslDef;
using HslAppModule;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.DesignMG {
    class EditColorSetActor : HslDlgActor {
        /// <summary>
        /// Item id under which OnPreGetDefault and OnUpdateEngineSet keep the fetched item data.
        /// The converter reads and writes EditThemeDataItemId instead.
        /// </summary>
        private const int EditThemeItemId = 28672;
        private const int EditThemeDataItemId = 28673;

        /// <summary>
        /// Converts between engine and dialog sets. The dialog set id comes from the constructor,
        /// and OnCreateParameterSetConverter passes 0 for it.
        /// </summary>
        private class CreateThemeColorDlgParameterSetConvert : IParameterSetConverter {
            private int dlgSetId;
            private int engineSetId;
            public CreateThemeColorDlgParameterSetConvert(int dlgSetId, int engineSetId) {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Builds a new dialog set. The theme name and the whole scheme come from the
            /// EditThemeDataItemId item when it exists. Each scheme list is attached only when one
            /// is returned, so any of these parts may be absent.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet) {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                var colorSet = engineSet.GetItemSet(EditThemeDataItemId);
                if (colorSet != null) {
                    dlgSet.SetString((int)EN_PARAM_INDEX.CreateThemeColor_ThemeName, colorSet.GetString((int)EN_ITEM_VALUE_ID.VALUE_THEMECOLOR));
                    dlgSet.SetItemSet((int)EN_PARAM_INDEX.CreateThemeColor_Scheme, colorSet);
                }

                //通过HncParameterArray可以传递一组颜色集
                TalretecParameterArray dk2Lt2Colors = GetColorSchemes((int)EN_GROUP_INDEX.ColorSchema_Plugin);
                // The plugin group's schemes become the Dk2Lt2 list. This step is skipped when
                // GetColorSchemes returned null.
                if (dk2Lt2Colors != null) {
                    dlgSet.SetItemArray((int)EN_PARAM_INDEX.CreateThemeColor_Dk2Lt2, dk2Lt2Colors);
                }

                // The default group's schemes become the Accents list, under the same null rule.
                TalretecParameterArray accentsColors = GetColorSchemes((int)EN_GROUP_INDEX.ColorSchema_Default);
                if (accentsColors != null) {
                    dlgSet.SetItemArray((int)EN_PARAM_INDEX.CreateThemeColor_Accents, accentsColors);
                }

                return dlgSet;
            }

            /// <summary>
            /// Copies each scheme of the given group into an array at the same index. It returns
            /// null instead of an empty array when there is no current frame, no UI helper, or a
            /// count of zero.
            /// </summary>
            public TalretecParameterArray GetColorSchemes(int type) {
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null) return null;

                HslUIHelper uiHelper = frame.GetUIHelper();
                if (uiHelper == null) return null;

                int count = uiHelper.GetColorSchemeCount(type);
                if (count == 0) return null;
                TalretecParameterArray schemeColors = new TalretecParameterArray(count);
                for (int i = 0; i < count; i++) {
                    TalretecParameterSet schemeSet = uiHelper.GetColorScheme(type, i);
                    schemeColors.SetItemSet(i, schemeSet);
                }
                return schemeColors;
            }

            /// <summary>
            /// Returns null when the dialog set has no scheme item. Otherwise it puts that scheme,
            /// as is, under EditThemeDataItemId in a new set that uses the engine set id.
            /// </summary>
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet) {
                if (!dlgSet.ItemExist((int)EN_PARAM_INDEX.CreateThemeColor_Scheme)) return null;

                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                TalretecParameterSet colorSet = dlgSet.GetItemSet((int)EN_PARAM_INDEX.CreateThemeColor_Scheme);
                engineSet.SetItemSet(EditThemeDataItemId, colorSet);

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
            // More than one added datum means the command targets a specific item. The control
            // then comes from AddedDatas[1], and for a multi-select control the index comes from
            // ExecuteIndex rather than SelectedIndex.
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

            // Example: control id "2" with ExecuteIndex 4 fetches GetParameterSet(DocSummaryInfo,
            // 2, 4).
            TalretecParameterSet dataSet = uiHelper.GetParameterSet(ParameterType.DocSummaryInfo, groupIndex, itemIndex);
            set.SetItemSet(EditThemeItemId, dataSet);
        }

        /// <summary>
        /// Group number parsed from the control id, for example "3" gives 3. Any id that
        /// int.TryParse rejects gives -1, which OnPreGetDefault treats as no group.
        /// </summary>
        protected int OnGetGroupIndex(string id) {
            int result = 0;
            if (!int.TryParse(id, out result))
                return -1;
            return result;
        }

        /// <summary>
        /// Reads the item under EditThemeItemId from the actor's own EngineSet property, not from
        /// the argument, and copies it into the given set.
        /// </summary>
        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet) {
            TalretecParameterSet dataSet = EngineSet.GetItemSet(EditThemeItemId);
            engineSet.SetItemSet(EditThemeItemId, dataSet);
        }

        /// <summary>
        /// The converter gets 0 as the dialog set id and this actor's SetId as the engine set id.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter() {
            return new EditColorSetActor.CreateThemeColorDlgParameterSetConvert(0, this.SetId);
        }
    }
}
