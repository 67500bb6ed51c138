/*
 * Edits one level of a multi-level list at a time. A level list picks the level, and the controls
 * show that level's number format text, number style, earlier-level reference, alignment and two
 * position spins. The dialog's Set holds the fields of one level only. Host-supplied events load a
 * level into Set, store Set back for a level, recompute positions, show a font dialog, and convert
 * Set into the preview's input. Nearly every control change writes all controls into Set, pushes
 * Set to the host for currLevel and redraws the preview, so currLevel must always name the level
 * shown in the controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
namespace Hword.Dlg
{
    public class MultiLevelListDlg : ParameterSetDlg
    {
        #region Fields

        /// <summary>
        /// Pairs the display string shown in the style combo with the numeric style code stored in
        /// the set.
        /// </summary>
        private struct NumStyleMap
        {
            public string resID;
            public int    numValue;
        };

        /// <summary>
        /// Zero-based level whose values are in the controls; it is the level saved on every change
        /// and on OK.
        /// </summary>
        private int   currLevel;

        private Edit  numberFormatEdit;

        private Combo numberStyleCombo;
        private Combo numberStyleBeforeCombo;
        private Combo alignCombo;

        private Spin  alignPosSpin;
        private Spin  distanceSpin;

        private MultiLevelListDlgPreview                  previewWidget;
        /// <summary>
        /// Its order fixes the order of the combo items: item i of numberStyleCombo maps to
        /// styleMap[i].numValue.
        /// </summary>
        private List<NumStyleMap>                         styleMap; 
        /// <summary>
        /// Display names for the earlier-level combo; entry i stands for level i + 1.
        /// </summary>
        private List<string>                              levelResourceList;

        private bool disposed = false;
        #endregion Fields

        #region Id Defines

        public enum ItemId
        {
            None                 = -1,
            IDC_NumberFormat     = 0,
            IDC_NumberStyle      = 1,
            IDC_NumberStyleBefore= 2,
            IDC_Sort             = 3,
            IDC_Position         = 4,
            IDC_ListMargin       = 5,
            IDC_PosNumber        = 6,
            IDC_PostText         = 7,
            IDC_PostAddedText    = 8,
            ID_ListSetArray      = 9,
            ID_CurrentLevel      = 10
        }

        public enum SetId
        {
            Main    = 0
        }
        #endregion

        #region Event

        /// <summary>
        /// Handlers get the set by ref together with the zero-based level. Only LoadLevelStatus
        /// reads from the ref variable afterwards; the other callers keep using Set.
        /// </summary>
        public delegate bool ParameterItemSetDelegator(ref TalretecParameterSet dlgSet, int level);
        
        /// <summary>
        /// GetParameterItemSet, SetParameterItemSet, ReAssignPosition and ShowFontDialog are raised
        /// without a null check, so each needs a handler before the dialog uses it.
        /// </summary>
        public event ParameterItemSetDelegator GetParameterItemSet;        
        public event ParameterItemSetDelegator SetParameterItemSet;

        public event ParameterItemSetDelegator ReAssignPosition;       

        public delegate bool ShowFontDialogDelegator(ref TalretecParameterSet dlgSet, int level);
        public event ShowFontDialogDelegator ShowFontDialog;     

        /// <summary>
        /// Converts the dialog set into the preview's input. Each result is handed to the preview
        /// widget, whose setter disposes the set it held before.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet>ToEngineSet;
      
        #endregion

        #region Public Function

        public MultiLevelListDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_format_multistage_list_dlg.xml")
        {
            styleMap = new List<NumStyleMap>();
            // Codes are not in index order; the third entry, for example, carries 14. Only the
            // code is stored, and LoadLevelStatus maps it back by value.
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle00"),   12));   //（没有）
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle01"),   0));    //1，2，3，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_NumberFormat1"),   14));  //01, 02, 03, ...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle03"),   1));    //A，B，C，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle04"),   2));    //a，b，c，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle05"),   3));    //⒜，⒝，⒞，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle06"),   4));    //Ⅰ，Ⅱ，Ⅲ，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle07"),   5));    //i，ii，iii，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle08"),   6));    //⒈，⒉，⒊，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle09"),   7));    //一，二，三，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle10"),  10));    //㉠，㉡，㉢，...
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle11"), 18));  //一、二、三
            string cultureName = Engine.PathManager.CultureName;

            // The four extra entries are added only for ko-KR and come before the final entry.
            // That final entry therefore sits at index 12 or 16 depending on culture, which is
            // harmless because indices are never stored.
            if (cultureName.Equals("ko-KR"))           //韩文版特有符号
            {
                styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle12"),   24));   //가,나,다,...
                styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle13"),   25));   //(가), (나), (다), ...
                styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle14"),   42));   //ㄱ,ㄴ,ㄷ,...
                styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle15"),   43));   //(ㄱ), (ㄴ), (ㄷ), ...
            }
            styleMap.Add(AddStyleMap(Engine.StringManager.GetString("IDS_BulletNumberStyle16"),   9));    //甲,乙,丙,...

            // LevelList_Commanding reads entries 0 through newLevel - 1 from this list.
            levelResourceList = new List<string>();
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level01"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level02"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level03"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level04"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level05"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level06"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level07"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level08"));
            levelResourceList.Add(Engine.StringManager.GetString("IDS_Level09"));
        }

        /// <summary>
        /// The disposed flag makes a second call do nothing. Handlers are released only on explicit
        /// disposal (disposing true).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            GetParameterItemSet    .Dispose();
            SetParameterItemSet    .Dispose();
            ReAssignPosition       .Dispose();
            ShowFontDialog         .Dispose();
            ToEngineSet            .Dispose();
        }

        #endregion

        #region Protected Function

        protected override void OnOK()
        {
            // Saves the visible level's controls before the base closes the dialog, so the last
            // edits reach the host even if no change handler ran after them.
            SetCurrentLevel(currLevel);
            base.OnOK();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            TalretecParameterSet dlgSet = this.Set;
            // currLevel is read before InitComponent because both the level list and the preview
            // are initialized from it.
            currLevel = dlgSet.GetInt((int)ItemId.ID_CurrentLevel);

            InitComponent();
            // Must follow InitComponent, because LoadLevelStatus writes into the control fields
            // that InitComponent looks up.
            LoadLevelStatus(currLevel);
        }

        #endregion

        #region Private Function

        private void InitComponent()
        {
            //Level 选项
            Talretec.Controls.Widgets.List levelList = Find("IDC_SelectLevel") as Talretec.Controls.Widgets.List;
            if (levelList != null)
            {
                // The selection is set before Commanding is hooked, so this initial assignment
                // cannot reach LevelList_Commanding.
                levelList.SelectedIndex = currLevel;
                levelList.Commanding += new EventHandler(LevelList_Commanding);
            }

            // Controls are found by the ItemId member name, so layout control names must match
            // those names exactly.
            numberFormatEdit = Find(ItemId.IDC_NumberFormat.ToString()) as Edit;
            if (numberFormatEdit != null)
            {
                numberFormatEdit.TextChanged += new System.Windows.Controls.TextChangedEventHandler(NumberFormatEdit_TextChanged);
            }
            Talretec.Controls.Widgets.Button fontStyleButton = Find("IDC_FontStyle") as Talretec.Controls.Widgets.Button;
            if (fontStyleButton != null)
            {
                fontStyleButton.Commanding += FontStyleButton_Commanding;
            }

            numberStyleCombo = Find(ItemId.IDC_NumberStyle.ToString()) as Combo;
            if (numberStyleCombo != null)
            {
                foreach (var item in styleMap)
                {
                    string resID = item.resID;
                    numberStyleCombo.Add(new Data(resID));
                }
                // Only a starting value; LoadLevelStatus replaces it with the index that matches
                // the stored style code.
                numberStyleCombo.SelectedIndex = 0;
                numberStyleCombo.Commanding    += NumberStyleCombo_Commanding;
            }

            numberStyleBeforeCombo = Find(ItemId.IDC_NumberStyleBefore.ToString()) as Combo;
            if (numberStyleBeforeCombo != null)
            {
                // It starts empty and disabled even when the initial level is above 0. Only
                // LevelList_Commanding fills and enables it.
                numberStyleBeforeCombo.IsEnabled= false;
                numberStyleBeforeCombo.Commanding += NumberStyleBeforeCombo_Commanding;
            }

            alignCombo = Find(ItemId.IDC_Sort.ToString()) as Combo;
            if (alignCombo != null)
            {
                alignCombo.SelectedIndex = 0;
                alignCombo.Commanding += AlignCombo_Commanding;
            }

            alignPosSpin = Find(ItemId.IDC_Position.ToString()) as Spin;
            if (alignPosSpin != null)
            {
                // Both spins get a range of plus or minus 559 mm (1000 * 55.9 / 100 = 559),
                // converted to twips.
                alignPosSpin.Min = HwordUnitConverter.ConvertMilliToTwip(-1000*55.9f/100);
                alignPosSpin.Max = HwordUnitConverter.ConvertMilliToTwip(1000*55.9f/100);
                alignPosSpin.Commanding += AlignPosSpin_Commanding;
            }

            distanceSpin = Find(ItemId.IDC_ListMargin.ToString()) as Spin;
            if (distanceSpin != null)
            {
                distanceSpin.Min = HwordUnitConverter.ConvertMilliToTwip(-1000 * 55.9f / 100);
                distanceSpin.Max = HwordUnitConverter.ConvertMilliToTwip(1000 * 55.9f / 100);
                distanceSpin.Commanding += DistanceSpin_Commanding;
            }

            Talretec.Controls.Widgets.Button allOptionButton = Find("IDC_FormatMultistageAllOption") as Talretec.Controls.Widgets.Button;
            if (allOptionButton != null)
            {
                allOptionButton.Commanding += AllOptionButton_Commanding;
            }

            previewWidget = Find("IDC_Preview") as MultiLevelListDlgPreview;
            if (previewWidget != null)
            {
                // Gives the preview its first set; later redraws replace it through DrawPreview.
                previewWidget.Set   = ToEngineSet(Set);
                previewWidget.Level = currLevel;  
            }
        }

        private void LevelList_Commanding(Object sender, EventArgs e)  //完全刷新
        {
            Talretec.Controls.Widgets.List levelList = sender as Talretec.Controls.Widgets.List;
            if (levelList != null)
            {
                // The order matters. The old level is saved while currLevel still names it, the
                // new level is then loaded into the controls, and only after that is currLevel
                // moved. Loading first would save the new level's values under the old level.
                int newLevel = levelList.SelectedIndex;                 
          
                SetCurrentLevel(currLevel);
                LoadLevelStatus(newLevel);
                currLevel = newLevel;

                // Level 0 has no earlier level to reference, so the combo is emptied and disabled.
                // For a higher level it lists the names of all earlier levels: choosing level 2
                // (the third) adds the first two names, with nothing selected.
                if (currLevel < 1)
                {
                    numberStyleBeforeCombo.Clear();
                    numberStyleBeforeCombo.IsEnabled= false;
                }
                else
                {
                    numberStyleBeforeCombo.Clear();
                    for (int i=0; i<newLevel; i++)
                    {
                        numberStyleBeforeCombo.Add(new Data(levelResourceList[i]));
                    }
                    numberStyleBeforeCombo.IsEnabled = true;
                    numberStyleBeforeCombo.SelectedIndex = -1;
                }

                DrawPreview(currLevel);
            }
        }

        private void NumberFormatEdit_TextChanged(Object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnSelectChange();
        }

        private void FontStyleButton_Commanding(Object sender, EventArgs e)
        {
            TalretecParameterSet dlgSet = Set;
            // Only a true result triggers a redraw; the level is not saved again here.
            bool fontDlgResult = ShowFontDialog(ref dlgSet, currLevel);
            if (fontDlgResult)
            {                
                DrawPreview(currLevel);
            }
        }

        private void NumberStyleCombo_Commanding(Object sender, EventArgs e)
        {           
            OnSelectChange();    //编号样式没变也需要同步到内核参数，并刷新 
        }

        private void NumberStyleBeforeCombo_Commanding(Object sender, EventArgs e)
        {
            // Inserts a "%n" reference to the chosen earlier level, where n is one-based, at the
            // caret. Existing copies of the same reference are removed first, with the caret
            // shifted to match. For example, "%1.%2" with the caret at 5 and level 1 chosen: "%1"
            // is removed (caret 5 becomes 3), leaving ".%2", and then "%1" is inserted at 3,
            // giving ".%2%1".
            int    insertStartIdx = numberFormatEdit.CaretIndex;
        
            int    selectLevel    = numberStyleBeforeCombo.SelectedIndex;
            string szSelLevel     = "%" + (selectLevel+1);
            string szFormat       = numberFormatEdit.Text;

            if (szFormat.Contains(szSelLevel))
            {
                ClearParaNumFormatStr(szSelLevel, ref szFormat, ref insertStartIdx);
            }
                
            InsertParaNumFormatStr(szSelLevel, ref szFormat, ref insertStartIdx);                    
            numberFormatEdit.Text = szFormat;
            SetCurrentLevel(currLevel);
            DrawPreview(currLevel);
        }
   
        private void AlignCombo_Commanding(Object sender, EventArgs e)
        {
            OnSelectChange();
        }

        private void AlignPosSpin_Commanding(Object sender, EventArgs e)
        {
            OnSelectChange();
        }

        private void DistanceSpin_Commanding(Object sender, EventArgs e)
        {
            OnSelectChange();
        }

        private void AllOptionButton_Commanding(Object sender, EventArgs e)
        {
            FormatMultistageAllOptionDlg allOptionDlg = new FormatMultistageAllOptionDlg(Engine);
            // Seeds the options dialog with the three list-wide positions and writes them back
            // only when it returns true.
            allOptionDlg.NumberPosition               = Set.GetInt((int)ItemId.IDC_PosNumber);
            allOptionDlg.TextPosition                 = Set.GetInt((int)ItemId.IDC_PostText);
            allOptionDlg.AddedTextPosition            = Set.GetInt((int)ItemId.IDC_PostAddedText);

            bool? ret = allOptionDlg.ShowDialog();

            if (ret == true)
            {               
                // Each value passes through double and the int cast drops any fraction, so 12.9
                // would be stored as 12.
                double  numPos= allOptionDlg.NumberPosition;
                Set.SetInt((int)ItemId.IDC_PosNumber,    (int)TalretecTypeEnum.Int, (int)numPos);

                double  txtPos= allOptionDlg.TextPosition;
                Set.SetInt((int)ItemId.IDC_PostText,     (int)TalretecTypeEnum.Int, (int)txtPos);

                double aTxtPos= allOptionDlg.AddedTextPosition;
                Set.SetInt((int)ItemId.IDC_PostAddedText,(int)TalretecTypeEnum.Int, (int)aTxtPos);

                TalretecParameterSet dlgSet = Set;
                // The host recomputes positions from the new values, and the level is reloaded so
                // the spins show the result.
                ReAssignPosition(ref dlgSet, currLevel);
                LoadLevelStatus(currLevel);
                DrawPreview(currLevel);
            }

            // Runs whether or not the options dialog was accepted.
            allOptionDlg.Dispose();
        }
        #endregion

        #region Helper Function

        /// <summary>
        /// Builds a single entry; the caller adds it to styleMap.
        /// </summary>
        private NumStyleMap AddStyleMap(string id, int value)
        {
            NumStyleMap item;
            item.resID    = id;
            item.numValue = value;
            return item;
        }

        /// <summary>
        /// Copies every control value into Set and then hands Set to the host for the given level;
        /// the parameter shadows the field, and callers pass currLevel. The style code is written
        /// only when a combo entry is selected, so a -1 selection keeps the set's old code. The
        /// earlier-level and alignment indices are written as they are, -1 included.
        /// </summary>
        private void SetCurrentLevel(int currLevel)
        {
            Set.SetString((int)ItemId.IDC_NumberFormat, numberFormatEdit.Text);
            int selIndex = numberStyleCombo.SelectedIndex;
            if (selIndex >= 0)
            {
                Set.SetInt((int)ItemId.IDC_NumberStyle, (int)TalretecTypeEnum.Int8, (int)styleMap[selIndex].numValue);
            }
            Set.SetInt((int)ItemId.IDC_NumberStyleBefore, (int)TalretecTypeEnum.Int8, (int)numberStyleBeforeCombo.SelectedIndex);
            Set.SetInt((int)ItemId.IDC_Sort, (int)TalretecTypeEnum.Int8, (int)alignCombo.SelectedIndex);

            // Spin values are cast to int, dropping any fraction.
            Set.SetInt((int)ItemId.IDC_Position,     (int)TalretecTypeEnum.Int, (int)alignPosSpin.Value);
            Set.SetInt((int)ItemId.IDC_ListMargin,   (int)TalretecTypeEnum.Int, (int)distanceSpin.Value);

            TalretecParameterSet dlgSet = Set;
            SetParameterItemSet(ref dlgSet, currLevel);
        }

        /// <summary>
        /// When the host returns false, the controls keep their current values unchanged.
        /// </summary>
        private void LoadLevelStatus(int currLevel)
        {
            TalretecParameterSet dlgSet = Set;
            if (GetParameterItemSet(ref dlgSet, currLevel))
            {
                numberFormatEdit.Text = dlgSet.GetString((int)ItemId.IDC_NumberFormat);

                if (dlgSet.ItemExist((int)ItemId.IDC_NumberStyle))
                {
                    int midNum = dlgSet.GetInt((int)ItemId.IDC_NumberStyle);
                    int selIdx = -1;
                    // Maps the stored code back to a combo index by value. A code missing from
                    // styleMap leaves the combo at -1, meaning no selection.
                    for (int i = 0; i < styleMap.Count; ++i)
                    {
                        if (styleMap[i].numValue == midNum)
                        {
                            selIdx = i;
                            break;
                        }
                    }
                    numberStyleCombo.SelectedIndex = selIdx;
                }

                numberStyleBeforeCombo.SelectedIndex = dlgSet.GetInt((int)ItemId.IDC_NumberStyleBefore);
                alignCombo.SelectedIndex = dlgSet.GetInt((int)ItemId.IDC_Sort);

                if (dlgSet.ItemExist((int)ItemId.IDC_Position))
                {
                    int midPos = dlgSet.GetInt((int)ItemId.IDC_Position);
                    // A negative stored position shows as 0, so -200 appears as 0. The set itself
                    // is not changed here.
                    alignPosSpin.Value = (midPos >= 0) ? midPos : 0;
                }
                if (dlgSet.ItemExist((int)ItemId.IDC_ListMargin))
                {
                    int midMar = dlgSet.GetInt((int)ItemId.IDC_ListMargin);
                    distanceSpin.Value = (midMar >= 0) ? midMar : 0;
                }
            }
        }

        /// <summary>
        /// Removes every occurrence of szLevel, not just the first. Removing "%2" from "%2-%2" with
        /// the caret at 5 first gives "-%2" with the caret at 3, and then "-" with the caret at 1.
        /// </summary>
        private void ClearParaNumFormatStr(string szLevel, ref string szFormat, ref int insertPos)
        {
            while (szFormat.Contains(szLevel))
            {
                int startPos  = szFormat.IndexOf(szLevel);
                int removeLen = szLevel.Length;

                szFormat = szFormat.Remove(startPos, removeLen);
                // The caret moves back only when the removal starts before it, and never to a
                // point before the start of the removed text.
                if (startPos < insertPos)
                {
                  insertPos = Math.Max(startPos, insertPos - removeLen);
                }
            }
        }

        /// <summary>
        /// When the caret sits inside the text right after a '%', it moves one place right, so the
        /// insertion lands after the character that follows that '%'. For example, "%1." with the
        /// caret at 1 and "%2" inserted gives "%1%2.". A caret at 0 or at the end is used as is.
        /// </summary>
        private void InsertParaNumFormatStr(string szLevel, ref string szFormat, ref int insertPos)
        {
            if (insertPos > 0 && insertPos < szFormat.Length)
            {
                if (szFormat[insertPos-1] == '%')
                {
                    insertPos += 1;
                }
            }
            
            szFormat = szFormat.Insert(insertPos, szLevel);
        }

        /// <summary>
        /// Shared path for control changes: save the visible level to the host, then redraw.
        /// </summary>
        private void OnSelectChange()
        {
            SetCurrentLevel(currLevel);
            DrawPreview(currLevel);
        }

        /// <summary>
        /// Each redraw builds a fresh set through ToEngineSet, and the preview's setter disposes
        /// the previous one. The parameter shadows the field.
        /// </summary>
        private void DrawPreview(int currLevel)
        {
            if (previewWidget == null)
            {
                return;
            }

            previewWidget.Set   = ToEngineSet(Set);
            previewWidget.Level = currLevel;
            
            previewWidget.InvalidateVisual();
        }

        #endregion
    }
}
