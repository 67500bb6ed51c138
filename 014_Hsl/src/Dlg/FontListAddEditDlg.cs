/*
 * Runs a small modal dialog that collects one font category name, for adding a new category or
 * renaming an existing one. Before showing it, the caller sets IsAddMode, MsgBoxCaption,
 * NewCategory and the two name lists. Initialization fills the edit box with NewCategory and, in
 * edit mode, changes the title and the OK caption. OnOK rejects a name found in either list and
 * keeps the dialog open; on success, NewCategory holds the typed name for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl.Dlg
{
    /// <summary>
    ///字体列表添加、编辑
    /// Edit the font list to add and.
    /// </summary>
    internal sealed class FontListAddEditDlg : Dialog
    {
        /// <summary>
        /// Found by id during initialization; if the layout lacks it, OnOK returns without closing.
        /// </summary>
        private Edit fontListNameWidget;

        private DialogButton addEditWidget;

        //
        // 摘要:
        //     是否是添加模式,用于显示标题和按钮文字
        public bool IsAddMode { get; set; }

        //
        // 摘要:
        //     默认的分类列表
        public IList<string> DefaultCategoryList { get; set; }

        //
        // 摘要:
        //     当前的分类列表
        public IList<string> CurCategoryList { get; set; }

        //
        // 摘要:
        //     新的分类名字
        public string NewCategory { get; set; }

        //
        // 摘要:
        //     消息框的标题
        public string MsgBoxCaption { get; set; }

        // 摘要:
        //     字体列表添加、编辑对话框构造函数。
        // 参数:
        //   engine:
        //     对话框嵌入的引擎窗口对象。 可嵌入各种各样的控件。
        public FontListAddEditDlg(Talretec.Controls.Engine engine)
            : base(engine, "common_fontlist_add_edit_dlg.xml")
        {
            // Add mode and empty lists are the defaults, so OnOK's null checks pass even when the
            // caller sets nothing.
            IsAddMode = true;
            DefaultCategoryList = new List<string>();
            CurCategoryList = new List<string>();
            NewCategory = string.Empty;
        }

        //
        // 摘要:
        //     对话框初始化后重写该方法
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitControl();
        }

        //
        // 摘要:
        //     对话框将要关闭以前重写该方法进行数据保存处理
        protected override void OnOK()
        {
            if (this.fontListNameWidget == null)
                return;

            if (DefaultCategoryList == null || CurCategoryList == null)
                return;

            // NewCategory is overwritten before the check, so after a rejected attempt it still
            // holds the rejected text.
            NewCategory = fontListNameWidget.Text;
            // Uses each list's own Contains; for the default List<string> that is an exact,
            // case-sensitive match, so "Body" and "body" count as different names.
            if (DefaultCategoryList.Contains(NewCategory) || CurCategoryList.Contains(NewCategory))
            {
                this.Engine.Framework.ErrorMessage(this.Engine.StringManager.GetString("IDS_CartegoryNameDuplicatedMsg", false), MsgBoxCaption);
                fontListNameWidget.SelectAll();
                return;
            }
            base.OnOK();
        }

        /// <summary>
        /// 初始化各个控件。
        /// </summary>
        private void InitControl()
        {
            // In add mode the title from the layout is kept.
            if (!IsAddMode)
            {
                this.Caption = MsgBoxCaption;
            }

            this.fontListNameWidget = this.Find("IDC_FontListNameEdit", true) as Edit;
            if (this.fontListNameWidget != null)
            {
                // The text is filled in and fully selected, so typing replaces the suggested name.
                this.fontListNameWidget.Text = NewCategory;
                this.fontListNameWidget.SelectAll();
                // Subscribed after the text is filled in, so the prefill does not run the handler
                // and OK starts enabled.
                this.fontListNameWidget.TextChanged += FontListAddEditDlg_FontListNameWidget_TextChanged;
            }

            this.addEditWidget = this.Find("IDC_Ok", true) as DialogButton;
            if (this.addEditWidget != null)
            {
                if (!IsAddMode)
                {
                    this.addEditWidget.Caption = this.Engine.StringManager.GetString("IDS_Modify", false);
                }
            }
        }
        private void FontListAddEditDlg_FontListNameWidget_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.fontListNameWidget == null || this.addEditWidget == null)
                return;

            // Whitespace-only text such as "   " disables OK.
            this.addEditWidget.IsEnabled = !string.IsNullOrWhiteSpace(this.fontListNameWidget.Text);
        }
    }
}
