/*
 * Slide show help dialog that loads its layout from its own XML file and adds no behavior of its
 * own; everything else, including placing it over the active show view through Init, comes from
 * ShowParameterSetDlg.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// 슬라이드 쇼 도움말 다이얼로그
    /// </summary>
    internal class ShowHelpDlg : ShowParameterSetDlg
    {
        #region ItemId & SetId Enumeration 

        public enum ItemId
        {
            None = -1,
        }

        public enum SetId
        {
            Main = 0,
        }

        #endregion

        public ShowHelpDlg(Engine engine)
            : base(engine, "hshow_slide_show_help_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
        }
    }
}
