/*
 * Shows the header, date, footer and slide-number check boxes for the handout master and binds
 * each one to the parameter-set item with the matching ItemId value (0 to 3). Any box whose stored
 * value is nonzero is then disabled.
 */
#region Using Directives

using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

#endregion

namespace Hsl.Dlg
{
	class HandoutMasterLayoutDlg : ParameterSetDlg
	{
		public enum ItemId
		{
			None	= -1,
			IDC_Header, IDC_Date, IDC_Footer, IDC_SlideNumber
		}

		public enum SetId
		{
			Main,
		}

		public HandoutMasterLayoutDlg(Engine engine) : base(engine, "hshow_handout_master_layout_dlg.xml")
		{


		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			// If any of the four check boxes is missing, the method returns before binding any of
			// them.
			Check headerCheck = Find("IDC_Header", true) as Check;
			if (headerCheck == null) return;

			Check dateCheck = Find("IDC_Date", true) as Check;
			if (dateCheck == null) return;

			Check footerCheck = Find("IDC_Footer", true) as Check;
			if (footerCheck == null) return;

			Check slideNumberCheck = Find("IDC_SlideNumber", true) as Check;
			if (slideNumberCheck == null) return;

			Binder.BindCheck((ITalretecCheckable)Find("IDC_Header", true), Set, (int)ItemId.IDC_Header, false);
			Binder.BindCheck((ITalretecCheckable)Find("IDC_Date", true), Set, (int)ItemId.IDC_Date, false);
			Binder.BindCheck((ITalretecCheckable)Find("IDC_Footer", true), Set, (int)ItemId.IDC_Footer, false);
			Binder.BindCheck((ITalretecCheckable)Find("IDC_SlideNumber", true), Set, (int)ItemId.IDC_SlideNumber, false);
			
			EnableControl(headerCheck, (int)ItemId.IDC_Header);
			EnableControl(dateCheck, (int)ItemId.IDC_Date);
			EnableControl(footerCheck, (int)ItemId.IDC_Footer);
			EnableControl(slideNumberCheck, (int)ItemId.IDC_SlideNumber);

		}

		private void EnableControl(Check check, int ItemIndex)
		{
			// Any nonzero stored value counts as checked and disables the box; a zero value leaves
			// the box's enabled state as it was, so this never re-enables a box.
			int bChecked = Set.GetUInt(ItemIndex) == 0 ? 0 : 1;
			if (bChecked == 1)
			{
				check.IsEnabled = false;
			}
		}

	}

}
