/*
 * Runs a line numbering options dialog backed by a parameter set. On init, one flag derived from
 * the stored count-by value decides whether numbering is on. That flag checks the add-numbering
 * box and enables or disables every label, spin and radio in the dialog. Toggling the box
 * re-applies the enabled state from the box and fills any spin left in the don't-care state with
 * 1. OnOK zeroes the numbering items when the box is unchecked. A count-by of 0 is what the next
 * InitComponent reads as numbering off.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
	public class LineNumberOptionDlg : Talretec.Office.Dlg.ParameterSetDlg
	{
		public enum ItemId
		{
			None = -1,
			IDC_SetValueTo,			// IDD_LINENUMBER = IDTP_COLUMN_SETTING
			IDC_LineNumberDistance,
			IDC_CountBy,
			IDC_RestartEachPage,
		}


		public enum SetId
		{
			Main,
		}

		public LineNumberOptionDlg(Engine engine)
			: base(engine, "hword_line_number_option_dlg.xml")
		{
		}


		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			InitComponent();
		}


		private void InitComponent()
		{
			// Stays false if the count-by spin is absent, which leaves every dependent control
			// disabled and the check box unchecked.
			bool bValue = false;

			Spin spCountBy = Find("IDC_SPIN_CountBy", true) as Spin;
			if (spCountBy != null)
			{
				Binder.BindNumberEdit(spCountBy, Set, (int)ItemId.IDC_CountBy, 4);
				// For example, a stored count-by of 0 gives false, so the spin is disabled and
				// marked don't-care; a value of 5 gives true and enables everything.
				bValue = !(spCountBy.Value == 0);
				spCountBy.IsEnabled = bValue;
				// AddLineNumberingCheck_Commanding later reads this don't-care flag to decide
				// whether to seed the spin with 1.
				spCountBy.IsDontCare = !bValue;
			}
			Label lbCountBy = Find("IDC_LABEL_CountBy", true) as Label;
			if (lbCountBy != null)
			{
				lbCountBy.IsEnabled = bValue;
			}
			Label lbStartNumber = Find("IDC_LABEL_StartNumber", true) as Label;
			if (lbStartNumber != null)
			{
				lbStartNumber.IsEnabled = bValue;
			}
			Spin spSetValueTo = Find("IDC_SPIN_SetValueTo", true) as Spin;
			if (spSetValueTo != null)
			{
				Binder.BindNumberEdit(spSetValueTo, Set, (int)ItemId.IDC_SetValueTo, 4);
				spSetValueTo.IsEnabled = bValue;
				spSetValueTo.IsDontCare = !bValue;
			}
			Label lbLineNumberDistance = Find("IDC_LABEL_LineNumberDistance", true) as Label;
			if (lbLineNumberDistance != null)
			{
				lbLineNumberDistance.IsEnabled = bValue;
			}
			Spin spLineNumberDistance = Find("IDC_SPIN_LineNumberDistance", true) as Spin;
			if (spLineNumberDistance != null)
			{
				spLineNumberDistance.Min = 0;
				spLineNumberDistance.Max = 31676;
				Binder.BindNumberEdit(spLineNumberDistance, Set, (int)ItemId.IDC_LineNumberDistance, 4);
				spLineNumberDistance.IsEnabled = bValue;
				// The auto-size text is shown only while VisibleStateText is true;
				// DistanceSpin_Commanding keeps it in step with the spin afterwards.
				spLineNumberDistance.StateText = Engine.StringManager.GetString("IDS_SizeAuto", false);
				spLineNumberDistance.Commanding += DistanceSpin_Commanding;

				// The initial decision reads the stored value in the set rather than the spin's
				// Cur.
				if (Set.GetInt((int)ItemId.IDC_LineNumberDistance) == 0)
					spLineNumberDistance.VisibleStateText = true;
			}
			Label LABEL_INSERT_NUMBERING = Find("IDC_LABEL_INSERT_NUMBERING", true) as Label;
			if (LABEL_INSERT_NUMBERING != null)
			{
				LABEL_INSERT_NUMBERING.IsEnabled = bValue;
			}

			Check ctAddLineNumbering = Find("IDC_CHECK_AddLineNumbering", true) as Check;
			if (ctAddLineNumbering != null)
			{
				// The box has no set item of its own; its state is derived only from the count-by
				// value.
				ctAddLineNumbering.IsChecked = bValue;
				ctAddLineNumbering.Commanding += new EventHandler(AddLineNumberingCheck_Commanding);
			}
			Talretec.Controls.Widgets.Radio RADIO_RestartEachPage = Find("IDC_RADIO_RestartEachPage", true) as Talretec.Controls.Widgets.Radio;
			if (RADIO_RestartEachPage != null)
			{
				// The restart-each-page radio is the only radio bound to a set item; the section
				// and continuous radios only receive the enabled flag here.
				Binder.BindSelect(RADIO_RestartEachPage, Set, (int)ItemId.IDC_RestartEachPage, 4);
				RADIO_RestartEachPage.IsEnabled = bValue;
			}

			Radio RADIO_RestartEachSection = Find("IDC_RADIO_RestartEachSection", true) as Radio;
			if (RADIO_RestartEachSection != null)
			{
				RADIO_RestartEachSection.IsEnabled = bValue;
			}

			Radio RADIO_LineNumbersContinuous = Find("IDC_RADIO_LineNumbersContinuous", true) as Radio;
			if (RADIO_LineNumbersContinuous != null)
			{
				RADIO_LineNumbersContinuous.IsEnabled = bValue;
			}
		}



		private void AddLineNumberingCheck_Commanding(object sender, EventArgs e)
		{
			Check ctAddLineNumbering = Find("IDC_CHECK_AddLineNumbering", true) as Check;
			if (ctAddLineNumbering != null)
			{
				Label LABEL_StartNumber = Find("IDC_LABEL_StartNumber", true) as Label;
				Label LABEL_LineNumberDistance = Find("IDC_LABEL_LineNumberDistance", true) as Label;
				Label LABEL_CountBy = Find("IDC_LABEL_CountBy", true) as Label;
				Label LABEL_INSERT_NUMBERING = Find("IDC_LABEL_INSERT_NUMBERING", true) as Label;

				Spin SPIN_SetValueTo = Find("IDC_SPIN_SetValueTo", true) as Spin;
				Spin SPIN_LineNumberDistance = Find("IDC_SPIN_LineNumberDistance", true) as Spin;
				Spin SPIN_CountBy = Find("IDC_SPIN_CountBy", true) as Spin;
				Talretec.Controls.Widgets.Radio RADIO_RestartEachPage = Find("IDC_RADIO_RestartEachPage", true) as Talretec.Controls.Widgets.Radio;
				Radio RADIO_RestartEachSection = Find("IDC_RADIO_RestartEachSection", true) as Radio;
				Radio RADIO_LineNumbersContinuous = Find("IDC_RADIO_LineNumbersContinuous", true) as Radio;

				if (SPIN_SetValueTo == null || SPIN_LineNumberDistance == null || SPIN_CountBy == null
					 || RADIO_RestartEachPage == null || RADIO_RestartEachSection == null || RADIO_LineNumbersContinuous == null)
					return;

				// Runs on every toggle, whether the box is being checked or unchecked, so a
				// don't-care spin is set to 1 in both the control and the set.
				if (SPIN_CountBy.IsDontCare == true)
				{
					SPIN_CountBy.Value = 1;
					Set.SetInt((int)ItemId.IDC_CountBy, 4, 1);
				}

				if (SPIN_SetValueTo.IsDontCare == true)
				{
					SPIN_SetValueTo.Value = 1;
					Set.SetInt((int)ItemId.IDC_SetValueTo, 4, 1);
				}

				// All ten dependent controls follow the box's new checked state.
				LABEL_StartNumber.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				LABEL_LineNumberDistance.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				LABEL_CountBy.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				LABEL_INSERT_NUMBERING.IsEnabled = (ctAddLineNumbering.IsChecked == true);

				SPIN_SetValueTo.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				SPIN_LineNumberDistance.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				SPIN_CountBy.IsEnabled = (ctAddLineNumbering.IsChecked == true);

				RADIO_RestartEachPage.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				RADIO_RestartEachSection.IsEnabled = (ctAddLineNumbering.IsChecked == true);
				RADIO_LineNumbersContinuous.IsEnabled = (ctAddLineNumbering.IsChecked == true);
			}
		}


		private void DistanceSpin_Commanding(object sender, EventArgs e)
		{
			Spin spSpin = sender as Spin;
			if (spSpin != null)
			{
				// A Cur of 0 shows the auto-size text; any other value hides it.
				if (spSpin.Cur != 0)
					spSpin.VisibleStateText = false;
				else
					spSpin.VisibleStateText = true;
			}
		}



		protected override void OnOK()
		{
			Check ctAddLineNumbering = Find("IDC_CHECK_AddLineNumbering", true) as Check;
			if (ctAddLineNumbering != null)
			{
				// Zeroing CountBy here is what makes the next InitComponent treat numbering as
				// off. These writes happen before base.OnOK runs.
				if (ctAddLineNumbering.IsChecked == false)
				{
					Set.SetInt((int)ItemId.IDC_CountBy, 4, 0);
					Set.SetInt((int)ItemId.IDC_SetValueTo, 4, 0);
					Set.SetInt((int)ItemId.IDC_LineNumberDistance, 4, 0);
					Set.SetInt((int)ItemId.IDC_RestartEachPage, 4, 0);
				}
			}

			base.OnOK();
		}
	}
}
