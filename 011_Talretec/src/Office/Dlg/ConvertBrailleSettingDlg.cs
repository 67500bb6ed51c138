using System.Linq;
using System.Windows.Media;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Settings of a conversion to braille: the font of the braille text (the program fills the
    /// font combo in SetFontComboList) and the options its layout binds to the set.
    /// </summary>
    public class ConvertBrailleSettingDlg : ParameterSetDlg
    {
        public ConvertBrailleSettingDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_convert_braille_setting_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Combo fontCombo = Find("IDC_FontCombo", true) as Combo;
            if (fontCombo != null)
            {
                SetFontComboList(fontCombo);
                if (fontCombo.Count > 0 && fontCombo.SelectedIndex < 0)
                {
                    fontCombo.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Fills the font combo; by default with the installed fonts.
        /// </summary>
        protected virtual void SetFontComboList(Combo fontCombo)
        {
            fontCombo.Clear();
            foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
            {
                fontCombo.Add(new Talretec.Controls.Data(family.Source));
            }
        }
    }
}
