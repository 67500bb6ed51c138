/*
 * Dialog over the hshow_new_template_dlg.xml layout that adds no behaviour of its own. Its
 * controls are named in ItemId, and all initialisation is left to the base ParameterSetDlg.
 */
namespace Hsl.Dlg
{
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using TalretecParameterSetModule;

    internal sealed class TemplateDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_NewPresentation                  ,
            IDC_OpenRecentPresentation           ,
            IDC_ThemeList                        ,
            IDC_DontShowAgain                    ,
        }

        public enum SetId
        {
            Main                                ,
        }
        
        public TemplateDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_new_template_dlg.xml" )
        {
        }

        /// <summary>
        /// Only the base initialisation runs, and no control is bound or wired here.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
        }
    }
}
