/*
 * Collects text for speech synthesis and a choice of voice. The text edit and the voice combo are
 * bound to the parameter set, and the combo is filled from a stored list of names. A preview
 * button sends the current text and the selected voice index to the active frame. After setup, and
 * after every text change, the OK button is enabled only while the edit holds text. Both preview
 * and OK reject empty text with a warning and reselect the edit.
 */
using System;
using System.Windows.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    /// <summary>
    /// TTS语音合成对话框
    /// </summary>
    internal sealed class TtsInputTextDlg : ParameterSetDlg
    {
        /// <summary>
        /// 控件ID
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// As set keys, IDC_TtsText is 0, IDC_DubbingList is 1 and IDC_DubbingListData is 2.
            /// </summary>
            None = -1,
            IDC_TtsText,                  /// <summary>手工输入文本</summary>
            IDC_DubbingList,              /// <summary>配音名称列表</summary>
            IDC_DubbingListData,          /// <summary>排序配音名称列表</summary>
        }

        /// <summary>
        /// 字符串集合ID
        /// </summary>
        public enum SetId
        {
            Main                          /// <summary>键值为00的设定项集合</summary>
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine">Talretec.Controls.Engine对象实例</param>
        public TtsInputTextDlg(Talretec.Controls.Engine engine)
            : base(engine, "hshow_tts_input_dlg.xml")
        {
        }

        #region 函数重载

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The combo is filled before SetupBinder, so it already has its items when BindSelect
            // runs. EnableCtrl runs last so the OK state reflects the text the binder loaded.
            InitCtrl();
            SetupBinder();
            InitCommanding();

            SetFocusCtrl();
            EnableCtrl(false);
        }

        protected override void OnOK()
        {
            Talretec.Controls.Widgets.Edit ttsEdit = this.Find("IDC_TtsText", true) as Talretec.Controls.Widgets.Edit;
            if (ttsEdit != null)
            {
                string ttsText = ttsEdit.Text;
                // Empty text keeps the dialog open: a warning is shown, the edit is focused with
                // its text selected, and base.OnOK is skipped. A missing edit goes straight to
                // base.OnOK.
                if (string.IsNullOrEmpty(ttsText))
                {
                    Engine.Framework.WarningMessageUsingKey("IDS_ErrorTtsTextEmpty");
                    ttsEdit.Focus();
                    ttsEdit.SelectAll();

                    return;
                }
            }

            base.OnOK();
        }

        protected override void OnSizeChanged()
        {
            base.OnSizeChanged();
        }
        #endregion

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitCtrl()
        {
            // 手工输入TTS文本框
            Talretec.Controls.Widgets.Edit ttsEdit = this.Find("IDC_TtsText", true) as Talretec.Controls.Widgets.Edit;
            // When the edit or the preview button is missing, no handler is hooked and the voice
            // combo is left unfilled.
            if (ttsEdit == null)
            {
                return;
            }
            // 试听按钮
            Talretec.Controls.Widgets.Button previewBtn = (Talretec.Controls.Widgets.Button)this.Find("IDC_Preview", true);
            if (previewBtn == null)
            {
                return;
            }

            ttsEdit.TextChanged += new TextChangedEventHandler(edit_TextChanged);
            // 试听按钮
            previewBtn.Commanding += new EventHandler(PreviewBtn_Commanding);

            // 初始配音名称列表框
            InitDubbingListCombo();
        }

        /// <summary>
        /// 配音名称列表框
        /// </summary>
        private void InitDubbingListCombo()
        {
            Talretec.Controls.Widgets.Combo dubbingListCombo = this.Find("IDC_DubbingList", true) as Talretec.Controls.Widgets.Combo;
            if (dubbingListCombo == null)
            {
                return;
            }

            // Each string in the IDC_DubbingListData array becomes one combo item in array order,
            // so combo index i is array entry i; an empty array leaves the combo empty.
            TalretecParameterArray dubbingListArray = Set.GetItemArray((int)ItemId.IDC_DubbingListData);
            int size = dubbingListArray.GetCount();
            for (int i = 0; i < size; i++)
            {
                Talretec.Controls.Data data = new Talretec.Controls.Data(dubbingListArray.GetString(i));
                dubbingListCombo.Add((ITalretecData)data);
            }
        }

        /// <summary>
        /// 点击进行试听或者输入文本框进行修改后，设置对话框的ctrl控件的状态onoff
        /// </summary>
        /// <param name="isDiableCtrl">是否禁用对话框中的ctrl控件</param>
        private void EnableCtrl(bool isDiableCtrl)
        {
            // Nothing changes if any of the four controls is missing. Afterwards cancel, preview
            // and the edit end up enabled, and OK ends up enabled only when the edit's text is
            // non-empty.
            Talretec.Controls.Widgets.Button OkBtn = (Talretec.Controls.Widgets.Button)this.Find("IDC_Ok", true);
            if (OkBtn == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Button cancelBtn = (Talretec.Controls.Widgets.Button)this.Find("IDC_Cancel", true);
            if (cancelBtn == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Button previewBtn = (Talretec.Controls.Widgets.Button)this.Find("IDC_Preview", true);
            if (previewBtn == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Edit ttsEdit = (Talretec.Controls.Widgets.Edit)this.Find("IDC_TtsText", true);
            if (ttsEdit == null)
            {
                return;
            }

            // 试听时，影响ctrl控件
            if (isDiableCtrl)
            {
                OkBtn.IsEnabled = false;
                cancelBtn.IsEnabled = false;
                previewBtn.IsEnabled = false;
                ttsEdit.IsEnabled = false;
            }

            cancelBtn.IsEnabled = true;
            previewBtn.IsEnabled = true;
            ttsEdit.IsEnabled = true;

            bool bOkBtn = true;
            if (string.IsNullOrEmpty(ttsEdit.Text))
            {
                bOkBtn = false;
            }
            OkBtn.IsEnabled = bOkBtn;
        }

        /// <summary>
        /// 安装绑定器
        /// </summary>
        private void SetupBinder()
        {
            ITalretecTextEditable textEdit = this.Find("IDC_TtsText", true) as ITalretecTextEditable;
            if (textEdit != null)
            {
                Binder.BindEdit(textEdit, Set, (int)ItemId.IDC_TtsText, false);
            }

            ITalretecSelectEditable selectEdit = this.Find("IDC_DubbingList", true) as ITalretecSelectEditable;
            if (selectEdit != null)
            {
                // The combo is bound to IDC_DubbingList. If the binder leaves nothing selected,
                // index 0 is chosen so an untouched combo starts on the first voice.
                Binder.BindSelect(selectEdit, Set, (int)ItemId.IDC_DubbingList, 4);

                // 默认的配音名称列表默认值
                if (selectEdit.SelectedIndex == -1)
                {
                    selectEdit.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommanding()
        {
        }

        /// <summary>
        /// 设置TTS焦点
        /// </summary>
        private void SetFocusCtrl()
        {
            Talretec.Controls.Widgets.Edit ttsEdit = this.Find("IDC_TtsText", true) as Talretec.Controls.Widgets.Edit;
            if (ttsEdit != null)
            {
                ttsEdit.Focus();
                ttsEdit.SelectAll();
            }
        }

        // 修改了TTS输入框
        private void edit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every change to the text checks again whether OK may be enabled.
            EnableCtrl(false);
        }

        // 点击“试听按钮”
        private void PreviewBtn_Commanding(object sender, EventArgs e)
        {
            // Only a Button sender continues; any other sender does nothing.
            if (!(sender is Talretec.Controls.Widgets.Button))
            {
                return;
            }

            Talretec.Controls.Widgets.Edit ttsEdit = this.Find("IDC_TtsText", true) as Talretec.Controls.Widgets.Edit;
            if (ttsEdit != null)
            {
                string ttsText = ttsEdit.Text;
                if (string.IsNullOrEmpty(ttsText))
                {
                    Engine.Framework.WarningMessageUsingKey("IDS_ErrorTtsTextEmpty");
                    ttsEdit.Focus();
                    ttsEdit.SelectAll();
                    return;
                }
            }

            Talretec.Controls.Widgets.Combo dubbingListCombo = this.Find("IDC_DubbingList", true) as Talretec.Controls.Widgets.Combo;
            if (dubbingListCombo == null)
            {
                return;
            }

            // The text and the combo's selected index, which is the position in the stored name
            // list, go to the current frame's PreviewTts. When there is no current frame, nothing
            // is previewed.
            string strTtsText = ttsEdit.Text;
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame != null)
            {
                // Tts预览 
                curFrame.PreviewTts(strTtsText, dubbingListCombo.SelectedIndex);
            }
        }
    }
}
