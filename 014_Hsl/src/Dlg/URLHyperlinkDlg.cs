namespace Hsl.Dlg
{
	using System;
	using System.Linq;
	using System.Text;
    using System.Windows.Controls;

	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using TalretecParameterSetModule;

    internal sealed class URLHyperlinkDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_Url                              ,
        }

        public enum SetId
        {
            Main                                ,
        }

        public URLHyperlinkDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_url_hyperlink_dlg.xml" )
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Edit urlEdit = ( Edit )Find( @"IDC_Url", true );
            if ( null == urlEdit )
            {
                return;
            }

            Binder.BindEdit( urlEdit, Set, 0, false );
            urlEdit.TextChanged += new TextChangedEventHandler( urlEdit_TextChanged );
            urlEdit.Focus();

            EnableCtrl( urlEdit );
        }

        protected override void OnOK()
        {
            base.OnOK();
        }

        void urlEdit_TextChanged( object sender, TextChangedEventArgs e )
        {
            Edit urlEdit = ( Edit )Find( @"IDC_Url", true );
            if ( null == urlEdit )
            {
                return;
            }

            EnableCtrl( urlEdit );
            OnChangeWeb( urlEdit );
        }

        /// <summary>
        /// OK is disabled whenever the text is null or empty and enabled otherwise. The call from
        /// OnInitDialog sets the starting state before any typing.
        /// </summary>
        private void EnableCtrl( Edit urlEdit )
        {
            bool isEnable = true;

            if ( string.IsNullOrEmpty( urlEdit.Text ) )
            {
                isEnable = false;
            }

            var menuItem = ( DialogButton )Find( @"IDC_Ok", true );
            if ( null != menuItem )
            {
                menuItem.IsEnabled = isEnable;
            }
        }

        // 自动添加 http://
        private void OnChangeWeb( Edit urlEdit )
        {
            ITalretecTextable ctrlText = urlEdit as ITalretecTextable;
            if ( null == ctrlText )
            {
                return;
            }

            if ( ctrlText.Text.Length == 4 &&
                 ctrlText.Text.Substring( 0, 4 ).ToLower().CompareTo( @"www." ) == 0 )
            {
                // 在前面增加 http://
                StringBuilder webString = new StringBuilder();
                webString.AppendFormat( @"{0}{1}", @"http://", ctrlText.Text );

                ctrlText.Text = webString.ToString();
                // Puts the caret after the last character so typing continues at the end of the
                // rewritten text.
                urlEdit.Select( ctrlText.Text.Length, 0 );
            }
        }
    }
}
