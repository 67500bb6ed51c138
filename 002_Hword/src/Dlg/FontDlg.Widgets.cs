/*
 * Puts the font dialog's stored values onto its widgets when it starts, and wires each widget to
 * its event handler. InitComponent reads each value from Set, shows it on the widget it looks up,
 * and attaches a Commanding or colour-change handler; a widget that is not found is skipped.
 * Signed spacing and position values are split into a magnitude for a spin and a direction for a
 * combo. Toggles, colours and the three font-name combos go through the small helpers below. The
 * preview widgets are looked up last and drawn once, after every value is in place.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Hword.Util;
using HHO = Talretec.Office.HwordObject;

namespace Hword.Dlg
{
    /// <summary>
    /// The rest of the font dialog: its widgets are found by the ids its handlers use (the others
    /// by their ItemId names), shown with the set's values and hooked to the handlers.
    /// </summary>
    public partial class FontDlg
    {
        private void InitComponent()
        {
            // Read first because the complex-script size and style widgets below are enabled only
            // when this flag is on.
            mInstalledKeyboardCS = Set.GetInt((int)ItemId.ID_InstalledKeyboardCS) != 0;
            mActivePage = Set.GetInt((int)ItemId.ID_ActiveTab);

            Tab tab = this.Find("IDC_TAB_Font") as Tab;
            if (tab != null)
            {
                // The dialog opens on the tab the set remembers.
                tab.SelectedIndex = mActivePage;
                tab.Commanding += activeTab_Commanding;
            }

            // All three combos get the same handler and are filled from the same font list.
            InitFontCombo("IDC_COMBO_LocalFaceName", ItemId.IDC_COMBO_LocalFaceName);
            InitFontCombo("IDC_COMBO_Font", ItemId.IDC_COMBO_FontName);
            InitFontCombo("IDC_COMBO_CharShapeCsFontList", ItemId.IDC_COMBO_CSFontName);

            SpinCombo standardSize = this.Find(ItemId.IDC_SPINCOMBO_StandardSize.ToString()) as SpinCombo;
            if (standardSize != null)
            {
                standardSize.Value = Set.GetFloat((int)ItemId.IDC_SPINCOMBO_StandardSize);
                standardSize.Commanding += StandardFontSize_Commanding;
            }

            SpinCombo csSize = this.Find(ItemId.IDC_SPINCOMBO_CSFontSize.ToString()) as SpinCombo;
            if (csSize != null)
            {
                csSize.Value = Set.GetFloat((int)ItemId.IDC_SPINCOMBO_CSFontSize);
                // The complex-script size can be edited only when a complex-script keyboard is
                // installed.
                csSize.IsEnabled = mInstalledKeyboardCS;
                csSize.Commanding += CSFontSize_Commanding;
            }

            Combo csStyle = this.Find("IDC_COMBO_CSFontStyle") as Combo;
            if (csStyle != null)
            {
                // Bold adds 1 and italic adds 2, so index 0 is regular, 1 bold, 2 italic and 3
                // bold italic. The combo's rows must keep that order.
                csStyle.SelectedIndex = (Set.GetInt((int)ItemId.CUSTOM_CSFontStyle_Bold) != 0 ? 1 : 0)
                    + (Set.GetInt((int)ItemId.CUSTOM_CSFontStyle_Italic) != 0 ? 2 : 0);
                csStyle.IsEnabled = mInstalledKeyboardCS;
                csStyle.Commanding += CSFontStyle_Commanding;
            }

            Spin fontScale = this.Find(ItemId.IDC_SPIN_FontScale.ToString()) as Spin;
            if (fontScale != null)
            {
                fontScale.Cur = Set.GetInt((int)ItemId.IDC_SPIN_FontScale);
                fontScale.Commanding += FontScale_Commanding;
            }

            // Stored signed: 0 is basic, a negative value compresses and a positive value expands.
            // For -5 the spin shows 5, the combo picks Compress and the spin is enabled.
            int spacing = Set.GetInt((int)ItemId.IDC_SPIN_FontSpacing);
            mFontSpacingSpin = this.Find(ItemId.IDC_SPIN_FontSpacing.ToString()) as Spin;
            Combo spacingCombo = this.Find("IDC_COMBO_FontSpacing") as Combo;
            // Both widgets are needed. If either is missing, neither is filled or hooked, though
            // the spin field still holds whatever was found.
            if (mFontSpacingSpin != null && spacingCombo != null)
            {
                mFontSpacingSpin.Cur = Math.Abs(spacing);
                spacingCombo.SelectedIndex = spacing == 0 ? (int)HHO.FontSpacingType.Basic : spacing < 0 ? (int)HHO.FontSpacingType.Compress : (int)HHO.FontSpacingType.Expand;
                // At basic spacing the amount has no meaning, so the spin is disabled until the
                // combo picks a direction.
                mFontSpacingSpin.IsEnabled = spacing != 0;
                mFontSpacingSpin.Commanding += FontSpacing_Commanding;
                spacingCombo.Commanding += FontSpacingCombo_Commanding;
            }

            // Same signed scheme as spacing, with negative for Down and positive for Up. For 3 the
            // spin shows 3, the combo picks Up and the spin is enabled.
            int position = Set.GetInt((int)ItemId.IDC_SPIN_Position);
            mPositionSpin = this.Find(ItemId.IDC_SPIN_Position.ToString()) as Spin;
            Combo positionCombo = this.Find("IDC_COMBO_Position") as Combo;
            if (mPositionSpin != null && positionCombo != null)
            {
                mPositionSpin.Cur = Math.Abs(position);
                positionCombo.SelectedIndex = position == 0 ? (int)HHO.FontPositionType.Basic : position < 0 ? (int)HHO.FontPositionType.Down : (int)HHO.FontPositionType.Up;
                mPositionSpin.IsEnabled = position != 0;
                mPositionSpin.Commanding += FontPosition_Commanding;
                positionCombo.Commanding += PositionCombo_Commanding;
            }

            // Any nonzero value counts as kerning on. The spin then shows 1, or 0 when off, and is
            // enabled only when on.
            bool kerning = Set.GetInt((int)ItemId.IDC_SPIN_FontKerning) != 0;
            mFontKerningSpin = this.Find(ItemId.IDC_SPIN_FontKerning.ToString()) as Spin;
            if (mFontKerningSpin != null)
            {
                mFontKerningSpin.Cur = kerning ? 1.0 : 0.0;
                mFontKerningSpin.IsEnabled = kerning;
            }
            // Only the check box gets a handler here; the kerning spin is set but not hooked.
            Check kerningCheck = this.Find("IDC_CHECK_FontKerning") as Check;
            if (kerningCheck != null)
            {
                kerningCheck.IsChecked = kerning;
                kerningCheck.Commanding += FontKerningCheck_Commanding;
            }

            // Each field is null when its button is not found.
            mBoldButton = InitToggle(ItemId.IDC_BUTTON_Bold, BoldButton_Commanding);
            mItalicButton = InitToggle(ItemId.IDC_BUTTON_Italic, ItalicButton_Commanding);
            mUnderLineButton = InitToggle(ItemId.IDC_BUTTON_Underline, UnderLineButton_Commanding);
            mStrikeButton = InitToggle(ItemId.IDC_BUTTON_Strikethrough, StrikeThroughButton_Commanding);
            mDoubleStrikeButton = InitToggle(ItemId.IDC_BUTTON_DoubleStrikethrough, DoubleStrikeThroughButton_Commanding);
            mSuperScriptButton = InitToggle(ItemId.IDC_BUTTON_Superscript, SuperScriptButton_Commanding);
            mSubScriptButton = InitToggle(ItemId.IDC_BUTTON_Subscript, SubScriptButton_Commanding);
            mSmallCapsButton = InitToggle(ItemId.IDC_BUTTON_SmallCaps, SmallCapsButton_Commanding);
            mAllCapsButton = InitToggle(ItemId.IDC_BUTTON_AllCaps, AllCapsButton_Commanding);
            // The normal button also takes its checked state from the set and gets its handler,
            // but it is not kept in a field.
            InitToggle(ItemId.IDC_BUTTON_Normal, NormalButton_Commanding);

            // The underline item holds 0 (none) or the list position plus one.
            int underline = Set.GetInt((int)ItemId.IDC_COMBO_UnderlineList);
            Combo underlineList = this.Find("IDC_COMBO_UnderlineList") as Combo;
            if (underlineList != null)
            {
                // For a stored 3 the combo selects row 2. Both 0 and 1 select row 0, so no
                // underline and the first style look the same here.
                underlineList.SelectedIndex = underline > 0 ? underline - 1 : 0;
                underlineList.Commanding += UnderlineListCombo_Commanding;
            }

            Combo emphasis = this.Find("IDC_COMBO_EmphasisMark") as Combo;
            if (emphasis != null)
            {
                // Unlike underline, the emphasis item is used as the row index as it is.
                emphasis.SelectedIndex = Set.GetInt((int)ItemId.IDC_COMBO_EmphasisMark);
                emphasis.Commanding += EmphasisMarkCombo_Commanding;
            }

            InitColor("IDC_COLORPICKER_FontColor", ItemId.IDC_COLORPICKER_FontColor);
            InitColor("IDC_COLORPICKER_UnderlineColor", ItemId.IDC_COLORPICKER_UnderlineColor);
            // The automatic-colour buttons only get handlers; they read nothing from the set.
            Button fontColorAuto = this.Find("IDC_BUTTON_FontColorAuto") as Button;
            if (fontColorAuto != null)
            {
                fontColorAuto.Commanding += AutoColor_Commanding;
            }
            Button underlineColorAuto = this.Find("IDC_BUTTON_UnderlineColorAuto") as Button;
            if (underlineColorAuto != null)
            {
                underlineColorAuto.Commanding += AutoUnderlineColor_Commanding;
            }

            // Either preview may be null. Both are looked up before the first OnDrawFontDlgPreview
            // call so that draw can reach them.
            mFontPreview = this.Find("IDC_Preview_Font") as FontDlgPreview;
            mFontPreview1 = this.Find("IDC_Preview_Font1") as FontDlgPreview;
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Fills one font-name combo with the available names and shows the name stored under the
        /// item.
        /// </summary>
        private void InitFontCombo(string id, ItemId item)
        {
            IncSearchCombo combo = this.Find(id) as IncSearchCombo;
            if (combo == null)
            {
                return;
            }
            string name = Set.GetString((int)item);
            // When FontNameList is null the combo gets no rows, only the stored name as its text.
            if (FontNameList != null)
            {
                foreach (string fontName in FontNameList())
                {
                    combo.Add(new Talretec.Controls.Data(fontName));
                }
                // An empty stored name leaves the selection untouched instead of searching for it.
                if (name.Length != 0)
                {
                    combo.SelectedIndex = GetFontIndex(name);
                }
            }
            // The stored name is always written to the text, whether or not a row was selected for
            // it.
            combo.Text = name;
            combo.Commanding += LocalFaceName_Commanding;
        }

        /// <summary>
        /// Shows a nonzero item as checked and hooks the handler. It returns the button, or null
        /// when it is not found, so the caller can keep it.
        /// </summary>
        private Button InitToggle(ItemId item, EventHandler handler)
        {
            Button button = this.Find(item.ToString()) as Button;
            if (button != null)
            {
                button.IsChecked = Set.GetInt((int)item) != 0;
                button.Commanding += handler;
            }
            return button;
        }

        /// <summary>
        /// The picker and its button are separate widgets. The picker gets the shared change
        /// handler, and the button, found through GetButtonID, shows the colour.
        /// </summary>
        private void InitColor(string pickerId, ItemId item)
        {
            ColorPicker picker = this.Find(pickerId) as ColorPicker;
            if (picker != null)
            {
                picker.CurrentColorChanged += ColorPicker_CurrentColorChanged;
            }
            // The colour is stored as a nested set. Without it, or without the button, no colour
            // is shown.
            TalretecParameterSetModule.TalretecParameterSet colorSet = Set.GetItemSet((int)item);
            ColorButton button = this.Find(GetButtonID(pickerId)) as ColorButton;
            if (button != null && colorSet != null)
            {
                button.ColorInfo = HwordParameterSetUtil.ToColorInfo(colorSet);
            }
        }
    }
}
