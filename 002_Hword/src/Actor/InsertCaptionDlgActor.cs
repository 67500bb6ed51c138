/*
 * Backs the insert-caption dialog. OnInit registers delegates through which the dialog reads and
 * edits caption labels held in labelInfoMap, and it seeds that map from the RecentManager's
 * caption label list. Each label keeps a position, an engine numbering style and an exclude-label
 * flag. SelToStyle and StyleToSel translate between dialog list indexes and engine styles. The
 * nested converter builds the dialog's starting set and turns the final choices into the engine
 * set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hword.Dlg;
using HwordAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hword.Actor
{
    class InsertCaptionDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new InsertCaptionDlgParameterSetConvert(0, SetId, this);
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool result = base.OnInit(command);
            // Delegates are registered before the labels are loaded, and both steps run only when
            // the base setup succeeded.
            if (result == true)
            {
                InitEventHandler();
                InitLabelInfo();
            }

            return result;
        }

        void InitEventHandler()
        {
            ((InsertCaptionDlg)Dlg).AddLabelInfoDelegator += new InsertCaptionDlg.AddLabelInfoHandler(this.AddLabelInfo);
            ((InsertCaptionDlg)Dlg).RemoveLabelInfoDelegator += new Func<string, bool>(this.RemoveLabelInfo);
            ((InsertCaptionDlg)Dlg).UpdateLabelInfoDelegator += new InsertCaptionDlg.UpdateLabelInfoHandler(this.UpdateLabelInfo);
            ((InsertCaptionDlg)Dlg).LabelListDelegator += new Func<List<string>>(this.GetLabelLists);
            ((InsertCaptionDlg)Dlg).CaptionNameDelegator += new InsertCaptionDlg.CaptionNameHandler(this.GetCaptionName);
            ((InsertCaptionDlg)Dlg).CaptionPositionDelegator += new Func<string, int>(this.GetCaptionPosition);
            ((InsertCaptionDlg)Dlg).CaptionNumberingStyleDelegator += new Func<string, int>(this.GetCaptionNumberingStyle);
            ((InsertCaptionDlg)Dlg).CaptionExcludeLabelDelegator += new Func<string, bool>(this.GetCaptionExcludeLabel);
            ((InsertCaptionDlg)Dlg).SelectionLabelDelegator += GetLabelBySelection;
            ((InsertCaptionDlg)Dlg).LoadLastLabelDelegator += LoadLastLabelFromRecentInfo;
            ((InsertCaptionDlg)Dlg).SaveLastLabelDelegator += SaveLastLabelToRecentInfo;
        }

        void InitLabelInfo()
        {
            // Positions 0, 1 and 2 of the recent manager's caption labels are set to these three
            // strings on every init.
            string label = HwordApp.StringManager.GetString("IDS_Figure");
            HwordApp.RecentManager.SetCaptionLabel(0, label);

            label = HwordApp.StringManager.GetString("IDS_Equation");
            HwordApp.RecentManager.SetCaptionLabel(1, label);

            label = HwordApp.StringManager.GetString("IDS_ShadingApplyToTable");
            HwordApp.RecentManager.SetCaptionLabel(2, label);

            // Every non-null stored label enters the map with position 1, decimal numbering and
            // the label shown. A null or empty list adds nothing.
            List<string> labelList = HwordApp.RecentManager.GetCaptionLabelList();
            if (labelList != null && labelList.Count != 0)
            {
                for (int i = 0, size = labelList.Count; i < size; ++i)
                {
                    label = labelList[i];
                    if (label != null)
                    {
                        this.AddLabelInfo(label, 1, false);
                    }
                }
            }
        }

        /// <summary>
        /// An existing label keeps its stored values. A new label gets the given position and
        /// exclude flag with FMT_DECIMAL, which is both engine style 0 and list index 0. The label
        /// is passed to RecentManager.AddCaptionLabel in either case.
        /// </summary>
        private void AddLabelInfo(string label, int position, bool excludeLabel)
        {
            if (!labelInfoMap.ContainsKey(label))
            {
                // This struct local needs no initializer, because all three fields are assigned
                // before it is used.
                LabelInfo labelInfo;
                labelInfo.position = position;
                labelInfo.numberingStyle = (int)NUMBERING_STYLE.FMT_DECIMAL;
                labelInfo.excludeLabel = excludeLabel;

                labelInfoMap.Add(label, labelInfo);
            }

            HwordApp.RecentManager.AddCaptionLabel(label);
        }

        /// <summary>
        /// A null label is ignored; other labels are added with position 1 and the label shown.
        /// </summary>
        void AddLabelInfo(string label)
        {
            if (label != null)
            {
                this.AddLabelInfo(label, 1, false);
            }
        }

        /// <summary>
        /// Returns false without changing anything when the label is null or the map is empty.
        /// Otherwise the label is removed from the recent list and the map, and the result tells
        /// whether the map held it.
        /// </summary>
        private bool RemoveLabelInfo(string label)
        {
            if (label != null && labelInfoMap != null && labelInfoMap.Count != 0)
            {
                HwordApp.RecentManager.RemoveCaptionLabel(label);
                return labelInfoMap.Remove(label);
            }

            return false;
        }

        /// <summary>
        /// Only arguments that have a value are applied, and an unknown label or an empty map
        /// changes nothing. numberingStyle arrives as a list index and is stored as an engine
        /// style; for example, index 1 is stored as 14.
        /// </summary>
        private void UpdateLabelInfo(string label, int? position, int? numberingStyle, bool? excludeLabel)
        {
            if (label != null && labelInfoMap != null && labelInfoMap.Count != 0)
            {
                LabelInfo labelInfo = new LabelInfo();
                if (!labelInfoMap.TryGetValue(label, out labelInfo))
                {
                    return;
                }

                if (position.HasValue)
                {
                    labelInfo.position = position.Value;
                }

                if (numberingStyle.HasValue)
                {
                    labelInfo.numberingStyle = this.SelToStyle(numberingStyle.Value);
                }

                if (excludeLabel.HasValue)
                {
                    labelInfo.excludeLabel = excludeLabel.Value;
                }

                // LabelInfo is a struct, so TryGetValue returned a copy, and writing it back is
                // what keeps the edits.
                labelInfoMap[label] = labelInfo;
            }
        }

        /// <summary>
        /// Returns a new list of the map's keys in the dictionary's enumeration order.
        /// </summary>
        private List<string> GetLabelLists()
        {
            List<string> labelList = new List<string>();
            foreach (string label in labelInfoMap.Keys)
            {
                labelList.Add(label);
            }

            return labelList;
        }

        /// <summary>
        /// Gets the numbering text for this label in the chosen style from the active frame's
        /// Marker, then prefixes the label and a space unless the label is excluded. For example,
        /// label "L" with numbering "2" gives "L 2", or just "2" when excluded.
        /// </summary>
        private string GetCaptionName(string label, int numberStyleIndex, bool isExcludeLabel)
        {
            HwordFrame frame = Hword.HwordFrameManager.Instance.ActiveFrame;
            string acutalNumbering = frame.Marker.GetCaptionLabel(label, this.SelToStyle(numberStyleIndex));

            // 라벨 이름을 제외하는 경우
            string result;
            if (isExcludeLabel == true)
            {
                result = acutalNumbering;
            }
            else
            {
                result = label + " " + acutalNumbering;
            }

            return result;
        }

        /// <summary>
        /// Returns -1 for a label that is not in the map.
        /// </summary>
        private int GetCaptionPosition(string label)
        {
            LabelInfo labelInfo;
            if (labelInfoMap.TryGetValue(label, out labelInfo))
            {
                return labelInfo.position;
            }

            return -1;
        }

        /// <summary>
        /// Converts the stored engine style back to a list index, and an unknown label gives -1.
        /// </summary>
        private int GetCaptionNumberingStyle(string label)
        {
            LabelInfo labelInfo;
            if (labelInfoMap.TryGetValue(label, out labelInfo))
            {
                return this.StyleToSel(labelInfo.numberingStyle);
            }

            return -1;
        }

        private bool GetCaptionExcludeLabel(string label)
        {
            LabelInfo labelInfo;
            if (labelInfoMap.TryGetValue(label, out labelInfo) && labelInfo.excludeLabel == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Translates a dialog list index into an engine numbering style in NUMBERING_STYLE order;
        /// for example, index 4 gives 2 (FMT_LOWER_ROMAN). Indexes outside 0 to 10 fall back to 0.
        /// </summary>
        int SelToStyle(int listIndex)
        {
            int engineStyle;

            switch (listIndex)
            {
                case 0: engineStyle = 0; break;
                case 1: engineStyle = 14; break;
                case 2: engineStyle = 4; break;
                case 3: engineStyle = 3; break;
                case 4: engineStyle = 2; break;
                case 5: engineStyle = 1; break;
                case 6: engineStyle = 9; break;
                case 7: engineStyle = 24; break;
                case 8: engineStyle = 25; break;
                case 9: engineStyle = 41; break;
                case 10: engineStyle = 42; break;
                default: engineStyle = 0; break;
            }

            return engineStyle;
        }

        /// <summary>
        /// Reverses SelToStyle; for example, style 2 gives index 4. A style missing from the table
        /// gives index 0, which shows as decimal.
        /// </summary>
        int StyleToSel(int engineStyle)
        {
            int listIndex;
            switch (engineStyle)
            {
                case 0: listIndex = 0; break;
                case 14: listIndex = 1; break;
                case 4: listIndex = 2; break;
                case 3: listIndex = 3; break;
                case 2: listIndex = 4; break;
                case 1: listIndex = 5; break;
                case 9: listIndex = 6; break;
                case 24: listIndex = 7; break;
                case 25: listIndex = 8; break;
                case 41: listIndex = 9; break;
                case 42: listIndex = 10; break;
                default: listIndex = 0; break;
            }

            return listIndex;
        }

        /// <summary>
        /// Suggests a label from what is selected in the active frame. A table, row or column gives
        /// the table string, and an object, inline object or inline math gives the figure string.
        /// Any other selection gives an empty string.
        /// </summary>
        private string GetLabelBySelection()
        {
            string strSelLabel = "";
            HwordFrame theFrame = Hword.HwordFrameManager.Instance.ActiveFrame;
            switch (theFrame.Marker.GetSelectionType())
            {
                case SelectionType.TABLE:
                case SelectionType.ROW:
                case SelectionType.COLUMN:
                    {
                        strSelLabel = HwordApp.StringManager.GetString("IDS_ShadingApplyToTable");
                        break;
                    }
                case SelectionType.OBJECT:
                case SelectionType.INLINE_OBJECT:
                case SelectionType.INLINE_MATH:
                    {
                        strSelLabel = HwordApp.StringManager.GetString("IDS_Figure");
                        break;
                    }
            }

            return strSelLabel;
        }

        private string LoadLastLabelFromRecentInfo()
        {
            // The recent manager is reached through the dialog's view engine. If it is not a
            // HwordRecentManager, the last label reads as empty.
            HwordRecentManager recentInfo = ((Talretec.Controls.Views.View)Dlg).Engine.RecentManager as HwordRecentManager;
            if (recentInfo == null)
            {
                return string.Empty;
            }

            return recentInfo.GetLastCaption();
        }

        private void SaveLastLabelToRecentInfo(string lastLabel)
        {
            // An empty label is never stored, so a previously saved last label survives.
            if (lastLabel.Length == 0)
            {
                return;
            }

            HwordRecentManager recentInfo = ((Talretec.Controls.Views.View)Dlg).Engine.RecentManager as HwordRecentManager;
            if (recentInfo == null)
            {
                return;
            }

            recentInfo.SetLastCaption(lastLabel);
        }

        /// <summary>
        /// Maps each label name to its settings for the actor's lifetime. Entries are added only in
        /// AddLabelInfo, changed in UpdateLabelInfo and removed in RemoveLabelInfo.
        /// </summary>
        Dictionary<string, LabelInfo> labelInfoMap = new Dictionary<string, LabelInfo>();

        /// <summary>
        /// Keeps a reference to the actor so that ToEngineSet can call SelToStyle.
        /// </summary>
        class InsertCaptionDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId;
            int engineSetId;
            InsertCaptionDlgActor actor;

            public InsertCaptionDlgParameterSetConvert(int dlgSetId, int engineSetId, InsertCaptionDlgActor actor)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
                this.actor = actor;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);

                // Only engine item 512 is carried over, into dialog item 4. The other dialog items
                // get fixed starting values: item 0 is 1, item 2 is FMT_DECIMAL, item 3 is 0, and
                // item 5 is the figure label string.
                if (engineSet.ItemExist(512))
                {
                    int value = engineSet.GetUInt(512);
                    dlgSet.SetUInt(4, 9, value);
                }

                dlgSet.SetUInt(0, 9, 1);
                dlgSet.SetUInt(2, 7, (int)NUMBERING_STYLE.FMT_DECIMAL);
                dlgSet.SetUInt(3, 9, 0);

                string strLabel = HwordApp.StringManager.GetString("IDS_Figure");
                dlgSet.SetString(5, strLabel);

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                if (dlgSet.ItemExist(5))
                {
                    string strLabel = dlgSet.GetString(5);
                    engineSet.SetString(513, strLabel);
                }

                int position = dlgSet.GetInt(0);
                // Dialog position 1 becomes engine value 0 and any other value becomes 1, so the
                // starting value of 1 from ToDlgSet is sent as 0.
                position = position == 1 ? 0 : 1;
                engineSet.SetUInt(515, 9, position);

                // Dialog item 2 is a list index; for example, 3 is sent as engine style 3 and 1 is
                // sent as 14.
                int nInt = dlgSet.GetInt(2);
                engineSet.SetUInt(514, 7, actor.SelToStyle(nInt));

                nInt = dlgSet.GetInt(3);
                engineSet.SetUInt(516, 9, nInt);

                return engineSet;
            }
        }

        /// <summary>
        /// Holds the settings for one label, where numberingStyle is an engine style and not a list
        /// index.
        /// </summary>
        private struct LabelInfo
        {
            public int position;
            public int numberingStyle;
            public bool excludeLabel;
        }

        /// <summary>
        /// Engine numbering style codes, declared in the same order as the dialog list indexes 0 to
        /// 10 that SelToStyle uses.
        /// </summary>
        enum NUMBERING_STYLE
        {
            FMT_DECIMAL = 0,
            FMT_DECIMAL_FULL_WIDTH = 14,
            FMT_LOWER_LETTER = 4,
            FMT_UPPER_LETTER = 3,
            FMT_LOWER_ROMAN = 2,
            FMT_UPPER_ROMAN = 1,
            FMT_CHICAGO = 9,
            FMT_GANADA = 24,
            FMT_CHOSUNG = 25,
            FMT_KOREAN_DIGITAL = 41,   // 일,이,삼,...
            FMT_KOREAN_COUNTING = 42,   // 하나,둘,셋,... 
        }
    }
}
