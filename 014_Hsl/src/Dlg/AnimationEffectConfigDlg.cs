/*
 * Edits one animation effect through a tabbed dialog whose values live in the inherited parameter
 * set (Set), keyed by the integer values of ItemId. On open, OnInitDialog fills combo lists and
 * tab visibility from Set, binds controls to Set items, selects the stored values, attaches change
 * handlers, and then enables or disables controls from flags in Set. While the dialog is open, the
 * change handlers write straight into Set, translating list positions into stored codes; the
 * Set*Ctrl methods do the reverse when values are shown. OnOK checks and converts the free-typed
 * duration, copies the color buttons and the rotation direction into Set, and then calls the base
 * accept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Hsl.Define;

namespace Hsl.Dlg
{
    /// <summary>
    /// All edited values live in the inherited Set; the only state kept here is the three font
    /// style toggles, the color scheme and the two cached sound name lists that fix the sound combo
    /// layout.
    /// </summary>
    internal sealed class AnimationEffectConfigDlg : ParameterSetDlg
    {
        /// <summary>
        /// Each member does two jobs: its integer value is the item key in Set, and its name
        /// (through ToString) is the id passed to Find to locate the control. Renaming a member
        /// therefore changes the control lookup, and reordering members changes the stored keys.
        /// Values run upward from 0 in declaration order, and None is -1.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            // Controls.
            IDC_AnimationTab = 0,
            IDC_ExistAudio,
            IDC_ExistTextAnimation,

            // Event.
            IDC_EventTypeID,
            IDC_EventPresetClass,
            IDC_EventIsDisappear,
            IDC_EventShapeID,
            IDC_EventPresetSubtype,
            IDC_EventIsStraightLine,
            IDC_EventIsFreePath,

            IDC_AudioStart,
            IDC_AudioAfterTime,
            IDC_AudioEndClick,
            IDC_AudioEndAfterPage,

            IDC_EffectType,
            IDC_Direction,
            IDC_TextAnimation,
            IDC_TextDelay,
            IDC_FontName,
            IDC_FontStyle,
            IDC_FontSize,
            IDC_FontSizeStyle,
            IDC_Color,
            IDC_ColorButtonPicker,
            IDC_ColorFirst,
            IDC_ColorFirstPicker,
            IDC_ColorSecond,
            IDC_ColorSecondPicker,
            IDC_Opacity,
            IDC_RotationCombo,
            IDC_RotationSpin,
            IDC_RotationCheck,
            IDC_FontStyleBold,
            IDC_FontStyleItalic,
            IDC_FontStyleUnderline,
            IDC_TextDelayType,
            IDC_IsTextAnimation,
            IDC_IsExistText,
            IDC_IsExistTextTab,
            IDC_IsExistSoundTab,
            IDC_SoundType,
            IDC_SoundIndex,
            IDC_SoundFilePath,
            IDC_AnimationOptionPathRotationCheck,
            IDC_AnimationOptionIsEnablePathRotation,

            IDC_Start,
            IDC_Delay,
            IDC_Repeat,
            IDC_StartAnimation,
            IDC_StartEffect,
            IDC_StartEffectCombo,
            IDC_IsUsePlayTime,
            IDC_DurationType,
            IDC_Duration,
            IDC_RepeatType,
            IDC_IsSpeedEnable,
            IDC_IsRepeatEnable,
            IDC_IsReverseEnable,
            IDC_WingdingCheck,
            IDC_ColorScheme,

            // TextAnimation
            IDC_GroupUnit,
            IDC_AutoStart,
            IDC_AutoStartSpin,
            IDC_ShapeAnimation,
            IDC_Reverse,

            IDC_IsFillLine,
        }

        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Groups the stored paragraph build values into three kinds for enabling the text
        /// animation checks; GetParaBuildType folds the five level values into NthLevel and
        /// anything unknown into Asawhole.
        /// </summary>
        enum ParaBuildType
        {
            Allatonce = 0,
            NthLevel = 1,
            Custom = 2,
            Asawhole = 3
        }

        /// <summary>
        /// The bold, italic and underline flags are seeded from Set in InitTypeCtrl, flipped one at
        /// a time by fontStyleCombo_Commanding, and written back to Set as 1 or 0 after every
        /// toggle.
        /// </summary>
        private bool isBold;

        private bool isItalic;

        private bool isUnderline;

        /// <summary>
        /// InitColorScheme fills this from Set before any control is set up, and
        /// SetColorSchemeColorPicker later hands it to each color picker it configures.
        /// </summary>
        private ColorScheme m_ColorScheme;

        /// <summary>
        /// Names of the document's user sounds. They occupy combo positions 2 through 2+count-1 of
        /// the sound combo, so SetSoundComboCtrl uses this count to turn stored sound indexes and
        /// file paths into combo positions. InitUserSound must run before SetSoundComboCtrl reads
        /// Count.
        /// </summary>
        private List<string> UserSoundNames
        {
            get;
            set;
        }

        /// <summary>
        /// Names of the built-in sounds, added to the sound combo directly after the user sounds
        /// and before the final Other entry.
        /// </summary>
        private List<string> SoundNames
        {
            get;
            set;
        }

        /// <summary>
        /// Only forwards the engine and the dialog's layout resource name to ParameterSetDlg; all
        /// control setup waits for OnInitDialog.
        /// </summary>
        public AnimationEffectConfigDlg(Engine engine)
            : base(engine, "hshow_animation_effect_config_dlg.xml")
        {
        }

        /// <summary>
        /// The order matters. The color scheme must exist before color pickers are set up. Combo
        /// lists are filled before binding and before stored values are selected as indexes.
        /// Handlers are attached only after the initial values are placed, so filling the dialog
        /// runs none of them. Enabling comes last because it reads items that SetCtrl may have
        /// rewritten, such as the clamped delay or the rotation magnitude.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.InitColorScheme();
            this.InitCtrl();
            this.SetupBinder();
            this.SetCtrl();
            this.InitCommanding();
            this.EnableControls();
            this.SetFocusCtrl();
        }

        /// <summary>
        /// Speed combo positions 0-4 are the five preset speeds, and 5-6 are the keyframe entries
        /// that InitSpeedCtrl adds only when play time is in use. A typed entry (no selection) is
        /// parsed as seconds. If that fails, the method returns early, so the dialog stays open and
        /// base.OnOK is not reached.
        /// </summary>
        protected override void OnOK()
        {
            // Check values of controls.
            Combo playCombo = this.Find("IDC_PlayTime", true) as Combo;
            // A disabled speed combo leaves the duration items in Set exactly as they were,
            // whatever text it shows.
            if (playCombo != null && playCombo.IsEnabled)
            {
                int index = playCombo.SelectedIndex;

                // SelectedIndex -1 means the user typed free text instead of picking a list item.
                if (index != -1)
                {
                    // Item from the list.
                    if (index < 5)
                    {
                        // Normal duration item.
                        this.Set.SetUInt((int)ItemId.IDC_DurationType, 6, (int)DurationType.Sec); 
                        // The preset index is turned into a stored duration by HslActionUtil;
                        // SetSpeedCtrl uses the matching reverse lookup when the dialog opens.
                        this.Set.SetUInt((int)ItemId.IDC_Duration, 9, HslActionUtil.GetDurBySpeedIndex(index));
                    }
                    else
                    {
                        // Special duration item.
                        bool isUsePlayTime = false;

                        // Positions 5 and 6 exist only in the play-time list, so this flag is read
                        // again. Without it, an index of 5 or more writes nothing.
                        if (this.Set.ItemExist((int)ItemId.IDC_IsUsePlayTime))
                        {
                            isUsePlayTime = this.Set.GetUInt((int)ItemId.IDC_IsUsePlayTime) != 0;
                        }

                        if (isUsePlayTime)
                        {
                            if (index == 5)
                            {
                                // Keyframe interval.
                                this.Set.SetUInt((int)ItemId.IDC_DurationType, 6, (int)DurationType.KeyFrameInterval);
                                // Keyframe-driven timing has no seconds value, so any earlier
                                // Duration is dropped and does not linger beside the new type.
                                this.Set.RemoveItem((int)ItemId.IDC_Duration);
                            }
                            else if (index == 6)
                            {
                                // 1 Keyframe list.
                                this.Set.SetUInt((int)ItemId.IDC_DurationType, 6, (int)DurationType.OneKeyFrameList);
                                this.Set.RemoveItem((int)ItemId.IDC_Duration);
                            }
                        }
                    }
                }
                else
                {
                    // User edit value.
                    if (playCombo.Text.Length == 0)
                    {
                        // Clearing the text removes both timing items, leaving the speed unset
                        // rather than zero.
                        this.Set.RemoveItem((int)ItemId.IDC_DurationType);
                        this.Set.RemoveItem((int)ItemId.IDC_Duration);
                    }
                    else
                    {
                        // Parse UI value.
                        string speedSecondUnit = this.Engine.StringManager.GetString("IDS_SpeedSecondUnit");
                        // The seconds unit suffix is cut off only when it appears after at least
                        // one character (pos > 0). Text without the unit, or text starting with
                        // it, is parsed whole. For example, "2.5" followed by the unit becomes
                        // "2.5".
                        int pos = playCombo.Text.IndexOf(speedSecondUnit);

                        string durationText;

                        if (pos > 0)
                        {
                            durationText = playCombo.Text.Substring(0, pos);
                        }
                        else
                        {
                            durationText = playCombo.Text;
                        }

                        double dur = 0;

                        // Accepted range is 0.01 to 600 seconds, parsed with the current culture.
                        // On failure the timing tab (position 2, as InitTimingTab uses) is
                        // selected and the combo gets focus before returning.
                        if (!double.TryParse(durationText, out dur) || dur < 0.01 || dur > 600)
                        {
                            Tab animationTab = this.Find(ItemId.IDC_AnimationTab.ToString(), true) as Tab;

                            if (animationTab != null)
                            {
                                animationTab.SelectedIndex = 2;
                            }

                            playCombo.Focus();

                            return;
                        }
                        else
                        {
                            this.Set.SetUInt((int)ItemId.IDC_DurationType, 6, (int)DurationType.Sec);
                            // Seconds become whole milliseconds by truncation: 2.5 gives 2500, and
                            // 0.0125 gives 12.
                            this.Set.SetUInt((int)ItemId.IDC_Duration, 9, (int)(dur * 1000));
                        }
                    }
                }
            }

            // Path rotation.
            ITalretecCheckable isPathRotationCheck = this.Find(ItemId.IDC_AnimationOptionPathRotationCheck.ToString(), true) as ITalretecCheckable;

            if (isPathRotationCheck != null)
            {
                bool? check = isPathRotationCheck.IsChecked;
                // Stores the path rotation check as 1 or 0 whether or not the check was bound to
                // Set in InitEffectTypeCtrl.
                this.Set.SetUInt((int)ItemId.IDC_AnimationOptionPathRotationCheck, 5, check.Value ? 1 : 0);
            }

            // The effect-specific writes below run after the base accept, so they are placed into
            // Set after whatever the base does when it accepts.
            base.OnOK();

            // IDC_EffectType is read here without an existence check, unlike in SetCtrl.
            int eventType = this.Set.GetUInt((int)ItemId.IDC_EffectType);

            switch (eventType)
            {
                case (int)HslDef.AnimationEffectType.Color:
                    {
                        ColorButton colobButton = this.Find(ItemId.IDC_Color.ToString(), true) as ColorButton;

                        if (colobButton != null)
                        {
                            // Change the color in the button to the pp.
                            TalretecParameterSetModule.TalretecParameterSet param
                                = ParameterSetUtil.ToColorParameterSet(colobButton.ColorInfo);

                            // The stored color is rebuilt from the button, not the picker;
                            // OnColorPickerColorChanged keeps the button in step with its picker
                            // while the dialog is open.
                            this.Set.SetItemSet((int)ItemId.IDC_Color, param);
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.TwoColor:
                    {
                        ColorButton colorButtonFirst = this.Find(ItemId.IDC_ColorFirst.ToString(), true) as ColorButton;

                        if (colorButtonFirst != null)
                        {
                            // Change the color in the button to the pp.
                            TalretecParameterSetModule.TalretecParameterSet param
                                = ParameterSetUtil.ToColorParameterSet(colorButtonFirst.ColorInfo);

                            // Each of the two colors is written only if its button is found; a
                            // missing button leaves that Set item unchanged.
                            this.Set.SetItemSet((int)ItemId.IDC_ColorFirst, param);
                        }

                        ColorButton colorButtonSecond = this.Find(ItemId.IDC_ColorSecond.ToString(), true) as ColorButton;

                        if (colorButtonSecond != null)
                        {
                            // Change the color in the button to the pp.
                            TalretecParameterSetModule.TalretecParameterSet param
                                = ParameterSetUtil.ToColorParameterSet(colorButtonSecond.ColorInfo);

                            this.Set.SetItemSet((int)ItemId.IDC_ColorSecond, param);
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Spin:
                    {
                        Check rotationCheck = this.Find(ItemId.IDC_RotationCheck.ToString(), true) as Check;

                        if (rotationCheck != null)
                        {
                            // A checked rotation box marks reverse direction by storing the
                            // degrees as negative. For example, 90 with the box checked is saved
                            // as -90. SetRotationPropertyCtrl undoes this on open by storing the
                            // magnitude and setting the check.
                            bool? check = rotationCheck.IsChecked;

                            if (check == true)
                            {
                                int spinValue = this.Set.GetInt((int)ItemId.IDC_RotationSpin);
                                spinValue *= -1;
                                this.Set.SetInt((int)ItemId.IDC_RotationSpin, 5, spinValue);
                            }
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Re-runs the audio start rule so the after-time spin follows the selected start option.
        /// </summary>
        private void audioStartRadio_Commanding(object sender, EventArgs e)
        {
            this.EnableControlsAudioPlayStart();
        }

        /// <summary>
        /// Re-runs the audio end rule so the after-page spin follows the selected end option.
        /// </summary>
        private void audioEndRadio_Commanding(object sender, EventArgs e)
        {
            this.EnableControlsAudioPlayEnd();
        }

        /// <summary>
        /// Each picker has its own handler only so it can name the button it drives; all three
        /// share OnColorPickerColorChanged.
        /// </summary>
        private void ColorPicker_CurrentColorChanged(object sender, System.EventArgs e)
        {
            this.OnColorPickerColorChanged(sender, e, ItemId.IDC_Color.ToString());
        }

        private void ColorPicker_CurrentColorFirstChanged(object sender, System.EventArgs e)
        {
            this.OnColorPickerColorChanged(sender, e, ItemId.IDC_ColorFirst.ToString());
        }

        private void ColorPicker_CurrentColorSecondChanged(object sender, System.EventArgs e)
        {
            this.OnColorPickerColorChanged(sender, e, ItemId.IDC_ColorSecond.ToString());
        }

        /// <summary>
        /// Copies the picker's current color into the button with the given id. Set is not touched
        /// here; OnOK later converts the button color into the stored nested set. Senders that are
        /// not ColorPicker are ignored.
        /// </summary>
        private void OnColorPickerColorChanged(object sender, EventArgs e, string name)
        {
            ColorPicker colorPicker = sender as ColorPicker;

            if (colorPicker == null)
            {
                return;
            }

            ColorInfo colorInfo = colorPicker.CurrentColor;
            ColorButton button = this.Find(name, true) as ColorButton;

            if (button != null)
            {
                button.ColorInfo = colorInfo;
            }
        }

        private void textAnimationCombo_Commanding(object sender, EventArgs e)
        {
            this.EnableControlsTextDelay(true);
        }

        /// <summary>
        /// Forwards the chosen combo position to OnSelectComboSound, which decodes it into sound
        /// type, index or file path.
        /// </summary>
        private void SoundCombo_Commanding(object sender, EventArgs e)
        {
            if (sender is Combo)
            {
                Combo sourceCombo = sender as Combo;
                this.OnSelectComboSound(sourceCombo.SelectedIndex);
            }
        }

        /// <summary>
        /// The style combo's three items are toggle commands built by SetFontStyle: position 0
        /// bold, 1 italic, 2 underline. Picking one flips that flag, writes all three flags to Set,
        /// and rebuilds the list with the combo text set to the style summary. Any other position
        /// flips nothing but still rewrites the three items.
        /// </summary>
        private void fontStyleCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            if (combo == null)
            {
                return;
            }

            switch (combo.SelectedIndex)
            {
                case 0:
                    this.isBold = !this.isBold;
                    break;

                case 1:
                    this.isItalic = !this.isItalic;
                    break;

                case 2:
                    this.isUnderline = !this.isUnderline;
                    break;
            }

            this.Set.SetUInt((int)ItemId.IDC_FontStyleBold, 6, this.isBold ? 1 : 0);
            this.Set.SetUInt((int)ItemId.IDC_FontStyleItalic, 6, this.isItalic ? 1 : 0);
            this.Set.SetUInt((int)ItemId.IDC_FontStyleUnderline, 6, this.isUnderline ? 1 : 0);

            // SetFontStyle appends three new items on each call, so the old ones are cleared
            // first; without this the list would grow by three per toggle.
            combo.Clear();
            combo.Text = this.SetFontStyle(this.isBold, this.isItalic, this.isUnderline);
        }

        /// <summary>
        /// Positions 0-3 store 25, 50, 150 or 400 as the font size. Any other position, including
        /// none selected, keeps the starting value of 25. The style combo's position is stored
        /// one-based, or removed when nothing is selected, and then the size controls are redrawn
        /// from Set.
        /// </summary>
        private void fontSizeCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            if (combo == null)
            {
                return;
            }

            Combo styleCombo = this.Find(ItemId.IDC_FontSizeStyle.ToString(), true) as Combo;

            if (styleCombo == null)
            {
                return;
            }

            float fontSize = 25;

            switch (combo.SelectedIndex)
            {
                case 0:
                    fontSize = 25;
                    break;

                case 1:
                    fontSize = 50;
                    break;

                case 2:
                    fontSize = 150;
                    break;

                case 3:
                    fontSize = 400;
                    break;
            }

            this.Set.SetFloat((int)ItemId.IDC_FontSize, 10, fontSize);

            int styleIndex = styleCombo.SelectedIndex;

            if (styleIndex == -1)
            {
                this.Set.RemoveItem((int)ItemId.IDC_FontSizeStyle);
            }
            else
            {
                // The style is stored one-based: Instantly (position 0) becomes 1 and Gradually
                // (position 1) becomes 2. SetFontSizePropertyCtrl maps 1 back to position 0 and
                // every other value to position 1.
                styleIndex += 1;
                this.Set.SetUInt((int)ItemId.IDC_FontSizeStyle, 6, styleIndex);
            }
            this.SetFontSizePropertyCtrl();
        }

        /// <summary>
        /// Stores the style position one-based with no check for an empty selection, then redraws
        /// both size controls from Set so the size text matches.
        /// </summary>
        private void fontSizeStyleCombo_Commanding(object sender, EventArgs e)
        {
            Combo sourceCombo = sender as Combo;

            if (sourceCombo == null)
            {
                return;
            }

            int index = sourceCombo.SelectedIndex;
            index += 1;
            this.Set.SetUInt((int)ItemId.IDC_FontSizeStyle, 6, index);
            this.SetFontSizePropertyCtrl();
        }

        /// <summary>
        /// Positions 0-3 store 25, 50, 75 or 100 as opacity, matching the captions InitTypeCtrl
        /// adds. Any other position stores 25. SetOpacityPropertyCtrl then reselects the matching
        /// entry.
        /// </summary>
        private void OpacityCombo_Commanding(object sender, EventArgs e)
        {
            Combo sourceCombo = sender as Combo;

            if (sourceCombo == null)
            {
                return;
            }

            float opacity = 25;

            switch (sourceCombo.SelectedIndex)
            {
                case 0:
                    opacity = 25;
                    break;

                case 1:
                    opacity = 50;
                    break;

                case 2:
                    opacity = 75;
                    break;

                case 3:
                    opacity = 100;
                    break;
            }

            this.Set.SetFloat((int)ItemId.IDC_Opacity, 10, opacity);
            this.SetOpacityPropertyCtrl();
        }

        /// <summary>
        /// Positions 0-3 set 90, 180, 360 or 720 degrees in both the spin and Set. Position 4 is
        /// the custom entry and changes neither, so the user types the angle in the spin. Any other
        /// position outside 0-4 writes 360.
        /// </summary>
        private void RotationCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;

            if (combo == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_RotationSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            int degree = 360;

            switch (combo.SelectedIndex)
            {
                case 0:
                    degree = 90;
                    break;

                case 1:
                    degree = 180;
                    break;

                case 2:
                    degree = 360;
                    break;

                case 3:
                    degree = 720;
                    break;
            }

            if (combo.SelectedIndex != 4)
            {
                spin.Value = degree;
                this.Set.SetInt((int)ItemId.IDC_RotationSpin, 5, degree);
            }
        }

        /// <summary>
        /// Any edit in the spin moves the combo to the custom entry at position 4. If that
        /// selection raises the combo's own handler, position 4 makes RotationCombo_Commanding
        /// leave the spin's value alone.
        /// </summary>
        private void RotationSpin_Commanding(object sender, EventArgs e)
        {
            Combo combo = this.Find(ItemId.IDC_RotationCombo.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            combo.SelectedIndex = 4;
        }

        /// <summary>
        /// Choosing how the effect starts can change the bound start value, so all four timing
        /// enable rules are re-evaluated, including the link combo that depends on
        /// IDC_StartAnimation.
        /// </summary>
        private void startAnimationRadio_Commanding(object sender, EventArgs e)
        {
            this.EnableControlsSpeedCtrl();
            this.EnableControlsRepeatCtrl();
            this.EnableControlsReverseCtrl();
            this.EnableControlsLinkCtrl();
        }

        /// <summary>
        /// This does the reverse of SetRepeatCtrl. Count entries store the repeat value with type
        /// Sec. NextClick and Loop drop the count and store a keyframe timing type instead. A typed
        /// count (no selection) writes nothing here.
        /// </summary>
        private void repeatCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = this.Find(ItemId.IDC_Repeat.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            switch (combo.SelectedIndex)
            {
                case (int)Hsl.Define.RepeatIndex.None:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, 0);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.Two:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, (int)Hsl.Define.RepeatValue.Two);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.Three:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, (int)Hsl.Define.RepeatValue.Three);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.Four:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, (int)Hsl.Define.RepeatValue.Four);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.Five:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, (int)Hsl.Define.RepeatValue.Five);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.Ten:
                    this.Set.SetUInt((int)ItemId.IDC_Repeat, 6, (int)Hsl.Define.RepeatValue.Ten);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.Sec);
                    break;

                case (int)Hsl.Define.RepeatIndex.NextClick:
                    this.Set.RemoveItem((int)ItemId.IDC_Repeat);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.KeyFrameInterval);
                    break;

                case (int)Hsl.Define.RepeatIndex.Loop:
                    this.Set.RemoveItem((int)ItemId.IDC_Repeat);
                    this.Set.SetUInt((int)ItemId.IDC_RepeatType, 6, (int)DurationType.OneKeyFrameList);
                    break;
            }
        }

        /// <summary>
        /// Re-applies the auto-start rule whenever the auto-start box is toggled.
        /// </summary>
        private void autoCheck_Commanding(object sender, EventArgs e)
        {
            this.EnableColtrolsTextAutoStartCtrl();
        }

        /// <summary>
        /// Forwards the chosen group unit position so the auto-start, spin and reverse controls can
        /// be enabled or reset to match.
        /// </summary>
        private void textGroupUnitCombo_Commanding(object sender, EventArgs e)
        {
            if (sender is Combo)
            {
                Combo sourceCombo = sender as Combo;
                this.OnSelectComboTextGroupUnit(sourceCombo.SelectedIndex);
            }
        }

        /// <summary>
        /// Tabs are addressed by position: 0 audio play, 1 effect, 2 timing, 3 text animation. Only
        /// the audio tab's result is used, to decide which tab opens first.
        /// </summary>
        private void InitCtrl()
        {
            Tab animationTab = this.Find(ItemId.IDC_AnimationTab.ToString(), true) as Tab;

            if (animationTab == null)
            {
                return;
            }

            bool isAudioPlay = this.InitAudioPlayTab(animationTab);
            this.InitEffectTab(animationTab);
            this.InitTimingTab(animationTab);
            this.InitTextAnimationTab(animationTab);
            this.InitActiveTab(animationTab, isAudioPlay);
        }

        /// <summary>
        /// An effect type of -1 when the item is missing matches no case in SetTypeCtrl, so no
        /// type-specific value is shown.
        /// </summary>
        private void SetCtrl()
        {
            int eventType = -1;

            if (this.Set.ItemExist((int)ItemId.IDC_EffectType))
            {
                eventType = this.Set.GetUInt((int)ItemId.IDC_EffectType);
            }

            int animationId = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_EventTypeID))
            {
                animationId = this.Set.GetUInt((int)ItemId.IDC_EventTypeID);
            }

            this.SetSoundComboCtrl();
            this.SetDelayCtrl();
            this.SetSpeedCtrl();
            this.SetTypeCtrl(eventType, animationId);
        }

        private void SetupBinder()
        {
            this.SetupBinderAudioPlayTab();
            this.SetupBinderEffectTab();
            this.SetupBinderTimingTab();
            this.SetupBinderTextAnimationTab();
        }

        private void InitCommanding()
        {
            this.InitCommandingAudioPlayTab();
            this.InitCommandingEffectTab();
            this.InitCommandingTimingTab();
            this.InitCommandingTextAnimationTab();
        }

        /// <summary>
        /// Runs last in OnInitDialog, so each rule sees Set after the binders and the Set*Ctrl
        /// methods have placed or rewritten their values.
        /// </summary>
        private void EnableControls()
        {
            this.EnableControlsAudioPlayTab();
            this.EnableControlsEffectTab();
            this.EnableControlsTimingTab();
            this.EnableControlsTextAnimationTab();
        }

        /// <summary>
        /// Focuses the first control of the opening tab. The effect tab (position 1) has no case,
        /// so it opens with no control focused by this method.
        /// </summary>
        private void SetFocusCtrl()
        {
            Tab animationTab = this.Find(ItemId.IDC_AnimationTab.ToString(), true) as Tab;

            if (animationTab == null)
            {
                return;
            }

            string id = null;

            switch (animationTab.SelectedIndex)
            {
                case 0:
                    id = ItemId.IDC_AudioStart.ToString();
                    break;

                case 2:
                    id = ItemId.IDC_Start.ToString();
                    break;

                case 3:
                    id = ItemId.IDC_GroupUnit.ToString();
                    break;
            }

            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            Talretec.Controls.Views.View wnd = this.Find(id, true) as Talretec.Controls.Views.View;

            if (wnd == null)
            {
                return;
            }

            wnd.Focus();
        }

        /// <summary>
        /// The audio tab is shown only when IDC_ExistAudio exists and is non-zero. Its true result
        /// lets InitActiveTab open on it. Spins whose items are missing from Set are marked
        /// IsDontCare instead of showing a value.
        /// </summary>
        private bool InitAudioPlayTab(Tab tab)
        {
            if (!this.Set.ItemExist((int)ItemId.IDC_ExistAudio))
            {
                return false;
            }

            if (this.Set.GetUInt((int)ItemId.IDC_ExistAudio) == 0)
            {
                return false;
            }

            TabItem audioPlayTabItem = tab.GetAt(0);

            if (audioPlayTabItem == null)
            {
                return false;
            }

            audioPlayTabItem.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            if (!this.Set.ItemExist((int)ItemId.IDC_AudioAfterTime))
            {
                Spin spin = this.Find(ItemId.IDC_AudioAfterTime.ToString(), true) as Spin;

                if (spin != null)
                {
                    spin.IsDontCare = true;
                }
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_AudioEndAfterPage))
            {
                Spin spin = this.Find(ItemId.IDC_AudioEndAfterPage.ToString(), true) as Spin;

                if (spin != null)
                {
                    spin.IsDontCare = true;
                }
            }

            return true;
        }

        /// <summary>
        /// The effect tab must exist at position 1. Its three parts are filled in order:
        /// type-specific controls, text animation unit, then the sound list. InitCtrl ignores the
        /// result.
        /// </summary>
        private bool InitEffectTab(Tab tab)
        {
            TabItem effectTabItem = tab.GetAt(1);

            if (effectTabItem == null)
            {
                return false;
            }

            this.InitEffectTypeCtrl();

            this.InitTextAnimationCtrl();

            this.InitSoundComboCtrl();

            return true;
        }

        /// <summary>
        /// First reveals the row for the stored effect type, then fills that row's list. After
        /// that, spins without a stored value are marked IsDontCare.
        /// </summary>
        private void InitEffectTypeCtrl()
        {
            int eventType = -1;

            if (this.Set.ItemExist((int)ItemId.IDC_EffectType))
            {
                eventType = this.Set.GetUInt((int)ItemId.IDC_EffectType);
            }

            // Visible control.
            this.VisibleTypeCtrl(eventType);

            // Animation ID.
            int animationId = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_EventTypeID))
            {
                animationId = this.Set.GetUInt((int)ItemId.IDC_EventTypeID);
            }

            this.InitTypeCtrl(eventType, animationId);

            // Add dont care in spin.
            if (!this.Set.ItemExist((int)ItemId.IDC_TextDelay))
            {
                Spin spin = this.Find(ItemId.IDC_TextDelay.ToString(), true) as Spin;

                if (spin != null)
                {
                    spin.IsDontCare = true;
                }
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_RotationSpin))
            {
                Spin spin = this.Find(ItemId.IDC_RotationSpin.ToString(), true) as Spin;

                if (spin != null)
                {
                    spin.IsDontCare = true;
                }
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_AnimationOptionPathRotationCheck))
            {
                ITalretecCheckable check = this.Find(ItemId.IDC_AnimationOptionPathRotationCheck.ToString(), true) as ITalretecCheckable;

                if (check != null)
                {
                    // The check is bound here only when Set lacks the item. OnOK writes the item
                    // from the check state in every case.
                    Binder.BindCheck(check, this.Set, (int)ItemId.IDC_AnimationOptionPathRotationCheck, false);
                }
            }
        }

        /// <summary>
        /// Reveals the single container row that matches the effect type; other types show no row.
        /// Afterwards, the path rotation check is shown only when IDC_EventTypeID is missing or
        /// equals SelfDefined, and it is disabled when the enable item exists and is not Enable.
        /// </summary>
        private void VisibleTypeCtrl(int effectType)
        {
            switch (effectType)
            {
                case (int)HslDef.AnimationEffectType.DirectionInOut:
                    {
                        Linear directionLinear = this.Find("IDC_DirectionLinear", true) as Linear;
                        if (directionLinear != null)
                        {
                            directionLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontName:
                    {
                        Linear fontNameLinear = this.Find("IDC_FontNameLinear", true) as Linear;
                        if (fontNameLinear != null)
                        {
                            fontNameLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontStyle:
                    {
                        Linear fontStyleLinear = this.Find("IDC_FontStyleLinear", true) as Linear;
                        if (fontStyleLinear != null)
                        {
                            fontStyleLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontSize:
                    {
                        Grid fontSizeLinear = this.Find("IDC_FontSizeLinear", true) as Grid;
                        if (fontSizeLinear != null)
                        {
                            fontSizeLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Color:
                    {
                        Linear colorLinear = this.Find("IDC_ColorLinear", true) as Linear;
                        if (colorLinear != null)
                        {
                            colorLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.TwoColor:
                    {
                        Linear colorTwoLinear = this.Find("IDC_TwoColorLinear", true) as Linear;
                        if (colorTwoLinear != null)
                        {
                            colorTwoLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Opacity:
                    {
                        Linear opacityLinear = this.Find("IDC_OpacityLinear", true) as Linear;
                        if (opacityLinear != null)
                        {
                            opacityLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Spin:
                    {
                        Linear rotationLinear = this.Find("IDC_RotationLinear", true) as Linear;
                        if (rotationLinear != null)
                        {
                            rotationLinear.Visibility = AttrType.Visibility.Visible;
                        }
                    }
                    break;

                default:
                    break;
            }

            // (1) More animation config dialog -> aniamtion configuration pane. There is no need to show.
            // (2) right bar NPA shows/hides only path rotation control.
            if (this.Set.ItemExist((int)ItemId.IDC_EventTypeID) && this.Set.GetUInt((int)ItemId.IDC_EventTypeID) != (int)HslDef.AnimationEventPathRotation.SelfDefined)
            {
                // no show path rotation.
                return;
            }

            // show path rotation.
            HslFrame docFrame = HslApp.Instance.Current;

            Check pathRotationCheck
                = this.Find(ItemId.IDC_AnimationOptionPathRotationCheck.ToString(), true) as Check;

            if (pathRotationCheck != null)
            {
                pathRotationCheck.Visibility = AttrType.Visibility.Visible;

                if (this.Set.ItemExist((int)ItemId.IDC_AnimationOptionIsEnablePathRotation)
                    && this.Set.GetUInt((int)ItemId.IDC_AnimationOptionIsEnablePathRotation) != (int)HslDef.AnimationEventIsEnablePathRotation.Enable)
                {
                    pathRotationCheck.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Fills the item list of the type-specific combo. Each list's order is what the matching
        /// change handler and Set*Ctrl method assume when they turn positions into stored values
        /// and back. Types without a list, such as the two color types, add nothing.
        /// </summary>
        private void InitTypeCtrl(int effectType, int animationID)
        {
            switch (effectType)
            {
                case (int)HslDef.AnimationEffectType.DirectionInOut:
                    {
                        // Direction in & out.
                        Combo combo = this.Find(ItemId.IDC_Direction.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        // HslActionUtil turns the animation id into a value describing which
                        // directions it supports. Zero means none, leaving the direction combo
                        // empty.
                        int dirEnable = HslActionUtil.GetHslAnimationSupportedDirs(animationID);

                        if (dirEnable == 0)
                        {
                            return;
                        }

                        // In animation.
                        bool isMotionPathAnimation = false;

                        if (this.Set.ItemExist((int)ItemId.IDC_EventIsDisappear))
                        {
                            // Whether IDC_EventIsDisappear is non-zero decides which resource
                            // caption is looked up for each direction.
                            isMotionPathAnimation = this.Set.GetUInt((int)ItemId.IDC_EventIsDisappear) != 0;
                        }

                        // Add item.
                        int count = HslActionUtil.GetDirectionsCount(dirEnable);

                        for (int i = 0; i < count; ++i)
                        {
                            HslAnimationDef.HslDirection dir = (HslAnimationDef.HslDirection)HslActionUtil.GetDirectionInDirectionsByIndex(dirEnable, i);
                            string resString = HslApp.StringManager.GetString(Hsl.Util.HslAnimationUtil.GetDirectionResourceString(dir, isMotionPathAnimation), false);
                            // Only supported directions are listed, in the order HslActionUtil
                            // gives them. SetDirectionPropertyCtrl uses the stored IDC_Direction
                            // directly as a position in this filtered list.
                            combo.Add(new Data(resString));
                        }
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontName:
                    {
                        Combo combo = this.Find(ItemId.IDC_FontName.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        HslFrame docFrame = HslApp.Instance.Current;

                        if (docFrame == null)
                        {
                            return;
                        }

                        HslTextFontHelper fontHelper = docFrame.GetTextFontHelper();

                        if (fontHelper == null)
                        {
                            return;
                        }

                        this.InitFontNameCtrl(combo, fontHelper.GetSystemFontTypeFaces());
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontStyle:
                    {
                        // Font style.
                        Combo combo = this.Find(ItemId.IDC_FontStyle.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        // Each style flag is taken from Set only if present; a missing item keeps
                        // the field's current value.
                        if (this.Set.ItemExist((int)ItemId.IDC_FontStyleBold))
                        {
                            this.isBold = this.Set.GetUInt((int)ItemId.IDC_FontStyleBold) != 0;
                        }

                        if (this.Set.ItemExist((int)ItemId.IDC_FontStyleItalic))
                        {
                            this.isItalic = this.Set.GetUInt((int)ItemId.IDC_FontStyleItalic) != 0;
                        }

                        if (this.Set.ItemExist((int)ItemId.IDC_FontStyleUnderline))
                        {
                            this.isUnderline = this.Set.GetUInt((int)ItemId.IDC_FontStyleUnderline) != 0;
                        }

                        // SetFontStyle adds the three toggle items, and its returned summary
                        // becomes the combo's visible text.
                        combo.Text = this.SetFontStyle(this.isBold, this.isItalic, this.isUnderline);
                    }
                    break;

                case (int)HslDef.AnimationEffectType.FontSize:
                    {
                        Combo combo = this.Find(ItemId.IDC_FontSize.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        Combo styleCombo = this.Find(ItemId.IDC_FontSizeStyle.ToString(), true) as Combo;

                        if (styleCombo == null)
                        {
                            return;
                        }

                        string caption;

                        // The four size captions must stay in this order, since
                        // fontSizeCombo_Commanding maps positions 0-3 to 25, 50, 150 and 400.
                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeVerySmall");
                        combo.Add(new Data(caption));

                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeSmall");
                        combo.Add(new Data(caption));

                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeLarge");
                        combo.Add(new Data(caption));

                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeVeryLarge");
                        combo.Add(new Data(caption));

                        // The two style captions are positions 0 and 1, stored one-based by the
                        // size handlers.
                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeStyleInstantly");
                        styleCombo.Add(new Data(caption));

                        caption = this.Engine.StringManager.GetString("IDS_AnimationEffectFontSizeStyleGradually");
                        styleCombo.Add(new Data(caption));
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Opacity:
                    {
                        Combo combo = this.Find(ItemId.IDC_Opacity.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        combo.Add(new Data("25%"));
                        combo.Add(new Data("50%"));
                        combo.Add(new Data("75%"));
                        combo.Add(new Data("100%"));
                    }
                    break;

                case (int)HslDef.AnimationEffectType.Spin:
                    {
                        // Spin.
                        Combo combo = this.Find(ItemId.IDC_RotationCombo.ToString(), true) as Combo;

                        if (combo == null)
                        {
                            return;
                        }

                        string customCaption = this.Engine.StringManager.GetString("IDS_UserCustom", true);

                        // The four preset angles plus the custom caption give positions 0-4,
                        // matching RotationCombo_Commanding and SetRotationPropertyCtrl.
                        combo.Add(new Data("90˚"));
                        combo.Add(new Data("180˚"));
                        combo.Add(new Data("360˚"));
                        combo.Add(new Data("720˚"));
                        combo.Add(new Data(customCaption));
                    }
                    break;

                case (int)HslDef.AnimationEffectType.TwoColor:
                    // Two color.
                    break;

                case (int)HslDef.AnimationEffectType.Color:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Adds each font name with an icon. The pair's key and flag pick an image index from the
        /// document's font helper, and that index picks the image from the engine's font list
        /// manager. If any helper is missing, the combo stays empty.
        /// </summary>
        private void InitFontNameCtrl(Combo combo, List<KeyValuePair<string, bool>> fontNames)
        {
            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame == null)
            {
                return;
            }

            HslTextFontHelper fontHelper = docFrame.GetTextFontHelper();

            if (fontHelper == null)
            {
                return;
            }

            Talretec.Office.Controls.Manager.FontListInfoManager fontListInfoManager = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine).FontListInfoManager;

            if (fontListInfoManager == null)
            {
                return;
            }

            if (combo == null)
            {
                return;
            }

            if (fontNames != null)
            {
                foreach (KeyValuePair<string, bool> pair in fontNames)
                {
                    // icon image.
                    Talretec.Controls.Image fontImage = fontListInfoManager.GetFontTypeImage(fontHelper.GetFontImageIndex(pair.Key, pair.Value));
                    combo.Add(new Data(pair.Key, fontImage));
                }
            }
        }

        /// <summary>
        /// Font style has no case here because InitTypeCtrl has already set its text from the three
        /// flags.
        /// </summary>
        private void SetTypeCtrl(int effectType, int animationID)
        {
            switch (effectType)
            {
                case (int)HslDef.AnimationEffectType.DirectionInOut:
                    this.SetDirectionPropertyCtrl(animationID);
                    break;

                case (int)HslDef.AnimationEffectType.FontName:
                    this.SetFontNamePropertyCtrl();
                    break;

                case (int)HslDef.AnimationEffectType.FontSize:
                    this.SetFontSizePropertyCtrl();
                    break;

                case (int)HslDef.AnimationEffectType.Color:
                    this.SetColorPropertyCtrl();
                    break;

                case (int)HslDef.AnimationEffectType.TwoColor:
                    this.SetTwoColorPropertyCtrl();
                    break;

                case (int)HslDef.AnimationEffectType.Opacity:
                    this.SetOpacityPropertyCtrl();
                    break;

                case (int)HslDef.AnimationEffectType.Spin:
                    this.SetRotationPropertyCtrl();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The stored direction is used directly as the combo position; a missing item clears the
        /// selection.
        /// </summary>
        private void SetDirectionPropertyCtrl(int animationID)
        {
            Combo combo = this.Find(ItemId.IDC_Direction.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_Direction))
            {
                combo.SelectedIndex = -1;
                return;
            }

            int index = this.Set.GetUInt((int)ItemId.IDC_Direction);
            combo.SelectedIndex = index;
        }

        /// <summary>
        /// A stored font missing from the list is still shown as text with no selection, so the
        /// name is not replaced by a list entry.
        /// </summary>
        private void SetFontNamePropertyCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_FontName.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_FontName))
            {
                string fontName = this.Set.GetString((int)ItemId.IDC_FontName);
                int pos = combo.FindString(fontName);

                if (pos == -1)
                {
                    combo.SelectedIndex = -1;
                    combo.Text = fontName;
                }
                else
                {
                    combo.SelectedIndex = pos;
                }
            }
            else
            {
                combo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Size values are compared exactly with 25, 50, 150 and 400. Any other stored value, for
        /// example 120, is shown as "120.00" with no selection. A missing size clears the
        /// selection. The style item is read separately: 1 selects Instantly, any other value
        /// selects Gradually.
        /// </summary>
        private void SetFontSizePropertyCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_FontSize.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            Combo styleCombo = this.Find(ItemId.IDC_FontSizeStyle.ToString(), true) as Combo;

            if (styleCombo == null)
            {
                return;
            }


            string sizeText;
            int pos = -1;

            float fontSize = 18;

            if (this.Set.ItemExist((int)ItemId.IDC_FontSize))
            {
                fontSize = this.Set.GetFloat((int)ItemId.IDC_FontSize);

                if (fontSize == 25)
                {
                    sizeText = "25%";
                    pos = 0;
                }
                else if (fontSize == 50)
                {
                    sizeText = "50%";
                    pos = 1;
                }
                else if (fontSize == 150)
                {
                    sizeText = "150%";
                    pos = 2;
                }
                else if (fontSize == 400)
                {
                    sizeText = "400%";
                    pos = 3;
                }
                else
                {
                    sizeText = string.Format("{0:F2}", fontSize);
                }

                combo.SelectedIndex = pos;
                combo.Text = sizeText;
            }
            else
            {
                combo.SelectedIndex = -1;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_FontSizeStyle))
            {
                if (this.Set.GetUInt((int)ItemId.IDC_FontSizeStyle) == 1)
                {
                    styleCombo.SelectedIndex = 0;
                }
                else
                {
                    styleCombo.SelectedIndex = 1;
                }
            }
            else
            {
                styleCombo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Gives the picker the dialog's scheme and a default palette of the ten scheme slots, from
        /// Light1 through Accent6.
        /// </summary>
        private void SetColorSchemeColorPicker(ColorPicker colorPicker, ColorScheme colorScheme)
        {
            if (colorPicker == null)
            {
                return;
            }

            colorPicker.ColorScheme = colorScheme;

            ColorInfo[] colors = new ColorInfo[]
                {
                    new ColorInfo(ColorSchemeStyle.Light1),
                    new ColorInfo(ColorSchemeStyle.Dark1),
                    new ColorInfo(ColorSchemeStyle.Light2),
                    new ColorInfo(ColorSchemeStyle.Dark2),
                    new ColorInfo(ColorSchemeStyle.Accent1),
                    new ColorInfo(ColorSchemeStyle.Accent2),
                    new ColorInfo(ColorSchemeStyle.Accent3),
                    new ColorInfo(ColorSchemeStyle.Accent4),
                    new ColorInfo(ColorSchemeStyle.Accent5),
                    new ColorInfo(ColorSchemeStyle.Accent6),
                };

            colorPicker.SetDefaultPaletteColors(colors, null);
        }

        /// <summary>
        /// Converts the nested scheme set from Set once, at the start of OnInitDialog, for later
        /// use by the color pickers.
        /// </summary>
        private void InitColorScheme()
        {
            TalretecParameterSetModule.TalretecParameterSet param = this.Set.GetItemSet((int)ItemId.IDC_ColorScheme);
            this.m_ColorScheme = ParameterSetUtil.ToColorScheme(param);
        }

        private ColorScheme GetColorScheme()
        {
            return this.m_ColorScheme;
        }

        private void SetColorScheme(ColorScheme coloScheme)
        {
            this.m_ColorScheme = coloScheme;
        }

        /// <summary>
        /// A missing color item disables the button. A nested color set without a model type leaves
        /// both controls unchanged and gives the picker no scheme palette.
        /// </summary>
        private void SetColorPropertyCtrl()
        {
            ColorButton colorButton = this.Find(ItemId.IDC_Color.ToString(), true) as ColorButton;

            if (colorButton == null)
            {
                return;
            }

            ColorPicker colorPicker = this.Find("IDC_ColorPicker", true) as ColorPicker;

            if (colorPicker == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_Color))
            {
                colorButton.IsEnabled = false;
                return;
            }

            TalretecParameterSetModule.TalretecParameterSet param = this.Set.GetItemSet((int)ItemId.IDC_Color);

            if (!param.ItemExist((int)TalretecParameterSetModule.Item.HclrDef.HclrModel.Type))
            {
                return;
            }

            ColorInfo color = new ColorInfo(ParameterSetUtil.ToColorInfo(param));

            colorButton.ColorInfo = color;
            colorPicker.CurrentColor = color;

            this.SetColorSchemeColorPicker(colorPicker, this.GetColorScheme());
        }

        /// <summary>
        /// All four controls must be found before either color is shown. Each color is then applied
        /// on its own, only when its item exists.
        /// </summary>
        private void SetTwoColorPropertyCtrl()
        {
            // Two color.
            ColorButton buttonFirst = this.Find(ItemId.IDC_ColorFirst.ToString(), true) as ColorButton;

            if (buttonFirst == null)
            {
                return;
            }

            ColorButton buttonSecond = this.Find(ItemId.IDC_ColorSecond.ToString(), true) as ColorButton;

            if (buttonSecond == null)
            {
                return;
            }

            ColorPicker colorPickerFirst = this.Find(ItemId.IDC_ColorFirstPicker.ToString(), true) as ColorPicker;

            if (colorPickerFirst == null)
            {
                return;
            }

            ColorPicker colorPickerSecond = this.Find(ItemId.IDC_ColorSecondPicker.ToString(), true) as ColorPicker;

            if (colorPickerSecond == null)
            {
                return;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_ColorFirst))
            {
                ColorInfo colorFirst = new ColorInfo(ParameterSetUtil.ToColorInfo(this.Set.GetItemSet((int)ItemId.IDC_ColorFirst)));

                buttonFirst.ColorInfo = colorFirst;
                colorPickerFirst.CurrentColor = colorFirst;

                this.SetColorSchemeColorPicker(colorPickerFirst, this.GetColorScheme());
            }

            if (this.Set.ItemExist((int)ItemId.IDC_ColorSecond))
            {
                ColorInfo colorSecond = new ColorInfo(ParameterSetUtil.ToColorInfo(this.Set.GetItemSet((int)ItemId.IDC_ColorSecond)));

                buttonSecond.ColorInfo = colorSecond;
                colorPickerSecond.CurrentColor = colorSecond;

                this.SetColorSchemeColorPicker(colorPickerSecond, this.GetColorScheme());
            }
        }

        /// <summary>
        /// Exact matches select positions 0-3. Any other stored value is shown as a whole-number
        /// percentage with no selection; for example, 33 shows "33%".
        /// </summary>
        private void SetOpacityPropertyCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_Opacity.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            string opacityText;
            int pos = -1;

            float opacity = 25;

            if (this.Set.ItemExist((int)ItemId.IDC_Opacity))
            {
                opacity = this.Set.GetFloat((int)ItemId.IDC_Opacity);

                if (opacity == 25)
                {
                    opacityText = "25%";
                    pos = 0;
                }
                else if (opacity == 50)
                {
                    opacityText = "50%";
                    pos = 1;
                }
                else if (opacity == 75)
                {
                    opacityText = "75%";
                    pos = 2;
                }
                else if (opacity == 100)
                {
                    opacityText = "100%";
                    pos = 3;
                }
                else
                {
                    opacityText = string.Format("{0:N0}%", opacity);
                }

                combo.SelectedIndex = pos;
                combo.Text = opacityText;
            }
            else
            {
                combo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Preset angles 90, 180, 360 and 720 select positions 0-3 and leave the check as it is.
        /// Any other angle selects custom (position 4). For example, a stored -90 checks the box,
        /// writes 90 back to Set, and shows 90, so OnOK can negate it again if the box stays
        /// checked.
        /// </summary>
        private void SetRotationPropertyCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_RotationCombo.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_RotationSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            Check check = this.Find(ItemId.IDC_RotationCheck.ToString(), true) as Check;

            if (check == null)
            {
                return;
            }

            int pos = -1;
            int degree = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_RotationSpin))
            {
                degree = this.Set.GetInt((int)ItemId.IDC_RotationSpin);

                if (degree == 90)
                {
                    pos = 0;
                }
                else if (degree == 180)
                {
                    pos = 1;
                }
                else if (degree == 360)
                {
                    pos = 2;
                }
                else if (degree == 720)
                {
                    pos = 3;
                }
                else
                {
                    pos = 4;

                    if (degree < 0)
                    {
                        check.IsChecked = true;
                        this.Set.SetInt((int)ItemId.IDC_RotationSpin, 5, Math.Abs(degree));
                    }
                    else
                    {
                        check.IsChecked = false;
                    }
                }

                spin.Value = Math.Abs(degree);
                combo.SelectedIndex = pos;
            }
            else
            {
                combo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Adds three toggle items to the style combo and returns a summary of the active styles.
        /// Each item is the style label followed by the Unset string when that style is on, or the
        /// Set string when it is off. The summary lists each active label followed by a space, or
        /// holds the IDS_NONE string when no style is on.
        /// </summary>
        private string SetFontStyle(bool bIncludedBold, bool bIncludedItalic, bool bIncludedUnderline)
        {
            Combo combo = this.Find(ItemId.IDC_FontStyle.ToString(), true) as Combo;

            if (combo == null)
            {
                return null;
            }

            StringBuilder styleString = new StringBuilder();
            StringBuilder textStyleString = new StringBuilder();
            string strSet = this.Engine.StringManager.GetString("IDS_FontStyleSet");
            string strUnset = this.Engine.StringManager.GetString("IDS_FontStyleUnSet");
            bool bAllUnset = true;

            // Bolder.
            string styleLabel = this.Engine.StringManager.GetString("IDS_Animation_Propertie_FontStyle_Bold");

            if (bIncludedBold)
            {
                textStyleString.AppendFormat("{0} ", styleLabel);
                styleString.AppendFormat("{0} {1}", styleLabel, strUnset);
                bAllUnset = false;
            }
            else
            {
                styleString.AppendFormat("{0} {1}", styleLabel, strSet);
            }

            combo.Add(new Data(styleString.ToString()));
            styleString.Clear();

            styleLabel = this.Engine.StringManager.GetString("IDS_Animation_Propertie_FontStyle_Italic");

            if (bIncludedItalic)
            {
                textStyleString.AppendFormat("{0} ", styleLabel);
                styleString.AppendFormat("{0} {1}", styleLabel, strUnset);
                bAllUnset = false;
            }
            else
            {
                styleString.AppendFormat("{0} {1}", styleLabel, strSet);
            }

            combo.Add(new Data(styleString.ToString()));
            styleString.Clear();

            styleLabel = this.Engine.StringManager.GetString("IDS_Animation_Propertie_FontStyle_Underline");

            if (bIncludedUnderline)
            {
                textStyleString.AppendFormat("{0} ", styleLabel);
                styleString.AppendFormat("{0} {1}", styleLabel, strUnset);
                bAllUnset = false;
            }
            else
            {
                styleString.AppendFormat("{0} {1}", styleLabel, strSet);
            }

            combo.Add(new Data(styleString.ToString()));
            styleString.Clear();

            if (bAllUnset)
            {
                styleLabel = this.Engine.StringManager.GetString("IDS_NONE");
                textStyleString.AppendFormat("{0}", styleLabel);
            }

            return textStyleString.ToString();
        }

        /// <summary>
        /// The three units take positions 0-2. Unknown stored values fall back to position 0. A
        /// stored delay type of 0 gives the delay spin a 0.1 step; any other value gives a step of
        /// 1.
        /// </summary>
        private void InitTextAnimationCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_TextAnimation.ToString(), true) as Combo;
            Spin spin = this.Find(ItemId.IDC_TextDelay.ToString(), true) as Spin;

            if (combo == null || spin == null)
            {
                return;
            }

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_TextAnimationUnitAll")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_TextAnimationUnitWord")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_TextAnimationUnitChar")));

            HslDef.TextAnimationUnit value = HslDef.TextAnimationUnit.textAnimationUnitAll;

            if (this.Set.ItemExist((int)ItemId.IDC_TextAnimation))
            {
                value = (HslDef.TextAnimationUnit)this.Set.GetUInt((int)ItemId.IDC_TextAnimation);
            }

            switch (value)
            {
                case HslDef.TextAnimationUnit.textAnimationUnitAll:
                    combo.SelectedIndex = 0;
                    break;

                case HslDef.TextAnimationUnit.textAnimationUnitWord:
                    combo.SelectedIndex = 1;
                    break;

                case HslDef.TextAnimationUnit.textAnimationUnitChar:
                    combo.SelectedIndex = 2;
                    break;

                default:
                    combo.SelectedIndex = 0;
                    break;
            }

            int unit = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_TextDelayType))
            {
                unit = (int)this.Set.GetUInt((int)ItemId.IDC_TextDelayType);
            }

            if (unit == 0)
            {
                spin.Increase = 0.1f;
            }
            else
            {
                spin.Increase = 1;
            }
        }

        /// <summary>
        /// Builds the sound list layout: [0] no sound, [1] stop previous, then user sounds, then
        /// built-in sounds, then Other last. SetSoundComboCtrl and OnSelectComboSound both compute
        /// positions from this layout.
        /// </summary>
        private void InitSoundComboCtrl()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_SoundNone")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_SoundStop")));

            this.InitUserSound();
            this.InitTemplateSound();

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_SoundOther")));
        }

        /// <summary>
        /// Refreshes the cached user sound names from the document's sound list and adds them to
        /// the combo. If the list cannot be obtained, the previously cached names are used.
        /// </summary>
        private void InitUserSound()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame != null)
            {
                HslSoundList soundList = docFrame.GetSoundList();

                if (soundList != null)
                {
                    this.UserSoundNames = soundList.GetUserSoundNames();
                }

                foreach (string soundName in this.UserSoundNames)
                {
                    combo.Add(new Data(soundName));
                }
            }
        }

        /// <summary>
        /// Same as InitUserSound for built-in sounds, which follow the user sounds in the combo.
        /// </summary>
        private void InitTemplateSound()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame != null)
            {
                HslSoundList soundList = docFrame.GetSoundList();

                if (soundList != null)
                {
                    this.SoundNames = soundList.GetSoundNames();
                }

                foreach (string soundName in this.SoundNames)
                {
                    combo.Add(new Data(soundName));
                }
            }
        }

        /// <summary>
        /// Turns the stored sound choice into a combo position. A built-in index is offset by the
        /// two fixed entries and the user sounds: with 2 user sounds, built-in index 3 selects
        /// position 7. A file path must equal a user sound name exactly (string.Compare,
        /// case-sensitive) to select position pos+2.
        /// </summary>
        private void SetSoundComboCtrl()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame == null)
            {
                return;
            }

            int userSoundNum = this.UserSoundNames.Count;

            int soundType = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_SoundType))
            {
                soundType = this.Set.GetUInt((int)ItemId.IDC_SoundType);
            }
            else
            {
                combo.SelectedIndex = -1;
            }

            switch (soundType)
            {
                case (int)HslDef.AnimationSoundType.NoSound:
                    combo.SelectedIndex = 0;
                    break;

                case (int)HslDef.AnimationSoundType.StopPreSound:
                    combo.SelectedIndex = 1;
                    break;

                case (int)HslDef.AnimationSoundType.SoundBuiltIn:
                    if (this.Set.ItemExist((int)ItemId.IDC_SoundIndex))
                    {
                        int index = this.Set.GetUInt((int)ItemId.IDC_SoundIndex);
                        combo.SelectedIndex = index + userSoundNum + 2;
                    }
                    else
                    {
                        combo.SelectedIndex = -1;
                    }

                    break;

                case (int)HslDef.AnimationSoundType.SoundFromFile:
                    if (this.Set.ItemExist((int)ItemId.IDC_SoundFilePath))
                    {
                        string soundFilePath = this.Set.GetString((int)ItemId.IDC_SoundFilePath);
                        bool isExist = false;

                        int pos = 0;

                        foreach (string userSoundName in this.UserSoundNames)
                        {
                            if (string.Compare(soundFilePath, userSoundName) == 0)
                            {
                                isExist = true;
                                break;
                            }

                            ++pos;
                        }

                        if (isExist)
                        {
                            combo.SelectedIndex = pos + 2;
                        }
                        else
                        {
                            HslSoundList soundList = docFrame.GetSoundList();

                            if (soundList != null)
                            {
                                // An unknown file path is added to the document's sound list so it
                                // becomes a user sound, and the cached names are re-read.
                                soundList.InsertExternalSoundItem(soundFilePath, true);
                                this.UserSoundNames = soundList.GetUserSoundNames();
                            }

                            // The file name is inserted at position 2 instead of rebuilding the
                            // list, which shifts later entries down by one.
                            combo.Insert(2, new Data(System.IO.Path.GetFileName(soundFilePath)));
                            combo.SelectedIndex = 2;
                        }
                    }
                    else
                    {
                        combo.SelectedIndex = -1;
                    }
                    break;

                default:
                    combo.SelectedIndex = -1;
                    break;
            }
        }

        /// <summary>
        /// The timing tab must exist at position 2. Repeat is both filled and selected here, unlike
        /// speed and delay, whose values are selected later in SetCtrl.
        /// </summary>
        private bool InitTimingTab(Tab tab)
        {
            // Speed.
            TabItem playTabItem = tab.GetAt(2);

            if (playTabItem == null)
            {
                return false;
            }

            // Start control.
            this.InitStartCtrl();

            this.InitDelayCtrl();

            // Speed.
            this.InitSpeedCtrl();

            // Repeat.
            this.InitRepeatCtrl();
            this.SetRepeatCtrl();

            // Link.
            this.InitLinkCtrl();

            return true;
        }

        /// <summary>
        /// The three start modes are click, with previous and after previous; the list is left with
        /// no selection here.
        /// </summary>
        private void InitStartCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_Start.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            Talretec.Controls.Image imgMouse = this.Engine.ImageManager.GetImage("sm_mouse.png");
            Talretec.Controls.Image imgAnimationSpeed = this.Engine.ImageManager.GetImage("sm_animationspeed.png");

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationStartByClick"), imgMouse));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationStartByConcurrent")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationStartBySerial"), imgAnimationSpeed));
            combo.SelectedIndex = -1;
        }

        /// <summary>
        /// When Set holds a delay, the spin is reset to 0 here; SetDelayCtrl later changes the
        /// value only when it is above 60.
        /// </summary>
        private void InitDelayCtrl()
        {
            Spin spin = this.Find(ItemId.IDC_Delay.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_Delay))
            {
                return;
            }

            spin.Value = 0;
        }

        /// <summary>
        /// With play time in use, five captions combine a seconds format with the speed name in
        /// parentheses, for 5, 3, 2, 1 and 0.5 seconds. The two keyframe entries follow at
        /// positions 5 and 6. Without play time, only the five names are added. OnOK and
        /// SetSpeedCtrl depend on these positions.
        /// </summary>
        private void InitSpeedCtrl()
        {
            Combo combo = this.Find("IDC_PlayTime", true) as Combo;

            if (combo == null)
            {
                return;
            }

            // Special playing time.
            int isUsePlayTime = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_IsUsePlayTime))
            {
                isUsePlayTime = this.Set.GetUInt((int)ItemId.IDC_IsUsePlayTime);
            }

            string caption, speedSecond;
            StringBuilder speedSecondText;

            // Use the playing time.
            if (isUsePlayTime != 0)
            {
                speedSecond = this.Engine.StringManager.GetString("IDS_SpeedSecond");
                speedSecondText = new StringBuilder();

                // Slow slow.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedSlowSlow");

                if (!string.IsNullOrEmpty(speedSecond))
                {
                    // IDS_SpeedSecond is used as a composite format string whose first placeholder
                    // receives the seconds count; if it is empty, only the parenthesised name
                    // remains.
                    speedSecondText.AppendFormat(speedSecond, 5);
                }

                speedSecondText.AppendFormat("({0})", caption);

                caption = speedSecondText.ToString();
                combo.Add(new Data(caption));
                speedSecondText.Clear();

                // Slow.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedSlow");

                if (!string.IsNullOrEmpty(speedSecond))
                {
                    speedSecondText.AppendFormat(speedSecond, 3);
                }

                speedSecondText.AppendFormat("({0})", caption);

                caption = speedSecondText.ToString();
                combo.Add(new Data(caption));
                speedSecondText.Clear();

                // Normal.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedNormal");

                if (!string.IsNullOrEmpty(speedSecond))
                {
                    speedSecondText.AppendFormat(speedSecond, 2);
                }

                speedSecondText.AppendFormat("({0})", caption);
                caption = speedSecondText.ToString();
                combo.Add(new Data(caption));
                speedSecondText.Clear();

                // Fast.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedFast");

                if (!string.IsNullOrEmpty(speedSecond))
                {
                    speedSecondText.AppendFormat(speedSecond, 1);
                }

                speedSecondText.AppendFormat("({0})", caption);
                caption = speedSecondText.ToString();
                combo.Add(new Data(caption));
                speedSecondText.Clear();

                // Fast fast.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedFastFast");

                if (!string.IsNullOrEmpty(speedSecond))
                {
                    speedSecondText.AppendFormat(speedSecond, 0.5);
                }

                speedSecondText.AppendFormat("({0})", caption);
                caption = speedSecondText.ToString();
                combo.Add(new Data(caption));
                speedSecondText.Clear();

                // Keyframe interval.
                caption = this.Engine.StringManager.GetString("IDS_AnimationRepeatNextClick");
                combo.Add(new Data(caption));

                // Keyframe list.
                caption = this.Engine.StringManager.GetString("IDS_AnimationRepeatLoop");
                combo.Add(new Data(caption));
            }
            else
            {
                // Add items without the playing time.

                // Slow slow.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedSlowSlow");
                combo.Add(new Data(caption));

                // Slow.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedSlow");
                combo.Add(new Data(caption));

                // Normal.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedNormal");
                combo.Add(new Data(caption));

                // Fast.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedFast");
                combo.Add(new Data(caption));

                // Fast fast.
                caption = this.Engine.StringManager.GetString("IDS_AnimationSpeedFastFast");
                combo.Add(new Data(caption));
            }
        }

        /// <summary>
        /// Stored delays above 60 are clamped to 60 in both the spin and Set; smaller values are
        /// left alone.
        /// </summary>
        private void SetDelayCtrl()
        {
            Spin spin = this.Find(ItemId.IDC_Delay.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_Delay))
            {
                return;
            }

            if (this.Set.GetFloat((int)ItemId.IDC_Delay) > 60)
            {
                spin.Value = 60;
                this.Set.SetFloat((int)ItemId.IDC_Delay, 10, 60);
            }
        }

        /// <summary>
        /// Seconds timing selects a preset when HslActionUtil finds one for the duration. Otherwise
        /// the duration is shown in seconds through the IDS_SpeedSecond format, for example 2500
        /// becomes 2.5. Keyframe types select positions 5 or 6, but only when play time is in use.
        /// </summary>
        private void SetSpeedCtrl()
        {
            Combo combo = this.Find("IDC_PlayTime", true) as Combo;

            if (combo == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_DurationType))
            {
                combo.SelectedIndex = -1;
                return;
            }

            int durType = this.Set.GetUInt((int)ItemId.IDC_DurationType);

            switch (durType)
            {
                case (int)HslDef.AnimationEventDurationType.Sec:
                    {
                        if (!this.Set.ItemExist((int)ItemId.IDC_Duration))
                        {
                            combo.SelectedIndex = -1;
                            return;
                        }

                        int duration = this.Set.GetUInt((int)ItemId.IDC_Duration);
                        int pos = HslActionUtil.GetSpeedIndexByHslDur(duration);

                        if (pos != -1)
                        {
                            combo.SelectedIndex = pos;
                        }
                        else
                        {
                            string text, speedSecond;
                            StringBuilder building = new StringBuilder();
                            speedSecond = this.Engine.StringManager.GetString("IDS_SpeedSecond");

                            if (!string.IsNullOrEmpty(speedSecond))
                            {
                                building.AppendFormat(speedSecond, duration / 1000f);
                            }

                            text = building.ToString();
                            combo.SelectedIndex = -1;
                            combo.Text = text;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEventDurationType.KeyFrameInterval:
                    {
                        // Type: by keyframe interval.
                        int isUsePlayTime = 0;

                        if (this.Set.ItemExist((int)ItemId.IDC_IsUsePlayTime))
                        {
                            isUsePlayTime = this.Set.GetUInt((int)ItemId.IDC_IsUsePlayTime);
                        }

                        if (isUsePlayTime != 0)
                        {
                            combo.SelectedIndex = 5;
                        }
                        else
                        {
                            combo.SelectedIndex = -1;
                        }
                    }
                    break;

                case (int)HslDef.AnimationEventDurationType.OneKeyFrameList:
                    {
                        // Use the playing time.
                        // Keyframe list.
                        int isUsePlayTime = 0;

                        if (this.Set.ItemExist((int)ItemId.IDC_IsUsePlayTime))
                        {
                            isUsePlayTime = this.Set.GetUInt((int)ItemId.IDC_IsUsePlayTime);
                        }

                        if (isUsePlayTime != 0)
                        {
                            combo.SelectedIndex = 6;
                        }
                        else
                        {
                            combo.SelectedIndex = -1;
                        }
                    }
                    break;

                default:
                    combo.SelectedIndex = -1;
                    break;
            }
        }

        /// <summary>
        /// The eight captions follow the RepeatIndex order that repeatCombo_Commanding and
        /// SetRepeatCtrl use: none, 2, 3, 4, 5, 10, next click, loop.
        /// </summary>
        private void InitRepeatCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_Repeat.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeatNone")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeat2")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeat3")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeat4")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeat5")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeat10")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeatNextClick")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_AnimationRepeatLoop")));
        }

        /// <summary>
        /// This does the reverse of repeatCombo_Commanding. Listed counts select their entry. A
        /// count of 1 or less selects None. Any other count, for example 7, is shown as the text
        /// "7" with no selection. Keyframe repeat types select NextClick or Loop.
        /// </summary>
        private void SetRepeatCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_Repeat.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            if (!this.Set.ItemExist((int)ItemId.IDC_RepeatType))
            {
                combo.SelectedIndex = -1;
                return;
            }

            int type = this.Set.GetUInt((int)ItemId.IDC_RepeatType);

            switch (type)
            {
                case (int)HslDef.AnimationEventDurationType.Sec:
                    {
                        if (!this.Set.ItemExist((int)ItemId.IDC_Repeat))
                        {
                            combo.SelectedIndex = -1;
                            return;
                        }

                        int repeatCount = this.Set.GetUInt((int)ItemId.IDC_Repeat);
                        int pos = -1;

                        switch (repeatCount)
                        {
                            case 0:
                                pos = (int)Hsl.Define.RepeatIndex.None;
                                break;

                            case (int)Hsl.Define.RepeatValue.Two:
                                pos = (int)Hsl.Define.RepeatIndex.Two;
                                break;

                            case (int)Hsl.Define.RepeatValue.Three:
                                pos = (int)Hsl.Define.RepeatIndex.Three;
                                break;

                            case (int)Hsl.Define.RepeatValue.Four:
                                pos = (int)Hsl.Define.RepeatIndex.Four;
                                break;

                            case (int)Hsl.Define.RepeatValue.Five:
                                pos = (int)Hsl.Define.RepeatIndex.Five;
                                break;

                            case (int)Hsl.Define.RepeatValue.Ten:
                                pos = (int)Hsl.Define.RepeatIndex.Ten;
                                break;

                            default:
                                if (repeatCount == 1 || repeatCount <= 0)
                                {
                                    pos = (int)Hsl.Define.RepeatIndex.None;
                                }
                                else
                                {
                                    StringBuilder textBuilding = new StringBuilder();
                                    textBuilding.AppendFormat("{0}", repeatCount);
                                    combo.SelectedIndex = -1;
                                    combo.Text = textBuilding.ToString();
                                    return;
                                }
                                break;
                        }

                        combo.SelectedIndex = pos;
                    }
                    break;

                case (int)HslDef.AnimationEventDurationType.KeyFrameInterval:
                    {
                        // By keyframe interval.
                        combo.SelectedIndex = (int)Hsl.Define.RepeatIndex.NextClick;
                    }
                    break;

                case (int)HslDef.AnimationEventDurationType.OneKeyFrameList:
                    {
                        // Kerframe list.
                        combo.SelectedIndex = (int)Hsl.Define.RepeatIndex.Loop;
                    }
                    break;

                default:
                    combo.SelectedIndex = -1;
                    break;
            }
        }

        /// <summary>
        /// Lists the names of shapes on the current page, skipping any whose name lookup fails, so
        /// combo positions may not match shape indexes. The first entry is selected whenever the
        /// page reports any shapes.
        /// </summary>
        private void InitLinkCtrl()
        {
            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame == null)
            {
                return;
            }

            Combo combo = this.Find(ItemId.IDC_StartEffectCombo.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            int shapeCount = docFrame.GetPageShapeCount();

            for (int i = 0; i < shapeCount; ++i)
            {
                string shapeName = "";

                if (docFrame.GetPageShapeNameAt(i, ref shapeName))
                {
                    combo.Add(new Data(shapeName));
                }
            }

            if (shapeCount != 0)
            {
                combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The text animation tab at position 3 is shown only when IDC_IsExistTextTab exists and is
        /// non-zero; only then are its lists filled and values set.
        /// </summary>
        private bool InitTextAnimationTab(Tab tab)
        {
            if (!this.Set.ItemExist((int)ItemId.IDC_IsExistTextTab))
            {
                return false;
            }

            if (this.Set.GetUInt((int)ItemId.IDC_IsExistTextTab) == 0)
            {
                return false;
            }

            // Group unit.
            TabItem textAnimationTabItem = tab.GetAt(3);

            if (textAnimationTabItem == null)
            {
                return false;
            }

            textAnimationTabItem.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            this.InitTextDataCtrl();
            this.SetTextDataCtrl();

            return true;
        }

        /// <summary>
        /// The seven group unit captions are selected directly by the stored IDC_GroupUnit value
        /// and compared with AnimationParaBuildType values, so their order must follow those
        /// values.
        /// </summary>
        private void InitTextDataCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_GroupUnit.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_Asawhole")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_Allatonce")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_NthLevel1")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_NthLevel2")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_NthLevel3")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_NthLevel4")));
            combo.Add(new Data(this.Engine.StringManager.GetString("IDS_NthLevel5")));
        }

        /// <summary>
        /// The stored group unit is used directly as the combo position, and the auto-start time is
        /// copied into the spin; missing items leave the controls untouched.
        /// </summary>
        private void SetTextDataCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_GroupUnit.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_AutoStartSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }


            // Group unit.
            if (this.Set.ItemExist((int)ItemId.IDC_GroupUnit))
            {
                combo.SelectedIndex = (int)this.Set.GetUInt((int)ItemId.IDC_GroupUnit);
            }

            // Auto start time.
            if (this.Set.ItemExist((int)ItemId.IDC_AutoStartSpin))
            {
                spin.Value = this.Set.GetFloat((int)ItemId.IDC_AutoStartSpin);
            }
        }

        /// <summary>
        /// The stored tab type names a tab id, and the Effect type opens the audio tab when that
        /// tab was made visible. The loop counts every child, hidden or not, until it finds a
        /// visible tab with that id, so the count is a true child position. If no match is found,
        /// the first tab opens.
        /// </summary>
        private void InitActiveTab(Tab tab, bool isAudioPlay)
        {
            // Find the tabitem to show.
            int eventType = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_AnimationTab))
            {
                eventType = this.Set.GetUInt((int)ItemId.IDC_AnimationTab);
            }

            string tabItemId = "IDC_AnimationEffectTab";

            switch (eventType)
            {
                case (int)HslDef.AnimationTabType.Effect:

                    if (isAudioPlay)
                    {
                        tabItemId = "IDC_AnimationAudioPlayTab";
                    }
                    else
                    {
                        tabItemId = "IDC_AnimationEffectTab";
                    }

                    break;

                case (int)HslDef.AnimationTabType.Timing:
                    tabItemId = "IDC_AnimationTimingTab";
                    break;

                case (int)HslDef.AnimationTabType.AudioPlay:
                    tabItemId = "IDC_AnimationAudioPlayTab";
                    break;

                case (int)HslDef.AnimationTabType.TextGroup:
                    tabItemId = "IDC_AnimationTextAnimationTab";
                    break;

                default:
                    break;
            }

            int visibleIndex = 0;

            foreach (Widget child in tab.Children)
            {
                TabItem item = child as TabItem;

                if (item.Visibility == Talretec.Foundation.Interface.AttrType.Visibility.Visible && item.Id == tabItemId)
                {
                    break;
                }

                ++visibleIndex;
            }

            if (tab.Children.Count <= visibleIndex)
            {
                // Default item.
                visibleIndex = 0;
            }

            tab.SelectedIndex = visibleIndex;
        }

        /// <summary>
        /// The audio start and end selections and their number spins are bound to their Set items;
        /// the change handlers added later only toggle the spins' enabled state.
        /// </summary>
        private void SetupBinderAudioPlayTab()
        {
            // Bind.
            // Audio play.
            ITalretecSelectEditable combo = this.Find(ItemId.IDC_AudioStart.ToString(), true) as ITalretecSelectEditable;

            if (combo != null)
            {
                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_AudioStart, 6);
            }

            ITalretecNumberEditable edit = this.Find(ItemId.IDC_AudioAfterTime.ToString(), true) as ITalretecNumberEditable;

            if (edit != null)
            {
                Binder.BindNumberEdit(edit, this.Set, (int)ItemId.IDC_AudioAfterTime, 10);
            }

            // Audio end.
            ITalretecSelectEditable endCombo = this.Find(ItemId.IDC_AudioEndClick.ToString(), true) as ITalretecSelectEditable;

            if (endCombo != null)
            {
                Binder.BindSelect(endCombo, this.Set, (int)ItemId.IDC_AudioEndClick, 6);
            }

            ITalretecNumberEditable endEdit = this.Find(ItemId.IDC_AudioEndAfterPage.ToString(), true) as ITalretecNumberEditable;

            if (endEdit != null)
            {
                Binder.BindNumberEdit(endEdit, this.Set, (int)ItemId.IDC_AudioEndAfterPage, 8);
            }
        }

        /// <summary>
        /// Only the control for the stored effect type is bound. Color, size and opacity have no
        /// binding here and are written by their handlers or by OnOK. The text unit and text delay
        /// are bound whatever the effect type.
        /// </summary>
        private void SetupBinderEffectTab()
        {
            // Bind.
            if (this.Set.ItemExist((int)ItemId.IDC_EffectType))
            {
                int eventType = this.Set.GetUInt((int)ItemId.IDC_EffectType);

                switch (eventType)
                {
                    case (int)HslDef.AnimationEffectType.DirectionInOut:
                        {
                            // Direction in & out.
                            ITalretecSelectEditable combo = this.Find(ItemId.IDC_Direction.ToString(), true) as ITalretecSelectEditable;

                            if (combo != null)
                            {
                                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_Direction, 6);
                            }
                        }
                        break;

                    case (int)HslDef.AnimationEffectType.FontName:
                        {
                            // Font change.
                            ITalretecTextEditable textCombo = this.Find(ItemId.IDC_FontName.ToString(), true) as ITalretecTextEditable;

                            if (textCombo != null)
                            {
                                Binder.BindEdit(textCombo, this.Set, (int)ItemId.IDC_FontName, false);
                            }
                        }
                        break;

                    case (int)HslDef.AnimationEffectType.FontStyle:
                        {
                            // Font style.
                            ITalretecSelectEditable combo = this.Find(ItemId.IDC_FontStyle.ToString(), true) as ITalretecSelectEditable;

                            if (combo != null)
                            {
                                Binder.BindSelect(combo, this.Set, (int)ItemId.IDC_FontStyle, 6);
                            }
                        }
                        break;

                    case (int)HslDef.AnimationEffectType.Spin:
                        {
                            ITalretecNumberEditable edit = this.Find(ItemId.IDC_RotationSpin.ToString(), true) as ITalretecNumberEditable;

                            if (edit != null)
                            {
                                Binder.BindNumberEdit(edit, this.Set, (int)ItemId.IDC_RotationSpin, 8);
                            }
                        }
                        break;

                    default:
                        break;
                }
            }

            ITalretecSelectEditable textAnimationCombo = this.Find(ItemId.IDC_TextAnimation.ToString(), true) as ITalretecSelectEditable;

            if (textAnimationCombo != null)
            {
                Binder.BindSelect(textAnimationCombo, this.Set, (int)ItemId.IDC_TextAnimation, 6);
            }

            ITalretecNumberEditable textDelayEdit = this.Find(ItemId.IDC_TextDelay.ToString(), true) as ITalretecNumberEditable;

            if (textDelayEdit != null)
            {
                Binder.BindNumberEdit(textDelayEdit, this.Set, (int)ItemId.IDC_TextDelay, 10);
            }
        }

        private void SetupBinderTimingTab()
        {
            // Start.
            ITalretecSelectEditable startCombo = this.Find(ItemId.IDC_Start.ToString(), true) as ITalretecSelectEditable;

            if (startCombo != null)
            {
                Binder.BindSelect(startCombo, this.Set, (int)ItemId.IDC_Start, 6);
            }

            ITalretecNumberEditable delayEdit = this.Find(ItemId.IDC_Delay.ToString(), true) as ITalretecNumberEditable;

            if (delayEdit != null)
            {
                Binder.BindNumberEdit(delayEdit, this.Set, (int)ItemId.IDC_Delay, 10);
            }

            // Speed.
            ITalretecSelectEditable speedCombo = this.Find("IDC_PlayTime", true) as ITalretecSelectEditable;

            if (speedCombo != null)
            {
                // The speed combo's selection is bound to IDC_Duration; OnOK then overwrites that
                // item from the chosen position or the typed seconds.
                Binder.BindSelect(speedCombo, this.Set, (int)ItemId.IDC_Duration, 6);
            }

            // Link.
            ITalretecSelectEditable linkCombo = this.Find(ItemId.IDC_StartEffectCombo.ToString(), true) as ITalretecSelectEditable;

            if (linkCombo != null)
            {
                Binder.BindSelect(linkCombo, this.Set, (int)ItemId.IDC_StartEffectCombo, 6);
            }

            // Start effect.
            ITalretecSelectEditable startEffectCombo = this.Find(ItemId.IDC_StartAnimation.ToString(), true) as ITalretecSelectEditable;

            if (startEffectCombo != null)
            {
                Binder.BindSelect(startEffectCombo, this.Set, (int)ItemId.IDC_StartAnimation, 6);
            }

            // Wingding.
            ITalretecCheckable renverseCheck = this.Find(ItemId.IDC_WingdingCheck.ToString(), true) as ITalretecCheckable;

            if (renverseCheck != null)
            {
                Binder.BindCheck(renverseCheck, this.Set, (int)ItemId.IDC_WingdingCheck, false);
            }
        }

        private void SetupBinderTextAnimationTab()
        {
            // Bind.
            // Text group unit.
            ITalretecSelectEditable groupUnitCombo = this.Find(ItemId.IDC_GroupUnit.ToString(), true) as ITalretecSelectEditable;

            if (groupUnitCombo != null)
            {
                Binder.BindSelect(groupUnitCombo, this.Set, (int)ItemId.IDC_GroupUnit, 6);
            }

            // Auto start.
            ITalretecCheckable autoCheck = this.Find(ItemId.IDC_AutoStart.ToString(), true) as ITalretecCheckable;

            if (autoCheck != null)
            {
                Binder.BindCheck(autoCheck, this.Set, (int)ItemId.IDC_AutoStart, false);
            }

            ITalretecNumberEditable autoEdit = this.Find(ItemId.IDC_AutoStartSpin.ToString(), true) as ITalretecNumberEditable;

            if (autoEdit != null)
            {
                Binder.BindNumberEdit(autoEdit, this.Set, (int)ItemId.IDC_AutoStartSpin, 10);
            }

            // Shape animation.
            ITalretecCheckable shapeCheck = this.Find(ItemId.IDC_ShapeAnimation.ToString(), true) as ITalretecCheckable;

            if (shapeCheck != null)
            {
                Binder.BindCheck(shapeCheck, this.Set, (int)ItemId.IDC_ShapeAnimation, false);
            }

            // Verse check.
            ITalretecCheckable reverseCheck = this.Find(ItemId.IDC_Reverse.ToString(), true) as ITalretecCheckable;

            if (reverseCheck != null)
            {
                Binder.BindCheck(reverseCheck, this.Set, (int)ItemId.IDC_Reverse, false);
            }
        }

        private void InitCommandingAudioPlayTab()
        {
            // Set commanding function.
            // Audio start.
            Radio audioStartRadio = this.Find(ItemId.IDC_AudioStart.ToString(), true) as Radio;

            if (audioStartRadio != null)
            {
                audioStartRadio.Commanding += new EventHandler(this.audioStartRadio_Commanding);
            }

            // Audio end.
            Radio audioEndRadio = this.Find(ItemId.IDC_AudioEndClick.ToString(), true) as Radio;

            if (audioEndRadio != null)
            {
                audioEndRadio.Commanding += new EventHandler(this.audioEndRadio_Commanding);
            }
        }

        /// <summary>
        /// Handlers are attached only to controls that exist in the layout; controls of effect
        /// types that are not shown simply have their handlers unused.
        /// </summary>
        private void InitCommandingEffectTab()
        {
            // Set commanding function.
            ColorPicker colorPicker = this.Find("IDC_ColorPicker", true) as ColorPicker;

            if (colorPicker != null)
            {
                colorPicker.CurrentColorChanged += new EventHandler(this.ColorPicker_CurrentColorChanged);
            }

            ColorPicker firstPicker = this.Find(ItemId.IDC_ColorFirstPicker.ToString(), true) as ColorPicker;

            if (firstPicker != null)
            {
                firstPicker.CurrentColorChanged += new EventHandler(this.ColorPicker_CurrentColorFirstChanged);
            }

            ColorPicker secondPicker = this.Find(ItemId.IDC_ColorSecondPicker.ToString(), true) as ColorPicker;

            if (secondPicker != null)
            {
                secondPicker.CurrentColorChanged += new EventHandler(this.ColorPicker_CurrentColorSecondChanged);
            }

            Combo textAnimationCombo = this.Find(ItemId.IDC_TextAnimation.ToString(), true) as Combo;

            if (textAnimationCombo != null)
            {
                textAnimationCombo.Commanding += new EventHandler(this.textAnimationCombo_Commanding);
            }

            Combo soundCombo = this.Find("IDC_Sound", true) as Combo;

            if (soundCombo != null)
            {
                soundCombo.Commanding += new System.EventHandler(this.SoundCombo_Commanding);
            }

            // Font style.
            Combo styleCombo = this.Find(ItemId.IDC_FontStyle.ToString(), true) as Combo;

            if (styleCombo != null)
            {
                styleCombo.Commanding += new EventHandler(this.fontStyleCombo_Commanding);
            }

            Combo fontSize = this.Find(ItemId.IDC_FontSize.ToString(), true) as Combo;

            if (fontSize != null)
            {
                fontSize.Commanding += new EventHandler(this.fontSizeCombo_Commanding);
            }

            Combo fontSizeCombo = this.Find(ItemId.IDC_FontSizeStyle.ToString(), true) as Combo;

            if (fontSizeCombo != null)
            {
                fontSizeCombo.Commanding += new EventHandler(this.fontSizeStyleCombo_Commanding);
            }

            Combo opacityCombo = this.Find(ItemId.IDC_Opacity.ToString(), true) as Combo;

            if (opacityCombo != null)
            {
                opacityCombo.Commanding += new EventHandler(this.OpacityCombo_Commanding);
            }

            Combo rotationCombo = this.Find(ItemId.IDC_RotationCombo.ToString(), true) as Combo;

            if (rotationCombo != null)
            {
                rotationCombo.Commanding += new EventHandler(this.RotationCombo_Commanding);
            }

            Spin rotationSpin = this.Find(ItemId.IDC_RotationSpin.ToString(), true) as Spin;

            if (rotationSpin != null)
            {
                rotationSpin.Commanding += new EventHandler(this.RotationSpin_Commanding);
            }
        }

        /// <summary>
        /// The start-mode radio re-runs the timing enable rules, and the repeat combo writes its
        /// count and type into Set.
        /// </summary>
        private void InitCommandingTimingTab()
        {
            // Start animation
            Radio startAniRadio = this.Find(ItemId.IDC_StartAnimation.ToString(), true) as Radio;

            if (startAniRadio != null)
            {
                startAniRadio.Commanding += new EventHandler(this.startAnimationRadio_Commanding);
            }

            // Repeat.
            Combo repeatCombo = this.Find(ItemId.IDC_Repeat.ToString(), true) as Combo;

            if (repeatCombo != null)
            {
                repeatCombo.Commanding += new EventHandler(this.repeatCombo_Commanding);
            }
        }

        private void InitCommandingTextAnimationTab()
        {
            Check autoCheck = this.Find(ItemId.IDC_AutoStart.ToString(), true) as Check;

            if (autoCheck != null)
            {
                autoCheck.Commanding += new EventHandler(this.autoCheck_Commanding);
            }

            Combo textLevelCombo = this.Find(ItemId.IDC_GroupUnit.ToString(), true) as Combo;

            if (textLevelCombo != null)
            {
                textLevelCombo.Commanding += new System.EventHandler(this.textGroupUnitCombo_Commanding);
            }
        }

        private void EnableControlsAudioPlayTab()
        {
            this.EnableControlsAudioPlayStart();
            this.EnableControlsAudioPlayEnd();
        }

        private void EnableControlsEffectTab()
        {
            this.EnableControlsSound();

            // TextAnimation.
            this.EnableControlsTextAnimation();
            this.EnableControlsTextDelay(false);

            // Path rotation.
            this.EnableControlsPathRotationCtrl();
        }

        private void EnableControlsTimingTab()
        {
            // Speed.
            this.EnableControlsSpeedCtrl();

            // Effect Start.
            this.EnableControlsLinkCtrl();

            // Repeat.
            this.EnableControlsRepeatCtrl();

            // Reverse.
            this.EnableControlsReverseCtrl();
        }

        private void EnableControlsTextAnimationTab()
        {
            this.EnableColtrolsTextCtrl();
        }

        /// <summary>
        /// The after-time spin is enabled only while the DistinctClicked start option is selected.
        /// </summary>
        private void EnableControlsAudioPlayStart()
        {
            ITalretecSelectable combo = this.Find(ItemId.IDC_AudioStart.ToString(), true) as ITalretecSelectable;
            Spin spin = this.Find(ItemId.IDC_AudioAfterTime.ToString(), true) as Spin;

            if (combo != null && spin != null)
            {
                if (combo.SelectedIndex == (int)HslDef.AnimationEffectAudioPlay.DistinctClicked)
                {
                    spin.IsEnabled = true;
                }
                else
                {
                    spin.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// The after-page spin is enabled only while the SlideShowEnd stop option is selected.
        /// </summary>
        private void EnableControlsAudioPlayEnd()
        {
            ITalretecSelectable combo = this.Find(ItemId.IDC_AudioEndClick.ToString(), true) as ITalretecSelectable;
            Spin spin = this.Find(ItemId.IDC_AudioEndAfterPage.ToString(), true) as Spin;

            if (combo != null && spin != null)
            {
                if (combo.SelectedIndex == (int)HslDef.AnimationEffectAudioStop.SlideShowEnd)
                {
                    spin.IsEnabled = true;
                }
                else
                {
                    spin.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Only ever disables: when the effect has audio (IDC_ExistAudio non-zero), the sound combo
        /// and its label are turned off; otherwise their state from the layout is kept.
        /// </summary>
        private void EnableControlsSound()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            Label label = this.Find("IDC_SoundLabel", true) as Label;

            if (label == null)
            {
                return;
            }

            if (this.Set.GetUInt((int)ItemId.IDC_ExistAudio) != 0)
            {
                combo.IsEnabled = false;
                label.IsEnabled = false;
            }
        }

        /// <summary>
        /// The unit combo and its label stay enabled only when both text flags exist in Set and
        /// each equals the value tested here; in every other case both are disabled.
        /// </summary>
        private void EnableControlsTextAnimation()
        {
            Combo combo = this.Find(ItemId.IDC_TextAnimation.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            Label label = this.Find("IDC_TextAnimationLabel", true) as Label;

            if (label == null)
            {
                return;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_IsExistText) && this.Set.ItemExist((int)ItemId.IDC_IsTextAnimation))
            {
                if (this.Set.GetUInt((int)ItemId.IDC_IsExistText) != (int)HslDef.AnimationCanTextAnimation.Can ||
                    this.Set.GetUInt((int)ItemId.IDC_IsTextAnimation) != (int)HslDef.AnimationIsExistText.Exist)
                {
                    combo.IsEnabled = false;
                    label.IsEnabled = false;
                }
            }
            else
            {
                combo.IsEnabled = false;
                label.IsEnabled = false;
            }
        }

        /// <summary>
        /// With no unit or the All unit selected, the delay is forced to 0 and disabled. Word and
        /// Char units enable it, relabel it, and use a seconds unit when IDC_TextDelayType is 0 or
        /// no unit otherwise. The isInit flag is true only from the unit combo's handler; it then
        /// resets the delay to 0.5 or 10.
        /// </summary>
        private void EnableControlsTextDelay(bool isInit)
        {
            Combo combo = this.Find(ItemId.IDC_TextAnimation.ToString(), true) as Combo;
            Label label = this.Find(ItemId.IDC_TextDelayType.ToString(), true) as Label;
            Spin spin = this.Find(ItemId.IDC_TextDelay.ToString(), true) as Spin;

            if (combo != null && spin != null && label != null)
            {
                if (combo.SelectedIndex == -1 || combo.SelectedIndex == (int)HslDef.TextAnimationUnit.textAnimationUnitAll)
                {
                    spin.Value = 0;
                    this.Set.SetFloat((int)ItemId.IDC_TextDelay, 10, 0);
                    spin.IsEnabled = false;
                    label.IsEnabled = false;
                }
                else
                {
                    spin.IsEnabled = true;
                    label.IsEnabled = true;

                    if (combo.SelectedIndex == (int)HslDef.TextAnimationUnit.textAnimationUnitWord)
                    {
                        label.Caption = this.Engine.StringManager.GetString("IDS_TextDelayWord");
                    }
                    else if (combo.SelectedIndex == (int)HslDef.TextAnimationUnit.textAnimationUnitChar)
                    {
                        label.Caption = this.Engine.StringManager.GetString("IDS_TextDelayLetter");
                    }

                    int unit = 0;

                    if (this.Set.ItemExist((int)ItemId.IDC_TextDelayType))
                    {
                        unit = (int)this.Set.GetUInt((int)ItemId.IDC_TextDelayType);
                    }

                    if (unit == 0)
                    {
                        if (isInit)
                        {
                            spin.Value = 0.5;
                            this.Set.SetFloat((int)ItemId.IDC_TextDelay, 10, 0.5f);
                        }

                        spin.Unit = UnitType.Second;
                    }
                    else
                    {
                        if (isInit)
                        {
                            spin.Value = 10d;
                            this.Set.SetFloat((int)ItemId.IDC_TextDelay, 10, 10);
                        }

                        spin.Unit = UnitType.None;
                    }
                }
            }
        }

        /// <summary>
        /// Despite being part of the enable pass, this sets the check's checked state from Set,
        /// treating a missing item as unchecked.
        /// </summary>
        private void EnableControlsPathRotationCtrl()
        {
            ITalretecCheckable check = this.Find(ItemId.IDC_AnimationOptionPathRotationCheck.ToString(), true) as ITalretecCheckable;

            if (check == null)
            {
                return;
            }

            int isEnable = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_AnimationOptionPathRotationCheck))
            {
                isEnable = this.Set.GetUInt((int)ItemId.IDC_AnimationOptionPathRotationCheck);
            }

            check.IsChecked = isEnable != 0;
        }

        /// <summary>
        /// Each of these four rules reads its own flag from Set, and a missing flag counts as
        /// disabled.
        /// </summary>
        private void EnableControlsSpeedCtrl()
        {
            Combo combo = this.Find("IDC_PlayTime", true) as Combo;

            if (combo == null)
            {
                return;
            }

            int isEnable = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_IsSpeedEnable))
            {
                isEnable = this.Set.GetUInt((int)ItemId.IDC_IsSpeedEnable);
            }

            combo.IsEnabled = isEnable != 0;
        }

        private void EnableControlsRepeatCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_Repeat.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            int isEnable = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_IsRepeatEnable))
            {
                isEnable = this.Set.GetUInt((int)ItemId.IDC_IsRepeatEnable);
            }

            combo.IsEnabled = isEnable != 0;
        }

        private void EnableControlsReverseCtrl()
        {
            Check check = this.Find(ItemId.IDC_WingdingCheck.ToString(), true) as Check;

            if (check == null)
            {
                return;
            }

            int isEnable = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_IsReverseEnable))
            {
                isEnable = this.Set.GetUInt((int)ItemId.IDC_IsReverseEnable);
            }

            check.IsEnabled = isEnable != 0;
        }

        /// <summary>
        /// The link combo is enabled only when the stored start mode is PreviousEffect.
        /// </summary>
        private void EnableControlsLinkCtrl()
        {
            Combo combo = this.Find(ItemId.IDC_StartEffectCombo.ToString(), true) as Combo;

            if (combo == null)
            {
                return;
            }

            if (this.Set.ItemExist((int)ItemId.IDC_StartAnimation) &&
                this.Set.GetUInt((int)ItemId.IDC_StartAnimation) == (int)HslDef.AnimationEventStartType.PreviousEffect)
            {
                combo.IsEnabled = true;
                return;
            }

            combo.IsEnabled = false;
        }

        /// <summary>
        /// Unknown values, including the -1 used for a missing group unit, fall back to Asawhole,
        /// which disables both auto-start and reverse.
        /// </summary>
        private ParaBuildType GetParaBuildType(int paraBuildType)
        {
            switch (paraBuildType)
            {
                case (int)HslDef.AnimationParaBuildType.Asawhole:
                    return ParaBuildType.Asawhole;

                case (int)HslDef.AnimationParaBuildType.Allatonce:
                    return ParaBuildType.Allatonce;

                case (int)HslDef.AnimationParaBuildType.FirstLevel:
                case (int)HslDef.AnimationParaBuildType.SecondLevel:
                case (int)HslDef.AnimationParaBuildType.ThirdLevel:
                case (int)HslDef.AnimationParaBuildType.FourthLevel:
                case (int)HslDef.AnimationParaBuildType.FifthLevel:
                    return ParaBuildType.NthLevel;

                default:
                    return ParaBuildType.Asawhole;
            }
        }

        /// <summary>
        /// All four controls must exist. The auto-start spin follows the stored auto-start flag,
        /// and the shape check follows IDC_IsFillLine. Auto-start is enabled only for level units,
        /// and reverse for any unit except as-a-whole. For example, Allatonce gives auto off and
        /// reverse on, while a level unit gives both on.
        /// </summary>
        private void EnableColtrolsTextCtrl()
        {
            Check autoCheck = this.Find(ItemId.IDC_AutoStart.ToString(), true) as Check;

            if (autoCheck == null)
            {
                return;
            }

            Check shapeCheck = this.Find(ItemId.IDC_ShapeAnimation.ToString(), true) as Check;

            if (shapeCheck == null)
            {
                return;
            }

            Check reverseCheck = this.Find(ItemId.IDC_Reverse.ToString(), true) as Check;

            if (reverseCheck == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_AutoStartSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            // Auto start.
            if (this.Set.ItemExist((int)ItemId.IDC_AutoStart))
            {
                spin.IsEnabled = this.Set.GetUInt((int)ItemId.IDC_AutoStart) != 0;
            }

            // Shape animation.
            int isFillLine = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_IsFillLine))
            {
                isFillLine = (int)this.Set.GetUInt((int)ItemId.IDC_IsFillLine);
            }

            if (isFillLine != 0)
            {
                shapeCheck.IsEnabled = true;
            }
            else
            {
                shapeCheck.IsEnabled = false;
            }

            // Auto start and reverse.
            int paraBuildType = -1;

            if (this.Set.ItemExist((int)ItemId.IDC_GroupUnit))
            {
                paraBuildType = (int)this.Set.GetUInt((int)ItemId.IDC_GroupUnit);
            }

            autoCheck.IsEnabled = this.GetParaBuildType(paraBuildType) == ParaBuildType.NthLevel ? true : false;
            reverseCheck.IsEnabled = this.GetParaBuildType(paraBuildType) != ParaBuildType.Asawhole ? true : false;
        }

        /// <summary>
        /// Checking auto-start enables the spin and resets it to 0; unchecking only disables it and
        /// keeps the value.
        /// </summary>
        private void EnableColtrolsTextAutoStartCtrl()
        {
            ITalretecCheckable autoCheck = this.Find(ItemId.IDC_AutoStart.ToString(), true) as ITalretecCheckable;

            if (autoCheck == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_AutoStartSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            bool? check = autoCheck.IsChecked;
            bool bChecked = true;

            if (check == bChecked)
            {
                spin.IsEnabled = true;
                spin.Value = 0;
            }
            else
            {
                spin.IsEnabled = false;
            }
        }

        /// <summary>
        /// All three sound items are cleared first, so only the newly chosen kind remains in Set.
        /// The total count is three fixed entries plus built-in plus user sounds. For example, with
        /// 2 user and 10 built-in sounds the total is 15: positions 2-3 are files, 4-13 are
        /// built-in index position-4, and 14 opens the file chooser.
        /// </summary>
        private void OnSelectComboSound(int index)
        {
            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame == null)
            {
                return;
            }

            this.Set.RemoveItem((int)ItemId.IDC_SoundType);
            this.Set.RemoveItem((int)ItemId.IDC_SoundIndex);
            this.Set.RemoveItem((int)ItemId.IDC_SoundFilePath);

            // No sound.
            if (index == 0)
            {
                this.Set.SetUInt((int)ItemId.IDC_SoundType, 6, (int)HslDef.AnimationSoundType.NoSound);
                return;
            }

            // Stop previous sound.
            if (index == 1)
            {
                this.Set.SetUInt((int)ItemId.IDC_SoundType, 6, (int)HslDef.AnimationSoundType.StopPreSound);
                return;
            }

            // User sound.
            if (index > 1)
            {
                HslSoundList soundList = docFrame.GetSoundList();

                if (soundList != null)
                {
                    int totalCount = 3;
                    totalCount += soundList.GetSoundListCount();
                    int userSoundCount = 0;
                    userSoundCount = soundList.GetUserSoundCount();
                    totalCount += userSoundCount;

                    // User selected file.
                    if (index < userSoundCount + 2)
                    {
                        Combo combo = this.Find("IDC_Sound", true) as Combo;

                        if (combo != null)
                        {
                            this.Set.SetUInt((int)ItemId.IDC_SoundType, 6, (int)HslDef.AnimationSoundType.SoundFromFile);
                            // The stored path is the text of the selected combo item, which is the
                            // user sound name shown there.
                            this.Set.SetString((int)ItemId.IDC_SoundFilePath, combo.ItemsSource.GetAt(combo.SelectedIndex).ToString());
                        }
                    }
                    else if (index < totalCount - 1)
                    {
                        // Built-in sound.
                        this.Set.SetUInt((int)ItemId.IDC_SoundType, 6, (int)HslDef.AnimationSoundType.SoundBuiltIn);
                        this.Set.SetUInt((int)ItemId.IDC_SoundIndex, 6, index - userSoundCount - 2);
                    }
                    else if (index == totalCount - 1)
                    {
                        // Select other.
                        this.SelectOtherSound();
                    }
                }
            }
        }

        /// <summary>
        /// As-a-whole and all-at-once disable auto-start and its spin, uncheck auto-start and zero
        /// the spin; reverse stays enabled only for all-at-once. Every other unit enables
        /// auto-start and reverse but leaves the spin's state alone.
        /// </summary>
        private void OnSelectComboTextGroupUnit(int index)
        {
            Check autoCheck = this.Find(ItemId.IDC_AutoStart.ToString(), true) as Check;

            if (autoCheck == null)
            {
                return;
            }

            Check reverseCheck = this.Find(ItemId.IDC_Reverse.ToString(), true) as Check;

            if (reverseCheck == null)
            {
                return;
            }

            Spin spin = this.Find(ItemId.IDC_AutoStartSpin.ToString(), true) as Spin;

            if (spin == null)
            {
                return;
            }

            if (index == (int)HslDef.AnimationParaBuildType.Asawhole || index == (int)HslDef.AnimationParaBuildType.Allatonce)
            {
                autoCheck.IsEnabled = false;
                spin.IsEnabled = false;
                reverseCheck.IsEnabled = index != (int)HslDef.AnimationParaBuildType.Asawhole ? true : false;

                autoCheck.IsChecked = false;
                spin.Value = 0;
            }
            else
            {
                autoCheck.IsEnabled = true;
                reverseCheck.IsEnabled = true;
            }
        }

        /// <summary>
        /// Asks for a sound file. A cancelled dialog, a null result, a file that is not a sound
        /// file, or a missing sound list falls back to position 0. An accepted file is added to the
        /// document's sound list, the whole combo is rebuilt so the cached names include it, and
        /// only the file name is stored before SetSoundComboCtrl selects it.
        /// </summary>
        private void SelectOtherSound()
        {
            Combo combo = this.Find("IDC_Sound", true) as Combo;

            if (combo == null)
            {
                return;
            }

            HslFrame docFrame = HslApp.Instance.Current;

            if (docFrame == null)
            {
                return;
            }

            Hsl.HslFileDialogManager.HslFileDialogInfo fDialog = null;

            if (Hsl.HslFileDialogManager.Instance.OnPopupDialog(Hsl.HslFileDialogManager.Type.OpenWaveSound, "",
                out fDialog, true, false, this.GetHandle(), null, null, null))
            {
                if (fDialog == null)
                {
                    combo.SelectedIndex = 0;
                    return;
                }

                string fileName = fDialog.FileName;

                // Check sound file.
                if (!Hsl.Util.HslPathUtil.IsSoundFileType(fileName))
                {
                    // Shows the file read error warning, resolved from its resource key, before
                    // falling back to no sound.
                    this.Engine.Framework.WarningMessageUsingKey("IDS_FileReadError");
                    combo.SelectedIndex = 0;
                    return;
                }

                // Match the sound file.
                HslSoundList soundList = docFrame.GetSoundList();

                if (soundList == null)
                {
                    combo.SelectedIndex = 0;
                    return;
                }

                soundList.InsertExternalSoundItem(fileName, true);
                // The combo is cleared before being refilled because InitSoundComboCtrl only
                // appends entries.
                combo.Clear();
                this.InitSoundComboCtrl();

                // Choose type: external sound file.
                this.Set.SetUInt((int)ItemId.IDC_SoundType, 6, (int)HslDef.AnimationSoundType.SoundFromFile);
                string file = System.IO.Path.GetFileName(fileName);
                this.Set.SetString((int)ItemId.IDC_SoundFilePath, file);
                this.SetSoundComboCtrl();
            }
            else
            {
                combo.SelectedIndex = 0;
            }
        }
    }
}
