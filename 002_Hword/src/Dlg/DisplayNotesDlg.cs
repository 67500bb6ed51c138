/*
 * Shows the note display dialog, built from the hword_note_display_dlg.xml layout, over a
 * parameter set. After the base initialization, InitComponent finds the IDC_FootnoteArea radio
 * group and binds it to an item of the Main set, so the chosen footnote position is read from and
 * written to that set.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;
using System.Windows.Controls;

namespace Hword.Dlg
{
    /// <summary>
    /// 显示注释对话框
    /// </summary>
    public class DisplayNotesDlg : ParameterSetDlg
    {

        public enum Area
        {
            FOOTNOTE = 0,
            ENDNOTE
        }
        
        // 参数集速查表
        public enum SetId
        {
            Main
        };

        public enum ItemId
        {
            None = -1,

            // 设置 显示脚注在以下位置
            IDC_FootnoteArea,
        };


        public DisplayNotesDlg(Talretec.Controls.Engine engine) : base(engine, "hword_note_display_dlg.xml") { }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // 初始化组件
            InitComponent();
        }

        private void InitComponent()
        {
            // 脚注显示的位置
            Radio footnote_footnoteArea = Find("IDC_FootnoteArea", true) as Radio;
            Talretec.Office.Dlg.Binder.BindSelect(footnote_footnoteArea, Set, (int)SetId.Main, 6);
        }
    }
}
