/*
 * Picks a text direction and where it applies, backed by a parameter set. OnInitDialog binds the
 * apply-to combo and fills it from the set's list of allowed targets. OnInitFocus binds the
 * direction button group, enables only the directions the set lists, and shows the preview for the
 * current choice. The group's selected index, 0 to 4, picks both the button to focus and the
 * preview image, and every later change of selection refreshes the preview.
 */
using System;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

using static HwordDefine.HwordCoreDef;

namespace Hword.Dlg
{
    public class TextDirectionDlg : ParameterSetDlg
    {
        public TextDirectionDlg(Engine engine) : base(engine, "hword_text_direction_dlg.xml")
        {
        }

        /// <summary>
        /// Values read from the set's apply list; only the first five get a caption in the combo.
        /// </summary>
        public enum ApplyTo
        {
            CURRENT_SECTION,
            NEW_SECTION,
            SELECTED_TEXT,
            SELECTED_SECTION,
            ALL_SECTION,
            TEXT,
            PARAGRAPH,
            CELL,
            TABLE,
        }

        /// <summary>
        /// Implicit numbering makes IDC_Preview 1, IDC_ApplyTo 2, ID_TextFlowList 3 and
        /// ID_ApplyToList 4; the names of the first three are also used to find controls.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,
            IDC_Horizontal = 0,
            IDC_Preview,
            IDC_ApplyTo,
            ID_TextFlowList,
            ID_ApplyToList,

        }
        public enum SetId : int
        {
            Main = 0,
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        protected override void OnInitFocus()
        {
            base.OnInitFocus();
            // This button's SelectedIndex stands for the whole direction group, so it is bound to
            // the set and drives the preview.
            var horizontalButton = Find(nameof(ItemId.IDC_Horizontal), true) as Button;
            if (horizontalButton != null)
            {
                horizontalButton.Commanding += TextFlow_Commanding;
                // InitTextFlow and UpdatePreview both read SelectedIndex after this binding.
                Binder.BindSelect(horizontalButton, Set, (int)ItemId.IDC_Horizontal, 4);
                InitTextFlow(horizontalButton);
                UpdatePreview(horizontalButton.SelectedIndex);
            }
        }

        private void InitComponent()
        {
            var comboApply = Find(nameof(ItemId.IDC_ApplyTo), true) as Combo;
            if (comboApply != null)
            {
                // The combo is bound first, and InitApplyTo then fills it and resets the bound
                // item.
                Binder.BindSelect(comboApply, Set, (int)ItemId.IDC_ApplyTo, 4);
                InitApplyTo(comboApply);
            }
        }

        private void TextFlow_Commanding(object sender, EventArgs e)
        {
            var horizontalButtons = sender as ITalretecSelectEditable;
            // The sender is the direction group; its new index selects the preview image.
            UpdatePreview(horizontalButtons.SelectedIndex);
        }

        private void UpdatePreview(int index)
        {
            var priview = Find(nameof(ItemId.IDC_Preview), true) as Label;
            if (priview is null)
            {
                return;
            }
            // Index 0 and any index outside 0 to 4 show the horizontal preview.
            switch (index)
            {
                case 0:
                default:
                    priview.Image = Engine.ImageManager.GetImage("dlg_text_horizontal_preview.png");
                    break;
                case 1:
                    priview.Image = Engine.ImageManager.GetImage("dlg_text_rotate270_preview.png");
                    break;
                case 2:
                    priview.Image = Engine.ImageManager.GetImage("dlg_text_vertical_preview.png");
                    break;
                case 3:
                    priview.Image = Engine.ImageManager.GetImage("dlg_text_rotate90_preview.png");
                    break;
                case 4:
                    priview.Image = Engine.ImageManager.GetImage("dlg_text_asian270_preview.png");
                    break;
            }
        }

