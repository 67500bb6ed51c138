/*
 * Shows the slide titles stored in the dialog's parameter set and, on OK, sends the chosen list
 * position to the current frame's navigator go-to action. Initialisation fills the IDC_SlideTitle
 * list, binds its selection to Set item 8, focuses it, and wires the OK and Cancel buttons to OnOK
 * and OnCancel. Each step that needs the list looks it up again by id and does nothing when the
 * lookup fails.
 */
namespace Hsl.Dlg
{
	using System;
	using System.Collections.Generic;
	using System.Text;

	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;
	using TalretecParameterSetModule;

    internal class ShowPageListDlg : ShowParameterSetDlg
    {
        /// <summary>
        /// None is -1, so the control identifiers that follow are numbered from 0 in declaration
        /// order.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_SlideTitle                       ,
            IDC_SlideTitleData                   ,
        }
        
        public enum SetId
        {
            Main                                ,
        }

        public ShowPageListDlg( Talretec.Controls.Engine engine )
            : base( engine, @"hshow_show_page_list_dlg.xml" )
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The list is filled before the binder is set up, so a selection bound from Set item 8
            // can refer to items that already exist.
            InitCtrl();
            SetupBinder();
            SetFocusCtrl();
            InitCommanding();
        }
        
        protected override void OnOK()
        {
            // If the list or the current frame is missing, the method returns without calling
            // Close.
            List listCtrl = Find( @"IDC_SlideTitle", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if ( null == frame )
            {
                return;
            }

            // An index of -1 means nothing is selected, and the dialog closes without navigating.
            // Otherwise the zero-based list position (for example 2 for the third shown title)
            // goes into a temporary parameter set, which the using block disposes after the frame
            // action has run.
            int selectedIndex = listCtrl.SelectedIndex;
            if ( selectedIndex != -1 )
            {
                using ( TalretecParameterSet hps = new TalretecParameterSet( 534 ) )
                {
                    hps.SetUInt( 16385, 8, selectedIndex );
                    
                    frame.ExecuteSetAction( Hsl.Define.HslAID.HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_INDEX, hps );
                } // using
            } // if

            Close();
        }
        
        protected override void OnCancel()
        {
            base.OnCancel();
        }

        /// <summary>
        /// Attached to IDC_Ok in InitCommanding, so a click on that button runs the same path as
        /// confirming the dialog.
        /// </summary>
        private void MoveButton_Commanding( object sender, EventArgs e )
        {
            OnOK();
        }
        
        /// <summary>
        /// Attached to IDC_Cancel in InitCommanding and sends the click to OnCancel.
        /// </summary>
        private void CancelButton_Commanding( object sender, EventArgs e )
        {
            OnCancel();
        }

        private void InitCtrl()
        {
            InitSlideTitleList();
        }
        
        private void SetupBinder()
        {
            ITalretecSelectEditable control = Find( @"IDC_SlideTitle", true ) as ITalretecSelectEditable;
            if ( null != control )
            {
                Binder.BindSelect( control,  Set, 8, 0 );
            }
        }

        private void SetFocusCtrl()
        {
            List listCtrl = Find( @"IDC_SlideTitle", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            listCtrl.Focus();
        }

        private void InitSlideTitleList()
        {
            List listCtrl = Find( @"IDC_SlideTitle", true ) as List;
            if ( null == listCtrl )
            {
                return;
            }

            listCtrl.Clear();

            // Item 1 of Set holds the title array. When that item is absent, the list stays empty
            // after Clear.
            if ( false == Set.ItemExist( 1 ) )
            {
                return;
            }

            TalretecParameterArray hpa = Set.GetItemArray( 1 );
            int countItem = hpa.GetCount();

            for ( int i = 0; i < countItem - 1; i++ )
            {
                string title = hpa.GetString( i );
                // Null or empty titles are skipped, so a list position can differ from the index
                // of its title in the array.
                if ( false == string.IsNullOrEmpty( title ) )
                {
                    listCtrl.Add( new Talretec.Controls.Data( title ) );
                }
            } // for
        }

        /// <summary>
        /// Each inner block looks up one button and attaches its handler only when the lookup
        /// succeeds.
        /// </summary>
        private void InitCommanding()
        {
            {
                Button menuItem = Find( @"IDC_Ok", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.MoveButton_Commanding );
                }
            }

            {
                Button menuItem = Find( @"IDC_Cancel", true ) as Button;

                if ( null != menuItem )
                {
                    menuItem.Commanding += new EventHandler( this.CancelButton_Commanding );
                }
            }
        }
    }
} // namespace Hsl.Dlg
