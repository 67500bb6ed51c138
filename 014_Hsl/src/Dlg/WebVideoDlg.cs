/*
 * Asks for a web video link. The IDC_VideoTag edit is bound to the parameter set. Its Commanding
 * handler enables the OK button only while the edit holds text and copies non-empty text into the
 * set. OnInitDialog installs the binder before subscribing that handler.
 */
using System;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    /// <summary>
    /// 网页视频对话框ID
    /// </summary>
    internal sealed class WebVideoDlg : ParameterSetDlg
    {
        /// <summary>
        /// 控件ID
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// As set keys, IDC_VideoTag is 0 and IDC_Ok is 1; the string "IDC_Ok" is also the id
            /// used to find the OK button.
            /// </summary>
            None = -1,     
            IDC_VideoTag,   // 网页视频链接     
            IDC_Ok,         // 确定
        }

        /// <summary>
        /// 字符串集合ID
        /// </summary>
        public enum SetId
        {
            Main    // 键值为00的设定项集合
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine">Talretec.Controls.Engine对象引用</param>
        public WebVideoDlg(Talretec.Controls.Engine engine)
            : base(engine, "hshow_web_video_dlg.xml")
        {
        }

        #region 函数重载
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            SetupBinder();
            InitCommanding();
        }

        #region 视频链接输入框
        /// <summary>
        /// Runs on the link edit's Commanding event. It returns early when the sender is not an
        /// Edit or when the layout has no IDC_Ok control.
        /// </summary>
        private void VideoTagEdit_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Edit videoTagEdit = sender as Talretec.Controls.Widgets.Edit;
            if (videoTagEdit == null)
            {
                return;
            }
            Talretec.Controls.Widgets.DialogButton okBtn = (Talretec.Controls.Widgets.DialogButton)this.Find("IDC_Ok", true);
            if (okBtn == null)
            {
                return;
            }

            // Only non-empty text enables OK and is copied into IDC_VideoTag; empty text
            // disables OK. The binder has already written the text, empty or not.
            if (videoTagEdit.Text.Length != 0)
            {
                okBtn.IsEnabled = true;
                Set.SetString((int)ItemId.IDC_VideoTag, videoTagEdit.Text);
            }
            else
            {
                okBtn.IsEnabled = false;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// 安装绑定器
        /// </summary>
        private void SetupBinder()
        {
            // 网页视频链接输入框
            ITalretecTextEditable urlEdit = this.Find("IDC_VideoTag", true) as ITalretecTextEditable;
            if (urlEdit != null)
            {
                // The binding is installed before InitCommanding subscribes the handler, so the
                // edit is already tied to IDC_VideoTag when the handler first runs.
                Binder.BindEdit(urlEdit, Set, (int)ItemId.IDC_VideoTag, false);
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommanding()
        {
            Talretec.Controls.Widgets.Edit videoTagEdit = this.Find("IDC_VideoTag", true) as Talretec.Controls.Widgets.Edit;
            if (videoTagEdit != null)
            {
                // Without this subscription, the OK button state would not follow the edit's
                // content.
                videoTagEdit.Commanding += new EventHandler(VideoTagEdit_Commanding);
            }        
        }

        /// <summary>
        /// 初始化视频链接输入框
        /// </summary>
        private void InitControl()
        {
            Talretec.Controls.Widgets.Edit videoTagEdit = (Talretec.Controls.Widgets.Edit)this.Find("IDC_VideoTag", true);
            if (videoTagEdit == null)
            {
                return;
            }
            Talretec.Controls.Widgets.DialogButton okBtn = (Talretec.Controls.Widgets.DialogButton)this.Find("IDC_Ok", true);
            if (okBtn == null)
            {
                return;
            }
            if (videoTagEdit.Text.Length != 0)
            {
                okBtn.IsEnabled = true;
            }
            else
            {
                okBtn.IsEnabled = false;
            }
        }
    }
}