        private void InitTextFlow(Button horizontalButton)
        {
            // Without the allowed-direction list, all buttons keep the enabled state from the
            // layout.
            if (!Set.ItemExist((int)ItemId.ID_TextFlowList))
            {
                return;
            }
            var eastAsianVerticalButton = Find("IDC_EastAsianVertical", true) as Button;
            var verticalButton = Find("IDC_Vertical", true) as Button;
            var vertical270Button = Find("IDC_Vertical270", true) as Button;
            var eastAsianVertical270Button = Find("IDC_EastAsianVertical270", true) as Button;

            // If any of the four buttons is missing, it returns before anything is disabled, so
            // all buttons stay as laid out.
            if (eastAsianVerticalButton == null || verticalButton == null || vertical270Button == null || eastAsianVertical270Button == null)
                return;
            // Everything is disabled first, and only the directions in the list are enabled again
            // below.
            horizontalButton.IsEnabled = false;
            eastAsianVerticalButton.IsEnabled = false;
            verticalButton.IsEnabled = false;
            vertical270Button.IsEnabled = false;
            eastAsianVertical270Button.IsEnabled = false;
            var textFlowList = Set.GetItemArray((int)ItemId.ID_TextFlowList);
            for (int i = 0; i < textFlowList.GetCount(); i++)
            {
                // A value that matches no case falls to default and enables the horizontal button.
                var textFlow = (TextFlow)textFlowList.GetInt(i);
                string tempString = string.Empty;
                switch (textFlow)
                {
                    case TextFlow.LR_TB:
                    default:
                        horizontalButton.IsEnabled = true;
                        // Each case focuses its button only when the group's index is the one
                        // mapped to it: 0 horizontal, 1 Vertical270, 2 EastAsianVertical, 3
                        // Vertical, 4 EastAsianVertical270.
                        if (horizontalButton.SelectedIndex == 0)
                        {
                            horizontalButton.Focus();
                        }
                        break;
                    case TextFlow.BT_LR:
                        vertical270Button.IsEnabled = true;
                        if (horizontalButton.SelectedIndex == 1)
                        {
                            vertical270Button.Focus();
                        }
                        break;
                    case TextFlow.TB_RL_V:
                        eastAsianVerticalButton.IsEnabled = true;
                        if (horizontalButton.SelectedIndex == 2)
                        {
                            eastAsianVerticalButton.Focus();
                        }
                        break;
                    case TextFlow.TB_RL:
                        verticalButton.IsEnabled = true;
                        if (horizontalButton.SelectedIndex == 3)
                        {
                            verticalButton.Focus();
                        }
                        break;
                    case TextFlow.LR_TB_V:
                        eastAsianVertical270Button.IsEnabled = true;
                        if (horizontalButton.SelectedIndex == 4)
                        {
                            eastAsianVertical270Button.Focus();
                        }
                        break;
                }
            }
        }

        private void InitApplyTo(Combo applyToCombo)
        {
            // Without the allowed-target list, the combo and its label are disabled and left
            // empty.
            if (!Set.ItemExist((int)ItemId.ID_ApplyToList))
            {
                applyToCombo.IsEnabled = false;
                var applyToionLabel = Find("IDC_Label_ApplyTo", true) as Label;
                if (applyToionLabel != null)
                {
                    applyToionLabel.IsEnabled = false;
                }
                return;
            }
            var applyList = Set.GetItemArray((int)ItemId.ID_ApplyToList);

            for (int i = 0; i < applyList.GetCount(); i++)
            {
                // TEXT, PARAGRAPH, CELL and TABLE fall through the switch with an empty caption
                // but are still added, so combo positions stay in step with list positions.
                var apply = (ApplyTo)applyList.GetInt(i);
                var tempString = string.Empty;
                switch (apply)
                {
                    case ApplyTo.CURRENT_SECTION:
                        tempString = Engine.StringManager.GetString("IDS_ApplyThisSection", false);
                        break;
                    case ApplyTo.NEW_SECTION:
                        tempString = Engine.StringManager.GetString("IDS_ApplyThisPointForward", false);
                        break;
                    case ApplyTo.SELECTED_TEXT:
                        tempString = Engine.StringManager.GetString("IDS_ApplySelectedText", false);
                        break;
                    case ApplyTo.SELECTED_SECTION:
                        tempString = Engine.StringManager.GetString("IDS_ApplySelectedSections", false);
                        break;
                    case ApplyTo.ALL_SECTION:
                        tempString = Engine.StringManager.GetString("IDS_FINDRANGE_NONE", false);
                        break;
                }
                applyToCombo.Add(new Data(tempString));
            }
            // The bound item is reset to CURRENT_SECTION's value, 0, on every open, whatever the
            // set held before.
            Set.SetInt((int)ItemId.IDC_ApplyTo, 4, (int)ApplyTo.CURRENT_SECTION);
        }

    }

}
