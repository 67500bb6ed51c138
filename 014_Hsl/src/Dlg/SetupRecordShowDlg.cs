/*
 * Fills and binds the controls of the slide show recording settings tab, with one parameter set
 * (base.Set) as the store that every method reads and writes. OnInitDialog runs four steps in
 * order. InitCtrl fills the camera, mic, resolution and quality combos and picks their first
 * selections, SetupBinder binds the device combos and the compatible-mode check, InitCommanding
 * attaches handlers, and EnableControl decides which controls can be used. The resolution combo's
 * items and movieSizes are built together, so a combo index is also an index into movieSizes. The
 * handlers write each later choice back into the set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// 설정 다이얼로그의 슬라이드 쇼 탭
    /// </summary>
    internal sealed class SetupRecordShowDlg : ParameterSetDlg
    {
        /// <summary>
        /// Pixel sizes offered by the resolution combo, in the same order as its items;
        /// InitComboCtrlResolution adds to both together and the handlers read
        /// movieSizes[combo.SelectedIndex], so the two must stay in step.
        /// </summary>
        private List<Size> movieSizes = new List<Size>();

        #region ItemId & SetId Enumeration 

        public enum ItemId
        {
            None = -1,
            IDC_SetupRecordShowCamera = 0,
            IDC_SetupRecordShowMic = 1,
            IDC_SetupRecordShowCameraCompatibleMode = 2,
            IDC_SetupRecordResolution = 3,
            IDC_SetupRecordQuality = 4,
            IDC_SizeWidth = 5,
            IDC_SizeHeight = 6,
            IDC_ViewSizeWidth = 7,
            IDC_ViewSizeHeight = 8,
            IDC_PageSizeWidth = 9,
            IDC_PageSizeHeight = 10,
            IDC_QualityValue = 11,
            IDC_CameraList = 12,
            IDC_MicList = 13,
            IDC_ConnectCamera = 14,
            IDC_ConnectMic = 15,
        }

        public enum SetId
        {
            Main = 0,
        }

        #endregion

        public SetupRecordShowDlg(Engine engine)
            : base(engine, "hshow_setup_record_show_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The combos are filled and their first selections made before InitCommanding attaches
            // the handlers, and EnableControl runs last, after SetupBinder has bound the
            // compatible-mode check it reads.
            InitCtrl();
            SetupBinder();
            InitCommanding();
            EnableControl();
        }

        private void InitCtrl()
        {
            InitComboCameraList();
            InitComboMicList();
            InitComboCtrlResolution();
            InitComboCtrlQuality();
        }

        private void InitComboCameraList()
        {
            Combo combo = this.Find("IDC_SetupRecordShowCamera", true) as Combo;
            if (combo == null)
            {
                return;
            }

            // Camera names come from the IDC_CameraList array item; when the set has no such array
            // the combo is left empty and disabled.
            TalretecParameterSetModule.TalretecParameterArray talretecParamArray = base.Set.GetItemArray((int)ItemId.IDC_CameraList);

            if (talretecParamArray == null)
            {
                combo.IsEnabled = false;
                return;
            }

            int count = talretecParamArray.GetCount();
            for (int i = 0; i < count; i++)
            {
                combo.Add(new Data(talretecParamArray.GetString(i)));
            }
        }

        private void InitComboMicList()
        {
            Combo combo = this.Find("IDC_SetupRecordShowMic", true) as Combo;
            if (combo == null)
            {
                return;
            }

            // Same pattern as the camera list, reading the IDC_MicList array.
            TalretecParameterSetModule.TalretecParameterArray talretecParamArray = base.Set.GetItemArray((int)ItemId.IDC_MicList);

            if (talretecParamArray == null)
            {
                combo.IsEnabled = false;
                return;
            }

            int count = talretecParamArray.GetCount();
            for (int i = 0; i < count; i++)
            {
                combo.Add(new Data(talretecParamArray.GetString(i)));
            }
        }

        private void InitComboCtrlResolution()
        {
            Combo combo = this.Find("IDC_SetupRecordResolution", true) as Combo;
            if (combo == null)
            {
                return;
            }

            // All four view and page sizes are needed to work out the choices; if any is missing
            // the combo stays empty and the stored output size is not touched.
            if (!base.Set.ItemExist((int)ItemId.IDC_ViewSizeWidth) || 
                !base.Set.ItemExist((int)ItemId.IDC_ViewSizeHeight) ||
                !base.Set.ItemExist((int)ItemId.IDC_PageSizeWidth) || 
                !base.Set.ItemExist((int)ItemId.IDC_PageSizeHeight))
            {
                return;
            }

            float frameWidth = base.Set.GetFloat((int)ItemId.IDC_ViewSizeWidth);
            float frameHeight = base.Set.GetFloat((int)ItemId.IDC_ViewSizeHeight);
            float docWidth = base.Set.GetFloat((int)ItemId.IDC_PageSizeWidth);
            // Page height over page width, e.g. a 10 x 7.5 page gives 0.75 and a 16 x 9 page gives
            // 0.5625; each width below is a height divided by this ratio.
            float docAspectRatio = base.Set.GetFloat((int)ItemId.IDC_PageSizeHeight) / docWidth;

            // Candidate video heights from largest to smallest; each is offered only if both it
            // and its derived width fit inside the view size.
            int[] sizes = { 2160, 1080, 720, 480, 240 };

            for (int i = 0; i < sizes.Length; i++)
            {
                if (sizes[i] <= frameHeight)
                {
                    // With ratio 0.5625, 1080 gives 1920, 720 gives 1280 and 480 gives 853.33,
                    // rounded to 853.
                    int sizeWidth = (int)Math.Round(sizes[i] / docAspectRatio);
                    if (sizeWidth <= frameWidth)
                    {
                        // Odd widths drop one pixel, so 853 becomes 852 and 240 / 0.5625 = 426.67
                        // rounds to 427 and becomes 426; the heights in the list are already even.
                        if (sizeWidth % 2 != 0)
                        {
                            sizeWidth -= 1;
                        }

                        string s = string.Format("{0:0} x {1:0}", sizeWidth, sizes[i]);

                        combo.Add(new Data(s));
                        movieSizes.Add(new Size(sizeWidth, sizes[i]));
                    }
                }
            }

            // No candidate fit, e.g. a view height under 240, so one entry is built from the view
            // height itself; its width is rounded but not made even.
            if (combo.Count == 0)
            {
                int sizeWidth = (int)Math.Round(frameHeight / docAspectRatio);
                string s = string.Format("{0:0} x {1:0}", sizeWidth, frameHeight);
                combo.Add(new Data(s));
                movieSizes.Add(new Size(sizeWidth, frameHeight));
                combo.SelectedIndex = 0;
            }
            else
            {
                // The stored output size is compared exactly with each offered size to find the
                // entry to select.
                float width = base.Set.GetFloat((int)ItemId.IDC_SizeWidth);
                float height = base.Set.GetFloat((int)ItemId.IDC_SizeHeight);

                int index = 0;
                foreach (Size size in movieSizes)
                {
                    if (size.Width == width && size.Height == height)
                    {
                        break;
                    }
                    index++;
                }

                // When nothing matched, the loop leaves index equal to the item count, so an
                // unknown stored size falls back to the first, largest entry.
                if (index >= combo.Count)
                {
                    index = 0;
                }

                combo.SelectedIndex = index;
            }

            // The selected entry is written back, so on leaving here the stored size equals one of
            // the offered sizes, including after either fallback.
            base.Set.SetFloat((int)ItemId.IDC_SizeWidth, 10, (float)movieSizes[combo.SelectedIndex].Width);
            base.Set.SetFloat((int)ItemId.IDC_SizeHeight, 10, (float)movieSizes[combo.SelectedIndex].Height);
        }

        private void InitComboCtrlQuality()
        {
            Combo combo = this.Find("IDC_SetupRecordQuality", true) as Combo;
            if (combo == null)
            {
                return;
            }

            // Items are added as High, Medium, Low, so index 0 is High; QualityCombo_Commanding
            // relies on the same order.
            combo.Add(new Data(base.Engine.StringManager.GetString("IDS_Record_Quality_High", false)));
            combo.Add(new Data(base.Engine.StringManager.GetString("IDS_Record_Quality_Medium", false)));
            combo.Add(new Data(base.Engine.StringManager.GetString("IDS_Record_Quality_Low", false)));

            // The stored value selects by range: 30 or less selects Low, 31 to 79 Medium, 80 or
            // more High, so 50 selects Medium. The values QualityCombo_Commanding writes (80, 50,
            // 30) each fall back into their own range.
            int qualityValue = base.Set.GetUInt((int)ItemId.IDC_QualityValue);

            if (qualityValue <= 30)
            {
                combo.SelectedIndex = 2;
            }
            else if (qualityValue > 30 && qualityValue < 80)
            {
                combo.SelectedIndex = 1;
            }
            else
            {
                combo.SelectedIndex = 0;
            }
        }

        private void SetupBinder()
        {
            // The binder keeps the camera and mic selections and the compatible-mode check in step
            // with their set items; the resolution and quality combos are not bound and rely on
            // their commanding handlers.
            Binder.BindSelect(this.Find("IDC_SetupRecordShowCamera", true) as ITalretecSelectEditable, base.Set,
                                 (int)ItemId.IDC_SetupRecordShowCamera, 6);
            Binder.BindSelect(this.Find("IDC_SetupRecordShowMic", true) as ITalretecSelectEditable, base.Set,
                                 (int)ItemId.IDC_SetupRecordShowMic, 6);
            Binder.BindCheck(this.Find("IDC_SetupRecordShowCameraCompatibleMode", true) as ITalretecCheckable, base.Set,
                                 (int)ItemId.IDC_SetupRecordShowCameraCompatibleMode, false);
        }

        private void InitCommanding()
        {
            Combo combo = this.Find("IDC_SetupRecordResolution", true) as Combo;
            if (combo != null)
            {
                combo.Commanding += new EventHandler(ResolutionCombo_Commanding);
            }

            combo = this.Find("IDC_SetupRecordQuality", true) as Combo;
            if (combo != null)
            {
                combo.Commanding += new EventHandler(QualityCombo_Commanding);
            }

            Check check = this.Find("IDC_SetupRecordShowCameraCompatibleMode", true) as Check;
            if (check != null)
            {
                check.Commanding += new EventHandler(ModeCheck_Commanding);
            }
        }

        private void EnableControl()
        {
            // A nonzero connect value means the device may be used; zero disables its combo
            // whatever the check shows.
            bool cameraAccessAllowed = (base.Set.GetUInt((int)ItemId.IDC_ConnectCamera) == 0 ? false : true);

            bool micAccessAllowed = (base.Set.GetUInt((int)ItemId.IDC_ConnectMic) == 0 ? false : true);

            // All enabling here depends on the compatible-mode check; if it is not found, no
            // control's enabled state changes.
            Check check = this.Find("IDC_SetupRecordShowCameraCompatibleMode", true) as Check;
            if (check != null)
            {
                Combo combo = this.Find("IDC_SetupRecordShowCamera", true) as Combo;

                if (combo != null)
                {
                    if (cameraAccessAllowed)
                    {
                        // A device combo is usable only when access is allowed and compatible mode
                        // is off; e.g. camera allowed with the check on still disables it.
                        combo.IsEnabled = !check.IsChecked.Value;
                    }
                    else
                    {
                        combo.IsEnabled = false;
                    }
                }

                combo = this.Find("IDC_SetupRecordShowMic", true) as Combo;

                if (combo != null)
                {
                    if (micAccessAllowed)
                    {
                        combo.IsEnabled = !check.IsChecked.Value;
                    }
                    else
                    {
                        combo.IsEnabled = false;
                    }
                }

                // The check itself stays usable while at least one of camera or mic is allowed.
                if (!cameraAccessAllowed && !micAccessAllowed)
                {
                    check.IsEnabled = false;
                }
                else
                {
                    check.IsEnabled = true;
                }
            }

            return;
        }

        #region 커맨딩

        private void ResolutionCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
            {
                return;
            }

            // A negative SelectedIndex means nothing is selected; only a real selection is
            // written, using the same index into movieSizes.
            if (combo.SelectedIndex >= 0)
            {
                base.Set.SetFloat((int)ItemId.IDC_SizeWidth, 10, (float)movieSizes[combo.SelectedIndex].Width);
                base.Set.SetFloat((int)ItemId.IDC_SizeHeight, 10, (float)movieSizes[combo.SelectedIndex].Height);
            }
        }

        private void QualityCombo_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            if (combo == null)
            {
                return;
            }

            // Index 0 (High) stores 80, 1 (Medium) stores 50 and any other index (Low) stores 30,
            // matching the ranges read in InitComboCtrlQuality.
            if (combo.SelectedIndex == 0)
            {
                base.Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 80);
            }
            else if (combo.SelectedIndex == 1)
            {
                base.Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 50);
            }
            else
            {
                base.Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 30);
            }
        }

        /// <summary>
        /// Toggling compatible mode only recomputes which device combos and the check can be used.
        /// </summary>
        private void ModeCheck_Commanding(object sender, EventArgs e)
        {
            EnableControl();
        }

        #endregion
    }
}
