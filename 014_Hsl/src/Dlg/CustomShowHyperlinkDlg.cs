/*
 * Lists the current frame's custom show names, keeps OK disabled until a show is selected, and on
 * OK writes the selected index and the return-page check state into the parameter set.
 */
namespace Hsl.Dlg
{
	using System;
	using System.Windows;

	using Talretec.Controls;
	using Talretec.Controls.Widgets;
	using Talretec.Foundation.Interface;
	using Talretec.Office.Dlg;

	using TalretecParameterSetModule;

	using HslAppModule;

	internal class CustomShowHyperlinkDlg : ParameterSetDlg
	{
		public enum ItemId
		{
			None = -1,

			IDC_CustomShowList,
			IDC_Check_ReturnPage,
		}

		public enum SetId
		{
			Main = 0,
		}

		public CustomShowHyperlinkDlg( Engine engine ) : base(engine, "hshow_custom_show_hyperlink_dlg.xml")
		{
		}

		protected override void OnInitDialog()
		{			
			base.OnInitDialog();

			// If the list or the current frame is missing, the method returns early, so the list
			// stays empty, the selection handler is not hooked and OK is not disabled.
			var pCtrl = (Talretec.Controls.Widgets.List)Find("IDC_CustomShowList", true);
			if (pCtrl == null)
			{
				return;
			}

			HslFrame pFrame = HslApp.Instance.Current;
			if (pFrame == null)
			{
				return;
			}

			int nCustomShowCount = pFrame.GetCustomShowsCount();
			for (int i = 0; i < nCustomShowCount; ++i)
			{
				string strShowTitle = pFrame.GetCustomShowsName(i);
				pCtrl.Add(new Data(strShowTitle));
			}

			pCtrl.Commanding += CustomShowList_Commanding;

			var ok = (DialogButton)Find("IDC_Ok", true);
			if (ok != null)
			{
				ok.IsEnabled = false;
			}
		}

		private void CustomShowList_Commanding(object sender, EventArgs e)
		{
			if (sender is Talretec.Controls.Widgets.List)
			{
				var pList = sender as Talretec.Controls.Widgets.List;
				bool bEnable = true;
				if (pList.SelectedIndex == -1)
				{
					bEnable = false;
				}

				// OK follows the selection: it is enabled only while an entry is selected.
				var pDlgBtn = (DialogButton)Find("IDC_Ok", true);
				if (pDlgBtn != null)
				{
					pDlgBtn.IsEnabled = bEnable;
				}
			}
		}

		protected override void OnOK()
		{
			var ctrl = (Talretec.Controls.Widgets.List)Find("IDC_CustomShowList", true);
			if (ctrl == null)
			{
				// Without the list nothing is written, but the dialog still closes through the
				// base OK.
				base.OnOK();
				return;
			}

			Set.SetUInt((int)ItemId.IDC_CustomShowList, 8, ctrl.SelectedIndex);

			var ctrlReturnPage = Find("IDC_Check_ReturnPage", true) as Check;
			if (ctrlReturnPage != null)
			{
				// An indeterminate check state writes nothing; checked writes 1 and unchecked
				// writes 0.
				if (ctrlReturnPage.IsChecked != null)
				{
					Set.SetUInt((int)ItemId.IDC_Check_ReturnPage, 6, (bool)ctrlReturnPage.IsChecked == true ? 1 : 0);
				}
			}

			base.OnOK();
		}
	}
}
