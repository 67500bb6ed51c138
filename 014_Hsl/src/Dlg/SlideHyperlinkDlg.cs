/*
 * Lets the user pick a slide of the current frame as a hyperlink target and keeps the slide's GUID
 * in item 0 of the dialog's parameter set. OnInitDialog lists every slide as a numbered title and
 * reselects the slide that matches the string already stored in item 0. OnOK writes the chosen
 * slide's GUID back before the base class confirms.
 */
using System.Collections.Generic;
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    internal class SlideHyperlinkDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_SlideTitle                       ,
        }

        public enum SetId
        {
            Main                                ,
        }

        public SlideHyperlinkDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_slide_hyperlink_dlg.xml" )
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            List listCtrl = ( List )Find( @"IDC_SlideTitle", true );
            if ( null == listCtrl )
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if ( null == frame )
            {
                return;
            }

            // 初始化幻灯片列表
            int slideCount = frame.GetSlidePageCount();
            for ( int i = 0; i < slideCount; i++ )
            {
                string slideTitle = frame.GetSlidePageTitle( i, false );
                StringBuilder title = new StringBuilder();
                // Numbers are one-based only for display. The slide at index 2 titled Intro is
                // shown as "3. Intro", but its list position stays 2, which is the index passed
                // back to the frame.
                title.AppendFormat( @"{0}. {1}", (i + 1), slideTitle );
                listCtrl.Add( new Talretec.Controls.Data( title.ToString() ) );
            } // for

            if ( Set.ItemExist( 0 ) )
            {
                listCtrl.SelectedIndex = frame.GetSlidePageIndex( Set.GetString( 0 ) );
            }
        }

        protected override void OnOK()
        {
            List listCtrl = ( List )Find( @"IDC_SlideTitle", true );
            if ( null == listCtrl )
            {
                base.OnOK();
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if ( null == frame )
            {
                base.OnOK();
                return;
            }

            // With no selection, a message is shown and the method returns without calling
            // base.OnOK, so Set is unchanged. A missing list or frame instead confirms without
            // writing a GUID.
            if ( listCtrl.SelectedIndex == -1 )
            {
                Engine.Framework.InfoMessageUsingKey( @"IDS_NoSelectSlidePage" );
                return;
            }

            string guid = frame.GetSlidePageGUID( listCtrl.SelectedIndex );
            Set.SetString( 0, guid );

            base.OnOK();
        }
    }
}
