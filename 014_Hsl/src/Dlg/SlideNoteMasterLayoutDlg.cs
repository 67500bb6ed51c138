/*
 * Shows six check boxes, IDC_Header, IDC_Date, IDC_Area, IDC_Body, IDC_Footer and IDC_SlideNumber,
 * bound in that order to Set items 0 to 5. OnInitDialog first looks the boxes up, then binds them,
 * then disables each box whose item already holds a nonzero value. All lookups run before any
 * binding, so an early return leaves the dialog with no boxes bound.
 */
namespace Hsl.Dlg
{
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using TalretecParameterSetModule;

    internal class SlideNoteMasterLayoutDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            IDC_Header,
            IDC_Date,
            IDC_Area,
            IDC_Body,
            IDC_Footer,
            IDC_SlideNumber,
        }

        public enum SetId
        {
            Main                                ,
        }

        public SlideNoteMasterLayoutDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_slide_note_master_layout_dlg.xml" )
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Check headerCheck = ( Check )Find( @"IDC_Header", true );

            if ( null == headerCheck )
            {
                return;
            }

            Check dateCheck = ( Check )Find( @"IDC_Date", true );

            if ( null == dateCheck )
            {
                return;
            }

            Check areaCheck = ( Check )Find( @"IDC_Area", true );

            if ( null == areaCheck )
            {
                return;
            }

            Check bodyCheck = ( Check )Find( @"IDC_Body", true );

            if ( null == areaCheck )
            {
                return;
            }

            Check footerCheck = ( Check )Find( @"IDC_Footer", true );

            if ( null == footerCheck )
            {
                return;
            }

            Check slideNumberCheck = ( Check )Find( @"IDC_SlideNumber", true );

            if ( null == slideNumberCheck )
            {
                return;
            }

            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_Header", true ), Set, 0, false );
            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_Date", true ), Set, 1, false );
            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_Area", true ), Set, 2, false );
            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_Body", true ), Set, 3, false );
            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_Footer", true ), Set, 4, false );
            Binder.BindCheck( ( ITalretecCheckable )Find( @"IDC_SlideNumber", true ), Set, 5, false );

            // The enabled state is decided after binding and reads the same items 0 to 5 that the
            // boxes are bound to.
            EnableControl( headerCheck, 0 );
            EnableControl( dateCheck, 1 );
            EnableControl( areaCheck, 2 );
            EnableControl( bodyCheck, 3 );
            EnableControl( footerCheck, 4 );
            EnableControl( slideNumberCheck, 5 );
        }
        
        /// <summary>
        /// Reads the item as an unsigned value. A value of 0 leaves the box as it is, and any other
        /// value disables it. Nothing here re-enables a box, so its enabled state can only go from
        /// enabled to disabled.
        /// </summary>
        private void EnableControl( Check check, int ItemIndex )
        {
            bool isCommon = Set.GetUInt( ItemIndex ) == 0 ? false : true;
            if ( isCommon )
            {
                check.IsEnabled = false;
            }
        }
    }
}
