/*
 * Movie setup dialog that reads its starting values from the parameter set and shows them in a
 * duration spin, a resolution combo, a quality combo and a split check, then writes the user's
 * choices back to the same set. OnInitDialog fills the controls first and then attaches the
 * binders for duration, split and the use-record selector. Only after that does it hook the combo
 * and button handlers, so the initial selections are not pushed back through those handlers. The
 * resolution combo and m_movieSizes are filled together, item by item, so a combo index is used
 * directly as a list index. The record-show button marks IDC_RecordShow and closes the dialog
 * through the OK path.
 */
using System.Collections.Generic;
using LanneliaApp = Hsl.HslApp;
using LanneliaFrame = Hsl.HslFrame;

namespace Lannelia.Dlg
{
    internal sealed class CreateMovieSetupDlg : Talretec.Office.Dlg.ParameterSetDlg
    {
        /// <summary>
        /// Ids are keys into the parameter set; the first group matches control names, and
        /// IDC_IsRecordData onward hold values such as the chosen width, height, quality and file
        /// path.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            IDC_UseRecord,           //使用录入的内容
            IDC_DefaultDuration,      //默认持续时间
            IDC_ResolutionSettings,   //分辨率设置
            IDC_QualitySettings,      //质量设置
            IDC_SplitMovie,           //分割短片                
            IDC_Ok,                   //确定按钮
            IDC_RecordShow,           // 记录演示按钮

            IDC_IsRecordData,          //是使用录入的内容
            IDC_IsRecordShow,         //是否为记录演示
            IDC_SizeWidth,            //当前的宽度值
            IDC_SizeHeight,           //当前高度值
            IDC_QualityValue,         //质量是多少         
            IDC_FilePath,             //绝对全路径
            IDC_FileType
        }

        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// 为创建短片准备的size
        /// </summary>
        private List<System.Windows.Size> m_movieSizes;


        #region EventHandlers

        /// <summary>
        /// 分辨率下拉控件点击事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResolutionCombo_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.Combo combo = sender as Talretec.Controls.Widgets.Combo;
            if (combo == null) return;

