/*
 * Runs a character-formatting dialog in which each control's handler writes its choice into the
 * inherited parameter set `Set`, under an integer key taken from `ItemId`. Most handlers then call
 * OnDrawFontDlgPreview, which converts `Set` through the ToEngineSet event and gives the result to
 * two preview controls to redraw. Paired toggles (strike and double strike, superscript and
 * subscript, small caps and all caps) clear their partner before both flags are written. Spacing
 * and position combos with a basic choice zero and disable their spin, and keep the old value to
 * restore later. FontNameList and ToEngineSet are invoked without null checks, so the engine side
 * must attach them before any handler or OnOK runs.
 */
using System;
using System.Linq;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Controls.Widgets;
using Hword.Util;
using HEA = Talretec.Foundation;
using HEI = Talretec.Foundation.Interface;
using HHO = Talretec.Office.HwordObject;
using TalretecParaSet = TalretecParameterSetModule.TalretecParameterSet;
using TalretecParaSetObjType = TalretecParameterSetModule.TalretecParaSetObjType;

namespace Hword.Dlg
{
    public partial class FontDlg : ParameterSetDlg
    {
        /// <summary>
        /// Integer keys for entries in `Set`. None is -1 and the following members count up from 0
        /// in declaration order, so inserting or reordering a member changes the key of every
        /// member after it.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_COMBO_LocalFaceName,
            IDC_SPINCOMBO_StandardSize,
            IDC_COMBO_FontName,
            IDC_COMBO_CSFontName,
            IDC_SPINCOMBO_CSFontSize,
            IDC_COMBO_CSFontStyleBold,
            IDC_COMBO_CSFontStyleItalic,
            IDC_SPIN_FontScale,
            IDC_SPIN_FontSpacing,
            IDC_SPIN_Position,
            IDC_SPIN_FontKerning,
            IDC_COMBO_SnapToGrid,
            IDC_BUTTON_Bold,
            IDC_BUTTON_Italic,
            IDC_BUTTON_Underline,
            IDC_BUTTON_Strikethrough,
            IDC_BUTTON_DoubleStrikethrough,
            IDC_BUTTON_Normal,
            IDC_BUTTON_Superscript,
            IDC_BUTTON_Subscript,
            IDC_BUTTON_SmallCaps,
            IDC_BUTTON_AllCaps,
            IDC_BUTTON_FontColor,
            IDC_COLORPICKER_FontColor,
            IDC_COMBO_UnderlineList,
            IDC_COMBO_EmphasisMark,
            IDC_COLORPICKER_UnderlineColor,
            CUSTOM_VertAlign,
            CUSTOM_CSFontStyle_Bold,
            CUSTOM_CSFontStyle_Italic,
            ID_InstalledKeyboardCS,
            ID_CSFont_Style,
            ID_ActiveTab,
            ID_DialogTitle
        }

        public enum SetId
        {
            Main
        }

        /// <summary>
        /// These values 0 to 3 are compared against the style combo's SelectedIndex, so the combo's
        /// items must appear in this same order.
        /// </summary>
        public enum csFontStyleType
        {
            CSFONTSTYLE_NORMAL = 0,
            CSFONTSTYLE_BOLD,
            CSFONTSTYLE_ITALIC,
            CSFONTSTYLE_BOLD_ITALIC
        };

        /// <summary>
        /// Passes the engine and the dialog's XML resource name to the base dialog; the controls
        /// found later by string id through Find come from that dialog.
        /// </summary>
        public FontDlg(Engine engine) : base(engine, "hword_font_dlg.xml") { }

        /// <summary>
        /// The disposed flag makes a second call return at once. Events are released only on the
        /// disposing path, and that happens before the base class disposes.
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

        #region EventRegister & Event came from engine
        /// <summary>
        /// Supplies the ordered font name list that GetFontIndex searches; it is called once per
        /// lookup.
        /// </summary>
        public event Func<string[]> FontNameList;
        /// <summary>
        /// Converts the dialog's set into the set the preview controls draw from.
        /// OnDrawFontDlgPreview calls it once for each preview.
        /// </summary>
        public event Func<TalretecParaSet, TalretecParaSet> ToEngineSet;

        private void UnregisterEvent()
        {
            FontNameList.Dispose();
            ToEngineSet.Dispose();
        }
        #endregion

