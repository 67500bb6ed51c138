/*
 * Dialog for entering a short text together with a font name and size, with a live preview built
 * from the parameter set. Each text edit, font pick or size change writes its value into Set and
 * rebuilds the preview through the ToEngineSet handler. The text length also decides whether OK is
 * enabled. Two exits both reach base.OnOK: Remove stores 1 under IDC_Remove, while OK stores 0
 * there first. Each preview rebuild also resets that item to 0.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Frame;
    using Talretec.Frame.UxXml;
    using Talretec.Office.Dlg;
    using TalretecParameterSetModule;
    using System;

    public partial class CombineCharDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            None = -1,
            IDC_CombineCharEdit = 0,
            IDC_COMBO_FontName,
            IDC_FontSizeCombo,
            IDC_Remove,
            IDC_Ok,
        }

        string[] mFontSizeList = { "4", "5", "6", "7", "8", "9", "10", "10.5", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };

        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        private bool disposed = false;

        public CombineCharDlg(Talretec.Controls.Engine engine) :
            base(engine, "hword_combine_characters_dlg.xml")
        {
        }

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
            ToEngineSet.Dispose();
        }

        /// <summary>
        /// UpdateCombineCharEdit runs after InitComponent, so the OK button reflects the text
        /// loaded from the set. The first preview skips InvalidateVisual.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.InitComponent();

            this.UpdateCombineCharEdit();

            this.DrawCombineCharPreview(true);
        }

        /// <summary>
        /// Fills the widgets from the set (text, font, size) and hooks their handlers.
        /// </summary>
        private void InitComponent()
        {
            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_CombineCharEdit", true) as Talretec.Controls.Widgets.Edit;
            if (editText != null)
            {
                // The text is assigned before TextChanged is hooked, so loading it neither writes
                // to the set nor redraws the preview.
                editText.Text = Set.GetString((int)ItemId.IDC_CombineCharEdit);
                editText.TextChanged += CombineCharEdit_TextChanged;
            }

            Talretec.Controls.Widgets.Combo fontNameCombo = this.Find("IDC_COMBO_FontName", true) as Talretec.Controls.Widgets.Combo;
            if (fontNameCombo != null)
            {
                fontNameCombo.Text = Set.GetString((int)ItemId.IDC_COMBO_FontName);
                fontNameCombo.Commanding += FontNameCombo_Commanding;
            }

            Talretec.Controls.Widgets.SpinCombo fontSizeCombo = this.Find("IDC_FontSizeCombo", true) as Talretec.Controls.Widgets.SpinCombo;
            if (fontSizeCombo != null)
            {
                fontSizeCombo.Value = Set.GetFloat((int)ItemId.IDC_FontSizeCombo);
                fontSizeCombo.Commanding += FontSizeCombo_Commanding;
                fontSizeCombo.LostFocused += FontSizeCombo_LostFocused;
            }

            Talretec.Controls.Widgets.DialogButton removeButton = this.Find("IDC_Remove", true) as Talretec.Controls.Widgets.DialogButton;
            if (removeButton != null)
            {
                removeButton.Commanding += RemoveButton_Commanding;
            }
        }

        /// <summary>
        /// Calls base.OnOK directly and bypasses this class's OnOK, which would overwrite the 1
        /// just stored under IDC_Remove with 0.
        /// </summary>
        private void RemoveButton_Commanding(object sender, EventArgs e)
        {
            Set.SetUInt((int)ItemId.IDC_Remove, 2, 1);

            base.OnOK();
        }

        protected override void OnOK()
        {
            Set.SetInt((int)ItemId.IDC_Remove, 5, 0);
            base.OnOK();
        }

        /// <summary>
        /// Ignores the event while nothing is selected (index -1). Otherwise it stores the selected
        /// item's caption as the font name and redraws.
        /// </summary>
        private void FontNameCombo_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Combo sourceCombo = sender as Talretec.Controls.Widgets.Combo;
            if (sourceCombo is null)
            {
                return;
            }

            if (sourceCombo.SelectedIndex == -1)
            {
                return;
            }

            Talretec.Controls.Data data = sourceCombo.ItemsSource.GetAt(sourceCombo.SelectedIndex);

            string fontName = data.Caption.ToString();

            Set.SetString((int)ItemId.IDC_COMBO_FontName, fontName);

            this.DrawCombineCharPreview();
        }

        /// <summary>
        /// Acts only while SelectedIndex is not -1. The lost-focus handler below stores Value
        /// without that check, so a value left in the box is still saved when focus moves away.
        /// </summary>
        private void FontSizeCombo_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.SpinCombo sourceCombo = sender as Talretec.Controls.Widgets.SpinCombo;

            if (sourceCombo is null)
            {
                return;
            }

            if (sourceCombo.SelectedIndex == -1)
            {
                return;
            }

            double size = sourceCombo.Value;

            this.Set.SetFloat((int)ItemId.IDC_FontSizeCombo, 10, (float)size);

            this.DrawCombineCharPreview();
        }

        private void FontSizeCombo_LostFocused(object sender, System.Windows.RoutedEventArgs e)
        {
            Talretec.Controls.Widgets.SpinCombo sourceCombo = sender as Talretec.Controls.Widgets.SpinCombo;

            if (sourceCombo is null)
            {
                return;
            }

            double size = sourceCombo.Value;

            this.Set.SetFloat((int)ItemId.IDC_FontSizeCombo, 10, (float)size);

            this.DrawCombineCharPreview();
        }

        /// <summary>
        /// Every text change stores the text, re-evaluates the OK button and repaints the preview.
        /// </summary>
        private void CombineCharEdit_TextChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            Talretec.Controls.Widgets.Edit editText = sender as Talretec.Controls.Widgets.Edit;

            if (editText is null)
            {
                return;
            }

            Set.SetString((int)ItemId.IDC_CombineCharEdit, editText.Text);

            UpdateCombineCharEdit();

            this.DrawCombineCharPreview();
        }

        /// <summary>
        /// OK is enabled only for 1 to 6 UTF-16 units; for example, an empty box or abcdefg (7)
        /// disables it. If the edit box is missing, text stays empty and OK ends up disabled.
        /// </summary>
        private void UpdateCombineCharEdit()
        {
            string text = "";
            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_CombineCharEdit", true) as Talretec.Controls.Widgets.Edit;
            if (editText != null)
            {
                text = editText.Text;
            }

            Talretec.Controls.Widgets.DialogButton okButton = this.Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;
            if (okButton == null)
            {
                return;
            }

            if (text.Length == 0 || text.Length > 6)
            {
                okButton.IsEnabled = false;
            }
            else
            {
                okButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Resets IDC_Remove to 0 before converting, so every preview is built with that item at 0.
        /// The converted set is then handed to the preview widget.
        /// </summary>
        private void DrawCombineCharPreview(bool init = false)
        {
            CombineCharsDlgPreview preview = this.Find("IDC_Preview_CombineChar", true) as CombineCharsDlgPreview;

            if (preview != null)
            {
                Set.SetInt((int)ItemId.IDC_Remove, 5, 0);
                preview.Set = ToEngineSet(Set);

                if (!init)
                {
                    preview.InvalidateVisual();
                }
            }
        }
    }
}
