/*
 * Edits the watermark settings in a parameter set: the mode (none, picture or text), the picture
 * path and scale, and for text the language, text, font, size, colour and layout. The constructor
 * fills a table of languages keyed by locale id. InitComponent turns the table's resource keys
 * into display names, loads the set's values into the controls and hooks the handlers, and
 * InitEnable then enables only the controls of the stored mode. Changing the mode, picking a
 * picture or changing the language updates the dependent controls at once, and colour changes and
 * picked paths go into the set immediately. OnOK reads the remaining fields back, normalizing bad
 * numbers, before the base handler runs.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HwordDefine;

namespace Hword.Dlg
{
    public partial class WaterMarkDlg : ParameterSetDlg
    {
        public enum SetId : int
        {   
            Main = 0,
        };

        public enum ItemId : int
        {
            None = -1,
            IDC_RADIO_NoWaterMark,
            IDC_EDIT_WaterMarkPath,
            IDC_COMBO_Ratio,
            IDC_CHECK_Radio,
            IDC_COMBO_InputText,
            IDC_COMBO_FontName,
            IDC_COMBO_Size,
            IDC_BUTTON_TextColor,
            IDC_CHECK_TextColor,

            IDC_RADIO_WaterMarkLayoutDiagonal,
            IDC_COMBO_Language
        };

        /// <summary>
        /// These values equal the mode radio group's indices, which UpdateComponentEnable compares
        /// against.
        /// </summary>
        public enum WatermarkType : int
        {
            NO_WATERMARK,
            PICTURE_WATERMARK,
            TEXT_WATERMARK
        }

        /// <summary>
        /// Supplies the names for the font combo; it is invoked once, in InitComponent.
        /// </summary>
        public event Func<string[]> FontNameList;

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls run the cleanup only once.
            if (this.disposed == true)
                return;

            if (disposing == true)
            {
                this.UnregisterEvent();
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {          
            FontNameList.Dispose();
        }

        /// <summary>
        /// Maps a locale id to two strings: a language name and the name of the data source holding
        /// that language's sample texts. The name starts as a string resource key, and
        /// GetInitSectionNames replaces it in place with the display text.
        /// </summary>
        private Dictionary<int, string[]> WatermarkSectionDic = new Dictionary<int, string[]>();

        private bool disposed;

        public WaterMarkDlg(Engine engine)
            : base(engine, "hword_watermark_dlg.xml")
        {
            // The table's enumeration order is the order of the language combo entries, and the
            // index stored for IDC_COMBO_Language refers to it.
            WatermarkSectionDic.Add(1043, new string[] { "IDS_LANG_NLD", "IDD_WaterMark_Text_Type_NLD" });
            WatermarkSectionDic.Add(1031, new string[] { "IDS_LANG_DEU", "IDD_WaterMark_Text_Type_DEU" });
            WatermarkSectionDic.Add(1049, new string[] { "IDS_LANG_RUS", "IDD_WaterMark_Text_Type_RUS" });
            WatermarkSectionDic.Add(3082, new string[] { "IDS_LANG_SPA", "IDD_WaterMark_Text_Type_SPA" });
            WatermarkSectionDic.Add(1025, new string[] { "IDS_LANG_ARA", "IDD_WaterMark_Text_Type_ARA" });
            WatermarkSectionDic.Add(1033, new string[] { "IDS_LANG_ENU", "IDD_WaterMark_Text_Type_ENU" });
            WatermarkSectionDic.Add(2057, new string[] { "IDS_LANG_ENG", "IDD_WaterMark_Text_Type_ENG" });
            WatermarkSectionDic.Add(1040, new string[] { "IDS_LANG_ITA", "IDD_WaterMark_Text_Type_ITA" });
            WatermarkSectionDic.Add(1041, new string[] { "IDS_LANG_JPN", "IDD_WaterMark_Text_Type_JPN" });
            WatermarkSectionDic.Add(1028, new string[] { "IDS_LANG_CHT", "IDD_WaterMark_Text_Type_CHT" });
            WatermarkSectionDic.Add(2052, new string[] { "IDS_LANG_CHS", "IDD_WaterMark_Text_Type_CHS" });
            WatermarkSectionDic.Add(1046, new string[] { "IDS_LANG_PTB", "IDD_WaterMark_Text_Type_PTB" });
            WatermarkSectionDic.Add(1045, new string[] { "IDS_LANG_POL", "IDD_WaterMark_Text_Type_POL" });
            WatermarkSectionDic.Add(1036, new string[] { "IDS_LANG_FRA", "IDD_WaterMark_Text_Type_FRA" });
            WatermarkSectionDic.Add(1042, new string[] { "IDS_LANG_KOR", "IDD_WaterMark_Text_Type_KOR" });
            WatermarkSectionDic.Add(1066, new string[] { "IDS_LANG_VIE", "IDD_WaterMark_Text_Type_VIE" });
            WatermarkSectionDic.Add(0x54, new string[] { "IDS_LANG_LAO", "IDD_WaterMark_Text_Type_LAO" });
            WatermarkSectionDic.Add(1054, new string[] { "IDS_LANG_THA", "IDD_WaterMark_Text_Type_THA" });
            WatermarkSectionDic.Add(1109, new string[] { "IDS_LANG_BUR", "IDD_WaterMark_Text_Type_BUR" });
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
            InitEnable();
        }

        protected override void OnOK()
        {
            Combo comboRatio = Find(nameof(ItemId.IDC_COMBO_Ratio), true) as Combo;
            if (comboRatio != null)
            {
                string strText = comboRatio.Text;
                // Everything from the first "%" on is dropped, so "150%" is parsed as 150; text
                // without "%" is parsed as it is.
                if (strText.Contains("%"))
                {
                    strText = strText.Substring(0, strText.IndexOf("%"));
                }
                int ratio;
                try
                {
                    ratio = Convert.ToInt32(strText);
                    // Negative ratios become 0, and non-numeric text becomes 0 through the catch.
                    if (ratio < 0)
                    {
                        ratio = 0;
                    }

                }catch(FormatException)
                {
                    ratio = 0;
                }                
                Set.SetInt((int)ItemId.IDC_COMBO_Ratio, 4, ratio);
            }

            Combo comboInputText = Find(nameof(ItemId.IDC_COMBO_InputText), true) as Combo;
            if (comboInputText != null)
            {
                Set.SetString((int)ItemId.IDC_COMBO_InputText, comboInputText.Text);
            }

            Combo comboFontName = Find(nameof(ItemId.IDC_COMBO_FontName), true) as Combo;
            if (comboFontName != null)
            {
                Set.SetString((int)ItemId.IDC_COMBO_FontName, comboFontName.Text);
            }

            Combo comboSize = Find(nameof(ItemId.IDC_COMBO_Size), true) as Combo;
            if (comboSize != null)
            {
                int size;
                try
                {
                    size = Convert.ToInt32(comboSize.Text);
                    // Sizes 0 and 1 and unparseable text are stored as -1; InitComponent shows
                    // only positive sizes, so -1 leaves the combo at its layout text.
                    if(size == 0 || size ==1)
                    {
                        size = -1;
                    }

                }catch(FormatException)
                {
                    size = -1;
                }                
                
                Set.SetInt((int)ItemId.IDC_COMBO_Size, 4, size);
            }

            Check check = Find(nameof(ItemId.IDC_CHECK_TextColor), true) as Check;
            if (check != null)
            {
                // Stored as 1 when checked and 0 otherwise; InitComponent reads any non-zero value
                // as checked.
                bool isChecked = (bool)check.IsChecked;
                int filled = 0;
                if (isChecked == true)
                {
                    filled = 1;
                }
                Set.SetInt((int)ItemId.IDC_CHECK_TextColor, 5, filled);
            }

            Combo comboLanguage = Find(nameof(ItemId.IDC_COMBO_Language), true) as Combo;
            if(comboLanguage != null)
            {
                // The combo's index is stored rather than the language name, and InitComponent
                // reads it back as an index.
                int index = comboLanguage.SelectedIndex;
                Set.SetInt((int)ItemId.IDC_COMBO_Language, 4, index);
            }
            base.OnOK();
        }

        /// <summary>
        /// Shows the set's values (mode, picture path, ratio, text, font, size, colour, layout)
        /// and the language names with the UI language's samples, and hooks the handlers.
        /// </summary>
        private void InitComponent()
        {
            Radio modeRadio = Find(nameof(ItemId.IDC_RADIO_NoWaterMark), true) as Radio;
            if (modeRadio != null)
            {
                // The group's index is the mode the converter reads back on OK.
                Binder.BindSelect(modeRadio, Set, (int)ItemId.IDC_RADIO_NoWaterMark, 5);
                // If GetSiblings returns null, only the radio that was found gets the handler.
                foreach (Radio radio in modeRadio.GetSiblings() ?? new List<Radio> { modeRadio })
                {
                    radio.Commanding += WatermarkRadio_Commanding;
                }
            }

            Edit editPath = Find(nameof(ItemId.IDC_EDIT_WaterMarkPath), true) as Edit;
            if (editPath != null)
            {
                editPath.Text = Set.GetString((int)ItemId.IDC_EDIT_WaterMarkPath);
            }
            Button pathButton = Find("IDC_BUTTON_SavePathBrowser", true) as Button;
            if (pathButton != null)
            {
                pathButton.Commanding += InsertPictureButton_Commanding;
            }

            Combo comboRatio = Find(nameof(ItemId.IDC_COMBO_Ratio), true) as Combo;
            if (comboRatio != null && Set.ItemExist((int)ItemId.IDC_COMBO_Ratio))
            {
                // The stored ratio is shown with a "%" suffix, which OnOK strips again.
                comboRatio.Text = Set.GetInt((int)ItemId.IDC_COMBO_Ratio) + "%";
            }

            Combo comboLanguage = Find(nameof(ItemId.IDC_COMBO_Language), true) as Combo;
            // This must run before GetLocaleName and LanguageCombo_Commanding, because it swaps in
            // the display names that both compare against.
            string[] sectionNames = GetInitSectionNames();
            if (comboLanguage != null && sectionNames != null)
            {
                foreach (string name in sectionNames)
                {
                    comboLanguage.Add(new Data(name));
                }
                // A stored index takes priority; otherwise the UI language's entry is used, and a
                // locale not in the table gives -1, which falls back to the first entry.
                int index = Set.ItemExist((int)ItemId.IDC_COMBO_Language) ? Set.GetInt((int)ItemId.IDC_COMBO_Language) : Array.IndexOf(sectionNames, GetLocaleName());
                // The handler is hooked before the index is set and is then called directly, so
                // the sample list is filled for the initial language without relying on the
                // assignment raising Commanding.
                comboLanguage.Commanding += LanguageCombo_Commanding;
                comboLanguage.SelectedIndex = index < 0 ? 0 : index;
                LanguageCombo_Commanding(comboLanguage, EventArgs.Empty);
            }

            Combo comboInputText = Find(nameof(ItemId.IDC_COMBO_InputText), true) as Combo;
            // This runs after the language handler has selected the first sample, so a non-empty
            // stored text replaces that sample.
            if (comboInputText != null && Set.GetString((int)ItemId.IDC_COMBO_InputText).Length != 0)
            {
                comboInputText.Text = Set.GetString((int)ItemId.IDC_COMBO_InputText);
            }

            Combo comboFontName = Find(nameof(ItemId.IDC_COMBO_FontName), true) as Combo;
            if (comboFontName != null)
            {
                // The event is null when nothing subscribed; with several subscribers, only the
                // last one's array is used.
                if (FontNameList != null)
                {
                    foreach (string name in FontNameList())
                    {
                        comboFontName.Add(new Data(name));
                    }
                }
                comboFontName.Text = Set.GetString((int)ItemId.IDC_COMBO_FontName);
            }

            Combo comboSize = Find(nameof(ItemId.IDC_COMBO_Size), true) as Combo;
            // A size of 0 or less, such as the -1 written by OnOK, leaves the combo as laid out.
            if (comboSize != null && Set.GetInt((int)ItemId.IDC_COMBO_Size) > 0)
            {
                comboSize.Text = Set.GetInt((int)ItemId.IDC_COMBO_Size).ToString();
            }

            ColorPicker colorPicker = Find("IDC_COLORPICKER_TextColor", true) as ColorPicker;
            if (colorPicker != null)
            {
                // No colour is read into the picker; the set keeps its colour until the user picks
                // another.
                colorPicker.CurrentColorChanged += ColorPicker_CurrentColorChanged;
            }

            Check colorCheck = Find(nameof(ItemId.IDC_CHECK_TextColor), true) as Check;
            if (colorCheck != null)
            {
                colorCheck.IsChecked = Set.GetInt((int)ItemId.IDC_CHECK_TextColor) != 0;
            }
        }

        private void InitEnable()
        {
            // Without a mode item, every control keeps the enabled state from the layout.
            if(Set != null && Set.ItemExist((int)ItemId.IDC_RADIO_NoWaterMark))
            {
                UpdateComponentEnable(Set.GetInt((int)ItemId.IDC_RADIO_NoWaterMark));
            }     
        }

        #region Event handlers
        private void WatermarkRadio_Commanding(object sender, EventArgs e)
        {
            var wmRadio = sender as Radio;
            if (wmRadio != null)
            {
                // The group's selected index is the mode value UpdateComponentEnable expects.
                UpdateComponentEnable(((Talretec.Foundation.Interface.ITalretecSelectable)wmRadio).SelectedIndex);
            }
        }

        private void InsertPictureButton_Commanding(object sender, EventArgs e)
        {
            HwordFileDialogManager.HwordFileDialogInfo info;
            // Opens the image file dialog owned by this dialog's window; a cancelled or empty
            // result returns below with nothing changed.
            HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.Image, "", "", false, out info, GetHandle());
            if (info == null)
            {
                return;
            }

            if (info.FileNames == null || info.FileNames.Length == 0)
            {
                return;
            }

            // Only the first chosen file is used.
            string strFilePath = info.FileNames[0];

            Edit editPath = Find(nameof(ItemId.IDC_EDIT_WaterMarkPath), true) as Edit;
            if (editPath != null)
            {
                editPath.Text = strFilePath;
                // The path is written to the set here, because OnOK does not read the path edit.
                Set.SetString((int)ItemId.IDC_EDIT_WaterMarkPath, strFilePath);
            }
            var ok = Find("IDC_Ok", true) as DialogButton;
            if (ok != null && editPath != null)
            {
                // OK becomes available as soon as a non-empty path is present.
                ok.IsEnabled = editPath.Text.Length == 0 ? false : true;
            }
        }
       
        private void LanguageCombo_Commanding(object sender, EventArgs e)
        {
            var comboLanguage = sender as Combo;
            if (comboLanguage != null)
            {
                var newSectionCombo = Find(nameof(ItemId.IDC_COMBO_InputText), true) as Combo;
                if (newSectionCombo != null)
                {
                    // The combo is cleared first so that no samples from the previous language
                    // remain.
                    newSectionCombo.Clear();

                    // The language is matched by its displayed name, which GetInitSectionNames put
                    // into the table.
                    string[] itemStrings = GetInitValue(comboLanguage.Text);
                    if (itemStrings != null)
                    {
                        for (int i = 0; i < itemStrings.Length; i++)
                        {
                            newSectionCombo.Add(new Data(itemStrings[i]));
                        }
                    }                    
                    
                    // The first sample is selected when there is one; an unknown language leaves
                    // the combo empty.
                    if (newSectionCombo.Count != 0)
                    {
                        newSectionCombo.SelectedIndex = 0;
                    }
                }
            }
        }
       
        private void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            var colorPicker = sender as ColorPicker;
            if (colorPicker == null)
                return;

            var a = colorPicker.CurrentColor.Argb.A;
            var r = colorPicker.CurrentColor.Argb.B;
            var g = colorPicker.CurrentColor.Argb.G;
            var b = colorPicker.CurrentColor.Argb.R;

            // Alpha goes into the top byte, then the picker's blue, green and red channels; A=255,
            // R=0x11, G=0x22, B=0x33 gives 0xFF332211.
            int argb = (a << 24) | (r << 16) | (g << 8) | b;
            Set.SetInt((int)ItemId.IDC_BUTTON_TextColor, 5, argb);
        }
        #endregion

        #region Enable state
        private void UpdateComponentEnable(int index)
        {
            // Index 0, no watermark, disables both the picture controls and the text controls.
            var editPath = Find(nameof(ItemId.IDC_EDIT_WaterMarkPath), true) as Edit;
            if (editPath != null)
            {
                editPath.IsEnabled = index == (int)WatermarkType.PICTURE_WATERMARK ? true : false;
            }            

            var buttonPath = Find("IDC_BUTTON_SavePathBrowser", true) as Button;
            if (buttonPath != null)
            {
                buttonPath.IsEnabled = index == (int)WatermarkType.PICTURE_WATERMARK ? true : false;
            }

            var comboRatio = Find(nameof(ItemId.IDC_COMBO_Ratio), true) as Combo;
            if (comboRatio != null)
            {
                comboRatio.IsEnabled = index == (int)WatermarkType.PICTURE_WATERMARK ? true : false;
            }

            var checkResize = Find(nameof(ItemId.IDC_CHECK_Radio), true) as Check;
            if (checkResize != null)
            {
                checkResize.IsEnabled = index == (int)WatermarkType.PICTURE_WATERMARK ? true : false;
            }

            var newSectionCombo = Find(nameof(ItemId.IDC_COMBO_Language), true) as Combo;
            if (newSectionCombo != null)
            {
                newSectionCombo.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var comboInputText = Find(nameof(ItemId.IDC_COMBO_InputText), true) as Combo;
            if (comboInputText != null)
            {
                comboInputText.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var comboFontName = Find(nameof(ItemId.IDC_COMBO_FontName), true) as Combo;
            if (comboFontName != null)
            {
                comboFontName.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var comboSize = Find(nameof(ItemId.IDC_COMBO_Size), true) as Combo;
            if (comboSize != null)
            {
                comboSize.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var pickerButton = Find(nameof(ItemId.IDC_BUTTON_TextColor), true) as ColorButton;
            if (pickerButton != null)
            {
                pickerButton.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var colorCheck = Find(nameof(ItemId.IDC_CHECK_TextColor), true) as Check;
            if (colorCheck != null)
            {
                colorCheck.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            var angleRadioButton = Find(nameof(ItemId.IDC_RADIO_WaterMarkLayoutDiagonal), true) as Radio;
            if (angleRadioButton != null)
            {
                angleRadioButton.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            Radio horizontalRadio = Find("IDC_RADIO_WaterMarkLayoutHorizontal", true) as Radio;
            if (horizontalRadio != null)
            {
                horizontalRadio.IsEnabled = index == (int)WatermarkType.TEXT_WATERMARK ? true : false;
            }

            // OK is disabled only in picture mode with an empty path; if the path edit is missing,
            // OK is left as it is.
            var ok = Find("IDC_Ok", true) as DialogButton;
            if (ok != null && editPath != null)
            {
                bool result = index == (int)WatermarkType.PICTURE_WATERMARK && editPath.Text.Length == 0 ? true : false;                
                ok.IsEnabled = result ? false : true;
            }
        }
        #endregion

        #region Language sections

        private string[] GetInitSectionNames()
        {
            // An empty table gives null, and InitComponent then skips filling the language combo.
            var count = WatermarkSectionDic.Count;
            if(count == 0)
            {
                return null;
            }
            string[] sectionNames = new string[count];
            int index = 0;
            foreach (KeyValuePair<int, string[]> kvp in WatermarkSectionDic)
            {
                // The key is overwritten in place, so later lookups in the table see the display
                // name.
                kvp.Value[0] = HwordApp.StringManager.GetString(kvp.Value[0], false);
                sectionNames[index] = kvp.Value[0];
                index++;
            }
            return sectionNames;
        }

        private string GetLocaleName()
        {
            var localName = HwordApp.PathManager.CultureName;
            if (String.IsNullOrEmpty(localName))
            {
                return null;
            }
            // es-XL is replaced with es-ES before the CultureInfo is built; a locale id not in the
            // table gives null.
            if (localName == "es-XL")
            {
                localName = "es-ES";
            }
            var targetCultureInfo = new System.Globalization.CultureInfo(localName, false);
            var lcid = targetCultureInfo.LCID;
            foreach (KeyValuePair<int, string[]> kvp in WatermarkSectionDic)
            {
                // Returns the display name, which matches the combo entries only after
                // GetInitSectionNames has run.
                if (kvp.Key == lcid)
                {
                    return kvp.Value[0];
                }
            }  
            return null;
        }

        private string[] GetInitValue(string sectionName)
        {
            string[] itemStrings = null;
            foreach (KeyValuePair<int, string[]> kvp in WatermarkSectionDic)
            {
                if (kvp.Value[0] == sectionName)
                {
                    // The second string names the data source; if none exists, the loop stops and
                    // null is returned, so the sample combo stays empty.
                    DataSource ds = HwordApp.Instance.FrameEngine.DataSourceManager.GetAt(kvp.Value[1]);
                    if (ds == null)
                    {
                        break;
                    }
                    itemStrings = new string[ds.Count];
                    for (int i = 0; i < ds.Count; i++)
                    {
                        // Each sample's caption becomes one entry, in the data source's order.
                        itemStrings[i] = ds[i].Caption;
                    }
                    return itemStrings;
                }
            }
            return itemStrings;
        }
        #endregion
    };

}