        /// <summary>
        /// The base initialisation runs first and InitComponent runs next. After both, a title
        /// stored in `Set` under ID_DialogTitle replaces the caption, and without one the caption
        /// is left as it is.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();

            if (Set.ItemExist((int)ItemId.ID_DialogTitle))
            {
                Caption = Set.GetString((int)ItemId.ID_DialogTitle);
            }
        }

        /// <summary>
        /// Linear search that returns the position of the first exact, case-sensitive match in the
        /// engine's list. With no match the loop finishes and the list length comes back: a
        /// three-name list with no match returns 3, and an empty list returns 0.
        /// </summary>
        private int GetFontIndex(string fontName)
        {
            string[] fontNameList = FontNameList();
            int fontIndex = 0;
            foreach (string fontitem in fontNameList)
            {
                if (fontitem == fontName)
                {
                    return fontIndex;
                }

                fontIndex++;
            }

            return fontIndex;
        }

        /// <summary>
        /// Commits the three face-name combos before the base OK runs. A name is stored only when
        /// the typed text matches one of the combo's items (GetItemIndex is not -1), so free text
        /// that matches nothing leaves the earlier value in `Set`. The combo ids searched here
        /// differ from the ItemId names they are stored under.
        /// </summary>
        protected override void OnOK()
        {
            IncSearchCombo localFaceNameCombo = this.Find("IDC_COMBO_LocalFaceName") as IncSearchCombo;
            if (localFaceNameCombo != null)
            {
                string localFaceName = (localFaceNameCombo as ITalretecTextable).Text;
                int selFontIndex = localFaceNameCombo.GetItemIndex(localFaceName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_LocalFaceName, localFaceName);
                }
            }

            IncSearchCombo fontNameCombo = this.Find("IDC_COMBO_Font") as IncSearchCombo;
            if (fontNameCombo != null)
            {
                string fontName = (fontNameCombo as ITalretecTextable).Text;
                int selFontIndex = fontNameCombo.GetItemIndex(fontName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_FontName, fontName);
                }
            }

            IncSearchCombo csFontNameCombo = this.Find("IDC_COMBO_CharShapeCsFontList") as IncSearchCombo;
            if (csFontNameCombo != null)
            {
                string csFontName = (csFontNameCombo as ITalretecTextable).Text;
                int selFontIndex = csFontNameCombo.GetItemIndex(csFontName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_CSFontName, csFontName);
                }
            }

            base.OnOK();
        }

        #region EventHandler - Bold/Ilatic/UnderLine...
        /// <summary>
        /// Writes the chosen tab index into the set under ID_ActiveTab, besides keeping it in
        /// mActivePage.
        /// </summary>
        private void activeTab_Commanding(object sender, EventArgs e)
        {
            Tab tab = sender as Tab;
            if (tab != null)
            {
                mActivePage = tab.SelectedIndex;
                Set.SetInt((int)ItemId.ID_ActiveTab, (int)TalretecParaSetObjType.Bool, mActivePage);
            }
        }

        /// <summary>
        /// Whichever combo raised the event, all three face-name combos are re-read and stored,
        /// each with the same rule as OnOK. Each combo's SelectedIndex is then set from its
        /// position in the engine's font list rather than its own item index, so the two agree only
        /// when the combo lists fonts in the engine's order.
        /// </summary>
        private void LocalFaceName_Commanding(object sender, EventArgs e)
        {
            IncSearchCombo localFaceNameCombo = this.Find("IDC_COMBO_LocalFaceName") as IncSearchCombo;
            if (localFaceNameCombo != null)
            {
                string localFaceName = (localFaceNameCombo as ITalretecTextable).Text;
                int selFontIndex = localFaceNameCombo.GetItemIndex(localFaceName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_LocalFaceName, localFaceName);
                    localFaceNameCombo.SelectedIndex = GetFontIndex(localFaceName);
                }
            }

            IncSearchCombo fontNameCombo = this.Find("IDC_COMBO_Font") as IncSearchCombo;
            if (fontNameCombo != null)
            {
                string fontName = (fontNameCombo as ITalretecTextable).Text;
                int selFontIndex = fontNameCombo.GetItemIndex(fontName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_FontName, fontName);
                    fontNameCombo.SelectedIndex = GetFontIndex(fontName);
                }
            }

            IncSearchCombo csFontNameCombo = this.Find("IDC_COMBO_CharShapeCsFontList") as IncSearchCombo;
            if (csFontNameCombo != null)
            {
                string csFontName = (csFontNameCombo as ITalretecTextable).Text;
                int selFontIndex = csFontNameCombo.GetItemIndex(csFontName);
                if (selFontIndex != -1)
                {
                    Set.SetString((int)ItemId.IDC_COMBO_CSFontName, csFontName);
                    csFontNameCombo.SelectedIndex = GetFontIndex(csFontName);
                }
            }

            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// The size is stored as a float cast from the SpinCombo's value. When the sender is not a
        /// SpinCombo nothing is stored, but the preview is still redrawn.
        /// </summary>
        private void StandardFontSize_Commanding(object sender, EventArgs e)
        {
            SpinCombo SizeSpCom = sender as SpinCombo;
            if (SizeSpCom != null)
            {
                Set.SetFloat((int)ItemId.IDC_SPINCOMBO_StandardSize, (int)TalretecParaSetObjType.Float, (float)SizeSpCom.Value);
            }
            OnDrawFontDlgPreview();
        }

        private void CSFontSize_Commanding(object sender, EventArgs e)
        {
            SpinCombo cSizeSpCom = sender as SpinCombo;
            if (cSizeSpCom != null)
            {
                Set.SetFloat((int)ItemId.IDC_SPINCOMBO_CSFontSize, (int)TalretecParaSetObjType.Float, (float)cSizeSpCom.Value);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Splits the style combo index into two bool flags: index 0 clears both, 1 sets bold only,
        /// 2 sets italic only and 3 sets both. An index outside 0 to 3 writes nothing.
        /// </summary>
        private void CSFontStyle_Commanding(object sender, EventArgs e)
        {
            Combo csFontStyleCombo = sender as Combo;
            if (csFontStyleCombo != null)
            {
                switch (csFontStyleCombo.SelectedIndex)
                {
                    case (int)csFontStyleType.CSFONTSTYLE_NORMAL:
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Bold, (int)TalretecParaSetObjType.Bool, 0);
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Italic, (int)TalretecParaSetObjType.Bool, 0);
                        break;
                    case (int)csFontStyleType.CSFONTSTYLE_BOLD:
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Bold, (int)TalretecParaSetObjType.Bool, 1);
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Italic, (int)TalretecParaSetObjType.Bool, 0);
                        break;
                    case (int)csFontStyleType.CSFONTSTYLE_ITALIC:
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Bold, (int)TalretecParaSetObjType.Bool, 0);
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Italic, (int)TalretecParaSetObjType.Bool, 1);
                        break;
                    case (int)csFontStyleType.CSFONTSTYLE_BOLD_ITALIC:
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Bold, (int)TalretecParaSetObjType.Bool, 1);
                        Set.SetInt((int)ItemId.CUSTOM_CSFontStyle_Italic, (int)TalretecParaSetObjType.Bool, 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Holds the spin value saved when the basic choice was selected; -1 means nothing has been
        /// saved yet, so nothing is restored.
        /// </summary>
        private double mSavedSpacing = -1;
        private void FontScale_Commanding(object sender, EventArgs e)
        {
            Spin spin = sender as Spin;
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Choosing basic disables the spin, saves its value and sets it to 0. Any other choice
        /// re-enables the spin and restores the saved value if one exists. FontSpacing_Commanding
        /// then works out and stores the signed value.
        /// </summary>
        private void FontSpacingCombo_Commanding(object sender, EventArgs e)
        {
            Combo fontSpacingCombo = sender as Combo;

            if (fontSpacingCombo != null)
            {
                if (fontSpacingCombo.SelectedIndex == (int)HHO.FontSpacingType.Basic)
                {
                    mFontSpacingSpin.IsEnabled = false;
                    mSavedSpacing = mFontSpacingSpin.Cur;
                    mFontSpacingSpin.Cur = 0f;
                }
                else
                {
                    mFontSpacingSpin.IsEnabled = true;
                    if (mSavedSpacing != -1)
                        mFontSpacingSpin.Cur = mSavedSpacing;
                }
            }
            FontSpacing_Commanding(sender, e);
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Reads the spacing combo by id, so it works whichever control raised the event. Compress
        /// negates the spin value, basic forces 0, and other choices keep it. The cast truncates
        /// toward zero: spin 2.7 stores 2, or -2 under compress. If the combo is not found, 0 is
        /// stored.
        /// </summary>
        private void FontSpacing_Commanding(object sender, EventArgs e)
        {
            Combo spacingComb = this.Find("IDC_COMBO_FontSpacing") as Combo;
            double fontSpacingValue = 0.0;
            if (spacingComb != null)
            {
                int sel = spacingComb.SelectedIndex;
                if (sel == (int)HHO.FontSpacingType.Basic)
                {
                    mFontSpacingSpin.Cur = 0.0;
                    fontSpacingValue = 0.0;
                }
                else if (sel == (int)HHO.FontSpacingType.Compress)
                {
                    fontSpacingValue = mFontSpacingSpin.Cur * -1.0;
                }
                else
                {
                    fontSpacingValue = mFontSpacingSpin.Cur;
                }
            }
            Set.SetInt((int)ItemId.IDC_SPIN_FontSpacing, (int)TalretecParaSetObjType.Long, (int)fontSpacingValue);

            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Same -1 "nothing saved" sentinel as mSavedSpacing, used here for the position spin.
        /// </summary>
        private double mSavedPosition = -1;
        /// <summary>
        /// Same enable, save and restore steps as the spacing combo, applied to the position spin,
        /// before FontPosition_Commanding stores the signed value.
        /// </summary>
        private void PositionCombo_Commanding(object sender, EventArgs e)
        {
            Combo positionCombo = sender as Combo;

            if (positionCombo != null)
            {
                if (positionCombo.SelectedIndex == (int)HHO.FontPositionType.Basic)
                {
                    mPositionSpin.IsEnabled = false;
                    mSavedPosition = mPositionSpin.Cur;
                    mPositionSpin.Cur = 0f;
                }
                else
                {
                    mPositionSpin.IsEnabled = true;
                    if (mSavedPosition != -1)
                        mPositionSpin.Cur = mSavedPosition;
                }
            }

            FontPosition_Commanding(sender, e);
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Down negates the spin value, basic forces 0 and other choices keep it. For example, spin
        /// 3 with down stores -3. The value is truncated to an int before it is stored, and 0 is
        /// stored if the combo is not found.
        /// </summary>
        private void FontPosition_Commanding(object sender, EventArgs e)
        {
            Combo positionComb = this.Find("IDC_COMBO_Position") as Combo;
            double fontPositionValue = 0.0;
            if (positionComb != null)
            {
                int sel = positionComb.SelectedIndex;
                if (sel == (int)HHO.FontPositionType.Basic)
                {
                    mPositionSpin.Cur = 0.0;
                    fontPositionValue = 0.0;
                }
                else if (sel == (int)HHO.FontPositionType.Down)
                {
                    fontPositionValue = mPositionSpin.Cur * -1.0;
                }
                else
                {
                    fontPositionValue = mPositionSpin.Cur;
                }
            }
            Set.SetInt((int)ItemId.IDC_SPIN_Position, (int)TalretecParaSetObjType.Long, (int)fontPositionValue);
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// IsChecked == true counts an indeterminate (null) check as unchecked. Checking the box
        /// enables the kerning spin, sets it to 1 and stores 1; unchecking disables it, sets it to
        /// 0 and stores 0.
        /// </summary>
        private void FontKerningCheck_Commanding(object sender, EventArgs e)
        {
            Check aCheck = sender as Check;
            if (aCheck != null)
            {
                bool adjKerningCheck = aCheck.IsChecked == true;
                mFontKerningSpin.IsEnabled = adjKerningCheck;
                if (adjKerningCheck == true)
                {
                    mFontKerningSpin.Cur = 1.0;
                    Set.SetInt((int)ItemId.IDC_SPIN_FontKerning, (int)TalretecParaSetObjType.Bool, 1);
                }
                else
                {
                    mFontKerningSpin.Cur = 0.0;
                    Set.SetInt((int)ItemId.IDC_SPIN_FontKerning, (int)TalretecParaSetObjType.Bool, 0);
                }
            }
            OnDrawFontDlgPreview();
        }

        #region Bold/Italic/Underline
        /// <summary>
        /// The stored flag comes from the button's IsChecked, with null treated as 0; it is written
        /// only when the bold button field is set.
        /// </summary>
        private void BoldButton_Commanding(object sender, EventArgs e)
        {
            if (mBoldButton != null)
            {
                Set.SetInt((int)ItemId.IDC_BUTTON_Bold, (int)TalretecParaSetObjType.Bool,
                            mBoldButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Same flag rule as bold, applied to the italic button.
        /// </summary>
        private void ItalicButton_Commanding(object sender, EventArgs e)
        {
            if (mItalicButton != null)
            {
                Set.SetInt((int)ItemId.IDC_BUTTON_Italic, (int)TalretecParaSetObjType.Bool,
                            mItalicButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Toggles the underline combo between index 0 and index 1 instead of reading the button's
        /// state. The stored code keeps 0 as 0 and otherwise adds one to the index, the same
        /// mapping UnderlineListCombo_Commanding uses, so index 1 is stored as 2. The underline
        /// color button is enabled only while an underline is selected.
        /// </summary>
        private void UnderLineButton_Commanding(object sender, EventArgs e)
        {
            if (mUnderLineButton != null)
            {
                Combo underlineListCombo = this.Find("IDC_COMBO_UnderlineList") as Combo;
                if (underlineListCombo != null)
                {
                    if (underlineListCombo.SelectedIndex == 0)
                    {
                        underlineListCombo.SelectedIndex = 1;
                    }
                    else
                    {
                        underlineListCombo.SelectedIndex = 0;
                    }

                    Set.SetInt((int)ItemId.IDC_COMBO_UnderlineList, (int)TalretecParaSetObjType.Int,
                                underlineListCombo.SelectedIndex == 0 ? 0 : underlineListCombo.SelectedIndex + 1);

                    ColorButton underlineColor = this.Find("IDC_BUTTON_UnderlineColor") as ColorButton;
                    if (underlineColor != null)
                    {
                        if (underlineListCombo.SelectedIndex == 0)
                        {
                            underlineColor.IsEnabled = false;
                        }
                        else
                        {
                            underlineColor.IsEnabled = true;
                        }
                    }
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// The double-strike button is cleared first, so the two flags written next can never both
        /// be 1. The strike flag is read from the clicked button's current state.
        /// </summary>
        private void StrikeThroughButton_Commanding(object sender, EventArgs e)
        {
            if (mStrikeButton != null)
            {
                if (mDoubleStrikeButton.IsChecked != false)
                    mDoubleStrikeButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_Strikethrough, (int)TalretecParaSetObjType.Bool,
                            mStrikeButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_DoubleStrikethrough, (int)TalretecParaSetObjType.Bool,
                            mDoubleStrikeButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Mirror of the strike handler: the single strike is cleared, then both flags are written
        /// from the buttons.
        /// </summary>
        private void DoubleStrikeThroughButton_Commanding(object sender, EventArgs e)
        {
            if (mDoubleStrikeButton != null)
            {
                if (mStrikeButton.IsChecked != false)
                    mStrikeButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_Strikethrough, (int)TalretecParaSetObjType.Bool,
                            mStrikeButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_DoubleStrikethrough, (int)TalretecParaSetObjType.Bool,
                            mDoubleStrikeButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// After clearing subscript and writing both flags, the vertical alignment is derived from
        /// them. Superscript takes priority, then subscript, then baseline; for example,
        /// superscript checked stores VTDS_SUP.
        /// </summary>
        private void SuperScriptButton_Commanding(object sender, EventArgs e)
        {
            if (mSuperScriptButton != null)
            {
                if (mSubScriptButton.IsChecked != false)
                    mSubScriptButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_Superscript, (int)TalretecParaSetObjType.Int,
                            mSuperScriptButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Subscript, (int)TalretecParaSetObjType.Int,
                            mSubScriptButton.IsChecked == true ? 1 : 0);

                if (mSuperScriptButton.IsChecked == true)
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_SUP);
                }
                else if (mSubScriptButton.IsChecked == true)
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_SUB);
                }
                else
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_BASELINE);
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Mirror of the superscript handler. It uses the same priority order, so the derived
        /// alignment is identical whichever button was clicked.
        /// </summary>
        private void SubScriptButton_Commanding(object sender, EventArgs e)
        {
            if (mSubScriptButton != null)
            {
                if (mSuperScriptButton.IsChecked != false)
                    mSuperScriptButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_Subscript, (int)TalretecParaSetObjType.Int,
                            mSubScriptButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Superscript, (int)TalretecParaSetObjType.Int,
                            mSuperScriptButton.IsChecked == true ? 1 : 0);

                if (mSuperScriptButton.IsChecked == true)
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_SUP);
                }
                else if (mSubScriptButton.IsChecked == true)
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_SUB);
                }
                else
                {
                    Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                (int)TalretecParaSet.VerticalType.VTDS_BASELINE);
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// All caps is cleared so that at most one caps mode stays set, then both flags are
        /// written.
        /// </summary>
        private void SmallCapsButton_Commanding(object sender, EventArgs e)
        {
            if (mSmallCapsButton != null)
            {
                if (mAllCapsButton.IsChecked != false)
                    mAllCapsButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_SmallCaps, (int)TalretecParaSetObjType.Bool,
                            mSmallCapsButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_AllCaps, (int)TalretecParaSetObjType.Bool,
                            mAllCapsButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Mirror of the small caps handler, clearing small caps instead.
        /// </summary>
        private void AllCapsButton_Commanding(object sender, EventArgs e)
        {
            if (mAllCapsButton != null)
            {
                if (mSmallCapsButton.IsChecked != false)
                    mSmallCapsButton.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_BUTTON_AllCaps, (int)TalretecParaSetObjType.Bool,
                            mAllCapsButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_SmallCaps, (int)TalretecParaSetObjType.Bool,
                            mSmallCapsButton.IsChecked == true ? 1 : 0);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Unchecks every toggle button, sets the underline combo to none and disables the
        /// underline color button. It then writes every flag back by reading the buttons, which now
        /// yield 0, and stores baseline alignment. Emphasis, colors, sizes, spacing and position
        /// are left unchanged.
        /// </summary>
        private void NormalButton_Commanding(object sender, EventArgs e)
        {
            Button normalButton = sender as Button;
            if (normalButton != null)
            {
                if (mBoldButton != null)
                    mBoldButton.IsChecked = false;
                if (mItalicButton != null)
                    mItalicButton.IsChecked = false;
                if (mUnderLineButton != null)
                    mUnderLineButton.IsChecked = false;

                Combo underlineListCombo = this.Find("IDC_COMBO_UnderlineList") as Combo;
                if (underlineListCombo != null)
                {
                    underlineListCombo.SelectedIndex = 0;
                    Set.SetInt((int)ItemId.IDC_COMBO_UnderlineList, (int)TalretecParaSetObjType.Int, 0);

                    ColorButton underlineColor = this.Find("IDC_BUTTON_UnderlineColor") as ColorButton;
                    if (underlineColor != null)
                    {
                        underlineColor.IsEnabled = false;
                    }
                }

                if (mStrikeButton != null)
                    mStrikeButton.IsChecked = false;
                if (mDoubleStrikeButton != null)
                    mDoubleStrikeButton.IsChecked = false;
                if (mSuperScriptButton != null)
                    mSuperScriptButton.IsChecked = false;
                if (mSubScriptButton != null)
                    mSubScriptButton.IsChecked = false;
                if (mSmallCapsButton != null)
                    mSmallCapsButton.IsChecked = false;
                if (mAllCapsButton != null)
                    mAllCapsButton.IsChecked = false;

                Set.SetInt((int)ItemId.IDC_BUTTON_Bold, (int)TalretecParaSetObjType.Bool, mBoldButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Italic, (int)TalretecParaSetObjType.Bool, mItalicButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Underline, (int)TalretecParaSetObjType.Bool, mUnderLineButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Strikethrough, (int)TalretecParaSetObjType.Bool, mStrikeButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_DoubleStrikethrough, (int)TalretecParaSetObjType.Bool,
                                    mDoubleStrikeButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Superscript, (int)TalretecParaSetObjType.Int,
                                    mSuperScriptButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_Subscript, (int)TalretecParaSetObjType.Int,
                                    mSubScriptButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_SmallCaps, (int)TalretecParaSetObjType.Bool,
                                    mSmallCapsButton.IsChecked == true ? 1 : 0);
                Set.SetInt((int)ItemId.IDC_BUTTON_AllCaps, (int)TalretecParaSetObjType.Bool,
                                    mAllCapsButton.IsChecked == true ? 1 : 0);

                Set.SetInt((int)ItemId.CUSTOM_VertAlign, (int)TalretecParaSetObjType.Int,
                                    (int)TalretecParaSet.VerticalType.VTDS_BASELINE);
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Stores the underline code with every index above 0 shifted up by one: index 1 becomes 2
        /// and index 2 becomes 3, while 0 stays 0, so this dialog never stores 1. The underline
        /// button and color button follow the selection, but only when the color button is found.
        /// </summary>
        private void UnderlineListCombo_Commanding(object sender, EventArgs e)
        {
            Combo underlineCombo = sender as Combo;
            if (underlineCombo != null)
            {
                int selectedIndex = underlineCombo.SelectedIndex;
                if (selectedIndex > 0)
                {
                    selectedIndex++;
                }

                Set.SetInt((int)ItemId.IDC_COMBO_UnderlineList, (int)TalretecParaSetObjType.Int,
                            selectedIndex);

                ColorButton underlineColor = this.Find("IDC_BUTTON_UnderlineColor") as ColorButton;
                Button underlineButton = this.Find("IDC_BUTTON_Underline") as Button;
                if (underlineColor != null)
                {
                    if (underlineCombo.SelectedIndex == 0)
                    {
                        underlineColor.IsEnabled = false;
                        underlineButton.IsChecked = false;
                    }
                    else
                    {
                        underlineColor.IsEnabled = true;
                        underlineButton.IsChecked = true;
                    }
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// The emphasis code is the combo index stored unshifted.
        /// </summary>
        private void EmphasisMarkCombo_Commanding(object sender, EventArgs e)
        {
            Combo emphasisCombo = sender as Combo;
            if (emphasisCombo != null)
            {
                int selectedIndex = emphasisCombo.SelectedIndex;
                Set.SetInt((int)ItemId.IDC_COMBO_EmphasisMark, (int)TalretecParaSetObjType.Int,
                            selectedIndex);
            }
            OnDrawFontDlgPreview();
        }
        #endregion
        #region FontColorControl
        /// <summary>
        /// Maps picker id to color button id and then to its auto button id. The picked color is
        /// applied to the color button and into `Set`, and the matching auto button is unchecked
        /// because a chosen color replaces the automatic one.
        /// </summary>
        private void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker picker = sender as ColorPicker;
            if (picker == null)
            {
                return;
            }

            string btnID = GetButtonID(picker.Id);
            if (!string.IsNullOrEmpty(btnID))
            {
                SetButtonColorInfo(btnID, picker.CurrentColor);
            }

            btnID = GetAutoColorButtonID(btnID);
            Button autoColorBtn = this.Find(btnID) as Button;
            if (autoColorBtn == null)
            {
                return;
            }

            autoColorBtn.IsChecked = false;
        }

        /// <summary>
        /// Checks the auto button and sets the font color button's ColorInfo to null. That null is
        /// passed to SetButtonColorInfo so `Set` holds the automatic color, and the caption
        /// switches to the auto-color string.
        /// </summary>
        private void AutoColor_Commanding(object sender, EventArgs e)
        {
            Button autoBtn = sender as Button;
            if (autoBtn != null)
            {
                autoBtn.IsChecked = true;
                ColorButton fontColorButton = this.Find("IDC_BUTTON_FontColor") as ColorButton;
                if (fontColorButton != null)
                {
                    fontColorButton.ColorInfo = null;
                    if (fontColorButton != null)
                    {
                        fontColorButton.ColorInfo = null;
                        SetButtonColorInfo(fontColorButton.Id, fontColorButton.ColorInfo);
                        fontColorButton.Caption = Engine.StringManager.GetString("IDS_AutoColor");
                    }
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Same steps as AutoColor_Commanding, applied to the underline color button.
        /// </summary>
        private void AutoUnderlineColor_Commanding(object sender, EventArgs e)
        {
            Button autoBtn = sender as Button;
            if (autoBtn != null)
            {
                autoBtn.IsChecked = true;
                ColorButton underlineColorButton = this.Find("IDC_BUTTON_UnderlineColor") as ColorButton;
                if (underlineColorButton != null)
                {
                    underlineColorButton.ColorInfo = null;
                    SetButtonColorInfo(underlineColorButton.Id, underlineColorButton.ColorInfo);
                    underlineColorButton.Caption = Engine.StringManager.GetString("IDS_AutoColor");
                }
            }
            OnDrawFontDlgPreview();
        }

        /// <summary>
        /// Known picker ids map to their color button ids; any other id yields "", which makes the
        /// caller skip applying the color.
        /// </summary>
        private string GetButtonID(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_COLORPICKER_FontColor":
                    return "IDC_BUTTON_FontColor";
                case "IDC_COLORPICKER_UnderlineColor":
                    return "IDC_BUTTON_UnderlineColor";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Known color button ids map to their auto buttons; any other id yields "".
        /// </summary>
        private string GetAutoColorButtonID(string BtnID)
        {
            switch (BtnID)
            {
                case "IDC_BUTTON_FontColor":
                    return "IDC_BUTTON_FontColorAuto";
                case "IDC_BUTTON_UnderlineColor":
                    return "IDC_BUTTON_UnderlineColorAuto";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Assigns the color to the button, converts it to a parameter set and stores that set
        /// under the ItemId matching the button. The set is disposed only after SetItemSet has
        /// stored it. An unknown button id converts and disposes the set without storing it, and a
        /// missing button returns before the preview redraw.
        /// </summary>
        private void SetButtonColorInfo(string buttonID, ColorInfo colorInfo)
        {
            ColorButton colorButton = this.Find(buttonID) as ColorButton;
            if (colorButton == null)
            {
                return;
            }

            colorButton.ColorInfo = colorInfo;
            
            TalretecParaSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);

            switch (buttonID)
            {
                case "IDC_BUTTON_FontColor":
                    Set.SetItemSet((int)ItemId.IDC_COLORPICKER_FontColor, colorSet);
                    break;
                case "IDC_BUTTON_UnderlineColor":
                    Set.SetItemSet((int)ItemId.IDC_COLORPICKER_UnderlineColor, colorSet);
                    break;
                default:
                    break;
            }

            colorSet.Dispose();
            colorSet = null;
            OnDrawFontDlgPreview();
        }

        #endregion
        #endregion

        /// <summary>
        /// Both previews must exist or nothing is drawn. Each preview gets its own ToEngineSet
        /// result and is then invalidated so WPF redraws it from the new set.
        /// </summary>
        private void OnDrawFontDlgPreview()
        {
            if (mFontPreview == null || mFontPreview1 == null)
            {
                return;
            }

            mFontPreview.Set = ToEngineSet(Set);
            mFontPreview.InvalidateVisual();
            mFontPreview1.Set = ToEngineSet(Set);
            mFontPreview1.InvalidateVisual();
        }

        /// <summary>
        /// The spacing, position and kerning handlers read, zero and enable or disable these spin
        /// controls directly.
        /// </summary>
        private Spin mFontSpacingSpin;
        private Spin mPositionSpin;
        private Spin mFontKerningSpin;
        /// <summary>
        /// The toggle handlers read these buttons to produce each flag they write; a paired handler
        /// also changes its partner button.
        /// </summary>
        private Button mBoldButton;
        private Button mItalicButton;
        private Button mUnderLineButton;
        private Button mStrikeButton;
        private Button mDoubleStrikeButton;
        private Button mSuperScriptButton;
        private Button mSubScriptButton;
        private Button mSmallCapsButton;
        private Button mAllCapsButton;
        /// <summary>
        /// Both previews render from the same `Set`; OnDrawFontDlgPreview does nothing until both
        /// are assigned.
        /// </summary>
        private FontDlgPreview mFontPreview;
        private FontDlgPreview mFontPreview1;
        private bool mInstalledKeyboardCS;
        // 디자인 > 설정할 글꼴 다이얼로그가 꺼졌다가 켜질 때 보여질 Tab을 기억하도록 함.
        private int mActivePage;
        private Talretec.Controls.Widgets.ColorInfo[] mThemeColors;
        private ColorScheme mColorScheme;

        /// <summary>
        /// Set by Dispose so that a second call does nothing.
        /// </summary>
        private bool disposed = false;
    }
}
