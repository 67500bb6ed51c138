/*
 * Runs a combined font and paragraph dialog over one shared parameter set, this.Set, in which
 * every setting is keyed by an ItemId value. OnInitDialog fills the controls from the set, binds
 * some controls straight to set items, subscribes change handlers, sets enabled states and asks
 * the preview control to redraw. Each handler writes the user's choice back into the set; font-tab
 * handlers then redraw the preview, which calls GetPageImage to read the same items plus the two
 * cached color fields and render a bitmap. Paired toggles are kept exclusive by unchecking the
 * partner control and clearing its item: shadow and emboss, single and double strikeout,
 * superscript and subscript, small and all caps. OnOK copies the cached colors and the
 * capitalization state into the set and swaps left and right alignment when the text direction
 * changed.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using Hsl.Controls.Widget;
using Hsl.Define;
using HslAppModule;
using HslPreviewFontPage = Lannelia.Controls.Widget.LanneliaPreviewFontPage;

namespace Hsl.Dlg
{
    /// <summary>
    /// Implements IHslDrawPreviewFontPage so that DrawPreviewSlide can hand this dialog to the
    /// preview control, which later asks it for the sample image through GetPageImage.
    /// </summary>
    class FontParaDlg : ParameterSetDlg, IHslDrawPreviewFontPage
    {
        #region ID Definition
        /// <summary>
        /// Main is the only set and has the value 0, so OR-ing it into an ItemId leaves the offset
        /// unchanged.
        /// </summary>
        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Keys used for reading and writing this.Set. Because Main is 0, each key equals its hex
        /// offset: IDC_Kerning is 7 and IDC_ParaTop is 0x2E, which is 46. The trailing comment on
        /// each member gives the value type the code stores under that key.
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// GetItemID returns this for any control id it does not map, such as the
            /// normalize-height check or the color pickers.
            /// </summary>
            None = -1,
            IDC_FontStyleTab = (int)FontParaDlg.SetId.Main | 0x000, //int

            #region Font
            IDC_Size = (int)FontParaDlg.SetId.Main | 0x001, //float

            IDC_Korean = (int)FontParaDlg.SetId.Main | 0x002, //string
            IDC_English = (int)FontParaDlg.SetId.Main | 0x003, //string
            IDC_ComplexScript = (int)FontParaDlg.SetId.Main | 0x004, //string

            IDC_Spacing = (int)FontParaDlg.SetId.Main | 0x005, //float
            IDC_KerningCheck = (int)FontParaDlg.SetId.Main | 0x006, //int
            IDC_Kerning = (int)FontParaDlg.SetId.Main | 0x007, //float

            IDC_Bold = (int)FontParaDlg.SetId.Main | 0x008, //bool
            IDC_Italic = (int)FontParaDlg.SetId.Main | 0x009, //bool
            /// <summary>
            /// Holds 0 when underline is off. Any value of 2 or more is the style combo index plus
            /// 2, so index 0 is stored as 2 and index 3 as 5. GetPageImage and InitFontPropertyBtn
            /// ignore values below 2.
            /// </summary>
            IDC_Underline = (int)FontParaDlg.SetId.Main | 0x00A, //int
            IDC_Shadow = (int)FontParaDlg.SetId.Main | 0x00B, //bool
            IDC_Emboss = (int)FontParaDlg.SetId.Main | 0x00C, //bool
            /// <summary>
            /// The code stores 0 here for no strikeout, 1 for single and 2 for double. The
            /// double-strikeout button writes 2 into this item rather than into
            /// IDC_DoubleStrikeout.
            /// </summary>
            IDC_Strikeout = (int)FontParaDlg.SetId.Main | 0x00D, //int
            IDC_DoubleStrikeout = (int)FontParaDlg.SetId.Main | 0x00E, //int
            IDC_Superscript = (int)FontParaDlg.SetId.Main | 0x00F, //int
            IDC_Subscript = (int)FontParaDlg.SetId.Main | 0x010, //int
            IDC_Default = (int)FontParaDlg.SetId.Main | 0x011, //int
            IDC_FontColorButton = (int)FontParaDlg.SetId.Main | 0x012, //int
            IDC_FontColor = (int)FontParaDlg.SetId.Main | 0x013, //int
            IDC_UnderlineStyle = (int)FontParaDlg.SetId.Main | 0x014, //int
            IDC_UnderlineColorButton = (int)FontParaDlg.SetId.Main | 0x015, //int
            IDC_UnderlineColor = (int)FontParaDlg.SetId.Main | 0x016, //int
            /// <summary>
            /// Both the small-caps and the all-caps check boxes map to this one item through
            /// GetItemID. It holds 0 for neither, 1 for small caps and 2 for all caps.
            /// </summary>
            IDC_SmallCapitalization = (int)FontParaDlg.SetId.Main | 0x017, //int
            IDC_AllCapitalization = (int)FontParaDlg.SetId.Main | 0x018, //int
            IDC_NormalizeHeight = (int)FontParaDlg.SetId.Main | 0x019, //bool

            IDC_ColorScheme = (int)FontParaDlg.SetId.Main | 0x01A, //int
            IDC_ColorSet = (int)FontParaDlg.SetId.Main | 0x01B, //int
            IDC_UnderlineSet = (int)FontParaDlg.SetId.Main | 0x01C, //int
            IDC_UnderlinefillSet = (int)FontParaDlg.SetId.Main | 0x01D, //int
            /// <summary>
            /// Set to 1 whenever shadow or emboss is toggled in a way that touches shadow. Nothing
            /// in this class resets it to 0.
            /// </summary>
            IDC_ShadowChanged = (int)FontParaDlg.SetId.Main | 0x01E, //int
            /// <summary>
            /// Read by GetLocalFontName as the language id passed to GetFontSchemeTypeface when a
            /// scheme typeface token is resolved to a real face name.
            /// </summary>
            IDC_FontLangID = (int)FontParaDlg.SetId.Main | 0x01F, //int
            #endregion

            #region Paragraph
            IDC_Paraleft = (int)FontParaDlg.SetId.Main | 0x020, //int
            IDC_Paracenter = (int)FontParaDlg.SetId.Main | 0x021, //int
            IDC_Pararight = (int)FontParaDlg.SetId.Main | 0x022, //int
            IDC_Paraboth = (int)FontParaDlg.SetId.Main | 0x023, //int
            IDC_Paradistribution = (int)FontParaDlg.SetId.Main | 0x024, //int


            IDC_ParaFitTop = (int)FontParaDlg.SetId.Main | 0x025, //int
            IDC_Paramiddle = (int)FontParaDlg.SetId.Main | 0x026, //int
            IDC_Parabottom = (int)FontParaDlg.SetId.Main | 0x027, //int
            IDC_Paratopcenter = (int)FontParaDlg.SetId.Main | 0x028, //int
            IDC_Paramiddlecenter = (int)FontParaDlg.SetId.Main | 0x029, //int
            IDC_Parabottomcenter = (int)FontParaDlg.SetId.Main | 0x02A, //int

            IDC_TextDirection = (int)FontParaDlg.SetId.Main | 0x02B, //int

            IDC_LineSpace = (int)FontParaDlg.SetId.Main | 0x02C, //int
            IDC_LineSpaceValue = (int)FontParaDlg.SetId.Main | 0x02D, //float

            IDC_ParaTop = (int)FontParaDlg.SetId.Main | 0x02E, //float
            IDC_ParaBot = (int)FontParaDlg.SetId.Main | 0x02F, //float
            IDC_TextFront = (int)FontParaDlg.SetId.Main | 0x030, //float
            IDC_FirstLine = (int)FontParaDlg.SetId.Main | 0x031, //int
            IDC_FirstLineValue = (int)FontParaDlg.SetId.Main | 0x032, //float

            IDC_Hyphenation = (int)FontParaDlg.SetId.Main | 0x033, //bool
            IDC_HangingPunctuation = (int)FontParaDlg.SetId.Main | 0x034, //bool
            IDC_WordCutAllow = (int)FontParaDlg.SetId.Main | 0x035, //bool

            /// <summary>
            /// Holds an HslDef.TextHAlignment value. OnClickedHAlignBtn writes it and
            /// SetHAlignButtonCheck reads it. OnOK swaps the values 1 and 2 here when the text
            /// direction changed.
            /// </summary>
            IDC_ParaDataHAlignment = (int)FontParaDlg.SetId.Main | 0x036, //int
            /// <summary>
            /// Holds an HslDef.TextVAlignment value for top, middle or bottom. Combined with
            /// IDC_Anchorcenter it selects one of six buttons.
            /// </summary>
            IDC_TextVAlignment = (int)FontParaDlg.SetId.Main | 0x037, //int
            /// <summary>
            /// 1 when one of the three "center" vertical buttons was chosen, otherwise 0.
            /// </summary>
            IDC_Anchorcenter = (int)FontParaDlg.SetId.Main | 0x038, //int

            /// <summary>
            /// No control in this class reads or writes this key.
            /// </summary>
            IDC_LineSpaceReduction = (int)FontParaDlg.SetId.Main | 0x039, //int

            /// <summary>
            /// ParaSpacing_Commanding writes 0 here when the top spacing spin is edited.
            /// IDC_ParaBottomSpaceType is handled the same way for the bottom spin.
            /// </summary>
            IDC_ParaTopSpaceType = (int)FontParaDlg.SetId.Main | 0x03A, //bool
            IDC_ParaBottomSpaceType = (int)FontParaDlg.SetId.Main | 0x03B, //bool
            #endregion
        }
        #endregion

        #region Field
        /// <summary>
        /// Loaded once from the IDC_ColorScheme item set in InitColorScheme. It is handed to both
        /// color pickers and attached to every ColorInfo read back from the set.
        /// </summary>
        ColorScheme m_ColorScheme = null;
        /// <summary>
        /// Null until a font color is read from IDC_ColorSet or picked. OnOK writes it back only
        /// when non-null. GetPageImage draws with all color bytes set to 0 while it is null.
        /// </summary>
        ColorInfo m_TextColorInfo = null;
        /// <summary>
        /// Underline color, kept like m_TextColorInfo. While it is null the preview falls back to
        /// the text color, and OnClickedPropertyBtn clears the underline color button and picker.
        /// </summary>
        ColorInfo m_UnderlineColorInfo = null;
        /// <summary>
        /// Text direction captured in InitParaTab before the user edits anything. It stays 1 if the
        /// set has no IDC_TextDirection item. OnOK compares it with the final value to decide
        /// whether to swap left and right alignment.
        /// </summary>
        int m_BeforeTextDirection = 1;
        #endregion

        /// <summary>
        /// The base class builds the dialog from the named layout resource. The controls found
        /// later by Find come from that layout.
        /// </summary>
        public FontParaDlg(Engine engine)
            : base(engine, "hshow_font_para_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            // The base runs first, so the layout's controls exist before the lookups below.
            base.OnInitDialog();

            // InitCtrl fills the combos and sets selections before SetupBinder binds controls to
            // the set. InitCommanding subscribes the handlers only after that, so the programmatic
            // changes made during setup do not go through this class's handlers. EnableControls
            // and the preview both read the set as it stands once all of this is done.
            this.InitCtrl();
            this.SetupBinder();
            this.InitCommanding();
            this.EnableControls();
            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Pushes state that lives outside the bound controls into the set: the two cached colors,
        /// the tri-state capitalization pair and the alignment swap. These writes follow the base
        /// OnOK call.
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();

            // The color is written only when a color was read at open or picked since. Otherwise
            // IDC_ColorSet keeps whatever it already held.
            if (m_TextColorInfo != null)
            {
                // Converts the cached ColorInfo into a nested parameter set and stores it as an
                // item set, the same form InitColorPicker reads back with ToColorInfo.
                var set = ParameterSetUtil.ToColorParameterSet(m_TextColorInfo);
                this.Set.SetItemSet((int)ItemId.IDC_ColorSet, set);
            }

            if (m_UnderlineColorInfo != null)
            {
                var set = ParameterSetUtil.ToColorParameterSet(m_UnderlineColorInfo);
                this.Set.SetItemSet((int)ItemId.IDC_UnderlinefillSet, set);
            }

            // If either caps check box is missing, the method returns here. The text direction
            // step further down is then skipped as well.
            var cbSmall = Find(Hsl.Control.ControlId.IDC_SmallCapitalization, true) as Check;
            if (cbSmall == null)
            {
                return;
            }
            var cbAll = Find(Hsl.Control.ControlId.IDC_AllCapitalization, true) as Check;
            if (cbAll == null)
            {
                return;
            }

            // Both boxes can be in the third, unknown state (null). Small true writes 1. Small
            // false with all true writes 2. Both false writes 0. If either is null and neither is
            // true, the item is left unchanged, so a mixed selection keeps its existing value.
            if (cbSmall.IsChecked == true)
            {
                this.Set.SetUInt((int)ItemId.IDC_SmallCapitalization, 9, 1);
            }
            else if (cbAll.IsChecked == true)
            {
                this.Set.SetUInt((int)ItemId.IDC_SmallCapitalization, 9, 2);
            }
            else if ((cbSmall.IsChecked != null) && (cbAll.IsChecked != null))
            {
                this.Set.SetUInt((int)ItemId.IDC_SmallCapitalization, 9, 0);
            }

            // The alignment swap runs only when the direction changed since the dialog opened. For
            // example, if it opened at 1 and the user picked 0, an alignment of 1 becomes 2 and 2
            // becomes 1. Every other alignment value is kept.
            if(m_BeforeTextDirection != Set.GetUInt((int)ItemId.IDC_TextDirection))
            {
                if(Set.GetInt((int)ItemId.IDC_ParaDataHAlignment) == 1)
                {
                    Set.SetInt((int)ItemId.IDC_ParaDataHAlignment, 5, 2);
                }
                else if (Set.GetInt((int)ItemId.IDC_ParaDataHAlignment) == 2)
                {
                    Set.SetInt((int)ItemId.IDC_ParaDataHAlignment, 5, 1);
                }
            }

        }

        /// <summary>
        /// Stores the chosen font only when the combo has a selected list item (index 0 or above).
        /// Text typed without a matching entry is not stored, but the preview is still redrawn.
        /// SetFontName keys the write by combo.Id, so it follows any id swap made in InitFontCombo.
        /// </summary>
        void KoreanFont_Commanding(object sender, EventArgs e)
        {
            IncSearchCombo combo = sender as IncSearchCombo;
            if (combo == null)
            {
                return;
            }

            if (combo.SelectedIndex >= 0)
            {
                SetFontName(combo);
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Same flow as KoreanFont_Commanding. It is attached to the combo that carries the
        /// IDC_English id when InitCommandingFontTab runs.
        /// </summary>
        void EnglishFont_Commanding(object sender, EventArgs e)
        {
            IncSearchCombo combo = sender as IncSearchCombo;
            if (combo == null)
            {
                return;
            }

            if (combo.SelectedIndex >= 0)
            {
                SetFontName(combo);
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Same flow for the complex-script combo. GetPageImage does not read IDC_ComplexScript, so
        /// the redraw does not reflect this font.
        /// </summary>
        void CSFont_Commanding(object sender, EventArgs e)
        {
            IncSearchCombo combo = sender as IncSearchCombo;
            if (combo == null)
            {
                return;
            }

            if (combo.SelectedIndex >= 0)
            {
                SetFontName(combo);
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Makes no write to the set. IDC_Size is bound to this spin in SetupBinderFontTab, and
        /// this handler only refreshes the preview after a type check on the sender.
        /// </summary>
        void Size_Commanding(object sender, EventArgs e)
        {
            if (!(sender is SpinCombo))
            {
                return;
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Checking the box gives the kerning spin a value of 12 only if the spin is in the unknown
        /// (don't-care) state; a value already present is kept. Unchecking forces the spin to 0,
        /// puts it back into the unknown state and writes 0 to IDC_Kerning.
        /// </summary>
        void KerningCheck_Commanding(object sender, EventArgs e)
        {
            Check check = sender as Check;
            if (check == null)
            {
                return;
            }

            SpinCombo spin = this.Find(Hsl.Control.ControlId.IDC_Kerning, true) as SpinCombo;
            if (spin == null)
            {
                return;
            }

            if (check.IsChecked == true)
            {
                if (spin.IsDontCare)
                {
                    spin.Cur = 12;
                    this.Set.SetFloat((int)ItemId.IDC_Kerning, 10, 12);
                }
            }
            else
            {
                spin.Cur = 0;
                spin.IsDontCare = true;
                this.Set.SetFloat((int)ItemId.IDC_Kerning, 10, 0);
            }
        }

        /// <summary>
        /// A positive kerning value ticks the kerning check box if it is unchecked. A value of 0 or
        /// less leaves the check box as it is.
        /// </summary>
        void kerningSpin_Commanding(object sender, EventArgs e)
        {
            SpinCombo spin = sender as SpinCombo;
            if (spin == null)
            {
                return;
            }

            if (spin.Cur > 0)
            {
                Check check = this.Find(Hsl.Control.ControlId.IDC_KerningCheck, true) as Check;
                if (check != null)
                {
                    if (check.IsChecked == false)
                    {
                        check.IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the bold, italic and underline buttons. OnClickedPropertyBtn does the set
        /// write and the underline side effects, and the preview is redrawn afterwards.
        /// </summary>
        void PropertyGroupBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            OnClickedPropertyBtn(btn);
            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Shared by the shadow and emboss buttons. Turning either off writes 0 to that button's
        /// own item; IDC_ShadowChanged is raised only when the button is shadow. Turning either on
        /// sets it to 1, unchecks the other button, zeroes the other item and raises
        /// IDC_ShadowChanged in both cases.
        /// </summary>
        void PropertyShadowBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            // Maps the sender's control id to its set key. The switch below then tells the two
            // buttons apart.
            int id = GetItemID(btn.Id);

            if (btn.IsChecked == false)
            {
                this.Set.SetInt(id, 5, 0);

                if (id == (int)ItemId.IDC_Shadow)
                {
                    this.Set.SetInt((int)ItemId.IDC_ShadowChanged, 5, 1);
                }
            }
            else
            {
                switch (id)
                {
                    case (int)ItemId.IDC_Shadow:
                        this.Set.SetInt((int)ItemId.IDC_Shadow, 5, 1);
                        this.Set.SetInt((int)ItemId.IDC_ShadowChanged, 5, 1);
                        Talretec.Controls.Widgets.Button embossBtn = this.Find(Hsl.Control.ControlId.IDC_Emboss, true) as Talretec.Controls.Widgets.Button;
                        if (embossBtn != null)
                        {
                            embossBtn.IsChecked = false;
                        }
                        this.Set.SetInt((int)ItemId.IDC_Emboss, 5, 0);
                        break;

                    case (int)ItemId.IDC_Emboss:
                        this.Set.SetInt((int)ItemId.IDC_Emboss, 5, 1);
                        Talretec.Controls.Widgets.Button shadowBtn = this.Find(Hsl.Control.ControlId.IDC_Shadow, true) as Talretec.Controls.Widgets.Button;
                        if (shadowBtn != null)
                        {
                            shadowBtn.IsChecked = false;
                        }
                        this.Set.SetInt((int)ItemId.IDC_Shadow, 5, 0);
                        this.Set.SetInt((int)ItemId.IDC_ShadowChanged, 5, 1);
                        break;
                }
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Single and double strikeout share the one IDC_Strikeout item. Turning off either button
        /// writes 0. Turning on single writes 1 and turning on double writes 2, and each unchecks
        /// the other button.
        /// </summary>
        void PropertyStrikeoutBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            int id = GetItemID(btn.Id);

            if (btn.IsChecked == false)
            {
                this.Set.SetInt((int)ItemId.IDC_Strikeout, 5, 0);
            }
            else
            {
                switch (id)
                {
                    case (int)ItemId.IDC_Strikeout:
                        this.Set.SetInt((int)ItemId.IDC_Strikeout, 5, 1);
                        Talretec.Controls.Widgets.Button doubleBtn = this.Find(Hsl.Control.ControlId.IDC_DoubleStrikeout, true) as Talretec.Controls.Widgets.Button;
                        if (doubleBtn != null)
                        {
                            doubleBtn.IsChecked = false;
                        }
                        break;

                    case (int)ItemId.IDC_DoubleStrikeout:
                        this.Set.SetInt((int)ItemId.IDC_Strikeout, 5, 2);
                        Talretec.Controls.Widgets.Button strikeoutBtn = this.Find(Hsl.Control.ControlId.IDC_Strikeout, true) as Talretec.Controls.Widgets.Button;
                        if (strikeoutBtn != null)
                        {
                            strikeoutBtn.IsChecked = false;
                        }
                        break;
                }
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Superscript and subscript have separate items. Checking one writes 1 to it and unchecks
        /// and zeroes the other, so at most one of the two is ever 1. Unchecking writes 0 only to
        /// the clicked button's item.
        /// </summary>
        void PropertyScriptBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            int id = GetItemID(btn.Id);

            if (btn.IsChecked == false)
            {
                this.Set.SetInt(id, 5, 0);
            }
            else
            {
                switch (id)
                {
                    case (int)ItemId.IDC_Superscript:
                        this.Set.SetInt((int)ItemId.IDC_Superscript, 5, 1);
                        Talretec.Controls.Widgets.Button subBtn = this.Find(Hsl.Control.ControlId.IDC_Subscript, true) as Talretec.Controls.Widgets.Button;
                        if (subBtn != null)
                        {
                            subBtn.IsChecked = false;
                        }
                        this.Set.SetInt((int)ItemId.IDC_Subscript, 5, 0);
                        break;

                    case (int)ItemId.IDC_Subscript:
                        this.Set.SetInt((int)ItemId.IDC_Subscript, 5, 1);
                        Talretec.Controls.Widgets.Button superBtn = this.Find(Hsl.Control.ControlId.IDC_Superscript, true) as Talretec.Controls.Widgets.Button;
                        if (superBtn != null)
                        {
                            superBtn.IsChecked = false;
                        }
                        this.Set.SetInt((int)ItemId.IDC_Superscript, 5, 0);
                        break;
                }
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Shared by the small-caps, all-caps and normalize-height checks. Small and all caps write
        /// 1 or 2 into the shared IDC_SmallCapitalization item and clear the partner if it was
        /// checked. Normalize height writes 1 into its own item.
        /// </summary>
        void CapitalizationCheck_Commanding(object sender, EventArgs e)
        {
            Check check = sender as Check;
            if (check == null)
            {
                return;
            }

            if (check.IsChecked == true)
            {
                if (check.Id == Hsl.Control.ControlId.IDC_SmallCapitalization)
                {
                    this.Set.SetUInt((int)ItemId.IDC_SmallCapitalization, 9, 1);

                    Check allCheck = this.Find(Hsl.Control.ControlId.IDC_AllCapitalization, true) as Check;
                    if (allCheck != null)
                    {
                        if (allCheck.IsChecked == true)
                        {
                            allCheck.IsChecked = false;
                        }
                    }
                }
                else if (check.Id == Hsl.Control.ControlId.IDC_AllCapitalization)
                {
                    this.Set.SetUInt((int)ItemId.IDC_SmallCapitalization, 9, 2);

                    Check smallCheck = this.Find(Hsl.Control.ControlId.IDC_SmallCapitalization, true) as Check;
                    if (smallCheck != null)
                    {
                        if (smallCheck.IsChecked == true)
                        {
                            smallCheck.IsChecked = false;
                        }
                    }
                }
                else if (check.Id == Hsl.Control.ControlId.IDC_NormalizeHeight)
                {
                    this.Set.SetUInt((int)ItemId.IDC_NormalizeHeight, 9, 1);
                }
            }
            else
            {
                // Small and all caps both map to IDC_SmallCapitalization, so unchecking either one
                // writes 0 to the shared item.
                this.Set.SetUInt(GetItemID(check.Id), 9, 0);
                // A partner left in the unknown state is turned to false. OnOK can then see
                // false/false and commit 0, instead of keeping the value that was there before.
                if (check.Id == Hsl.Control.ControlId.IDC_SmallCapitalization)
                {
                    var checkId = this.Find(Hsl.Control.ControlId.IDC_AllCapitalization, true) as Check;
                    if (checkId != null)
                    {
                        if (checkId.IsChecked == null)
                        {
                            checkId.IsChecked = false;
                        }
                    }
                }
                else if (check.Id == Hsl.Control.ControlId.IDC_AllCapitalization)
                {
                    var checkId = this.Find(Hsl.Control.ControlId.IDC_SmallCapitalization, true) as Check;
                    if (checkId != null)
                    {
                        if (checkId.IsChecked == null)
                        {
                            checkId.IsChecked = false;
                        }
                    }
                }
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Forwards to OnClickedHAlignBtn, which stores the alignment and refreshes all five
        /// horizontal buttons. The preview is not redrawn for paragraph changes.
        /// </summary>
        void HAlignGroupBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            OnClickedHAlignBtn(btn);
        }

        /// <summary>
        /// Forwards to OnClickedVAlignBtn, which stores the vertical alignment and the center flag,
        /// then refreshes the six buttons.
        /// </summary>
        void VAlignGroupBtn_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button btn = sender as Talretec.Controls.Widgets.Button;
            if (btn == null)
            {
                return;
            }

            OnClickedVAlignBtn(btn);
        }

        /// <summary>
        /// Reconfigures the value spin for the new line-spacing mode, then writes its reset value
        /// to IDC_LineSpaceValue, so the item matches what the spin shows.
        /// </summary>
        void LineSpaceCombo_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Combo combo = sender as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }

            InitLineSpaceSpinProperty(combo.SelectedIndex);
            Talretec.Controls.Widgets.Spin spin = this.Find(Hsl.Control.ControlId.IDC_LineSpaceValue, true) as Talretec.Controls.Widgets.Spin;
            if (spin != null)
            {
                this.Set.SetFloat((int)ItemId.IDC_LineSpaceValue, 10, (float)spin.Value);
            }
        }

        /// <summary>
        /// Index 0 turns the spin into a unitless multiplier from 0 to 9.99 in steps of 0.1,
        /// starting at 1.0. Index 1 makes it a point value from 0 to 1584 in steps of 1, starting
        /// from the font size. Any other index leaves the spin unchanged.
        /// </summary>
        void InitLineSpaceSpinProperty(int index)
        {
            Talretec.Controls.Widgets.Spin spin = this.Find(Hsl.Control.ControlId.IDC_LineSpaceValue, true) as Talretec.Controls.Widgets.Spin;
            if (spin == null)
            {
                return;
            }

            if (index == 0)
            {
                spin.Precision = 2;
                spin.Min = 0;
                spin.Max = 9.99;
                spin.Unit = UnitType.None;
                spin.Increase = 0.1;
                spin.BaseUnit = 1;
                spin.Value = 1.0;
            }
            else if (index == 1)
            {
                spin.Precision = 1;
                spin.Min = 0;
                spin.Max = 1584;
                spin.Increase = 1;
                spin.BaseUnit = 72;
                spin.Unit = UnitType.Point;
                if (this.Set.ItemExist((int)ItemId.IDC_Size))
                {
                    var size = this.Set.GetFloat((int)ItemId.IDC_Size);
                    // Scales the font size by 2460/2048. A size of 20 gives 2460 × 20 / 2048 =
                    // 24.02, and a size of 32 gives 38.44. When no size item exists, 38 is used.
                    spin.Value = 2460f * size / 2048f;
                }
                else
                {
                    spin.Value = 38;
                }
            }
        }

        /// <summary>
        /// Editing the top or bottom paragraph spacing writes 0 into the matching space-type item.
        /// The spacing value itself is written by the binder set up in SetupBinderParaTab.
        /// </summary>
        void ParaSpacing_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Spin spin = sender as Talretec.Controls.Widgets.Spin;
            if (spin == null)
            {
                return;
            }

            if (GetItemID(spin.Id) == (int)ItemId.IDC_ParaTop)
            {
                this.Set.SetUInt((int)ItemId.IDC_ParaTopSpaceType, 9, 0);
            }
            else if (GetItemID(spin.Id) == (int)ItemId.IDC_ParaBot)
            {
                this.Set.SetUInt((int)ItemId.IDC_ParaBottomSpaceType, 9, 0);
            }
        }

        /// <summary>
        /// Choosing index 0 in the first-line combo zeroes the first-line value spin and its item.
        /// EnableControlsParaTab then sets the spin's enabled state from IDC_FirstLine as read from
        /// the set, not from the combo.
        /// </summary>
        void FirstLineCombo_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Combo combo = sender as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }

            if (combo.SelectedIndex == 0)
            {
                Talretec.Controls.Widgets.Spin control = this.Find(Hsl.Control.ControlId.IDC_FirstLineValue, true) as Talretec.Controls.Widgets.Spin;
                if (control != null)
                {
                    control.Value = 0;
                    this.Set.SetFloat((int)ItemId.IDC_FirstLineValue, 10, (float)control.Value);
                }
            }

            EnableControlsParaTab();
        }

        /// <summary>
        /// Resets only the toggle buttons: each is unchecked and its item zeroed by
        /// SetButtonUnChecked. Colors, size, fonts and the capitalization checks are left as they
        /// are.
        /// </summary>
        void PropertyDefaultBtn_Commanding(object sender, EventArgs e)
        {
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Bold);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Italic);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Underline);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Shadow);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Emboss);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Strikeout);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_DoubleStrikeout);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Superscript);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Subscript);
            SetButtonUnChecked(Hsl.Control.ControlId.IDC_Bold);

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Any picker other than the font-color picker is treated as the underline picker. The
        /// picked color is cached for the preview and for OnOK, and is mirrored onto the
        /// ColorButton that GetButtonID pairs with the picker.
        /// </summary>
        void ColorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if (colorPicker == null)
            {
                return;
            }

            if (colorPicker.Id == Hsl.Control.ControlId.IDC_FontColor)
            {
                m_TextColorInfo = colorPicker.CurrentColor;
            }
            else
            {
                m_UnderlineColorInfo = colorPicker.CurrentColor;
            }

            var buttonId = GetButtonID(colorPicker.Id);
            if (!string.IsNullOrEmpty(buttonId))
            {
                SetButtonColorInfo(buttonId, colorPicker.CurrentColor);
            }

            this.DrawPreviewSlide();
        }

        /// <summary>
        /// Choosing a style also turns underline on and enables the underline color button. The
        /// stored value is the selected index plus 2: index 0 gives 2 and index 4 gives 6. An index
        /// of -1 would store 1, which the preview and InitFontPropertyBtn treat as no underline.
        /// </summary>
        void UnderlineStype_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Combo combo = sender as Talretec.Controls.Widgets.Combo;
            if (combo == null)
            {
                return;
            }

            Talretec.Controls.Widgets.Button underlineBtn = this.Find(Hsl.Control.ControlId.IDC_Underline, true) as Talretec.Controls.Widgets.Button;
            if (underlineBtn == null)
            {
                return;
            }

            Talretec.Controls.Widgets.ColorButton underlineColorBtn = this.Find(Hsl.Control.ControlId.IDC_UnderlineColorButton, true) as Talretec.Controls.Widgets.ColorButton;
            if (underlineColorBtn == null)
            {
                return;
            }

            underlineBtn.IsChecked = true;
            underlineColorBtn.IsEnabled = true;

            this.Set.SetUInt((int)ItemId.IDC_Underline, 9, combo.SelectedIndex + 2);
            this.DrawPreviewSlide();
        }

        #region Drawing
		/// <summary>
		/// Returns null when either size is 0 or when the frame, image manager or font helper is
		/// missing. Otherwise it reads each setting from the set with a default for absent items,
		/// packs the colors, lets GetFontPage draw into a GDI bitmap and converts that bitmap into
		/// an image the control can show.
		/// </summary>
		public Talretec.Controls.Image GetPageImage(double width, double height)
		{
			if (width == 0 || height == 0)
			{
				return null;
			}

			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
			{
				return null;
			}

			HslUIImageManager uiImageMgr = frame.GetUIImageManager();
			if (uiImageMgr == null)
			{
				return null;
			}

			HslTextFontHelper helper = frame.GetTextFontHelper();
			if (helper == null)
			{
				return null;
			}

			// A size of 32 is used when the set has no IDC_Size item.
			float fontSize = 32;
			if (this.Set.ItemExist((int)ItemId.IDC_Size))
			{
				fontSize = this.Set.GetFloat((int)ItemId.IDC_Size);
			}

			// Each flag below is true only when its item exists and equals exactly 1. An absent
			// item, or any other value, draws the plain style.
			bool isBold = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Bold)
				&& this.Set.GetInt((int)ItemId.IDC_Bold) == 1)
			{
				isBold = true;
			}

			bool isItalic = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Italic)
				&& this.Set.GetInt((int)ItemId.IDC_Italic) == 1)
			{
				isItalic = true;
			}

			bool superScript = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Superscript)
				&& this.Set.GetInt((int)ItemId.IDC_Superscript) == 1)
			{
				superScript = true;
			}

			bool subScript = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Subscript)
				&& this.Set.GetInt((int)ItemId.IDC_Subscript) == 1)
			{
				subScript = true;
			}

			bool shadow = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Shadow)
				&& this.Set.GetInt((int)ItemId.IDC_Shadow) == 1)
			{
				shadow = true;
			}

			bool emboss = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Emboss)
				&& this.Set.GetInt((int)ItemId.IDC_Emboss) == 1)
			{
				emboss = true;
			}

			// Single and double strikeout are both read from IDC_Strikeout, using the values 1 and
			// 2.
			bool isStrikeout = false;
			bool isDoubleStrikeout = false;
			if (this.Set.ItemExist((int)ItemId.IDC_Strikeout))
			{
				if (this.Set.GetInt((int)ItemId.IDC_Strikeout) == 1)
				{
					isStrikeout = true;
				}
				else if (this.Set.GetInt((int)ItemId.IDC_Strikeout) == 2)
				{
					isDoubleStrikeout = true;
				}
			}

			// Passed straight through as 0, 1 or 2 for none, small caps or all caps, as stored by
			// the capitalization handlers.
			int capitalType = 0;
			if (this.Set.ItemExist((int)ItemId.IDC_SmallCapitalization))
			{
				capitalType = this.Set.GetUInt((int)ItemId.IDC_SmallCapitalization);
			}

			bool normalizeHeight = false;
			if (this.Set.ItemExist((int)ItemId.IDC_NormalizeHeight)
				&& this.Set.GetInt((int)ItemId.IDC_NormalizeHeight) == 1)
			{
				normalizeHeight = true;
			}

			int underline = 0;
			// Values of 2 or more pass through as the style code. A missing item, 0 or 1 all
			// become 0.
			if (this.Set.ItemExist((int)ItemId.IDC_Underline) && this.Set.GetInt((int)ItemId.IDC_Underline) >= 2)
			{
				underline = this.Set.GetInt((int)ItemId.IDC_Underline);
			}

			string eastasian = "";
			string latin = "";

			// A scheme typeface token is resolved to a real face with an empty language id. Any
			// other stored name is used as it is.
			if (this.Set.ItemExist((int)ItemId.IDC_English))
			{
				string fontName = this.Set.GetString((int)ItemId.IDC_English);
				if (helper.IsFontSchemeTypeface(fontName))
				{
					latin = helper.GetFontSchemeTypeface(fontName, "", true);
				}
				else
				{
					latin = fontName;
				}
			}

			if (this.Set.ItemExist((int)ItemId.IDC_Korean))
			{
				string fontName = this.Set.GetString((int)ItemId.IDC_Korean);
				if (helper.IsFontSchemeTypeface(fontName))
				{
					eastasian = helper.GetFontSchemeTypeface(fontName, "", false);
				}
				else
				{
					eastasian = fontName;
				}
			}

			var strLocalFontName = HslApp.ControlEngine.StringManager.GetString("IDS_UseLocalFont");
			// The Latin face falls back to the East Asian face when it is empty or holds the
			// local-font caption. This matches how SetFontName copies the Korean font for the
			// local entry.
			if (string.IsNullOrEmpty(latin) || latin == strLocalFontName)
			{
				latin = eastasian;
			}

			// The local-script preview string is left empty under the TalroTo option, so only the
			// English sample is drawn.
			string strLocalPreview = "";
			if (!HslApp.Framework.IsOption("TalroTo"))
			{
				strLocalPreview = HslApp.ControlEngine.StringManager.GetString("IDS_FontPreviewLocalString");
			}
			// The English sample text is always loaded.
			string strEnPreview = HslApp.ControlEngine.StringManager.GetString("IDS_FontPreviewEnglishString");

			// Bytes 0 to 2 take R, G and B, and byte 3 is 0. On a little-endian machine
			// BitConverter makes byte 0 the lowest byte, so R=0x12, G=0x34, B=0x56 packs to
			// 0x00563412.
			uint foreColor = 0;
			byte[] colors = new byte[4];
			if (m_TextColorInfo == null)
			{
				colors[0] = 0;
				colors[1] = 0;
				colors[2] = 0;
				colors[3] = 0;
			}
			else
			{
				colors[0] = m_TextColorInfo.Argb.R;
				colors[1] = m_TextColorInfo.Argb.G;
				colors[2] = m_TextColorInfo.Argb.B;
				colors[3] = 0;
			}
			foreColor = BitConverter.ToUInt32(colors, 0);

			// The underline color uses the cached underline color first, then the text color, and
			// otherwise all zero bytes. Byte 3 is forced to 0 for every branch below.
			uint underlineColor = 0;
			byte[] descolors = new byte[4];
			if (m_UnderlineColorInfo == null)
			{
				if(m_TextColorInfo == null)
				{
					descolors[0] = 0;
					descolors[1] = 0;
					descolors[2] = 0;
					descolors[3] = 0;
				}
				else
				{
					descolors[0] = m_TextColorInfo.Argb.R;
					descolors[1] = m_TextColorInfo.Argb.G;
					descolors[2] = m_TextColorInfo.Argb.B;
				} 
			}
			else
			{
				descolors[0] = m_UnderlineColorInfo.Argb.R;
				descolors[1] = m_UnderlineColorInfo.Argb.G;
				descolors[2] = m_UnderlineColorInfo.Argb.B;
			}
			descolors[3] = 0;
			underlineColor = BitConverter.ToUInt32(descolors, 0);

			// Width and height are truncated to whole pixels, so 120.7 becomes 120.
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((int)width, (int)height);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
			Talretec.Controls.Image image = null;
			// GetFontPage draws through a device context taken from the bitmap's Graphics. Its
			// bool result decides whether an image is produced at all; on false the method returns
			// null.
			if (uiImageMgr.GetFontPage(graphics.GetHdc(), (int)width, (int)height, strLocalPreview, strEnPreview, eastasian, latin,
						fontSize, foreColor, underlineColor, isBold, isItalic, superScript, subScript, shadow, emboss, isStrikeout,
						isDoubleStrikeout, capitalType, normalizeHeight, underline))
			{
				// The device context has to be released before the bitmap's pixels are used.
				// GetHbitmap then creates a separate GDI bitmap handle.
				graphics.ReleaseHdc();
				graphics.Flush();
				IntPtr handle = bitmap.GetHbitmap();
				System.Windows.Media.Imaging.BitmapSource source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
				handle, IntPtr.Zero, System.Windows.Int32Rect.Empty,
				System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				// The BitmapSource holds its own pixel copy, so the GDI handle is deleted right
				// away. Skipping this would leak one GDI object per redraw.
				NativeMethods.DeleteObject(handle);
				// Freezing makes the WPF bitmap immutable, so it can be shared without further
				// change notification.
				source.Freeze();
				image = new Talretec.Controls.Image(this.Engine, source);
			}

			// The managed bitmap and Graphics are disposed on both paths. Only the frozen
			// BitmapSource inside the returned image outlives this call.
			bitmap.Dispose();
			bitmap = null;
			graphics.Dispose();
			graphics = null;

			return image;
		}
        #endregion

        #region Init
        /// <summary>
        /// The tab index comes from IDC_FontStyleTab. If the tab control is missing, the method
        /// returns before either tab is initialised.
        /// </summary>
        void InitCtrl()
        {
            Talretec.Controls.Widgets.Tab tabControl = Find(Hsl.Control.ControlId.IDC_FontStyleTab, true) as Talretec.Controls.Widgets.Tab;
            if (tabControl == null)
            {
                return;
            }
            tabControl.SelectedIndex = (Int32)this.Set.GetUInt((int)ItemId.IDC_FontStyleTab);

            InitFontTab();
            InitParaTab();
        }

        /// <summary>
        /// Binding runs after InitCtrl, so combos already hold their items and selections when they
        /// are bound.
        /// </summary>
        void SetupBinder()
        {
            this.SetupBinderFontTab();
            this.SetupBinderParaTab();
        }

        void InitCommanding()
        {
            this.InitCommandingFontTab();
            this.InitCommandingParaTab();
        }

        /// <summary>
        /// Only the paragraph tab has enable rules.
        /// </summary>
        void EnableControls()
        {
            this.EnableControlsParaTab();
        }

        /// <summary>
        /// Assigns this dialog as the preview's drawing source every time, then invalidates the
        /// preview. The drawing itself happens later, when the preview asks for the image through
        /// the interface.
        /// </summary>
        void DrawPreviewSlide()
        {
            HslPreviewFontPage preview = Find(Hsl.Control.ControlId.IDC_PreviewFont, true) as HslPreviewFontPage;
            if (preview != null)
            {
                preview.DrawPreviewIntf = this as IHslDrawPreviewFontPage;
                preview.InvalidateVisual();
            }
        }

        #region Init Font Tab
        /// <summary>
        /// The color scheme has to be loaded first, because InitColorPicker hands it to the pickers
        /// and to each ColorInfo it reads. The same size list fills both the size combo and the
        /// kerning combo.
        /// </summary>
        void InitFontTab()
        {
            this.InitColorScheme();
            this.InitFontSizeCombo(Hsl.Control.ControlId.IDC_Size);
            this.InitFontCombo();
            this.InitFontPropertyBtn();
            this.InitFontSizeCombo(Hsl.Control.ControlId.IDC_Kerning);
            this.InitColorPicker(Hsl.Control.ControlId.IDC_FontColor);
            this.InitColorPicker(Hsl.Control.ControlId.IDC_UnderlineColor);
        }

        void InitColorScheme()
        {
            // m_ColorScheme is set from the nested IDC_ColorScheme set and is not changed
            // elsewhere in this dialog's flow.
            TalretecParameterSet paramSet = this.Set.GetItemSet((int)ItemId.IDC_ColorScheme);
            m_ColorScheme = ParameterSetUtil.ToColorScheme(paramSet);
        }

        /// <summary>
        /// Used for both the size and the kerning combos. Each item gets the size as caption text
        /// and as a float value: 12 becomes caption "12" with value 12f. Nothing is added when the
        /// frame, the helper or the control is missing.
        /// </summary>
        void InitFontSizeCombo(string ctrlID)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslTextFontHelper helper = frame.GetTextFontHelper();
            if (helper == null)
            {
                return;
            }

            List<int> fontSizes = helper.GetDefaultFontSizes();

            SpinCombo combo = this.Find(ctrlID, true) as SpinCombo;
            if (combo != null)
            {
                foreach (var fontSize in fontSizes)
                {
                    combo.AddItem(new Data(fontSize.ToString(), null, (float)fontSize));
                }
            }
        }

        /// <summary>
        /// Under the TalroTo option, the two combos swap ids and labels. The control found as
        /// IDC_Korean then acts as the English combo and the reverse, so lookups after this point
        /// follow the new ids.
        /// </summary>
        void InitFontCombo()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslTextFontHelper helper = frame.GetTextFontHelper();
            if (helper == null)
            {
                return;
            }

            IncSearchCombo latinCombo = this.Find(Hsl.Control.ControlId.IDC_Korean, true) as IncSearchCombo;
            if (latinCombo == null)
            {
                return;
            }

            IncSearchCombo eastAsianCombo = this.Find(Hsl.Control.ControlId.IDC_English, true) as IncSearchCombo;
            if (eastAsianCombo == null)
            {
                return;
            }

            // Without the option, the combo found as IDC_Korean gets the East Asian font list and
            // the one found as IDC_English gets the Latin list, and their ids stay as they are.
            if (!HslApp.Framework.IsOption("TalroTo"))
            {
                InitFontNameCtrl(latinCombo, helper.GetEastAsianFonts());
                InitFontNameCtrl(eastAsianCombo, helper.GetLatinFonts());
            }
            else
            {
                Talretec.Controls.Widgets.Label latinLabel = this.Find(Hsl.Control.ControlId.IDC_KoreanLabel, true) as Talretec.Controls.Widgets.Label;
                Talretec.Controls.Widgets.Label eastAsianLabel = this.Find(Hsl.Control.ControlId.IDC_EnglishLabel, true) as Talretec.Controls.Widgets.Label;
                if ((latinLabel != null) && (eastAsianLabel != null))
                {
                    latinLabel.Caption = HslApp.StringManager.GetString("IDS_EnglishFont");
                    eastAsianLabel.Caption = HslApp.StringManager.GetString("IDS_KoreanFont");
                }

                // Swaps the ids before InitFontNameCtrl runs. That method and InitFontNameCtrlData
                // both choose their prefix entries and set key by combo.Id, so each combo is
                // filled for its new role.
                latinCombo.Id = Hsl.Control.ControlId.IDC_English;
                eastAsianCombo.Id = Hsl.Control.ControlId.IDC_Korean;

                InitFontNameCtrl(latinCombo, helper.GetLatinFonts());
                InitFontNameCtrl(eastAsianCombo, helper.GetEastAsianFonts());
            }

            IncSearchCombo cmplxCombo = this.Find(Hsl.Control.ControlId.IDC_ComplexScript, true) as IncSearchCombo;
            if (cmplxCombo != null)
            {
                InitFontNameCtrl(cmplxCombo, helper.GetComplexFonts());
            }
        }

        /// <summary>
        /// Fills a font combo in a fixed order: the scheme title and body entries for the combo's
        /// role, then the local-font entry for English, then the supplied fonts each with a type
        /// image. It finishes by selecting the stored font. A combo whose id maps to no font item
        /// gets nothing and no selection.
        /// </summary>
        void InitFontNameCtrl(IncSearchCombo combo, List<KeyValuePair<string, bool>> fontNames)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslTextFontHelper helper = frame.GetTextFontHelper();
            if (helper == null)
            {
                return;
            }

            var manager = ((HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager) as Talretec.Office.Controls.Manager.FontListInfoManager;
            if (manager == null)
            {
                return;
            }

            if (combo == null)
            {
                return;
            }

            switch (GetItemID(combo.Id))
            {
                case (int)ItemId.IDC_Korean:
                    {
                        // Each scheme entry's caption is "Title: Face", built by the
                        // GetLocalFontName overload with three parameters. Its image comes from
                        // the resolved face.
                        KeyValuePair<string, int> font = GetLocalFontName("IDS_EaTypefaceTitle", "IDS_MajorEaTypeface", false);
                        combo.AddItem(new Data(font.Key, manager.GetFontTypeImage(font.Value)));

                        font = GetLocalFontName("IDS_EaTypefaceBody", "IDS_MinorEaTypeface", false);
                        combo.AddItem(new Data(font.Key, manager.GetFontTypeImage(font.Value)));
                    }
                    break;

                case (int)ItemId.IDC_English:
                    {
                        KeyValuePair<string, int> font = GetLocalFontName("IDS_LatinTypefaceTitle", "IDS_MajorLatinTypeface", true);
                        combo.AddItem(new Data(font.Key, manager.GetFontTypeImage(font.Value)));

                        font = GetLocalFontName("IDS_LatinTypefaceBody", "IDS_MinorLatinTypeface", true);
                        combo.AddItem(new Data(font.Key, manager.GetFontTypeImage(font.Value)));

                        // The "use local font" entry is offered only for the English combo and
                        // only without the TalroTo option. SetFontName depends on the same
                        // condition.
                        if (!HslApp.Framework.IsOption("TalroTo"))
                        {
                            combo.AddItem(new Data(HslApp.ControlEngine.StringManager.GetString("IDS_UseLocalFont")));
                        }
                    }
                    break;

                case (int)ItemId.IDC_ComplexScript:
                    {
                        // Complex-script entries show only the title or body caption, with no face
                        // name and no image.
                        combo.AddItem(new Data(GetCsFontName("IDS_CsTypefaceTitle")));
                        combo.AddItem(new Data(GetCsFontName("IDS_CsTypefaceBody")));
                    }
                    break;

                default:
                    return;
            }

            // A null list still leaves the scheme entries in place and the selection step still
            // runs.
            if (fontNames != null)
            {
                foreach (var fontName in fontNames)
                {
                    combo.AddItem(new Data(fontName.Key, manager.GetFontTypeImage(helper.GetFontImageIndex(fontName.Key, fontName.Value))));
                }
            }
            this.InitFontNameCtrlData(combo);
        }

        /// <summary>
        /// Maps the stored font back to a combo caption. A stored scheme token becomes the matching
        /// title or body entry, an English font equal to the Korean font becomes the local-font
        /// entry, and anything else is looked up as it stands. A name not in the list is shown as
        /// free text with its own type image.
        /// </summary>
        void InitFontNameCtrlData(IncSearchCombo combo)
        {
            if (combo == null)
            {
                return;
            }

            string realFontName = "";
            int itemComboID = GetItemID(combo.Id);
            if (this.Set.ItemExist(itemComboID))
            {
                realFontName = this.Set.GetString(itemComboID);
            }

            string strMajor = "";
            string strMinor = "";
            string strTitle = "";
            string strBody = "";
            bool isLocal = false;
            switch (itemComboID)
            {
                case (int)ItemId.IDC_Korean:
                    strMajor = "IDS_MajorEaTypeface";
                    strMinor = "IDS_MinorEaTypeface";
                    strTitle = "IDS_EaTypefaceTitle";
                    strBody = "IDS_EaTypefaceBody";
                    break;

                case (int)ItemId.IDC_English:
                    strMajor = "IDS_MajorLatinTypeface";
                    strMinor = "IDS_MinorLatinTypeface";
                    strTitle = "IDS_LatinTypefaceTitle";
                    strBody = "IDS_LatinTypefaceBody";
                    // The local-font case exists only without the TalroTo option, matching where
                    // InitFontNameCtrl adds that entry. For example, if both IDC_English and
                    // IDC_Korean hold the same face, the English combo shows the local-font
                    // caption.
                    if (!HslApp.Framework.IsOption("TalroTo"))
                    {
                        string asianFontName = "";
                        if (this.Set.ItemExist((int)ItemId.IDC_Korean))
                        {
                            asianFontName = this.Set.GetString((int)ItemId.IDC_Korean);
                        }

                        if (!string.IsNullOrEmpty(realFontName))
                        {
                            if (realFontName == asianFontName)
                            {
                                isLocal = true;
                            }
                        }
                    }
                    break;

                case (int)ItemId.IDC_ComplexScript:
                    strMajor = "IDS_MajorCsTypeface";
                    strMinor = "IDS_MinorCsTypeface";
                    strTitle = "IDS_CsTypefaceTitle";
                    strBody = "IDS_CsTypefaceBody";
                    break;

                default:
                    return;
            }

            if (isLocal)
            {
                realFontName = HslApp.ControlEngine.StringManager.GetString("IDS_UseLocalFont");
            }
            else
            {
                string strTypefaceMajor = HslApp.ControlEngine.StringManager.GetString(strMajor);
                string strTypefaceMinor = HslApp.ControlEngine.StringManager.GetString(strMinor);

                // A stored name that starts with the major token maps to the title caption, and
                // one that starts with the minor token maps to the body caption.
                // FindStringFontCombo then finds the "Title: Face" item by prefix.
                if (realFontName.IndexOf(strTypefaceMajor) == 0)
                {
                    realFontName = HslApp.ControlEngine.StringManager.GetString(strTitle);
                }
                else if (realFontName.IndexOf(strTypefaceMinor) == 0)
                {
                    realFontName = HslApp.ControlEngine.StringManager.GetString(strBody);
                }
            }

            // -1 from FindStringFontCombo means no item matched.
            combo.SelectedIndex = FindStringFontCombo(combo, realFontName);
            if (combo.SelectedIndex == -1)
            {
                combo.Text = realFontName;
                Talretec.Controls.Image image = null;
                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    HslTextFontHelper helper = frame.GetTextFontHelper();
                    if (helper != null)
                    {
                        var manager = ((HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager) as Talretec.Office.Controls.Manager.FontListInfoManager;
                        if (manager != null)
                        {
                            image = manager.GetFontTypeImage(helper.GetFontImageIndex(realFontName, helper.IsSafeFont(realFontName)));
                        }
                    }
                }

                combo.Image = image;
            }
        }

        /// <summary>
        /// Returns the index of the first item whose caption starts with the given name, scanning
        /// in list order, or -1. The prefix rule lets a bare "Title" caption match "Title: Face". A
        /// null or empty name, or a null combo, returns -1.
        /// </summary>
        int FindStringFontCombo(IncSearchCombo combo, string fontFaceName)
        {
            if (combo == null)
            {
                return -1;
            }

            if (string.IsNullOrEmpty(fontFaceName))
            {
                return -1;
            }

            for (int i = 0; i < combo.ItemsCount; ++i)
            {
                if (combo.GetItemAt(i).Caption.IndexOf(fontFaceName) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Builds the caption and image index for one scheme entry. The caption is the title text
        /// plus the resolved face, for example "Title: Face", and the index comes from the helper
        /// for that face. Without a frame or helper, the caption is the bare title and the index is
        /// -1.
        /// </summary>
        KeyValuePair<string, int> GetLocalFontName(string typefaceNameResID, string typeFaceID, bool isLatin)
        {
            string strTypeface = HslApp.ControlEngine.StringManager.GetString(typefaceNameResID);
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return new KeyValuePair<string, int>(strTypeface, -1);
            }

            HslTextFontHelper helper = frame.GetTextFontHelper();
            if (helper == null)
            {
                return new KeyValuePair<string, int>(strTypeface, -1);
            }

            string typeface = GetLocalFontName(HslApp.ControlEngine.StringManager.GetString(typeFaceID), isLatin);

            return new KeyValuePair<string, int>(string.Format("{0}: {1}", strTypeface, typeface), helper.GetFontImageIndex(typeface, helper.IsSafeFont(typeface)));
        }

        /// <summary>
        /// Returns only the localized string. Formatting with "{0}" adds no text.
        /// </summary>
        string GetCsFontName(string typefaceNameResID)
        {
            string strTypeface = HslApp.ControlEngine.StringManager.GetString(typefaceNameResID);
            return string.Format("{0}", strTypeface);
        }

        /// <summary>
        /// Resolves a scheme typeface token to a real face using IDC_FontLangID, or an empty
        /// language id when that item is absent. A name that is not a scheme token comes back as it
        /// was, and an empty name gives "". Without a frame or helper the input is returned as it
        /// was.
        /// </summary>
        string GetLocalFontName(string typefaceName, bool isLatin)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return typefaceName;
            }

            HslTextFontHelper helper = frame.GetTextFontHelper();
            if (helper == null)
            {
                return typefaceName;
            }

            if (string.IsNullOrEmpty(typefaceName))
            {
                return "";
            }

            if (!helper.IsFontSchemeTypeface(typefaceName))
            {
                return typefaceName;
            }

            string localLangID = "";
            if (this.Set.ItemExist((int)ItemId.IDC_FontLangID))
            {
                localLangID = this.Set.GetString((int)ItemId.IDC_FontLangID);
            }

            return (helper.GetFontSchemeTypeface(typefaceName, localLangID, isLatin));
        }

        /// <summary>
        /// Sets each toggle from its item. An absent item leaves that control in its layout
        /// default. Strikeout values 1 and 2 pick one of the two buttons. If the underline color
        /// button or style combo is missing, the method returns before shadow, emboss, strikeout,
        /// script and capitalization are set.
        /// </summary>
        void InitFontPropertyBtn()
        {
            Talretec.Controls.Widgets.Button boldBtn = this.Find(Hsl.Control.ControlId.IDC_Bold, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button italicBtn = this.Find(Hsl.Control.ControlId.IDC_Italic, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button underlineBtn = this.Find(Hsl.Control.ControlId.IDC_Underline, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button shadowBtn = this.Find(Hsl.Control.ControlId.IDC_Shadow, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button embossBtn = this.Find(Hsl.Control.ControlId.IDC_Emboss, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button strikeoutBtn = this.Find(Hsl.Control.ControlId.IDC_Strikeout, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button doublestrikeoutBtn = this.Find(Hsl.Control.ControlId.IDC_DoubleStrikeout, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button superScriptBtn = this.Find(Hsl.Control.ControlId.IDC_Superscript, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Button subScriptBtn = this.Find(Hsl.Control.ControlId.IDC_Subscript, true) as Talretec.Controls.Widgets.Button;
            Talretec.Controls.Widgets.Check smallCapitalCheck = this.Find(Hsl.Control.ControlId.IDC_SmallCapitalization, true) as Talretec.Controls.Widgets.Check;
            Talretec.Controls.Widgets.Check allCapitalCheck = this.Find(Hsl.Control.ControlId.IDC_AllCapitalization, true) as Talretec.Controls.Widgets.Check;

            if (this.Set.ItemExist((int)ItemId.IDC_Bold))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Bold) == 1)
                {
                    boldBtn.IsChecked = true;
                }
                else
                {
                    boldBtn.IsChecked = false;
                }
            }
            if (this.Set.ItemExist((int)ItemId.IDC_Italic))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Italic) == 1)
                {
                    italicBtn.IsChecked = true;
                }
                else
                {
                    italicBtn.IsChecked = false;
                }
            }

            Talretec.Controls.Widgets.ColorButton underlineColorBtn = this.Find(Hsl.Control.ControlId.IDC_UnderlineColorButton, true) as Talretec.Controls.Widgets.ColorButton;
            if (underlineColorBtn == null)
            {
                return;
            }

            Talretec.Controls.Widgets.Combo underlineCombo = this.Find(Hsl.Control.ControlId.IDC_UnderlineStyle, true) as Talretec.Controls.Widgets.Combo;
            if (underlineCombo == null)
            {
                return;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_Underline))
            {
                // A stored value of 4 selects style index 2. Values 0 and 1 uncheck underline and
                // disable its color button.
                if (this.Set.GetUInt((int)ItemId.IDC_Underline) >= 2)
                {
                    underlineCombo.SelectedIndex = (int)(this.Set.GetUInt((int)ItemId.IDC_Underline) - 2);
                    underlineBtn.IsChecked = true;
                    underlineColorBtn.IsEnabled = true;
                }
                else
                {
                    underlineBtn.IsChecked = false;
                    underlineColorBtn.IsEnabled = false;
                }
            }

            if (this.Set.ItemExist((int)ItemId.IDC_Shadow))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Shadow) == 1)
                {
                    shadowBtn.IsChecked = true;
                }
                else
                {
                    shadowBtn.IsChecked = false;
                }
            }
            if (this.Set.ItemExist((int)ItemId.IDC_Emboss))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Emboss) == 1)
                {
                    embossBtn.IsChecked = true;
                }
                else
                {
                    embossBtn.IsChecked = false;
                }
            }
            if (this.Set.ItemExist((int)ItemId.IDC_Strikeout))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Strikeout) == 1)
                {
                    strikeoutBtn.IsChecked = true;
                    doublestrikeoutBtn.IsChecked = false;
                }
                else if (this.Set.GetInt((int)ItemId.IDC_Strikeout) == 2)
                {
                    doublestrikeoutBtn.IsChecked = true;
                    strikeoutBtn.IsChecked = false;
                }
                else
                {
                    doublestrikeoutBtn.IsChecked = false;
                    strikeoutBtn.IsChecked = false;
                }
            }
            if (this.Set.ItemExist((int)ItemId.IDC_Superscript))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Superscript) == 1)
                {
                    superScriptBtn.IsChecked = true;
                }
                else
                {
                    superScriptBtn.IsChecked = false;
                }
            }
            if (this.Set.ItemExist((int)ItemId.IDC_Subscript))
            {
                if (this.Set.GetInt((int)ItemId.IDC_Subscript) == 1)
                {
                    subScriptBtn.IsChecked = true;
                }
                else
                {
                    subScriptBtn.IsChecked = false;
                }
            }
            // An absent item puts both caps boxes in the unknown state. OnOK then leaves the item
            // unchanged unless the user sets one of them. A value of 1 or 2 checks one box and
            // leaves the other box as the layout had it.
            if (this.Set.ItemExist((int)ItemId.IDC_SmallCapitalization))
            {
                if (this.Set.GetUInt((int)ItemId.IDC_SmallCapitalization) == 1)
                {
                    smallCapitalCheck.IsChecked = true;
                }
                else if (this.Set.GetUInt((int)ItemId.IDC_SmallCapitalization) == 2)
                {
                    allCapitalCheck.IsChecked = true;
                }
                else
                {
                    smallCapitalCheck.IsChecked = false;
                    allCapitalCheck.IsChecked = false;
                }
            }
            else
            {
                smallCapitalCheck.IsChecked = null;
                allCapitalCheck.IsChecked = null;
            }
        }

        /// <summary>
        /// Gives the picker the scheme palette, reads its stored color from the matching item set,
        /// attaches the scheme to that color and caches it. It then pushes the color to the picker
        /// and to the paired ColorButton. With no stored item, the picker and button get null.
        /// Because this runs before InitCommanding, setting CurrentColor here does not reach
        /// ColorPicker_CurrentColorChanged.
        /// </summary>
        void InitColorPicker(string id)
        {
            Talretec.Controls.Widgets.ColorPicker colorPicker = this.Find(id, true) as ColorPicker;
            if (colorPicker != null)
            {
                SetColorSchemeColorPicker(colorPicker, GetColorScheme());

                ColorInfo info = null;
                bool changed = false;
                if (colorPicker.Id == Hsl.Control.ControlId.IDC_FontColor)
                {
                    if (this.Set.ItemExist((int)FontParaDlg.ItemId.IDC_ColorSet))
                    {
                        info = ParameterSetUtil.ToColorInfo(this.Set.GetItemSet((int)FontParaDlg.ItemId.IDC_ColorSet));
                        if (info != null)
                        {
                            info.ColorSchemeRef = GetColorScheme();
                        }
                        m_TextColorInfo = info;
                    }
                }
                else if (colorPicker.Id == Hsl.Control.ControlId.IDC_UnderlineColor)
                {
                    if (this.Set.ItemExist((int)FontParaDlg.ItemId.IDC_UnderlinefillSet))
                    {
                        info = ParameterSetUtil.ToColorInfo(this.Set.GetItemSet((int)FontParaDlg.ItemId.IDC_UnderlinefillSet));
                        if (info != null)
                        {
                            info.ColorSchemeRef = GetColorScheme();
                        }
                        m_UnderlineColorInfo = info;
                    }
                }

                var buttonId = GetButtonID(colorPicker.Id);
                if (string.IsNullOrEmpty(buttonId))
                {
                    return;
                }

                // changed is never set to true in this method, so this branch always runs once a
                // button id is found.
                if (!changed)
                {
                    colorPicker.CurrentColor = info;
                    SetButtonColorInfo(buttonId, colorPicker.CurrentColor);
                }
            }
        }
        #endregion

        #region Init Para Tab
        /// <summary>
        /// The text direction is captured here, after InitParaAlignBtn and InitLineSpace. Inch
        /// units for the indent spins are applied only when the culture is exactly "en-US"; other
        /// cultures keep the layout's units.
        /// </summary>
        void InitParaTab()
        {
            this.InitParaAlignBtn();
            this.InitLineSpace();
            if (this.Set.ItemExist((int)ItemId.IDC_TextDirection))
            {
                m_BeforeTextDirection = (int)Set.GetUInt((int)ItemId.IDC_TextDirection);
            }
            if (HslApp.Framework.GetCulture() == "en-US")
            {
                this.InitIndentComboUnit();
            }
        }

        /// <summary>
        /// Both refresh methods clear every button and check the one matching the stored alignment.
        /// </summary>
        void InitParaAlignBtn()
        {
            SetHAlignButtonCheck();
            SetVAlignButtonCheck();
        }

        /// <summary>
        /// The spin is set up for the stored line-spacing mode before SetupBinderParaTab binds
        /// IDC_LineSpaceValue.
        /// </summary>
        void InitLineSpace()
        {
            int index = (int)this.Set.GetUInt((int)ItemId.IDC_LineSpace);
            InitLineSpaceSpinProperty(index);
        }

        /// <summary>
        /// Both spins must exist; if either is missing, neither unit is changed.
        /// </summary>
        void InitIndentComboUnit()
        {
            Talretec.Controls.Widgets.Spin indentSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_TextFront, true) as Talretec.Controls.Widgets.Spin;
            if (indentSpinCtrl == null)
            {
                return;
            }

            Talretec.Controls.Widgets.Spin FirstLineSpinCtr1 = this.Find(Hsl.Control.ControlId.IDC_FirstLineValue, true) as Talretec.Controls.Widgets.Spin;
            if (FirstLineSpinCtr1 == null)
            {
                return;
            }

            indentSpinCtrl.Unit = UnitType.Inch;
            FirstLineSpinCtr1.Unit = UnitType.Inch;
        }
        #endregion
        #endregion

        #region Binding
        /// <summary>
        /// Binds size, spacing and kerning as number edits and normalize height as a check, all
        /// keyed by ItemId. An absent size puts the size spin in the unknown state. A kerning value
        /// above 0 ticks the kerning check; 0 or less puts the kerning spin in the unknown state.
        /// An absent normalize-height item gives an unknown check.
        /// </summary>
        void SetupBinderFontTab()
        {
            ITalretecNumberEditable sizeSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_Size, true) as ITalretecNumberEditable;
            if (sizeSpinCtrl != null)
            {
                Binder.BindNumberEdit(sizeSpinCtrl, this.Set, (int)ItemId.IDC_Size, 10);
                if (!this.Set.ItemExist((int)ItemId.IDC_Size))
                {
                    sizeSpinCtrl.IsDontCare = true;
                }
            }

            ITalretecNumberEditable spaceCombo = this.Find(Hsl.Control.ControlId.IDC_Spacing, true) as ITalretecNumberEditable;
            if (spaceCombo != null)
            {
                Binder.BindNumberEdit(spaceCombo, this.Set, (int)ItemId.IDC_Spacing, 10);
            }

            ITalretecNumberEditable kerningSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_Kerning, true) as ITalretecNumberEditable;
            if (kerningSpinCtrl != null)
            {
                Binder.BindNumberEdit(kerningSpinCtrl, this.Set, (int)ItemId.IDC_Kerning, 10);

                // This branch mirrors KerningCheck_Commanding: a positive kerning value keeps the
                // check box ticked, and anything else leaves the spin in the unknown state.
                if (this.Set.GetFloat((int)ItemId.IDC_Kerning) > 0)
                {
                    ITalretecCheckable kerningCheck = this.Find(Hsl.Control.ControlId.IDC_KerningCheck, true) as ITalretecCheckable;
                    {
                        if (kerningCheck != null)
                        {
                            kerningCheck.IsChecked = true;
                        }
                    }
                }
                else
                {
                    kerningSpinCtrl.IsDontCare = true;
                }
            }

            ITalretecCheckable chkNormalizeHeight = this.Find(Hsl.Control.ControlId.IDC_NormalizeHeight, true) as ITalretecCheckable;
            if (chkNormalizeHeight != null)
            {
                Binder.BindCheck(chkNormalizeHeight, this.Set, (int)ItemId.IDC_NormalizeHeight, false);

                if (!this.Set.ItemExist((int)ItemId.IDC_NormalizeHeight))
                {
                    chkNormalizeHeight.IsChecked = null;
                }
            }
        }

        /// <summary>
        /// Binds the paragraph controls to their items. The trailing numbers are passed to the
        /// binder as given. Alignment buttons and the line-space handler are not bound here; they
        /// write the set themselves.
        /// </summary>
        void SetupBinderParaTab()
        {
            ITalretecSelectEditable directionSelectCtrl = this.Find(Hsl.Control.ControlId.IDC_TextDirection, true) as ITalretecSelectEditable;
            if (directionSelectCtrl != null)
            {
                Binder.BindSelect(directionSelectCtrl, this.Set, (int)ItemId.IDC_TextDirection,
                 6);
            }

            ITalretecSelectEditable lineSpaceSelectCtrl = this.Find(Hsl.Control.ControlId.IDC_LineSpace, true) as ITalretecSelectEditable;
            if (lineSpaceSelectCtrl != null)
            {
                Binder.BindSelect(lineSpaceSelectCtrl, this.Set, (int)ItemId.IDC_LineSpace,
                 9);
            }

            ITalretecNumberEditable lineSpaceValueSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_LineSpaceValue, true) as ITalretecNumberEditable;
            if (lineSpaceValueSpinCtrl != null)
            {
                Binder.BindNumberEdit(lineSpaceValueSpinCtrl, this.Set, (int)ItemId.IDC_LineSpaceValue,
                 10);
            }

            ITalretecNumberEditable topParaSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_ParaTop, true) as ITalretecNumberEditable;
            if (topParaSpinCtrl != null)
            {
                Binder.BindNumberEdit(topParaSpinCtrl, this.Set, (int)ItemId.IDC_ParaTop,
                 10);
            }

            ITalretecNumberEditable botParaSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_ParaBot, true) as ITalretecNumberEditable;
            if (botParaSpinCtrl != null)
            {
                Binder.BindNumberEdit(botParaSpinCtrl, this.Set, (int)ItemId.IDC_ParaBot,
                    10);
            }

            ITalretecNumberEditable frontParaSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_TextFront, true) as ITalretecNumberEditable;
            if (frontParaSpinCtrl != null)
            {
                Binder.BindNumberEdit(frontParaSpinCtrl, this.Set, (int)ItemId.IDC_TextFront,
                    10);
            }

            ITalretecSelectEditable firstLineSelectCtrl = this.Find(Hsl.Control.ControlId.IDC_FirstLine, true) as ITalretecSelectEditable;
            if (firstLineSelectCtrl != null)
            {
                Binder.BindSelect(firstLineSelectCtrl, this.Set, (int)ItemId.IDC_FirstLine,
                    9);
            }

            ITalretecNumberEditable firstLineValueSpinCtrl = this.Find(Hsl.Control.ControlId.IDC_FirstLineValue, true) as ITalretecNumberEditable;
            if (firstLineValueSpinCtrl != null)
            {
                Binder.BindNumberEdit(firstLineValueSpinCtrl, this.Set, (int)ItemId.IDC_FirstLineValue,
                    10);
            }

            ITalretecCheckable hypherCheck = this.Find(Hsl.Control.ControlId.IDC_Hyphenation, true) as ITalretecCheckable;
            if (hypherCheck != null)
            {
                Binder.BindCheck(hypherCheck, this.Set, (int)ItemId.IDC_Hyphenation, false);
            }

            ITalretecCheckable punctCheck = this.Find(Hsl.Control.ControlId.IDC_HangingPunctuation, true) as ITalretecCheckable;
            if (punctCheck != null)
            {
                Binder.BindCheck(punctCheck, this.Set, (int)ItemId.IDC_HangingPunctuation, false);
            }

            ITalretecCheckable WordCutAllowCheck = this.Find(Hsl.Control.ControlId.IDC_WordCutAllow, true) as ITalretecCheckable;
            if (WordCutAllowCheck != null)
            {
                Binder.BindCheck(WordCutAllowCheck, this.Set, (int)ItemId.IDC_WordCutAllow, false);
            }
        }
        #endregion

        #region CommandingFontTab
        /// <summary>
        /// Runs after InitFontCombo, so the id lookups here find the combos after any TalroTo swap.
        /// The handler named for Korean attaches to whichever combo now carries IDC_Korean. Each
        /// handler stores by combo.Id, so the write lands on the right item either way.
        /// </summary>
        void InitCommandingFontTab()
        {
            IncSearchCombo latinCombo = this.Find(Hsl.Control.ControlId.IDC_Korean, true) as IncSearchCombo;
            if (latinCombo != null)
            {
                latinCombo.Commanding += new EventHandler(KoreanFont_Commanding);
            }

            IncSearchCombo eastAsianCombo = this.Find(Hsl.Control.ControlId.IDC_English, true) as IncSearchCombo;
            if (eastAsianCombo != null)
            {
                eastAsianCombo.Commanding += new EventHandler(EnglishFont_Commanding);
            }

            IncSearchCombo cmplxCombo = this.Find(Hsl.Control.ControlId.IDC_ComplexScript, true) as IncSearchCombo;
            if (cmplxCombo != null)
            {
                cmplxCombo.Commanding += new EventHandler(CSFont_Commanding);
            }

            SpinCombo sizeSpin = this.Find(Hsl.Control.ControlId.IDC_Size, true) as SpinCombo;
            if (sizeSpin != null)
            {
                sizeSpin.Commanding += new EventHandler(Size_Commanding);
            }

            Check kerningCheck = this.Find(Hsl.Control.ControlId.IDC_KerningCheck, true) as Check;
            if (kerningCheck != null)
            {
                kerningCheck.Commanding += new EventHandler(KerningCheck_Commanding);
            }

            SpinCombo kerningSpin = this.Find(Hsl.Control.ControlId.IDC_Kerning, true) as SpinCombo;
            if (kerningSpin != null)
            {
                kerningSpin.Commanding += new EventHandler(kerningSpin_Commanding);
            }

            Talretec.Controls.Widgets.Button bold = this.Find(Hsl.Control.ControlId.IDC_Bold, true) as Talretec.Controls.Widgets.Button;
            if (bold != null)
            {
                // Bold, italic and underline share one handler, which tells them apart by control
                // id through GetItemID.
                bold.Commanding += new EventHandler(PropertyGroupBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button italic = this.Find(Hsl.Control.ControlId.IDC_Italic, true) as Talretec.Controls.Widgets.Button;
            if (italic != null)
            {
                italic.Commanding += new EventHandler(PropertyGroupBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button underline = this.Find(Hsl.Control.ControlId.IDC_Underline, true) as Talretec.Controls.Widgets.Button;
            if (underline != null)
            {
                underline.Commanding += new EventHandler(PropertyGroupBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button shadow = this.Find(Hsl.Control.ControlId.IDC_Shadow, true) as Talretec.Controls.Widgets.Button;
            if (shadow != null)
            {
                shadow.Commanding += new EventHandler(PropertyShadowBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button emboss = this.Find(Hsl.Control.ControlId.IDC_Emboss, true) as Talretec.Controls.Widgets.Button;
            if (emboss != null)
            {
                emboss.Commanding += new EventHandler(PropertyShadowBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button strikeoutBtn = this.Find(Hsl.Control.ControlId.IDC_Strikeout, true) as Talretec.Controls.Widgets.Button;
            if (strikeoutBtn != null)
            {
                strikeoutBtn.Commanding += new EventHandler(PropertyStrikeoutBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button dsstrikeoutBtn = this.Find(Hsl.Control.ControlId.IDC_DoubleStrikeout, true) as Talretec.Controls.Widgets.Button;
            if (dsstrikeoutBtn != null)
            {
                dsstrikeoutBtn.Commanding += new EventHandler(PropertyStrikeoutBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button superScriptBtn = this.Find(Hsl.Control.ControlId.IDC_Superscript, true) as Talretec.Controls.Widgets.Button;
            if (superScriptBtn != null)
            {
                superScriptBtn.Commanding += new EventHandler(PropertyScriptBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button subScriptBtn = this.Find(Hsl.Control.ControlId.IDC_Subscript, true) as Talretec.Controls.Widgets.Button;
            if (subScriptBtn != null)
            {
                subScriptBtn.Commanding += new EventHandler(PropertyScriptBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button defaultBtn = this.Find(Hsl.Control.ControlId.IDC_Default, true) as Talretec.Controls.Widgets.Button;
            if (defaultBtn != null)
            {
                defaultBtn.Commanding += new EventHandler(PropertyDefaultBtn_Commanding);
            }

            Talretec.Controls.Widgets.ColorPicker colorPicker = this.Find(Hsl.Control.ControlId.IDC_FontColor, true) as Talretec.Controls.Widgets.ColorPicker;
            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            Talretec.Controls.Widgets.ColorPicker underlineColorPicker = this.Find(Hsl.Control.ControlId.IDC_UnderlineColor, true) as Talretec.Controls.Widgets.ColorPicker;
            if (underlineColorPicker != null)
            {
                underlineColorPicker.CurrentColorChanged += new EventHandler(ColorPicker_CurrentColorChanged);
            }

            Talretec.Controls.Widgets.Combo underlineStypeCombo = this.Find(Hsl.Control.ControlId.IDC_UnderlineStyle, true) as Talretec.Controls.Widgets.Combo;
            if (underlineStypeCombo != null)
            {
                underlineStypeCombo.Commanding += new EventHandler(UnderlineStype_Commanding);
            }

            Talretec.Controls.Widgets.Check checkSmallCap = this.Find(Hsl.Control.ControlId.IDC_SmallCapitalization, true) as Check;
            if (checkSmallCap != null)
            {
                checkSmallCap.Commanding += new EventHandler(CapitalizationCheck_Commanding);
            }

            Talretec.Controls.Widgets.Check checkAllCap = this.Find(Hsl.Control.ControlId.IDC_AllCapitalization, true) as Check;
            if (checkAllCap != null)
            {
                checkAllCap.Commanding += new EventHandler(CapitalizationCheck_Commanding);
            }

            // Normalize height shares the capitalization handler, which checks the control id to
            // write IDC_NormalizeHeight.
            Talretec.Controls.Widgets.Check checkHeight = this.Find(Hsl.Control.ControlId.IDC_NormalizeHeight, true) as Check;
            if (checkHeight != null)
            {
                checkHeight.Commanding += new EventHandler(CapitalizationCheck_Commanding);
            }

        }
        #endregion

        #region CommandingParaTab
        /// <summary>
        /// Horizontal and vertical alignment buttons each share one handler that maps the button id
        /// to a value. The two spacing spins share one handler that only resets their space-type
        /// flags.
        /// </summary>
        void InitCommandingParaTab()
        {
            Talretec.Controls.Widgets.Button hLeftBtn = this.Find(Hsl.Control.ControlId.IDC_Paraleft, true) as Talretec.Controls.Widgets.Button;
            if (hLeftBtn != null)
            {
                hLeftBtn.Commanding += new EventHandler(HAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button hCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paracenter, true) as Talretec.Controls.Widgets.Button;
            if (hCenterBtn != null)
            {
                hCenterBtn.Commanding += new EventHandler(HAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button rRightBtn = this.Find(Hsl.Control.ControlId.IDC_Pararight, true) as Talretec.Controls.Widgets.Button;
            if (rRightBtn != null)
            {
                rRightBtn.Commanding += new EventHandler(HAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button hBothBtn = this.Find(Hsl.Control.ControlId.IDC_Paraboth, true) as Talretec.Controls.Widgets.Button;
            if (hBothBtn != null)
            {
                hBothBtn.Commanding += new EventHandler(HAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button hEvenBtn = this.Find(Hsl.Control.ControlId.IDC_Paradistribution, true) as Talretec.Controls.Widgets.Button;
            if (hEvenBtn != null)
            {
                hEvenBtn.Commanding += new EventHandler(HAlignGroupBtn_Commanding);
            }

            Talretec.Controls.Widgets.Button vTopBtn = this.Find(Hsl.Control.ControlId.IDC_ParaFitTop, true) as Talretec.Controls.Widgets.Button;
            if (vTopBtn != null)
            {
                vTopBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button vMiddleBtn = this.Find(Hsl.Control.ControlId.IDC_Paramiddle, true) as Talretec.Controls.Widgets.Button;
            if (vMiddleBtn != null)
            {
                vMiddleBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button vBottomBtn = this.Find(Hsl.Control.ControlId.IDC_Parabottom, true) as Talretec.Controls.Widgets.Button;
            if (vBottomBtn != null)
            {
                vBottomBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button vTopCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paratopcenter, true) as Talretec.Controls.Widgets.Button;
            if (vTopCenterBtn != null)
            {
                vTopCenterBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button vMiddleCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paramiddlecenter, true) as Talretec.Controls.Widgets.Button;
            if (vMiddleCenterBtn != null)
            {
                vMiddleCenterBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }
            Talretec.Controls.Widgets.Button vBottomCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Parabottomcenter, true) as Talretec.Controls.Widgets.Button;
            if (vBottomCenterBtn != null)
            {
                vBottomCenterBtn.Commanding += new EventHandler(VAlignGroupBtn_Commanding);
            }

            Talretec.Controls.Widgets.Combo lineCombo = this.Find(Hsl.Control.ControlId.IDC_LineSpace, true) as Talretec.Controls.Widgets.Combo;
            if (lineCombo != null)
            {
                lineCombo.Commanding += new EventHandler(LineSpaceCombo_Commanding);
            }
            Talretec.Controls.Widgets.Spin paraTop = this.Find(Hsl.Control.ControlId.IDC_ParaTop, true) as Talretec.Controls.Widgets.Spin;
            if (paraTop != null)
            {
                paraTop.Commanding += new EventHandler(ParaSpacing_Commanding);
            }
            Talretec.Controls.Widgets.Spin paraBot = this.Find(Hsl.Control.ControlId.IDC_ParaBot, true) as Talretec.Controls.Widgets.Spin;
            if (paraBot != null)
            {
                paraBot.Commanding += new EventHandler(ParaSpacing_Commanding);
            }
            Talretec.Controls.Widgets.Combo firstLineCombo = this.Find(Hsl.Control.ControlId.IDC_FirstLine, true) as Talretec.Controls.Widgets.Combo;
            if (firstLineCombo != null)
            {
                firstLineCombo.Commanding += new EventHandler(FirstLineCombo_Commanding);
            }
        }
        #endregion

        #region EnableControls
        /// <summary>
        /// The first-line value spin is enabled only when IDC_FirstLine exists and is not 0; an
        /// absent item leaves it disabled. The three paragraph checks are put in the unknown state
        /// when their items are absent.
        /// </summary>
        void EnableControlsParaTab()
        {
            Talretec.Controls.Widgets.Spin firstline = this.Find(Hsl.Control.ControlId.IDC_FirstLineValue, true) as Talretec.Controls.Widgets.Spin;
            if (firstline != null)
            {
                firstline.IsEnabled = false;

                if (this.Set.ItemExist((int)ItemId.IDC_FirstLine))
                {
                    if (this.Set.GetUInt((int)ItemId.IDC_FirstLine) != 0)
                    {
                        firstline.IsEnabled = true;
                    }
                }
            }
            Check hypherCheck = this.Find(Hsl.Control.ControlId.IDC_Hyphenation, true) as Check;
            if (hypherCheck != null)
            {
                if (!this.Set.ItemExist((int)ItemId.IDC_Hyphenation))
                {
                    hypherCheck.IsChecked = null;
                }
            }
            Check punctCheck = this.Find(Hsl.Control.ControlId.IDC_HangingPunctuation, true) as Check;
            if (punctCheck != null)
            {
                if (!this.Set.ItemExist((int)ItemId.IDC_HangingPunctuation))
                {
                    punctCheck.IsChecked = null;
                }
            }
            Check wordchkCheck = this.Find(Hsl.Control.ControlId.IDC_WordCutAllow, true) as Check;
            if (wordchkCheck != null)
            {
                if (!this.Set.ItemExist((int)ItemId.IDC_WordCutAllow))
                {
                    wordchkCheck.IsChecked = null;
                }
            }
        }
        #endregion

        #region CommandingTEST
        /// <summary>
        /// Turns a control id into its set key. Both caps checks return IDC_SmallCapitalization.
        /// Ids not listed, such as normalize height, the pickers or the kerning controls, return
        /// None (-1).
        /// </summary>
        int GetItemID(string ctrlID)
        {
            switch (ctrlID)
            {
                case Hsl.Control.ControlId.IDC_Korean: return (int)ItemId.IDC_Korean;
                case Hsl.Control.ControlId.IDC_English: return (int)ItemId.IDC_English;
                case Hsl.Control.ControlId.IDC_ComplexScript: return (int)ItemId.IDC_ComplexScript;
                case Hsl.Control.ControlId.IDC_Bold: return (int)ItemId.IDC_Bold;
                case Hsl.Control.ControlId.IDC_Italic: return (int)ItemId.IDC_Italic;
                case Hsl.Control.ControlId.IDC_Underline: return (int)ItemId.IDC_Underline;
                case Hsl.Control.ControlId.IDC_Shadow: return (int)ItemId.IDC_Shadow;
                case Hsl.Control.ControlId.IDC_Emboss: return (int)ItemId.IDC_Emboss;
                case Hsl.Control.ControlId.IDC_Strikeout: return (int)ItemId.IDC_Strikeout;
                case Hsl.Control.ControlId.IDC_DoubleStrikeout: return (int)ItemId.IDC_DoubleStrikeout;
                case Hsl.Control.ControlId.IDC_Superscript: return (int)ItemId.IDC_Superscript;
                case Hsl.Control.ControlId.IDC_Subscript: return (int)ItemId.IDC_Subscript;
                case Hsl.Control.ControlId.IDC_Paracenter: return (int)ItemId.IDC_Paracenter;
                case Hsl.Control.ControlId.IDC_Paraleft: return (int)ItemId.IDC_Paraleft;
                case Hsl.Control.ControlId.IDC_Pararight: return (int)ItemId.IDC_Pararight;
                case Hsl.Control.ControlId.IDC_Paraboth: return (int)ItemId.IDC_Paraboth;
                case Hsl.Control.ControlId.IDC_Paradistribution: return (int)ItemId.IDC_Paradistribution;

                case Hsl.Control.ControlId.IDC_ParaFitTop: return (int)ItemId.IDC_ParaFitTop;
                case Hsl.Control.ControlId.IDC_Paramiddle: return (int)ItemId.IDC_Paramiddle;
                case Hsl.Control.ControlId.IDC_Parabottom: return (int)ItemId.IDC_Parabottom;
                case Hsl.Control.ControlId.IDC_Paratopcenter: return (int)ItemId.IDC_Paratopcenter;
                case Hsl.Control.ControlId.IDC_Paramiddlecenter: return (int)ItemId.IDC_Paramiddlecenter;
                case Hsl.Control.ControlId.IDC_Parabottomcenter: return (int)ItemId.IDC_Parabottomcenter;

                case Hsl.Control.ControlId.IDC_ParaTop: return (int)ItemId.IDC_ParaTop;
                case Hsl.Control.ControlId.IDC_ParaBot: return (int)ItemId.IDC_ParaBot;

                case Hsl.Control.ControlId.IDC_SmallCapitalization:
                case Hsl.Control.ControlId.IDC_AllCapitalization:
                    return (int)ItemId.IDC_SmallCapitalization;

                default: return (int)ItemId.None;
            }
        }

        /// <summary>
        /// Pairs each color picker with the ColorButton that shows its color. Any other id gives
        /// "", which callers treat as having no button.
        /// </summary>
        string GetButtonID(string pickerID)
        {
            switch (pickerID)
            {
                case Hsl.Control.ControlId.IDC_FontColor: return Hsl.Control.ControlId.IDC_FontColorButton;
                case Hsl.Control.ControlId.IDC_UnderlineColor: return Hsl.Control.ControlId.IDC_UnderlineColorButton;
                default: return "";
            }
        }

        /// <summary>
        /// Bold, italic, shadow and emboss store 1 or 0 with SetInt. Underline stores 2 or 0 with
        /// SetUInt and also drives its style combo and color button. Turning underline on selects
        /// style index 0, which matches the stored 2. Shadow and emboss are routed to
        /// PropertyShadowBtn_Commanding rather than here.
        /// </summary>
        void OnClickedPropertyBtn(Talretec.Controls.Widgets.Button btn)
        {
            int id = GetItemID(btn.Id);
            ColorButton underlineColorButton = null;
            Combo underlineStyle = null;
            if (id == (int)ItemId.IDC_Underline)
            {
                underlineColorButton = this.Find(Hsl.Control.ControlId.IDC_UnderlineColorButton, true) as ColorButton;
                underlineStyle = this.Find(Hsl.Control.ControlId.IDC_UnderlineStyle, true) as Combo;
            }

            if (btn.IsChecked == false)
            {
                if (id == (int)ItemId.IDC_Underline)
                {
                    this.Set.SetUInt(id, 9, 0);

                    if (underlineColorButton != null)
                    {
                        underlineColorButton.IsEnabled = false;
                    }
                    if (underlineStyle != null)
                    {
                        underlineStyle.SelectedIndex = -1;
                    }
                }
                else
                {
                    this.Set.SetInt(id, 5, 0);
                }
            }
            else
            {
                switch (id)
                {
                    case (int)ItemId.IDC_Bold:
                    case (int)ItemId.IDC_Italic:
                    case (int)ItemId.IDC_Shadow:
                    case (int)ItemId.IDC_Emboss:
                        this.Set.SetInt(id, 5, 1);
                        break;

                    case (int)ItemId.IDC_Underline:
                        this.Set.SetUInt(id, 9, 2);

                        if (underlineColorButton != null)
                        {
                            underlineColorButton.IsEnabled = true;

                            // With no underline color cached, the button and picker are both set
                            // to null. The preview then falls back to the text color.
                            if (m_UnderlineColorInfo == null)
                            {
                                underlineColorButton.ColorInfo = null;

                                ColorPicker colorPicker = this.Find(Hsl.Control.ControlId.IDC_UnderlineColor, true) as ColorPicker;
                                if (colorPicker != null)
                                {
                                    colorPicker.CurrentColor = null;
                                }
                            }
                        }
                        if (underlineStyle != null)
                        {
                            underlineStyle.SelectedIndex = 0;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Unknown ids fall back to left alignment. After the write, SetHAlignButtonCheck rebuilds
        /// the checked state from the set, so exactly one of the five buttons is on.
        /// </summary>
        void OnClickedHAlignBtn(Talretec.Controls.Widgets.Button btn)
        {
            int id = GetItemID(btn.Id);

            int align = (int)HslDef.TextHAlignment.TextAlignLeft;
            switch (id)
            {
                case (int)ItemId.IDC_Paraleft: align = (int)HslDef.TextHAlignment.TextAlignLeft; break;
                case (int)ItemId.IDC_Paracenter: align = (int)HslDef.TextHAlignment.TextAlignHCenter; break;
                case (int)ItemId.IDC_Pararight: align = (int)HslDef.TextHAlignment.TextAlignRight; break;
                case (int)ItemId.IDC_Paraboth: align = (int)HslDef.TextHAlignment.TextAlignShare; break;
                case (int)ItemId.IDC_Paradistribution: align = (int)HslDef.TextHAlignment.TextAlignEven; break;
            }

            this.Set.SetInt((int)ItemId.IDC_ParaDataHAlignment, 5, align);
            SetHAlignButtonCheck();
        }

        /// <summary>
        /// Six buttons map onto three vertical positions and a center flag: top, middle or bottom,
        /// each with IDC_Anchorcenter set to 0 or 1. Unknown ids fall back to top with the flag at
        /// 0.
        /// </summary>
        void OnClickedVAlignBtn(Talretec.Controls.Widgets.Button btn)
        {
            int id = GetItemID(btn.Id);


            bool isCenter = false;
            int align = (int)HslDef.TextVAlignment.TextAlignTop;
            switch (id)
            {
                case (int)ItemId.IDC_ParaFitTop: align = (int)HslDef.TextVAlignment.TextAlignTop; break;
                case (int)ItemId.IDC_Paramiddle: align = (int)HslDef.TextVAlignment.TextAlignVCenter; break;
                case (int)ItemId.IDC_Parabottom: align = (int)HslDef.TextVAlignment.TextAlignBottom; break;

                case (int)ItemId.IDC_Paratopcenter:
                    {
                        align = (int)HslDef.TextVAlignment.TextAlignTop;
                        isCenter = true;
                    }
                    break;
                case (int)ItemId.IDC_Paramiddlecenter:
                    {
                        align = (int)HslDef.TextVAlignment.TextAlignVCenter;
                        isCenter = true;
                    }
                    break;
                case (int)ItemId.IDC_Parabottomcenter:
                    {
                        align = (int)HslDef.TextVAlignment.TextAlignBottom;
                        isCenter = true;
                    }
                    break;
            }

            this.Set.SetInt((int)ItemId.IDC_TextVAlignment, 5, align);
            if (isCenter)
            {
                this.Set.SetInt((int)ItemId.IDC_Anchorcenter, 5, 1);
            }
            else
            {
                this.Set.SetInt((int)ItemId.IDC_Anchorcenter, 5, 0);
            }
            SetVAlignButtonCheck();
        }
        #endregion

        /// <summary>
        /// Clears all five buttons, then checks the one matching the stored alignment. An absent
        /// item, or a value outside the five cases, leaves all five unchecked.
        /// </summary>
        void SetHAlignButtonCheck()
        {
            Talretec.Controls.Widgets.Button hLeftBtn = this.Find(Hsl.Control.ControlId.IDC_Paraleft, true) as Talretec.Controls.Widgets.Button;
            if (hLeftBtn != null)
            {
                hLeftBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button hCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paracenter, true) as Talretec.Controls.Widgets.Button;
            if (hCenterBtn != null)
            {
                hCenterBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button rRightBtn = this.Find(Hsl.Control.ControlId.IDC_Pararight, true) as Talretec.Controls.Widgets.Button;
            if (rRightBtn != null)
            {
                rRightBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button hBothBtn = this.Find(Hsl.Control.ControlId.IDC_Paraboth, true) as Talretec.Controls.Widgets.Button;
            if (hBothBtn != null)
            {
                hBothBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button hEvenBtn = this.Find(Hsl.Control.ControlId.IDC_Paradistribution, true) as Talretec.Controls.Widgets.Button;
            if (hEvenBtn != null)
            {
                hEvenBtn.IsChecked = false;
            }

            // The buttons are used here without null checks, unlike the clearing loop above.
            if (this.Set.ItemExist((int)ItemId.IDC_ParaDataHAlignment))
            {
                switch ((HslDef.TextHAlignment)this.Set.GetInt((int)ItemId.IDC_ParaDataHAlignment))
                {
                    case HslDef.TextHAlignment.TextAlignLeft:
                        hLeftBtn.IsChecked = true;
                        break;

                    case HslDef.TextHAlignment.TextAlignHCenter:
                        hCenterBtn.IsChecked = true;
                        break;

                    case HslDef.TextHAlignment.TextAlignRight:
                        rRightBtn.IsChecked = true;
                        break;

                    case HslDef.TextHAlignment.TextAlignShare:
                        hBothBtn.IsChecked = true;
                        break;

                    case HslDef.TextHAlignment.TextAlignEven:
                        hEvenBtn.IsChecked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Clears all six buttons, then uses the stored vertical alignment and IDC_Anchorcenter to
        /// pick one. A center flag of 1 selects the "center" variant of the same vertical position.
        /// </summary>
        void SetVAlignButtonCheck()
        {
            Talretec.Controls.Widgets.Button vTopBtn = this.Find(Hsl.Control.ControlId.IDC_ParaFitTop, true) as Talretec.Controls.Widgets.Button;
            if (vTopBtn != null)
            {
                vTopBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button vMiddleBtn = this.Find(Hsl.Control.ControlId.IDC_Paramiddle, true) as Talretec.Controls.Widgets.Button;
            if (vMiddleBtn != null)
            {
                vMiddleBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button vBottomBtn = this.Find(Hsl.Control.ControlId.IDC_Parabottom, true) as Talretec.Controls.Widgets.Button;
            if (vBottomBtn != null)
            {
                vBottomBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button vTopCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paratopcenter, true) as Talretec.Controls.Widgets.Button;
            if (vTopCenterBtn != null)
            {
                vTopCenterBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button vMiddleCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Paramiddlecenter, true) as Talretec.Controls.Widgets.Button;
            if (vMiddleCenterBtn != null)
            {
                vMiddleCenterBtn.IsChecked = false;
            }
            Talretec.Controls.Widgets.Button vBottomCenterBtn = this.Find(Hsl.Control.ControlId.IDC_Parabottomcenter, true) as Talretec.Controls.Widgets.Button;
            if (vBottomCenterBtn != null)
            {
                vBottomCenterBtn.IsChecked = false;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_TextVAlignment))
            {
                switch ((HslDef.TextVAlignment)this.Set.GetInt((int)ItemId.IDC_TextVAlignment))
                {
                    case HslDef.TextVAlignment.TextAlignTop:
                        if (this.Set.GetInt((int)ItemId.IDC_Anchorcenter) == 1)
                        {
                            vTopCenterBtn.IsChecked = true;
                        }
                        else
                        {
                            vTopBtn.IsChecked = true;
                        }
                        break;

                    case HslDef.TextVAlignment.TextAlignVCenter:
                        if (this.Set.GetInt((int)ItemId.IDC_Anchorcenter) == 1)
                        {
                            vMiddleCenterBtn.IsChecked = true;
                        }
                        else
                        {
                            vMiddleBtn.IsChecked = true;
                        }
                        break;

                    case HslDef.TextVAlignment.TextAlignBottom:
                        if (this.Set.GetInt((int)ItemId.IDC_Anchorcenter) == 1)
                        {
                            vBottomCenterBtn.IsChecked = true;
                        }
                        else
                        {
                            vBottomBtn.IsChecked = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A missing button is ignored. A null colorInfo is passed through and clears the button's
        /// color.
        /// </summary>
        void SetButtonColorInfo(string buttonID, ColorInfo colorInfo)
        {
            ColorButton button = this.Find(buttonID, true) as ColorButton;
            if (button == null)
            {
                return;
            }
            button.ColorInfo = colorInfo;
        }

        /// <summary>
        /// Unchecks one button and zeroes its item with SetInt. IDC_ShadowChanged is raised only
        /// when shadow goes from checked to unchecked. For underline it also disables the color
        /// button and clears the style selection, as OnClickedPropertyBtn does when underline is
        /// turned off.
        /// </summary>
        void SetButtonUnChecked(string buttonID)
        {
            bool isShadowProperty = false;

            Talretec.Controls.Widgets.Button button = this.Find(buttonID, true) as Talretec.Controls.Widgets.Button;
            if (button != null)
            {
                if (button.IsChecked == true)
                {
                    isShadowProperty = true;
                }
                button.IsChecked = false;
            }

            // The Default button sends only mapped ids, so the key here is always a real item.
            int id = GetItemID(buttonID);

            this.Set.SetInt(id, 5, 0);

            if (isShadowProperty && id == (int)ItemId.IDC_Shadow)
            {
                this.Set.SetInt((int)ItemId.IDC_ShadowChanged, 5, 1);
            }

            if (id == (int)ItemId.IDC_Underline)
            {
                ColorButton underlineColorButton = this.Find(Hsl.Control.ControlId.IDC_UnderlineColorButton, true) as ColorButton;
                if (underlineColorButton != null)
                {
                    underlineColorButton.IsEnabled = false;
                }
                Combo underlineStyle = this.Find(Hsl.Control.ControlId.IDC_UnderlineStyle, true) as Combo;
                if (underlineStyle != null)
                {
                    underlineStyle.SelectedIndex = -1;
                }
            }
        }

        #region Function
        /// <summary>
        /// Gives the picker the scheme and a default palette of ten scheme-relative colors, in the
        /// order listed. null is passed as the second argument.
        /// </summary>
        void SetColorSchemeColorPicker(ColorPicker colorPicker, ColorScheme colorScheme)
        {
            if (colorPicker == null)
            {
                return;
            }

            colorPicker.ColorScheme = colorScheme;

            ColorInfo[] colors = new ColorInfo[]
            {
                new ColorInfo(ColorSchemeStyle.Dark1),
                new ColorInfo(ColorSchemeStyle.Light1),
                new ColorInfo(ColorSchemeStyle.Accent1),
                new ColorInfo(ColorSchemeStyle.Accent2),
                new ColorInfo(ColorSchemeStyle.Accent3),
                new ColorInfo(ColorSchemeStyle.Accent4),
                new ColorInfo(ColorSchemeStyle.Accent5),
                new ColorInfo(ColorSchemeStyle.Accent6),
                new ColorInfo(ColorSchemeStyle.Hyperlink),
                new ColorInfo(ColorSchemeStyle.FollowedHyperlink)
            };
            colorPicker.SetDefaultPaletteColors(colors, null);
        }

        ColorScheme GetColorScheme()
        {
            return m_ColorScheme;
        }

        void SetColorScheme(ColorScheme coloScheme)
        {
            m_ColorScheme = coloScheme;
        }

        /// <summary>
        /// Converts the combo's caption back into the value stored under the combo's own key. The
        /// title entry stores the major scheme token, the body entry the minor token and the
        /// local-font entry a copy of IDC_Korean. Any other text is stored as typed. Ids outside
        /// the three font items return without a write.
        /// </summary>
        void SetFontName(IncSearchCombo combo)
        {
            if (combo == null)
            {
                return;
            }
            int id = GetItemID(combo.Id);

            string majorFontName = "";
            string minorFontName = "";
            string strTitle = "";
            string strBody = "";
            switch (id)
            {
                case (int)ItemId.IDC_Korean:
                    majorFontName = "IDS_MajorEaTypeface";
                    minorFontName = "IDS_MinorEaTypeface";
                    strTitle = "IDS_EaTypefaceTitle";
                    strBody = "IDS_EaTypefaceBody";
                    break;

                case (int)ItemId.IDC_English:
                    majorFontName = "IDS_MajorLatinTypeface";
                    minorFontName = "IDS_MinorLatinTypeface";
                    strTitle = "IDS_LatinTypefaceTitle";
                    strBody = "IDS_LatinTypefaceBody";
                    break;

                case (int)ItemId.IDC_ComplexScript:
                    majorFontName = "IDS_MajorCsTypeface";
                    minorFontName = "IDS_MinorCsTypeface";
                    strTitle = "IDS_CsTypefaceTitle";
                    strBody = "IDS_CsTypefaceBody";
                    break;

                default:
                    return;
            }

            string comboText = "";
            bool isLocal = false;
            string strTypefaceMajor = HslApp.ControlEngine.StringManager.GetString(strTitle);
            string strTypefaceMinor = HslApp.ControlEngine.StringManager.GetString(strBody);
            string strUseLocalFont = HslApp.ControlEngine.StringManager.GetString("IDS_UseLocalFont");

            // The captions are checked by prefix in the order title, body, local font. Because
            // InitFontNameCtrl builds title captions as "Title: Face", a prefix test on the title
            // alone is enough.
            if (combo.Text.IndexOf(strTypefaceMajor) == 0)
            {
                comboText = HslApp.ControlEngine.StringManager.GetString(majorFontName);
            }
            else if (combo.Text.IndexOf(strTypefaceMinor) == 0)
            {
                comboText = HslApp.ControlEngine.StringManager.GetString(minorFontName);
            }
            else if (combo.Text.IndexOf(strUseLocalFont) == 0)
            {
                isLocal = true;
            }
            else
            {
                comboText = combo.Text;
            }

            if (isLocal)
            {
                // Under the TalroTo option the local entry is never added, so nothing is stored
                // for it.
                if (!HslApp.Framework.IsOption("TalroTo"))
                {
                    this.Set.SetString(id, this.Set.GetString((int)ItemId.IDC_Korean));
                }
            }
            else
            {
                this.Set.SetString(id, comboText);
            }

            // When the Korean font changes while the English combo shows the local-font caption,
            // the same value is copied into IDC_English. For example, picking the body entry in
            // the Korean combo stores the minor East Asian token in both items.
            if (id == (int)ItemId.IDC_Korean)
            {
                IncSearchCombo englishCombo = this.Find(Hsl.Control.ControlId.IDC_English, true) as IncSearchCombo;
                if (englishCombo != null && englishCombo.Text == strUseLocalFont)
                {
                    this.Set.SetString((int)ItemId.IDC_English, comboText);
                }
            }
        }
        #endregion
    }
}
