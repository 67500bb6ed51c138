/*
 * Shows the slide master layout dialog, which binds five placeholder check boxes (title, text,
 * date, slide number, footer) to items 0 to 4 of the parameter set. After binding, each check box
 * whose item already holds a non-zero value is disabled, so its current state cannot be changed in
 * the dialog. Check boxes whose item is zero stay enabled and can be switched freely.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    // 슬라이드 레이아웃
    internal class MasterLayoutDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0
        }

        public enum ItemId
        {
            None = -1,
            IDC_Title = 0,          // 제목
            IDC_Text,               // 본문
            IDC_Date,               // 날짜
            IDC_SlideNumber,        // 순서
            IDC_Footer,             // 바닥글
        }

        public MasterLayoutDlg(Engine engine) : base(engine, "hshow_slide_master_layout_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Check title = Find("IDC_Title", true) as Check;

            // If any of the five check boxes is missing, the method returns before binding any of
            // them, so none of the dialog's check boxes is bound to the set.
            if (title == null)
            {
                return;
            }

            Check content = Find("IDC_Text", true) as Check;
            if (content == null)
            {
                return;
            }

            Check date = Find("IDC_Date", true) as Check;
            if (date == null)
            {
                return;
            }

            Check slideNumber = Find("IDC_SlideNumber", true) as Check;
            if (slideNumber == null)
            {
                return;
            }

            Check footer = Find("IDC_Footer", true) as Check;
            if (footer == null)
            {
                return;
            }

            Binder.BindCheck(Find("IDC_Title", true) as ITalretecCheckable, Set,
                            (int)ItemId.IDC_Title, false);
            Binder.BindCheck(Find("IDC_Text", true) as ITalretecCheckable, Set,
                            (int)ItemId.IDC_Text, false);
            Binder.BindCheck(Find("IDC_Date", true) as ITalretecCheckable, Set,
                            (int)ItemId.IDC_Date, false);
            Binder.BindCheck(Find("IDC_SlideNumber", true) as ITalretecCheckable, Set,
                            (int)ItemId.IDC_SlideNumber, false);
            Binder.BindCheck(Find("IDC_Footer", true) as ITalretecCheckable, Set,
                            (int)ItemId.IDC_Footer, false);

            // This runs after binding, so the values read are the ones the dialog opened with. For
            // example, IDC_Date = 1 disables the date box, while IDC_Date = 0 leaves it enabled.
            EnableControl(title, (int)ItemId.IDC_Title);
            EnableControl(content, (int)ItemId.IDC_Text);
            EnableControl(date, (int)ItemId.IDC_Date);
            EnableControl(slideNumber, (int)ItemId.IDC_SlideNumber);
            EnableControl(footer, (int)ItemId.IDC_Footer);
        }

        private void EnableControl(Check check, int ItemIndex)
        {
            // Any non-zero value counts as set. The method only ever disables a control and never
            // re-enables one.
            int isCheck = (Set.GetUInt(ItemIndex) == 0 ? 0 : 1);

            if (isCheck == 1)
            {
                check.IsEnabled = false;
            }
        }
    }
}