            //selectedIndex值有效时
            if (combo.SelectedIndex >= 0)
            {
                // Relies on the combo and m_movieSizes sharing indexes; a cleared selection (-1)
                // writes nothing and leaves the previous size in the set.
                Set.SetFloat((int)ItemId.IDC_SizeWidth, 10, (float)m_movieSizes[combo.SelectedIndex].Width);
                Set.SetFloat((int)ItemId.IDC_SizeHeight, 10, (float)m_movieSizes[combo.SelectedIndex].Height);
            }
        }

        /// <summary>
        /// 质量下拉控件点击事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QualityCombo_Commanding(object sender, System.EventArgs e)
        {
            Talretec.Controls.Widgets.Combo combo = sender as Talretec.Controls.Widgets.Combo;
            if (combo == null) return;

            // Three fixed levels: index 0 stores 80, index 1 stores 50, and anything else,
            // including -1, stores 30; InitComboCtrlQuality maps these values back to the same
            // indexes.
            if (combo.SelectedIndex == 0)
            {
                Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 80);
            }
            else if (combo.SelectedIndex == 1)
            {
                Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 50);
            }
            else
            {
                Set.SetUInt((int)ItemId.IDC_QualityValue, 8, 30);
            }
        }

        /// <summary>
        /// 记录放映按钮的点击事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RecordShowButton_Commanding(object sender, System.EventArgs e)
        {
            // Marks the run as record-show, then closes through the base OK path, so the dialog
            // ends as if OK were pressed.
            Set.SetUInt((int)ItemId.IDC_RecordShow, 6, 1);
            base.OnOK();
        }
        #endregion

        #region Init Members
        private void InitCtrl()
        {
            // The spin, combos and check get their initial values here, before SetupBinder
            // attaches the bindings.
            InitSpinCtrl();
            InitComboCtrl();
            InitCheckCrtl();
        }

        private void InitSpinCtrl()
        {
            Talretec.Controls.Widgets.Spin spinCtrl = this.Find("IDC_DefaultDuration", true) as Talretec.Controls.Widgets.Spin;
            if (spinCtrl == null) return;

            spinCtrl.Value = Set.GetFloat((int)ItemId.IDC_DefaultDuration);
        }

        /// <summary>
        /// 对下拉单进行初始化
        /// </summary>
        private void InitComboCtrl()
        {
            InitComboCtrlResolution();
            InitComboCtrlQuality();
        }

        /// <summary>
        /// 对分辨率下拉单进行初始化
        /// </summary>
        private void InitComboCtrlResolution()
        {
            //分辨率
            Talretec.Controls.Widgets.Combo combo = this.Find("IDC_ResolutionSettings", true) as Talretec.Controls.Widgets.Combo;
            if (combo == null) return;

            LanneliaFrame frame = LanneliaApp.Instance.Current;
            if (frame == null) return;

            // The selected monitor's rectangle limits which resolutions are offered; an empty or
            // zero size falls back to the primary display's working area.
            var screen = (System.Windows.Rect)frame.GetUIHelper().GetMonitorSelectInfoRect();
            var frameSize = screen.Size;
            if (frameSize.IsEmpty || (frameSize.Width == 0 && frameSize.Height == 0))
            {
                frameSize.Width = System.Windows.Forms.SystemInformation.WorkingArea.Width;
                frameSize.Height = System.Windows.Forms.SystemInformation.WorkingArea.Height;
            }

            // Candidate heights are tried from largest to smallest, and each becomes an entry only
            // when it and its derived width fit inside the limits.
            int[] sizes = { 2160, 1080, 720, 480, 240 };

            // The limits are the screen size minus 100 pixels in each direction.
            int maxWidth = (int)frameSize.Width - 100;  //减去100 录制界限框的宽度
            int maxHeight = (int)frameSize.Height - 100;//减去100 录制界限框的高度

            float oldWidth = Set.GetFloat((int)ItemId.IDC_SizeWidth);
            float oldHeight = Set.GetFloat((int)ItemId.IDC_SizeHeight);

            // Aspect ratio of the stored size; each candidate width is the height divided by it,
            // so the offered sizes keep the stored shape.
            float ratio = oldHeight / oldWidth;      //计算大小的比

            for (var i = 0; i < sizes.Length; i++)
            {
                // Example: a 1920 x 1080 screen with a stored 1280 x 720 gives limits 1820 x 980
                // and a ratio of 0.5625; 2160 and 1080 are too tall, 720 gives 1280 x 720, 480
                // gives 853 trimmed to 852 x 480, and 240 gives 427 trimmed to 426 x 240.
                if (sizes[i] <= maxHeight)
                {
                    var Width = (int)System.Math.Round(sizes[i] / ratio);
                    if (Width <= maxWidth)
                    {
                        // Odd widths are reduced by one, so every width added in this loop is
                        // even.
                        if ((Width % 2) != 0) Width--;
                        string strSize = string.Format("{0:0} x {1:0}", Width, sizes[i]);
                        combo.Add(new Talretec.Controls.Data(strSize));
                        m_movieSizes.Add(new System.Windows.Size(Width, sizes[i]));
                    }
                }
            }

            // Finds the entry equal to the stored size; if none matches, including any stored odd
            // width, selectCount stays 0 and the first, largest entry is chosen.
            int selectCount = 0;
            for (int i = 0; i < m_movieSizes.Count; i++)
            {
                if (m_movieSizes[i].Width == oldWidth &&
                    m_movieSizes[i].Height == oldHeight)
                {
                    selectCount = i;
                    break;
                }
            }

            if (combo.Count > 0)
            {
                combo.SelectedIndex = (int)selectCount;
            }
            else
            {
                // When no candidate fits, one entry of the full allowed height is offered, with
                // its width taken from the ratio and neither trimmed nor checked against maxWidth;
                // a 400 x 300 screen with a 1280 x 720 stored size gives 356 x 200.
                var Width = (int)System.Math.Round(maxHeight / ratio);
                string strSize = string.Format("{0:0} x {1:0}", Width, maxHeight);

                combo.Add(new Talretec.Controls.Data(strSize));
                m_movieSizes.Add(new System.Windows.Size(Width, maxHeight));

                selectCount = 0;
                combo.SelectedIndex = 0;
            }

            // Writes the selected size back, so the set matches the combo even when the stored
            // size was not in the list.
            if (m_movieSizes.Count > 0 && selectCount >= 0 && selectCount < m_movieSizes.Count)
            {
                Set.SetFloat((int)ItemId.IDC_SizeWidth, 10, (float)m_movieSizes[(int)selectCount].Width);
                Set.SetFloat((int)ItemId.IDC_SizeHeight, 10, (float)m_movieSizes[(int)selectCount].Height);
            }
        }

        /// <summary>
        /// 对视频质量下拉单进行初始化
        /// </summary>
        private void InitComboCtrlQuality()
        {
            Talretec.Controls.Widgets.Combo combo = this.Find("IDC_QualitySettings", true) as Talretec.Controls.Widgets.Combo;
            if (combo == null) return;


            string strHighStr = Engine.StringManager.GetString("IDS_Record_Quality_High");
            combo.Add(new Talretec.Controls.Data(strHighStr));

            string strMiddleStr = Engine.StringManager.GetString("IDS_Record_Quality_Medium");
            combo.Add(new Talretec.Controls.Data(strMiddleStr));

            string strLowStr = Engine.StringManager.GetString("IDS_Record_Quality_Low");
            combo.Add(new Talretec.Controls.Data(strLowStr));

            // Reverse of QualityCombo_Commanding: values up to 30 select Low, 31 to 79 select
            // Medium, and 80 and above select High; a stored 60 shows as Medium and becomes 50
            // once the user picks that item.
            int nValue = (int)Set.GetUInt((int)ItemId.IDC_QualityValue);
            if (nValue <= 30)
            {
                combo.SelectedIndex = 2;
            }
            else if (nValue > 30 && nValue < 80)
            {
                combo.SelectedIndex = 1;
            }
            else
            {
                combo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 对复选框进行初始化
        /// </summary>
        private void InitCheckCrtl()
        {
            Talretec.Controls.Widgets.Check splitMovieCheck = this.Find("IDC_SplitMovie", true) as Talretec.Controls.Widgets.Check;
            if (splitMovieCheck == null) return;


            // The check keeps its layout default when the set has no split value; otherwise only 1
            // counts as checked.
            if (Set.ItemExist((int)ItemId.IDC_SplitMovie))
            {
                splitMovieCheck.IsChecked = Set.GetUInt((int)ItemId.IDC_SplitMovie) == 1;
            }
        }

        /// <summary>
        /// 设置绑定
        /// </summary>
        /// <returns></returns>
        private void SetupBinder()
        {
            Talretec.Foundation.Interface.ITalretecNumberEditable defDurEditableCtrl = this.Find("IDC_DefaultDuration", true) as Talretec.Foundation.Interface.ITalretecNumberEditable;
            if (defDurEditableCtrl != null)
            {
                // Binds the spin to IDC_DefaultDuration; the spin already shows the stored value
                // set by InitSpinCtrl.
                Talretec.Office.Dlg.Binder.BindNumberEdit(defDurEditableCtrl, Set, (int)ItemId.IDC_DefaultDuration, 10);
            }

            //创建短片 ->分割短片
            Talretec.Foundation.Interface.ITalretecCheckable splitMovieCheckableCtrl = this.Find("IDC_SplitMovie", true) as Talretec.Foundation.Interface.ITalretecCheckable;
            if (splitMovieCheckableCtrl != null)
            {
                Talretec.Office.Dlg.Binder.BindCheck(splitMovieCheckableCtrl, Set, (int)ItemId.IDC_SplitMovie, false);
            }

            //是否录入数据
            Talretec.Office.Dlg.Binder.BindSelect((Talretec.Foundation.Interface.ITalretecSelectEditable)this.Find("IDC_UseRecord", true), Set, (int)ItemId.IDC_UseRecord, 8);
        }

        /// <summary>
        /// 初始化命令反应事件
        /// </summary>
        private void InitCommanding()
        {
            // Handlers are attached last, after InitCtrl has filled the combos and set their
            // selections.
            Talretec.Controls.Widgets.Combo resolutionCombo = this.Find("IDC_ResolutionSettings", true) as Talretec.Controls.Widgets.Combo;
            if (resolutionCombo != null)
            {
                resolutionCombo.Commanding += ResolutionCombo_Commanding;
            }

            Talretec.Controls.Widgets.Combo qualityCombo = this.Find("IDC_QualitySettings", true) as Talretec.Controls.Widgets.Combo;
            if (qualityCombo != null)
            {
                qualityCombo.Commanding += QualityCombo_Commanding;
            }

            Talretec.Controls.Widgets.Button recordShowButton = this.Find("IDC_RecordShow", true) as Talretec.Controls.Widgets.Button;
            if (recordShowButton != null)
            {
                recordShowButton.Commanding += new System.EventHandler(RecordShowButton_Commanding);
            }
        }

        /// <summary>
        /// 是否支持MP4
        /// </summary>
        private bool IsSupportMp4()
        {
            // True only when the PrivateLabel option exists and equals 8.
            if (LanneliaApp.Framework.IsOption("PrivateLabel") &&
                    LanneliaApp.Framework.GetOption("PrivateLabel") == 8)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 通过文件名产生短片文件路径
        /// 支持MP4时为mp4格式，否则为avi格式
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string MakeFilePath(string fileName)
        {
            string filePath = null;

            // The extension follows IsSupportMp4: "clip" becomes "clip.mp4" when it returns true
            // and "clip.avi" otherwise.
            if (IsSupportMp4())
            {
                filePath = string.Format("{0}.mp4", fileName);
            }
            else
            {
                filePath = string.Format("{0}.avi", fileName);
            }

            return filePath;
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine"></param>
        public CreateMovieSetupDlg(Talretec.Controls.Engine engine) : base(engine, "hshow_create_movie_setup_dlg.xml")
        {
            // The list is created here because InitComboCtrlResolution adds to it during
            // OnInitDialog.
            m_movieSizes = new List<System.Windows.Size>();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitCtrl();
            SetupBinder();
            InitCommanding();
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        protected override void OnOK()
        {
            base.OnOK();
        }

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();
        }
    }
}
