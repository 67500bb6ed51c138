/*
 * Options dialog for the note view with three check boxes, for text area, presenter notes and
 * always using this setting, each bound to one item of the dialog's parameter set. OnInitDialog
 * first looks up the checks, and a lookup that returns early leaves all three unbound.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// 보기탭 > 메모 > 옵션에서 보기 옵션을 설정하는 다이얼로그, 텍스트 영역, 발표자 노트 체크 가능, 항상 이 설정 사용 체크 가능
    /// </summary>

    internal class SlideNoteLayoutDlg : ParameterSetDlg
    {
        #region ItemId & SetId Enumeration 

        public enum ItemId
        {
            None = -1,
            IDC_Area = 0,
            IDC_Body = 1,
            IDC_Apply = 2,
        }

        public enum SetId
        {
            Main = 0,
        }

        #endregion

        public SlideNoteLayoutDlg(Engine engine)
            : base(engine, "hshow_slide_note_layout_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Talretec.Controls.Widgets.Check areaCheck = (Talretec.Controls.Widgets.Check)this.Find("IDC_Area", true);
            if (areaCheck == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Check bodyCheck = (Talretec.Controls.Widgets.Check)this.Find("IDC_Body", true);
            if (areaCheck == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Check applyCheck = (Talretec.Controls.Widgets.Check)this.Find("IDC_Apply", true);
            if (applyCheck == null)
            {
                return;
            }

            // Each check is bound to the set item of the same ItemId name, so IDC_Area, IDC_Body
            // and IDC_Apply map to items 0, 1 and 2.
            Binder.BindCheck(this.Find("IDC_Area", true) as ITalretecCheckable, base.Set, (int)ItemId.IDC_Area, false);

            Binder.BindCheck(this.Find("IDC_Body", true) as ITalretecCheckable, base.Set, (int)ItemId.IDC_Body, false);
            
            Binder.BindCheck(this.Find("IDC_Apply", true) as ITalretecCheckable, base.Set, (int)ItemId.IDC_Apply, false);
        }
    }
}
