/*
 * Settings dialog for converting a document to braille. One handler writes the caption of the
 * chosen font into the font item of the parameter set. The other enables or disables the
 * paper-type label and combo to follow the paper-apply check box.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hword
{
    namespace Dlg
    {
        public class ConvertBrailleSettingDlg_Hword : ParameterSetDlg
        {
            /// <summary>
            /// Parameter-set keys for the conversion settings. The values are the keys stored in
            /// the set.
            /// </summary>
            public enum ItemId
            {
                None = -1,
                IDC_ConversionCode = 0,
                IDC_Font = 1,
                IDC_FontSize = 2,
                IDC_PaperApply = 3,
                IDC_PaperType = 4,
            } ;

            public enum SetId
            {
                Main = 0,
            };

            public ConvertBrailleSettingDlg_Hword(Engine engine) : base(engine,  "hword_convert_braille_dlg.xml")
            {
                
            }

            private void fonts_Commanding(object sender, EventArgs e)
            {
                // Nothing is written while the combo has no selection (index -1).
                if ((sender as ITalretecSelectable).SelectedIndex != -1)
                {
                    Combo combo = sender as Combo;
                    // The caption of the selected data item, not its index, is stored as the font.
                    Data itemData = combo.ItemsSource.GetAt(combo.SelectedIndex);
                    Set.SetString((uint)ItemId.IDC_Font, itemData.Caption.ToString());
                }
            }
 
            private void paperApplyCheck_Commanding(Object sender, EventArgs e)
            {
                Check check = sender as Check;
                if (check != null)
                {
                    // The check state is cast straight to bool. Checked enables both paper-type
                    // controls, and unchecked disables them.
                    bool paperApply = (bool)(check.IsChecked);

                    // Each control is updated only if found, so a layout lacking one still updates
                    // the other.
                    Label paperType = this.Find("IDC_Label_PaperType") as Label;
                    if (paperType != null)
                    {
                        if (paperApply)
                        {
                            paperType.IsEnabled = true;
                        }
                        else
                        {
                            paperType.IsEnabled = false;
                        }
                    }

                    Combo typeCombo = this.Find("IDC_COMBO_JUMJA_CONVERT_PAGE_TYPE") as Combo;
                    if (typeCombo != null)
                    {
                        if (paperApply)
                        {
                            typeCombo.IsEnabled = true;
                        }
                        else
                        {
                            typeCombo.IsEnabled = false;
                        }
                    } 
                }
            }
        }
    }
}
