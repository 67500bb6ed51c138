/*
 * Edits slide-show setup options kept in a parameter set: the show type, a page range or custom
 * show, the display monitor, pen and emphasis colors, and two stamp images with their sizes.
 * OnInitDialog fills controls from set data, binds controls to set items, attaches change
 * handlers, then sets enabled states and stamp sizes. The set is shared state: handlers write into
 * it, and the enable helpers read from it instead of from the controls. While the dialog is open,
 * handlers keep dependent controls in step: mode radios toggle groups, color pickers copy into
 * their buttons, stamp combos load images and reset sizes, and size spins keep a locked aspect
 * ratio through cached ratios. OnOK checks the page range and, after the base OK, writes the
 * colors back and turns page numbers into offsets from the first page number.
 */
namespace Hsl.Dlg
{
    /// <summary>
    /// The base dialog supplies Set, Find, Engine and the OnInitDialog and OnOK hooks used below.
    /// Controls are found by string Id and most lookups are null-checked, so a control missing from
    /// the layout usually just skips the matching step.
    /// </summary>
    internal sealed class SetupShowDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Indexes of items in the parameter set. Most member names match the control Ids passed to
        /// Find, but the set is addressed by number and the control by string, so renaming one side
        /// does not rename the other. IDC_CustomShowListData, IDC_DisplayShowMonitorListData,
        /// IDC_StartNumber, IDC_PageCount and IDC_ColorScheme are read to fill controls rather than
        /// bound to one.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_Config                      = 0,
            IDC_RepeatUntilClickEsc         = 1,
            IDC_HideAnimation               = 2,
            IDC_ShowHiddenMenu              = 3,
            IDC_PenColor                    = 4,
            IDC_ManualUpdate                = 5,
            IDC_SymmetryAll                 = 6,
            IDC_StartRadio                  = 7,
            IDC_StartSpin                   = 8,
            IDC_EndRadio                    = 9,
            IDC_EndSpin                     = 10,
            IDC_CustomShow                  = 11,
            IDC_CustomShowList              = 12,
            IDC_DisplayShowMonitorList      = 13,
            IDC_DisplayPresentator          = 14,
            IDC_ShowTypeSpeaker             = 15,
            IDC_SetupInkMode                = 16,
            IDC_Stamp1Path                  = 17,
            IDC_Stamp1List                  = 18,
            IDC_StampHeight                 = 19,
            IDC_StampWidth                  = 20,
            IDC_LockAspectRatio             = 21,
            IDC_Stamp2Path                  = 22,
            IDC_Stamp2List                  = 23,
            IDC_StampHeight2                = 24,
            IDC_StampWidth2                 = 25,
            IDC_LockAspectRatio2            = 26,
            IDC_ShowEmpasisEffect           = 27,
            IDC_EmphasisColor               = 28,
            IDC_ShowPreviewSliderMode       = 29,
            IDC_CustomShowListData          = 30,
            IDC_DisplayShowMonitorListData  = 31,
            IDC_StartNumber                 = 32,
            IDC_ColorScheme                 = 33,
            IDC_PageCount                   = 34,
            IDC_StampFolderPath             = 35
        }

        public enum SetId
        {
            Main = 0
        }

        /// <summary>
        /// Values stored in IDC_ShowTypeSpeaker and switched on in EnableShowType.
        /// ShowTypeBrowsedByIndividual is also compared, by its number 1, against IDC_SymmetryAll,
        /// where 1 is the start and end page range choice for which EnableDisplayShowCtrl enables
        /// the spins.
        /// </summary>
        private enum ShowType
        {
            ShowTypePresentedBySpeaker = 0,                 // 발표자 진행
            ShowTypeBrowsedByIndividual = (ShowTypePresentedBySpeaker + 1),       // 열람자 임의 진행
            ShowTypeBrowsedKiosk = (ShowTypeBrowsedByIndividual + 1)               // 키오스크 모드
        }

        #region

        /// <summary>
        /// Set by StampList_Commanding when the user-image file dialog is cancelled, and cleared at
        /// the start of every stamp combo change. SetStampCtrl reads it to decide between reusing
        /// the cached path and looking the path up again.
        /// </summary>
        private bool    m_IsCancelUserStamp;
        /// <summary>
        /// Last path SetStampCtrl resolved for each stamp, kept so that a cancelled file pick can
        /// show the previous image again.
        /// </summary>
        private string  m_Stamp1Path;
        private string  m_Stamp2Path;
        /// <summary>
        /// Combo index restored when the user-image file dialog is cancelled. StampList_Commanding
        /// records it for built-in choices, and SetStampCtrl reloads it from the set's list item.
        /// </summary>
        private int     m_Stamp1Index;
        private int     m_Stamp2Index;
        /// <summary>
        /// Width divided by height for each stamp, used to keep the aspect ratio while its lock box
        /// is checked. They start at 1, and InitStampRatio leaves them unchanged when either size
        /// is missing or zero.
        /// </summary>
        private double  m_StampRatio1 = 1d;
        private double  m_StampRatio2 = 1d;

        /// <summary>
        /// Combo index of the entry that asks for a user image file; indexes 0 to 9 are built-in
        /// stamps whose paths GetStampImagePath takes from Site.
        /// </summary>
        private static int StampUserType = 10;

        /// <summary>
        /// Controls kept as fields so that Dispose can detach the handlers InitCommanding attached
        /// to them; InitCommanding fills them from Find.
        /// </summary>
        private Talretec.Controls.Widgets.Radio  radioShowTypeSpeaker;
        private Talretec.Controls.Widgets.Radio  symmetryAllRadio;
        private Talretec.Controls.Widgets.Check showEmpasisEffectCheck;
        private Talretec.Controls.Widgets.Check  displayPresentatorCheck;
        private Talretec.Controls.Widgets.ColorPicker   penColorPicker;
        private Talretec.Controls.Widgets.ColorPicker   emphasisColorPicker;
        private Talretec.Controls.Widgets.Combo  stampList1;
        private Talretec.Controls.Widgets.Combo  stampList2;
        private Talretec.Controls.Widgets.Spin   widthSpin;
        private Talretec.Controls.Widgets.Spin   widthSpin2;
        private Talretec.Controls.Widgets.Spin   heightSpin;
        private Talretec.Controls.Widgets.Spin   heightSpin2;
        private Talretec.Controls.Widgets.Check  checkSpin;
        private Talretec.Controls.Widgets.Check  checkSpin2;

        #endregion

        #region Dispose

        /// <summary>
        /// Guards against running the cleanup twice; it is set only after base.Dispose has
        /// returned.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Detaches the handlers before dropping the widget references, so those controls no longer
        /// call back into this dialog. Each -= removes the handler added in InitCommanding, because
        /// delegates built from the same instance and method compare equal. The base dispose runs
        /// on both the disposing and the non-disposing path, after the local cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                this.radioShowTypeSpeaker.Commanding -= new System.EventHandler(this.ShowTypeSpeakerRadio_Commanding);
                this.symmetryAllRadio.Commanding -= new System.EventHandler(this.DisplayShowRadio_Commanding);
                this.showEmpasisEffectCheck.Commanding -= new System.EventHandler(this.ShowEmpasisEffectCheck_Commanding);
                this.penColorPicker.CurrentColorChanged -= new System.EventHandler(this.ColorPicker_CurrentColorChanged);
                this.emphasisColorPicker.CurrentColorChanged -= new System.EventHandler(this.ColorPicker_CurrentColorChanged);
                this.stampList1.Commanding -= new System.EventHandler(this.StampList_Commanding);
                this.stampList2.Commanding -= new System.EventHandler(this.StampList_Commanding);
                this.widthSpin.Commanding -= new System.EventHandler(this.StampSize_Commanding);
                this.heightSpin.Commanding -= new System.EventHandler(this.StampSize_Commanding);
                this.widthSpin2.Commanding -= new System.EventHandler(this.StampSize_Commanding);
                this.heightSpin2.Commanding -= new System.EventHandler(this.StampSize_Commanding);
                this.checkSpin.Commanding -= new System.EventHandler(this.CheckSpin_Commanding);
                this.checkSpin2.Commanding -= new System.EventHandler(this.CheckSpin2_Commanding);
                // Releases the owner reference given through Site along with the widgets.
                this.Site = null;

                this.radioShowTypeSpeaker = null;
                this.symmetryAllRadio = null;
                this.showEmpasisEffectCheck = null;
                this.penColorPicker = null;
                this.emphasisColorPicker = null;
                this.stampList1 = null;
                this.stampList2 = null;
                this.widthSpin = null;
                this.heightSpin = null;
                this.widthSpin2 = null;
                this.heightSpin2 = null;
                this.checkSpin = null;
                this.checkSpin2 = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        /// <summary>
        /// The base class loads the dialog layout named by the XML resource. Site starts null;
        /// until the owner assigns it, GetStampImagePath keeps the stored path string for built-in
        /// stamps as well.
        /// </summary>
        public SetupShowDlg(Talretec.Controls.Engine engine) : base(engine, "hshow_setup_show_dlg.xml")
        {
            this.Site = null;
        }

        /// <summary>
        /// Supplies the image path for the built-in stamp indexes 0 to 9.
        /// </summary>
        public ISetupShowDlgSite    Site { get; set; }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // InitCtrl runs before SetupBinder, so the page spins already have their range and the
            // combos already hold their entries when the binder ties them to set items.
            // InitCommanding comes after both, so nothing changed during these steps reaches the
            // handlers.
            this.InitCtrl();
            this.SetupBinder();
            this.InitCommanding();

            // Passing false keeps the stored check values in speaker mode; only a click on the
            // radio resets them.
            this.EnableShowType(false);
            // EnableDisplayShowCtrl runs after EnableCustomShowCtrl, so it decides the final
            // enabled state of the custom show list, while the custom show radio keeps the state
            // given here.
            this.EnableCustomShowCtrl();
            this.EnableDisplayShowCtrl();
            this.EnableEmphasisColorButton();

            // Ratios first come from the bound sizes; SetStampCtrl computes them again after it
            // may have replaced an unset size with the image size.
            this.InitStampRatio("IDC_StampWidth", "IDC_StampHeight", ref this.m_StampRatio1);
            this.InitStampRatio("IDC_StampWidth2", "IDC_StampHeight2", ref this.m_StampRatio2);

            // With false for the default size, stored sizes are kept unless the stored width or
            // height is -1; that side is then taken from the image.
            this.SetStampCtrl("IDC_Stamp1List", false, false);
            this.SetStampCtrl("IDC_Stamp2List", false, false);

            // Repaints both previews once SetStampCtrl has given them their image paths.
            this.DrawPreviewStamp("IDC_Stamp1List");
            this.DrawPreviewStamp("IDC_Stamp2List");

            // IDC_Config holds the index of the tab to open with; when the item is absent the tab
            // keeps the layout's default.
            if (this.Set.ItemExist((int)ItemId.IDC_Config) == true)
            {
                int         id = this.Set.GetUInt((int)ItemId.IDC_Config);
                Talretec.Controls.Widgets.Tab    tab = (this.Find("IDC_Config") as Talretec.Controls.Widgets.Tab);

                if (tab != null)
                    tab.SelectedIndex = id;
            }
        }

        /// <summary>
        /// Only the page range mode, IDC_SymmetryAll equal to 1, is checked. When the start page
        /// comes after the end page, the end spin is moved up to the start, and false stops OK so
        /// the user sees the corrected range. Example: start 7 and end 4 become start 7 and end 7,
        /// and the dialog stays open.
        /// </summary>
        protected override bool OnCheckValidateValue()
        {
            if (this.Set.GetInt((int)ItemId.IDC_SymmetryAll) == (int)ShowType.ShowTypeBrowsedByIndividual)
            {
                Talretec.Controls.Widgets.Spin   startSpin   =   (this.Find("IDC_StartSpin")     as Talretec.Controls.Widgets.Spin);
                Talretec.Controls.Widgets.Spin   endSpin     =   (this.Find("IDC_EndSpin")       as Talretec.Controls.Widgets.Spin);

                if (startSpin   != null &&
                    endSpin     != null &&
                    startSpin.Cur > endSpin.Cur)
                {
                    endSpin.Cur = startSpin.Cur;
                    // The set is updated as well as the spin, so a later read of IDC_EndSpin,
                    // including the offset step in OnOK, sees the corrected page.
                    this.Set.SetInt((int)ItemId.IDC_EndSpin,    (int)Talretec.OfficeParameter.EParamType.mProperty, (int)endSpin.Cur);

                    return false;
                }
            }

            return base.OnCheckValidateValue();
        }

        /// <summary>
        /// Three gates run before the base OK: validation, the presence of the OK button and the
        /// DRM check on that button. Any failing gate returns before the base OK and before
        /// anything is written to the set.
        /// </summary>
        protected override void OnOK()
        {
            if (this.OnCheckValidateValue() == false)
                return;

            Talretec.Controls.Widgets.DialogButton   okButton = (this.Find("IDC_Ok")   as Talretec.Controls.Widgets.DialogButton);

            if (okButton == null)
                return;

            if (this.OnCheckDRMCommand(okButton) == false)
                return;

            // Colors and page offsets are written into the set only after base.OnOK has run.
            base.OnOK();

            // The color buttons hold the colors picked in this dialog, because
            // ColorPicker_CurrentColorChanged copies each pick into them. The pen color goes back
            // as a color parameter set.
            Talretec.Controls.Widgets.ColorButton    penColorButton = (this.Find("IDC_PenColor")     as Talretec.Controls.Widgets.ColorButton);

            if (penColorButton != null)
            {
                TalretecParameterSetModule.TalretecParameterSet penColorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(penColorButton.ColorInfo);

                this.Set.SetItemSet((int)ItemId.IDC_PenColor, penColorSet);
            }

            Talretec.Controls.Widgets.ColorButton    emphasisColorButton = (this.Find("IDC_EmphasisColor")     as Talretec.Controls.Widgets.ColorButton);

            if (emphasisColorButton != null)
            {
                // The emphasis color is packed as R, G, B and a zero fourth byte, then read as one
                // integer in the machine byte order. GetColorInfo unpacks it with
                // BitConverter.GetBytes in the same order. On a little-endian machine R=0x12,
                // G=0x34, B=0x56 gives 0x00563412.
                byte[] rgbBytes = new byte[] { emphasisColorButton.ColorInfo.Argb.R, emphasisColorButton.ColorInfo.Argb.G, emphasisColorButton.ColorInfo.Argb.B, 0 };
                uint emphasisColor = System.BitConverter.ToUInt32(rgbBytes, 0);

                this.Set.SetInt((int)ItemId.IDC_EmphasisColor, (int)Talretec.OfficeParameter.EParamType.mColor, (int)emphasisColor);
            }
            // In page range mode the spins show page numbers counted from IDC_StartNumber, but the
            // set receives offsets from that first number. Example: start number 1 with spins at 3
            // and 8 stores 2 and 7.
            if (this.Set.GetInt((int)ItemId.IDC_SymmetryAll) == (int)ShowType.ShowTypeBrowsedByIndividual)
            {
                int sliderStartPageNumber = this.Set.GetInt((int)ItemId.IDC_StartSpin);

                sliderStartPageNumber = sliderStartPageNumber - this.Set.GetInt((int)ItemId.IDC_StartNumber);
                this.Set.SetInt((int)ItemId.IDC_StartSpin, (int)Talretec.OfficeParameter.EParamType.mProperty, sliderStartPageNumber);

                int sliderEndPageNumber = this.Set.GetInt((int)ItemId.IDC_EndSpin);

                sliderEndPageNumber = sliderEndPageNumber - this.Set.GetInt((int)ItemId.IDC_StartNumber);
                this.Set.SetInt((int)ItemId.IDC_EndSpin, (int)Talretec.OfficeParameter.EParamType.mProperty, sliderEndPageNumber);
            }
        }

        // 발표자 화면
        private void ShowTypeSpeakerRadio_Commanding(object sender, System.EventArgs e)
        {
            // Passes true so that a mode change made by the user also resets the check values in
            // speaker mode.
            this.EnableShowType(true);
        }

        private void DisplayShowRadio_Commanding(object sender, System.EventArgs e)
        {
            // Enables the page spins or the custom show list to match the range choice just made.
            this.EnableDisplayShowCtrl();
        }

        private void ShowEmpasisEffectCheck_Commanding(object sender, System.EventArgs e)
        {
            // Keeps the emphasis color button enabled only while the effect check box is on.
            this.EnableEmphasisColorButton();
        }

        // 발표자 도구 보기
        private void DisplayPresentatorCheck_Commanding(object sender, System.EventArgs e)
        {
            // When monitor names are listed and there are fewer than two, the check box is cleared
            // whatever answer the message gets. Answering No also opens the presenter help page
            // and then the display control panel applet through RunDll32. When the monitor list
            // item is absent, or it lists two or more names, the check stays as the user set it.
            Talretec.Controls.Widgets.Check  check = (sender as Talretec.Controls.Widgets.Check);

            if (check == null)
                return;

            if (this.Set.ItemExist((int)ItemId.IDC_DisplayShowMonitorListData) == true
                && this.Set.GetItemArray((int)ItemId.IDC_DisplayShowMonitorListData).GetCount() < 2)
            {
                if (Talretec.Controls.MessageBox.Show(this.Engine, this.Engine.StringManager.GetString("IDS_PRESENTATOR_MONITOR_COUNT"), this.Caption, Talretec.Controls.MessageBox.ButtonStyle.YesNo,
                            Talretec.Controls.MessageBox.IconStyle.Information) == Talretec.Controls.MessageBox.Result.No)
                {
                    Talretec.Controls.HelpUtil.DoDlgHelp(this.Engine, "/slide_show/presentor.htm");
                    
                    // 현재 상태에서 도움말의 표시모니터가 안뜨는 경우가 있다. 강제로 이동
                    string   program = "RunDll32.exe";
                    string   arguments = "shell32.dll Control_RunDLL desk.cpl,,3";
                    
                    // The shell call runs after the help request, so both the help and the display
                    // settings come up for the user.
                    Talretec.Controls.Native.NativeMethods.ShellExecute((System.IntPtr)0, "open", program, arguments, null, Talretec.Controls.Native.ShowCommands.SW_SHOW);

                }

                check.IsChecked = false;
            }
        }

        // 필기도구 색, 강조 효과 색
        private void ColorPicker_CurrentColorChanged(object sender, System.EventArgs e)
        {
            // Both pickers share this handler. GetButtonID maps the picker Id to its color button,
            // and the button's ColorInfo is what OnOK later writes back. An unknown picker Id
            // gives an empty button Id, and nothing changes.
            Talretec.Controls.Widgets.ColorPicker    colorPicker = (sender as Talretec.Controls.Widgets.ColorPicker);

            if (colorPicker == null)
                return;

            string  buttonID = this.GetButtonID(colorPicker.Id);

            if (string.IsNullOrEmpty(buttonID) == false)
                this.SetButtonColorInfo(buttonID, colorPicker.CurrentColor);
        }

        // 화상 마우스 포인트
        private void StampList_Commanding(object sender, System.EventArgs e)
        {
            // Handles both stamp combos and tells them apart by Id. Any Id other than
            // IDC_Stamp2List falls back to the first stamp's path item.
            Talretec.Controls.Widgets.Combo  stampList = sender as Talretec.Controls.Widgets.Combo;

            if (stampList == null)
                return;

            int     pathId = (int)ItemId.IDC_Stamp1Path;

            if (stampList.Id == "IDC_Stamp2List")
            {
                pathId = (int)ItemId.IDC_Stamp2Path;
            }

            this.m_IsCancelUserStamp = false;

            // Index 10 opens the file dialog for a user image; every other index is a built-in
            // stamp.
            if (stampList.SelectedIndex == StampUserType)
            {
                string  stampPath = this.GetUserStampPath();

                // If the user cancels the file dialog, the combo goes back to the index last
                // recorded. The flag makes SetStampCtrl reuse the cached path instead of fetching a
                // new one.
                if (string.IsNullOrEmpty(stampPath) == true)
                {
                    this.m_IsCancelUserStamp = true;

                    if (stampList.Id == "IDC_Stamp1List")
                        stampList.SelectedIndex = this.m_Stamp1Index;
                    else
                        stampList.SelectedIndex = this.m_Stamp2Index;
                }
                else
                {
                    // Only a chosen path is stored; on cancel the stored path is kept as it was.
                    this.Set.SetString(pathId, stampPath);
                }
            }
            else
            {
                // A built-in choice becomes the index to fall back to and clears the stored user
                // path, so GetStampImagePath then takes the path from Site.
                if (stampList.Id == "IDC_Stamp1List")
                    this.m_Stamp1Index = stampList.SelectedIndex;
                else
                    this.m_Stamp2Index = stampList.SelectedIndex;

                this.Set.SetString(pathId, "");
            }

            // Passing true for the default size makes the spins follow the new image's size,
            // clamped to their ranges. SetStampCtrl then computes the ratio again from those
            // sizes.
            this.SetStampCtrl(stampList.Id, this.m_IsCancelUserStamp, true);
            this.DrawPreviewStamp(stampList.Id);
        }

        /// <summary>
        /// Shared by all four size spins. With a lock box checked, the other side of that stamp
        /// comes from the cached ratio, width divided by height: a width change divides and a
        /// height change multiplies. Example: ratio 2 with width set to 300 gives height 150, and
        /// height set to 50 gives width 100. With a lock box unchecked, the ratio is taken again
        /// from the current sizes, so checking the box later keeps the shape of that moment.
        /// </summary>
        private void StampSize_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.Spin  changedSpin = sender as Talretec.Controls.Widgets.Spin;
            Talretec.Controls.Widgets.Spin  pairedSpin = null;
            int     id = 0;

            // Both lock boxes must exist, since both are read below; without them the handler
            // returns.
            if (changedSpin == null || this.checkSpin == null || this.checkSpin2 == null)
                return;

            double  value = changedSpin.Value;

            if (this.checkSpin.IsChecked.Value == true)
            {
                if (changedSpin.Id == "IDC_StampWidth")
                {
                    pairedSpin = (this.Find("IDC_StampHeight") as Talretec.Controls.Widgets.Spin);
                    if (pairedSpin != null)
                        value = changedSpin.Value / this.m_StampRatio1;

                    id = (int)ItemId.IDC_StampHeight;
                }
                else if (changedSpin.Id == "IDC_StampHeight")
                {
                    pairedSpin = (this.Find("IDC_StampWidth") as Talretec.Controls.Widgets.Spin);
                    if (pairedSpin != null)
                        value = changedSpin.Value * this.m_StampRatio1;

                    id = (int)ItemId.IDC_StampWidth;
                }
            }
            else
            {
                this.InitStampRatio("IDC_StampWidth", "IDC_StampHeight", ref this.m_StampRatio1);
            }

            // Both stamp blocks run on every change. In the block for the other stamp no Id
            // matches, so it either leaves pairedSpin alone or refreshes that stamp's ratio.
            if (this.checkSpin2.IsChecked.Value == true)
            {
                if (changedSpin.Id == "IDC_StampWidth2")
                {
                    pairedSpin = (this.Find("IDC_StampHeight2") as Talretec.Controls.Widgets.Spin);
                    if (pairedSpin != null)
                        value = changedSpin.Value / this.m_StampRatio2;

                    id = (int)ItemId.IDC_StampHeight2;
                }
                else if (changedSpin.Id == "IDC_StampHeight2")
                {
                    pairedSpin = (this.Find("IDC_StampWidth2") as Talretec.Controls.Widgets.Spin);
                    if (pairedSpin != null)
                        value = changedSpin.Value * this.m_StampRatio2;

                    id = (int)ItemId.IDC_StampWidth2;
                }
            }
            else
            {
                this.InitStampRatio("IDC_StampWidth2", "IDC_StampHeight2", ref this.m_StampRatio2);
            }

            // The derived value is clamped into the paired spin's range, and its rounded value is
            // written to the set under the paired item. Example: a range of 10 to 200 and a
            // derived 250 give 200. The shown sizes can then differ from the cached ratio, which
            // itself stays unchanged.
            if (pairedSpin != null)
            {
                value = System.Math.Min(value, pairedSpin.Max);
                value = System.Math.Max(value, pairedSpin.Min);

                pairedSpin.Value = value;

                this.Set.SetInt(id, (int)Talretec.OfficeParameter.EParamType.mProperty, (int)System.Math.Round(pairedSpin.Value));
            }
        }

        // spin value 비율 계산
        private void InitStampRatio(string widthCtrl, string heightCtrl, ref double stampRatio)
        {
            // Writes width divided by height into the given ratio field. Example: 120 by 80 gives
            // 1.5. A missing spin or a zero size returns early and keeps the previous ratio, so no
            // division by zero happens.
            Talretec.Controls.Widgets.Spin  widthSpin = (this.Find(widthCtrl) as Talretec.Controls.Widgets.Spin);
            Talretec.Controls.Widgets.Spin  heightSpin = (this.Find(heightCtrl) as Talretec.Controls.Widgets.Spin);

            if (widthSpin == null || heightSpin == null)
                return;

            if (widthSpin.Value == 0 || heightSpin.Value == 0)
                return;

            stampRatio = widthSpin.Value / heightSpin.Value;
        }

        private void CheckSpin_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.Check check = (sender as Talretec.Controls.Widgets.Check);

            if (check == null)
                return;

            // Toggling the lock box takes the ratio from the sizes shown at that moment, so
            // locking keeps those proportions.
            this.InitStampRatio("IDC_StampWidth", "IDC_StampHeight", ref this.m_StampRatio1);
        }

        private void CheckSpin2_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.Check check = (sender as Talretec.Controls.Widgets.Check);

            if (check == null)
                return;

            this.InitStampRatio("IDC_StampWidth2", "IDC_StampHeight2", ref this.m_StampRatio2);
        }

        /// <summary>
        /// Fills controls from set data only; none of these steps writes to the set.
        /// </summary>
        private void InitCtrl()
        {
            this.InitColorPicker("IDC_PenColorPicker");
            this.InitColorPicker("IDC_EmphasisColorPicker");

            // The start spin defaults to the first page and the end spin to the last page.
            this.InitSpinCtrl("IDC_StartSpin");
            this.InitSpinCtrl("IDC_EndSpin");

            this.InitCustomShowCtrl();
            this.InitDisplayShowMonitorCombo();
        }

        /// <summary>
        /// Binds each control it finds to its set item by ItemId and skips any control missing from
        /// the layout. Check boxes bind with false as the last argument. Selections and number
        /// spins bind with a parameter type, which is mProperty for all except the preview slider
        /// mode, which uses mItem.
        /// </summary>
        private void SetupBinder()
        {
            // 발표자
            Talretec.Foundation.Interface.ITalretecSelectEditable showTypeSpeakerRadio = (this.Find("IDC_ShowTypeSpeaker") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (showTypeSpeakerRadio != null)
                Talretec.Office.Dlg.Binder.BindSelect(showTypeSpeakerRadio, this.Set, (int)ItemId.IDC_ShowTypeSpeaker, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // 열람자
            Talretec.Foundation.Interface.ITalretecCheckable repeatUntilClickEsc = (this.Find("IDC_RepeatUntilClickEsc") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (repeatUntilClickEsc != null)
                Talretec.Office.Dlg.Binder.BindCheck(repeatUntilClickEsc, this.Set, (int)ItemId.IDC_RepeatUntilClickEsc, false);

            Talretec.Foundation.Interface.ITalretecCheckable hideAnimation = (this.Find("IDC_HideAnimation") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (hideAnimation != null)
                Talretec.Office.Dlg.Binder.BindCheck(hideAnimation, this.Set, (int)ItemId.IDC_HideAnimation, false);

            Talretec.Foundation.Interface.ITalretecCheckable showHiddenMenu = (this.Find("IDC_ShowHiddenMenu") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (showHiddenMenu != null)
                Talretec.Office.Dlg.Binder.BindCheck(showHiddenMenu, this.Set, (int)ItemId.IDC_ShowHiddenMenu, false);

            // 공통 옵션
            Talretec.Foundation.Interface.ITalretecCheckable setupInkMode = (this.Find("IDC_SetupInkMode") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (setupInkMode != null)
                Talretec.Office.Dlg.Binder.BindCheck(setupInkMode, this.Set, (int)ItemId.IDC_SetupInkMode, false);

            // 수동 발표
            Talretec.Foundation.Interface.ITalretecSelectEditable manualUpdateMode = (this.Find("IDC_ManualUpdate") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (manualUpdateMode != null)
                Talretec.Office.Dlg.Binder.BindSelect(manualUpdateMode, this.Set, (int)ItemId.IDC_ManualUpdate, (int)Talretec.OfficeParameter.EParamType.mProperty);

            Talretec.Foundation.Interface.ITalretecSelectEditable symmetryAll = (this.Find("IDC_SymmetryAll") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (symmetryAll != null)
                Talretec.Office.Dlg.Binder.BindSelect(symmetryAll, this.Set, (int)ItemId.IDC_SymmetryAll, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // 표시 모니터
            Talretec.Foundation.Interface.ITalretecSelectEditable displayShowMonitorList = (this.Find("IDC_DisplayShowMonitorList") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (displayShowMonitorList != null)
                Talretec.Office.Dlg.Binder.BindSelect(displayShowMonitorList, this.Set, (int)ItemId.IDC_DisplayShowMonitorList, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // 발표자 도구 보기
            Talretec.Foundation.Interface.ITalretecCheckable displayPresentator = (this.Find("IDC_DisplayPresentator") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (displayPresentator != null)
                Talretec.Office.Dlg.Binder.BindCheck(displayPresentator, this.Set, (int)ItemId.IDC_DisplayPresentator, false);

            Talretec.Foundation.Interface.ITalretecCheckable showEmpasisEffect = (this.Find("IDC_ShowEmpasisEffect") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (showEmpasisEffect != null)
                Talretec.Office.Dlg.Binder.BindCheck(showEmpasisEffect, this.Set, (int)ItemId.IDC_ShowEmpasisEffect, false);

            Talretec.Foundation.Interface.ITalretecSelectEditable showPreviewSliderMode = (this.Find("IDC_ShowPreviewSliderMode") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (showPreviewSliderMode != null)
                Talretec.Office.Dlg.Binder.BindSelect(showPreviewSliderMode, this.Set, (int)ItemId.IDC_ShowPreviewSliderMode, (int)Talretec.OfficeParameter.EParamType.mItem);

            // 순서
            Talretec.Foundation.Interface.ITalretecNumberEditable startSpin = (this.Find("IDC_StartSpin") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (startSpin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(startSpin, this.Set, (int)ItemId.IDC_StartSpin, (int)Talretec.OfficeParameter.EParamType.mProperty);

            Talretec.Foundation.Interface.ITalretecNumberEditable endSpin = (this.Find("IDC_EndSpin") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (endSpin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(endSpin, this.Set, (int)ItemId.IDC_EndSpin, (int)Talretec.OfficeParameter.EParamType.mProperty);

            Talretec.Foundation.Interface.ITalretecSelectEditable customShowList = (this.Find("IDC_CustomShowList") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (customShowList != null)
            {
                Talretec.Office.Dlg.Binder.BindSelect(customShowList, this.Set, (int)ItemId.IDC_CustomShowList, (int)Talretec.OfficeParameter.EParamType.mProperty);

                // A custom show list with no selection after binding starts at its first entry.
                if (customShowList.SelectedIndex == -1)
                    customShowList.SelectedIndex = 0;
            }

//////////stamp pen

            Talretec.Foundation.Interface.ITalretecSelectEditable stampList = (this.Find("IDC_Stamp1List") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (stampList != null)
                Talretec.Office.Dlg.Binder.BindSelect(stampList, this.Set, (int)ItemId.IDC_Stamp1List, (int)Talretec.OfficeParameter.EParamType.mProperty);

            Talretec.Foundation.Interface.ITalretecNumberEditable stampHeightSpin = (this.Find("IDC_StampHeight") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (stampHeightSpin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(stampHeightSpin, this.Set, (int)ItemId.IDC_StampHeight, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // 사이즈

            Talretec.Foundation.Interface.ITalretecNumberEditable stampWidthSpin = (this.Find("IDC_StampWidth") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (stampWidthSpin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(stampWidthSpin, this.Set, (int)ItemId.IDC_StampWidth, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // lock aspect ratio
            Talretec.Foundation.Interface.ITalretecCheckable showImageRatioCheck = (this.Find("IDC_LockAspectRatio") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (showImageRatioCheck != null)
                Talretec.Office.Dlg.Binder.BindCheck(showImageRatioCheck, this.Set, (int)ItemId.IDC_LockAspectRatio, false);

            Talretec.Foundation.Interface.ITalretecSelectEditable stampList2 = (this.Find("IDC_Stamp2List") as Talretec.Foundation.Interface.ITalretecSelectEditable);

            if (stampList2 != null)
                Talretec.Office.Dlg.Binder.BindSelect(stampList2, this.Set, (int)ItemId.IDC_Stamp2List, (int)Talretec.OfficeParameter.EParamType.mProperty);

            Talretec.Foundation.Interface.ITalretecNumberEditable stampHeight2Spin = (this.Find("IDC_StampHeight2") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (stampHeight2Spin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(stampHeight2Spin, this.Set, (int)ItemId.IDC_StampHeight2, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // 사이즈

            Talretec.Foundation.Interface.ITalretecNumberEditable stampWidth2Spin = (this.Find("IDC_StampWidth2") as Talretec.Foundation.Interface.ITalretecNumberEditable);

            if (stampWidth2Spin != null)
                Talretec.Office.Dlg.Binder.BindNumberEdit(stampWidth2Spin, this.Set, (int)ItemId.IDC_StampWidth2, (int)Talretec.OfficeParameter.EParamType.mProperty);

            // lock aspect ratio
            Talretec.Foundation.Interface.ITalretecCheckable showImageRatioCheck2 = (this.Find("IDC_LockAspectRatio2") as Talretec.Foundation.Interface.ITalretecCheckable);

            if (showImageRatioCheck2 != null)
                Talretec.Office.Dlg.Binder.BindCheck(showImageRatioCheck2, this.Set, (int)ItemId.IDC_LockAspectRatio2, false);
        }

        /// <summary>
        /// Stores each control in its field and attaches its handler. Both color pickers share one
        /// handler, as do both stamp combos and all four size spins.
        /// </summary>
        private void InitCommanding()
        {
            this.radioShowTypeSpeaker = (this.Find("IDC_ShowTypeSpeaker") as Talretec.Controls.Widgets.Radio);

            if (this.radioShowTypeSpeaker != null)
                this.radioShowTypeSpeaker.Commanding += new System.EventHandler(this.ShowTypeSpeakerRadio_Commanding);

            this.symmetryAllRadio = (this.Find("IDC_SymmetryAll") as Talretec.Controls.Widgets.Radio);

            if (this.symmetryAllRadio != null)
                this.symmetryAllRadio.Commanding += new System.EventHandler(this.DisplayShowRadio_Commanding);

            this.showEmpasisEffectCheck = (this.Find("IDC_ShowEmpasisEffect") as Talretec.Controls.Widgets.Check);

            if (this.showEmpasisEffectCheck != null)
                this.showEmpasisEffectCheck.Commanding += new System.EventHandler(this.ShowEmpasisEffectCheck_Commanding);

            this.displayPresentatorCheck = (this.Find("IDC_DisplayPresentator") as Talretec.Controls.Widgets.Check);

            if (this.displayPresentatorCheck != null)
                this.displayPresentatorCheck.Commanding += new System.EventHandler(this.DisplayPresentatorCheck_Commanding);

            this.penColorPicker = (this.Find("IDC_PenColorPicker") as Talretec.Controls.Widgets.ColorPicker);

            if (this.penColorPicker != null)
                this.penColorPicker.CurrentColorChanged += new System.EventHandler(this.ColorPicker_CurrentColorChanged);

            this.emphasisColorPicker = (this.Find("IDC_EmphasisColorPicker") as Talretec.Controls.Widgets.ColorPicker);

            if (this.emphasisColorPicker != null)
                this.emphasisColorPicker.CurrentColorChanged += new System.EventHandler(this.ColorPicker_CurrentColorChanged);

            this.stampList1 = (this.Find("IDC_Stamp1List") as Talretec.Controls.Widgets.Combo);

            if (this.stampList1 != null)
                this.stampList1.Commanding += new System.EventHandler(this.StampList_Commanding);

            this.stampList2 = (this.Find("IDC_Stamp2List") as Talretec.Controls.Widgets.Combo);

            if (this.stampList2 != null)
                this.stampList2.Commanding += new System.EventHandler(this.StampList_Commanding);

            this.widthSpin = (this.Find("IDC_StampWidth") as Talretec.Controls.Widgets.Spin);

            if (this.widthSpin != null)
                this.widthSpin.Commanding += new System.EventHandler(this.StampSize_Commanding);

            this.heightSpin = (this.Find("IDC_StampHeight") as Talretec.Controls.Widgets.Spin);

            if (this.heightSpin != null)
                this.heightSpin.Commanding += new System.EventHandler(this.StampSize_Commanding);

            this.widthSpin2 = (this.Find("IDC_StampWidth2") as Talretec.Controls.Widgets.Spin);

            if (this.widthSpin2 != null)
                this.widthSpin2.Commanding += new System.EventHandler(this.StampSize_Commanding);

            this.heightSpin2 = (this.Find("IDC_StampHeight2") as Talretec.Controls.Widgets.Spin);

            if (this.heightSpin2 != null)
                this.heightSpin2.Commanding += new System.EventHandler(this.StampSize_Commanding);

            this.checkSpin = (this.Find("IDC_LockAspectRatio") as Talretec.Controls.Widgets.Check);
            if (this.checkSpin != null)
                this.checkSpin.Commanding += new System.EventHandler(CheckSpin_Commanding);

            this.checkSpin2 = (this.Find("IDC_LockAspectRatio2") as Talretec.Controls.Widgets.Check);
            if (this.checkSpin2 != null)
                this.checkSpin2.Commanding += new System.EventHandler(CheckSpin2_Commanding);
        }

        /// <summary>
        /// Reads the mode from IDC_ShowTypeSpeaker, using 0 (speaker) when the item is absent, and
        /// sets check values and enabled states for that mode. Kiosk turns repeat on and the other
        /// checks off, then disables the group. Browsed by individual enables the checks and turns
        /// off the presenter tools and preview slider. Any other value enables everything, and with
        /// isEvent true it also resets repeat and hide animation to off and the hidden menu to on.
        /// </summary>
        private void EnableShowType(bool isEvent)
        {
            int showType = 0;

            if (this.Set.ItemExist((int)ItemId.IDC_ShowTypeSpeaker) == true)
                showType = this.Set.GetInt((int)ItemId.IDC_ShowTypeSpeaker);

            Talretec.Foundation.Interface.ITalretecCheckable repeatUntilClickEsc = (this.Find("IDC_RepeatUntilClickEsc") as Talretec.Foundation.Interface.ITalretecCheckable);
            Talretec.Foundation.Interface.ITalretecCheckable hideAnimation = (this.Find("IDC_HideAnimation") as Talretec.Foundation.Interface.ITalretecCheckable);
            Talretec.Foundation.Interface.ITalretecCheckable showHiddenMenu = (this.Find("IDC_ShowHiddenMenu") as Talretec.Foundation.Interface.ITalretecCheckable);
            Talretec.Controls.Widgets.Label penColorLabel = (this.Find("IDS_PenColor") as Talretec.Controls.Widgets.Label);
            Talretec.Controls.Widgets.ColorButton penColorButton = (this.Find("IDC_PenColor") as Talretec.Controls.Widgets.ColorButton);
            Talretec.Controls.Widgets.Radio manualUpdateRadio = (this.Find("IDC_ManualUpdate") as Talretec.Controls.Widgets.Radio);
            Talretec.Controls.Widgets.Radio timeUpdateRadio = (this.Find("IDC_UseSetTime") as Talretec.Controls.Widgets.Radio);
            Talretec.Foundation.Interface.ITalretecCheckable displayPresentator = (this.Find("IDC_DisplayPresentator") as Talretec.Foundation.Interface.ITalretecCheckable);
            Talretec.Controls.Widgets.Combo showPreviewSliderMode = (this.Find("IDC_ShowPreviewSliderMode") as Talretec.Controls.Widgets.Combo);

            switch ((ShowType)showType)
            {
                // Kiosk values are forced whatever isEvent is, so the stored choices for these
                // checks are overwritten each time this mode is shown.
                case ShowType.ShowTypeBrowsedKiosk: // 키오스크 모드               
                    if (repeatUntilClickEsc != null)
                    {
                        repeatUntilClickEsc.IsChecked = true;
                        repeatUntilClickEsc.IsEnabled = false;
                    }
                    if (hideAnimation != null)
                    {
                        hideAnimation.IsChecked = false;
                        hideAnimation.IsEnabled = false;
                    }
                    if (showHiddenMenu != null)
                    {
                        showHiddenMenu.IsChecked = false;
                        showHiddenMenu.IsEnabled = false;
                    }
                    if (penColorLabel != null)
                        penColorLabel.IsEnabled = false;
                    if (penColorButton != null)
                        penColorButton.IsEnabled = false;
                    if (manualUpdateRadio != null)
                        manualUpdateRadio.IsEnabled = false;
                    if (timeUpdateRadio != null)
                        timeUpdateRadio.IsEnabled = false;
                    if (displayPresentator != null)
                    {
                        displayPresentator.IsChecked = false;
                        displayPresentator.IsEnabled = false;
                    }
                    if (showPreviewSliderMode != null)
                        showPreviewSliderMode.IsEnabled = false;
                    break;
                case ShowType.ShowTypeBrowsedByIndividual:  // 열람자 임의 진행                        
                    if (repeatUntilClickEsc != null)
                    {
                        repeatUntilClickEsc.IsEnabled = true;
                    }
                    if (hideAnimation != null)
                    {
                        hideAnimation.IsEnabled = true;
                    }
                    if (showHiddenMenu != null)
                    {
                        showHiddenMenu.IsEnabled = true;
                    }
                    // Everything after the label itself, including the presenter tools and the
                    // preview slider, changes only when the pen color label is found.
                    if (penColorLabel != null)
                    {
                        penColorLabel.IsEnabled = true;

                        if (showHiddenMenu != null)
                            showHiddenMenu.IsEnabled = true;

                        if (penColorLabel != null)
                            penColorLabel.IsEnabled = true;

                        if (penColorButton != null)
                            penColorButton.IsEnabled = true;

                        if (manualUpdateRadio != null)
                            manualUpdateRadio.IsEnabled = true;

                        if (timeUpdateRadio != null)
                            timeUpdateRadio.IsEnabled = true;

                        if (displayPresentator != null)
                        {
                            displayPresentator.IsChecked = false;
                            displayPresentator.IsEnabled = false;
                        }
                        if (showPreviewSliderMode != null)
                            showPreviewSliderMode.IsEnabled = false;
                    }
                    break;
                // Covers speaker mode (0) and any number outside the enum.
                default:
                    if (repeatUntilClickEsc != null)
                    {
                        if (isEvent)
                            repeatUntilClickEsc.IsChecked = false;

                        repeatUntilClickEsc.IsEnabled = true;
                    }

                    if (hideAnimation != null)
                    {
                        if (isEvent)
                            hideAnimation.IsChecked = false;

                        hideAnimation.IsEnabled = true;
                    }

                    if (showHiddenMenu != null)
                    {
                        if (isEvent)
                            showHiddenMenu.IsChecked = true;

                        showHiddenMenu.IsEnabled = true;
                    }

                    if (penColorLabel != null)
                        penColorLabel.IsEnabled = true;

                    if (penColorButton != null)
                        penColorButton.IsEnabled = true;

                    if (manualUpdateRadio != null)
                        manualUpdateRadio.IsEnabled = true;

                    if (timeUpdateRadio != null)
                        timeUpdateRadio.IsEnabled = true;

                    if (displayPresentator != null)
                        displayPresentator.IsEnabled = true;

                    if (showPreviewSliderMode != null)
                        showPreviewSliderMode.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Disables the page spins and the custom show list, then enables only what the choice in
        /// IDC_SymmetryAll needs. 1 enables the start and end spins, 2 enables the custom show
        /// list, and any other value, including 0 when the item is absent, leaves all three off.
        /// </summary>
        private void EnableDisplayShowCtrl()
        {
            int style = 0;
            if (this.Set.ItemExist((int)ItemId.IDC_SymmetryAll) == true)
            {
                style = this.Set.GetInt((int)ItemId.IDC_SymmetryAll);
            }

            Talretec.Controls.Widgets.Spin startSpin = (this.Find("IDC_StartSpin") as Talretec.Controls.Widgets.Spin);
            Talretec.Controls.Widgets.Spin endSpin = (this.Find("IDC_EndSpin") as Talretec.Controls.Widgets.Spin);
            Talretec.Controls.Widgets.Combo customShowList = (this.Find("IDC_CustomShowList") as Talretec.Controls.Widgets.Combo);

            if (startSpin != null)
                startSpin.IsEnabled = false;

            if (endSpin != null)
                endSpin.IsEnabled = false;

            if (customShowList != null)
                customShowList.IsEnabled = false;

            switch (style)
            {
                case 1:
                    if (startSpin != null)
                        startSpin.IsEnabled = true;

                    if (endSpin != null)
                        endSpin.IsEnabled = true;
                    break;
                case 2:
                    if (customShowList != null)
                        customShowList.IsEnabled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The custom show radio and list are usable only when the set lists at least one custom
        /// show; a null or empty array disables both.
        /// </summary>
        private void EnableCustomShowCtrl()
        {
            bool isCustom = false;
            TalretecParameterSetModule.TalretecParameterArray customShowArr = this.Set.GetItemArray((int)ItemId.IDC_CustomShowListData);

            if (customShowArr != null && customShowArr.GetCount() > 0)
                isCustom = true;

            Talretec.Controls.Widgets.Combo customShowList = (this.Find("IDC_CustomShowList") as Talretec.Controls.Widgets.Combo);

            if (customShowList != null)
                customShowList.IsEnabled = isCustom;

            Talretec.Controls.Widgets.Radio customShowRadio = (this.Find("IDC_CustomShow") as Talretec.Controls.Widgets.Radio);

            if (customShowRadio != null)
                customShowRadio.IsEnabled = isCustom;
        }

        /// <summary>
        /// The button is enabled when IDC_ShowEmpasisEffect exists and is non-zero; when the item
        /// is absent or 0, the button is disabled.
        /// </summary>
        private void EnableEmphasisColorButton()
        {
            Talretec.Controls.Widgets.ColorButton    showEmphasisClickColorButton = (this.Find("IDC_EmphasisColor") as Talretec.Controls.Widgets.ColorButton);

            if (showEmphasisClickColorButton == null)
                return;

            bool    isEnable = false;

            if (this.Set.ItemExist((int)ItemId.IDC_ShowEmpasisEffect) == true)
                isEnable = (this.Set.GetInt((int)ItemId.IDC_ShowEmpasisEffect) == 0) ? false : true;

            showEmphasisClickColorButton.IsEnabled = isEnable;
        }

        /// <summary>
        /// Applies the scheme from IDC_ColorScheme to the picker's palette, loads the stored color
        /// for that picker, gives it the same scheme, and mirrors it into the matching button. An
        /// unknown picker Id returns after the palette step and leaves the current color and the
        /// button untouched.
        /// </summary>
        private void InitColorPicker(string id)
        {
            Talretec.Controls.Widgets.ColorPicker    cp = (this.Find(id) as Talretec.Controls.Widgets.ColorPicker);

            if (cp != null)
            {
                TalretecParameterSetModule.TalretecParameterSet colorSchemeSet = this.Set.GetItemSet((int)ItemId.IDC_ColorScheme);
                Talretec.Controls.Widgets.ColorScheme colorScheme = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(colorSchemeSet);
                this.SetColorSchemeColorPicker(cp, colorScheme);

                Talretec.Controls.Widgets.ColorInfo colorInfo = this.GetColorInfo(cp.Id);

                if (colorInfo == null)
                    return;

                colorInfo.ColorSchemeRef = colorScheme;

                cp.CurrentColor = colorInfo;

                string  buttonID = this.GetButtonID(cp.Id);

                if (string.IsNullOrEmpty(buttonID) == true)
                    return;

                this.SetButtonColorInfo(buttonID, cp.CurrentColor);
            }
        }

        /// <summary>
        /// The range covers the document's pages: Min is IDC_StartNumber, and Max is Min plus
        /// IDC_PageCount minus 1. Example: start number 1 and 12 pages give 1 to 12, with start at
        /// 1 and end at 12. A missing item leaves the layout's Min or Max as it was.
        /// </summary>
        private void InitSpinCtrl(string id)
        {
            Talretec.Controls.Widgets.Spin   spinCtrl = (this.Find(id) as Talretec.Controls.Widgets.Spin);

            if (spinCtrl == null)
                return;

            if (this.Set.ItemExist((int)ItemId.IDC_StartNumber) == true)
                spinCtrl.Min = this.Set.GetUInt((int)ItemId.IDC_StartNumber);

            if (this.Set.ItemExist((int)ItemId.IDC_PageCount) == true)
                spinCtrl.Max = spinCtrl.Min + this.Set.GetInt((int)ItemId.IDC_PageCount) - 1;

            // 시작, 끝
            if (id == "IDC_StartSpin")
            {
                spinCtrl.Cur = spinCtrl.Min;
                return;
            }

            if (id == "IDC_EndSpin")
            {
                spinCtrl.Cur = spinCtrl.Max;
                return;
            }
        }

        /// <summary>
        /// Adds one combo entry per name in IDC_CustomShowListData, in array order, so combo index
        /// i is custom show i, and selects the first entry.
        /// </summary>
        private void InitCustomShowCtrl()
        {
            Talretec.Controls.Widgets.Combo    customShowCB = (this.Find("IDC_CustomShowList") as Talretec.Controls.Widgets.Combo);

            if (customShowCB == null)
                return;

            TalretecParameterSetModule.TalretecParameterArray customShowList = this.Set.GetItemArray((int)ItemId.IDC_CustomShowListData);

            if (customShowList == null)
                return;

            int cnt = customShowList.GetCount();

            for (int i = 0; i < cnt; i++)
            {
                Talretec.Controls.Data customShow = new Talretec.Controls.Data(customShowList.GetString(i));
                customShowCB.Add(customShow);
            }
            customShowCB.SelectedIndex = 0;
        }

        /// <summary>
        /// Index 0 is the automatic choice from the string resources, and the monitor names follow
        /// it. The name at array index i therefore sits at combo index i + 1, which is the index
        /// IDC_DisplayShowMonitorList binds to.
        /// </summary>
        private void InitDisplayShowMonitorCombo()
        {
            Talretec.Controls.Widgets.Combo displayShowMonitorCB = (this.Find("IDC_DisplayShowMonitorList") as Talretec.Controls.Widgets.Combo);

            if (displayShowMonitorCB == null)
                return;

            Talretec.Controls.Data displayShowMonitorCustomShowMonitor = new Talretec.Controls.Data(HslApp.StringManager.GetString("IDS_Auto"));                
            displayShowMonitorCB.ItemsSource.Add(displayShowMonitorCustomShowMonitor);

            TalretecParameterSetModule.TalretecParameterArray displayShowMonitorCustomShowMonitorNameArray = this.Set.GetItemArray((int)ItemId.IDC_DisplayShowMonitorListData);
            int cnt = displayShowMonitorCustomShowMonitorNameArray.GetCount();

            for (int i = 0; i < cnt; i++)
            {
                Talretec.Controls.Data displayShowMonitorCustomShowMonitorName = new Talretec.Controls.Data(displayShowMonitorCustomShowMonitorNameArray.GetString(i));
                displayShowMonitorCB.Add(displayShowMonitorCustomShowMonitorName);
            }
        }

        /// <summary>
        /// Reads the stored color for a picker. The pen color comes from a color parameter set. The
        /// emphasis color comes from the packed integer that OnOK writes, with bytes 0, 1 and 2
        /// taken as red, green and blue and the fourth ignored. Other Ids return null.
        /// </summary>
        private Talretec.Controls.Widgets.ColorInfo GetColorInfo(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_PenColorPicker":
                    return Talretec.Office.Util.ParameterSetUtil.ToColorInfo(this.Set.GetItemSet((int)ItemId.IDC_PenColor));
                case "IDC_EmphasisColorPicker":
                    byte[] colorBytes = System.BitConverter.GetBytes(this.Set.GetUInt((int)ItemId.IDC_EmphasisColor));
                    return new Talretec.Controls.Widgets.ColorInfo(System.Windows.Media.Color.FromRgb(colorBytes[0], colorBytes[1], colorBytes[2]));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a picker Id to the color button that shows and keeps its color; other Ids give an
        /// empty string, which callers test for.
        /// </summary>
        private string GetButtonID(string pickerID)
        {
            switch (pickerID)
            {
                case "IDC_PenColorPicker":
                    return "IDC_PenColor";
                case "IDC_EmphasisColorPicker":
                    return "IDC_EmphasisColor";
                default:
                    return "";
            }
        }

        private void SetButtonColorInfo(string buttonID, Talretec.Controls.Widgets.ColorInfo colorInfo)
        {
            // A missing button is ignored, so the pick stays only in the picker.
            Talretec.Controls.Widgets.ColorButton    cb = (this.Find(buttonID) as Talretec.Controls.Widgets.ColorButton);

            if (cb == null)
                return;

            cb.ColorInfo = colorInfo;
        }

        /// <summary>
        /// Sets the picker's scheme, then sets its default palette to ten scheme slots: light 1,
        /// dark 1, light 2, dark 2 and accents 1 to 6. The entries are built from scheme styles
        /// rather than fixed colors.
        /// </summary>
        private void SetColorSchemeColorPicker(Talretec.Controls.Widgets.ColorPicker colorPicker, Talretec.Controls.Widgets.ColorScheme colorScheme)
        {
            if (colorPicker == null)
                return;

            colorPicker.ColorScheme = colorScheme;

            Talretec.Controls.Widgets.ColorInfo[] colorPaleteArray = new Talretec.Controls.Widgets.ColorInfo[] {
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Light1),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Dark1),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Light2),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Dark2),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent1),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent2),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent3),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent4),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent5),
            new Talretec.Controls.Widgets.ColorInfo(Talretec.Controls.Widgets.ColorSchemeStyle.Accent6)
            };

            colorPicker.SetDefaultPaletteColors(colorPaleteArray, null);
        }

        /// <summary>
        /// Resolves the stamp's image path, loads the image, sets the size spins from it when
        /// needed, refreshes the ratio and points the preview at the path. It also reloads that
        /// stamp's fallback index from the set's list item. The Id selects which stamp's spins,
        /// preview and set items are used; an Id matching neither stamp finds no spins and returns.
        /// </summary>
        private void SetStampCtrl(string id, bool isCancelUserStamp, bool isUseDefaultSize)
        {
            Talretec.Controls.Widgets.Spin   widthSpin = null;
            Talretec.Controls.Widgets.Spin   heightSpin = null;
            Lannelia.Controls.Widget.LanneliaPreviewStampImage previewStamp = null;
            int     pathId = (int)ItemId.IDC_Stamp1Path;
            int     listId = (int)ItemId.IDC_Stamp1List;
            int     widthId = (int)ItemId.IDC_StampWidth;
            int     heightId = (int)ItemId.IDC_StampHeight;

            if (id == "IDC_Stamp1List")
            {
                widthSpin = (this.Find("IDC_StampWidth") as Talretec.Controls.Widgets.Spin);
                heightSpin = (this.Find("IDC_StampHeight") as Talretec.Controls.Widgets.Spin);
                previewStamp = (this.Find("IDC_PreviewStamp1") as Lannelia.Controls.Widget.LanneliaPreviewStampImage);
                this.m_Stamp1Index = this.Set.GetInt((int)ItemId.IDC_Stamp1List);
            }
            else if (id == "IDC_Stamp2List")
            {
                widthSpin = (this.Find("IDC_StampWidth2") as Talretec.Controls.Widgets.Spin);
                heightSpin = (this.Find("IDC_StampHeight2") as Talretec.Controls.Widgets.Spin);
                previewStamp = (this.Find("IDC_PreviewStamp2") as Lannelia.Controls.Widget.LanneliaPreviewStampImage);

                pathId = (int)ItemId.IDC_Stamp2Path;
                listId = (int)ItemId.IDC_Stamp2List;
                widthId = (int)ItemId.IDC_StampWidth2;
                heightId = (int)ItemId.IDC_StampHeight2;
                this.m_Stamp2Index = this.Set.GetInt((int)ItemId.IDC_Stamp2List);
            }

            if (widthSpin == null || heightSpin == null)
                return;

            string  stampPath = null;

            // After a cancelled file pick, the path cached by the last lookup is reused, so the
            // image shown matches the index the combo went back to.
            if (this.m_IsCancelUserStamp == false)
            {
                stampPath = this.GetStampImagePath(pathId, listId);

                if (id == "IDC_Stamp1List")
                    this.m_Stamp1Path = stampPath;
                else if (id == "IDC_Stamp2List")
                    this.m_Stamp2Path = stampPath;
            }
            else
            {
                if (id == "IDC_Stamp1List")
                    stampPath = this.m_Stamp1Path;
                else if (id == "IDC_Stamp2List")
                    stampPath = this.m_Stamp2Path;
            }

            Talretec.Controls.Image image = new Talretec.Controls.Image(this.Engine, stampPath);

            if (image == null)
                return;

            // A size is taken from the image when its stored value is -1 or a default size is
            // asked for, then clamped into the spin's range. Example: an image 300 wide with a
            // width range of 10 to 200 gives 200; one 5 wide gives 10.
            if (this.Set.GetInt(widthId) == -1 || isUseDefaultSize == true)
            {
                if (widthSpin.Min <= image.Width && image.Width <= widthSpin.Max)
                {
                    widthSpin.Cur = image.Width;
                }
                else
                {
                    if (image.Width < widthSpin.Min)
                        widthSpin.Cur = widthSpin.Min;
                    if (image.Width > widthSpin.Max)
                        widthSpin.Cur = widthSpin.Max;
                }
            }

            if (this.Set.GetInt(heightId) == -1 || isUseDefaultSize == true)
            {
                if (heightSpin.Min <= image.Height && image.Height <= heightSpin.Max)
                {
                    heightSpin.Cur = image.Height;
                }
                else
                {
                    if (image.Height < heightSpin.Min)
                        heightSpin.Cur = heightSpin.Min;
                    if (image.Height > heightSpin.Max)
                        heightSpin.Cur = heightSpin.Max;
                }
            }

            // The ratio is refreshed after the spins may have changed, so the next locked edit
            // uses the new image's shape.
            if (id == "IDC_Stamp1List")
                this.InitStampRatio("IDC_StampWidth", "IDC_StampHeight", ref this.m_StampRatio1);
            else if (id == "IDC_Stamp2List")
                this.InitStampRatio("IDC_StampWidth2", "IDC_StampHeight2", ref this.m_StampRatio2);

            // The preview gets the same path the sizes were read from; DrawPreviewStamp repaints
            // it afterwards.
            if (previewStamp != null)
            {
                previewStamp.ImageFilePath = stampPath;
            }
        }

        // return value image path
        private string GetStampImagePath(int pathID, int typeID)
        {
            // Starts from the stored path string. For the built-in indexes 0 to 9, it replaces
            // that string with the Site's path when a Site is set. The user index 10, and any
            // other value, keep the stored string.
            int     stampType = this.Set.GetInt(typeID);
            string  strPath = this.Set.GetString(pathID);

            if (this.Site != null && (0 <= stampType && stampType <= 9))
                strPath = this.Site.GetStampPath(stampType);

            return strPath;
        }

        /// <summary>
        /// True only when the given set item holds the user-image index 10.
        /// </summary>
        private bool IsStampUserType(int id)
        {
            if (this.Set.GetInt(id) != StampUserType)
                return false;

            return true;
        }

        /// <summary>
        /// Opens the image-stamp file dialog owned by this window's handle. It returns the chosen
        /// file name, or null when the dialog reports no choice; StampList_Commanding treats null
        /// or empty as a cancel.
        /// </summary>
        private string GetUserStampPath()
        {
            HslFileDialogManager.HslFileDialogInfo info = null;
            if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.ImageStamp, "",
                                                            out info, true, false, this.GetHandle()))
            {
                return info.FileName;
            }
            return null;
        }

        /// <summary>
        /// Asks the stamp's preview control to repaint after its image path has changed; an Id
        /// matching neither stamp does nothing.
        /// </summary>
        private void DrawPreviewStamp(string id)
        {
            Lannelia.Controls.Widget.LanneliaPreviewStampImage previewStamp = null;

            if (id == "IDC_Stamp1List")
                previewStamp = (this.Find("IDC_PreviewStamp1") as Lannelia.Controls.Widget.LanneliaPreviewStampImage);
            else if (id == "IDC_Stamp2List")
                previewStamp = (this.Find("IDC_PreviewStamp2") as Lannelia.Controls.Widget.LanneliaPreviewStampImage);

            if (previewStamp != null)
            {
                previewStamp.InvalidateVisual();
            }
        }
    }
}
