/*
 * Shows a picture-compression dialog whose two checkboxes and one radio button are tied directly
 * to parameter set items through the binder, so their values reach the set without code here. The
 * apply-all button instead writes an enabled flag into the set itself and then finishes the dialog
 * as OK.
 */
namespace Hword.Dlg
{
	using System;

	using Talretec.Controls.Widgets;

	using Talretec.Office.Dlg;

	internal class PictureCompressDlg : ParameterSetDlg
	{
		#region Private members
		#region Enum
		public enum ItemId
		{
			None = -1,

			IDC_DeleteCropRange = 512,
			IDC_ReSaveDisplaySize = 513,
			IDC_ApplyAll = 514,
			IDC_KeepCurrentDIP = 515,
		}

		public enum SetId
		{
			Main = 0,
		}
		#endregion
		#endregion

		#region Public function
		#region function
		// Constructor
		public PictureCompressDlg(Talretec.Controls.Engine engine)
			: base(engine, "hword_picture_compress_dlg.xml")
		{
		}
		#endregion
		#endregion

		#region Reimplementation function from class ControlDlg.
		protected override void OnInitDialog()
		{
			base.OnInitDialog();

			this.InitComponent();
		}
		#endregion

		#region Private function
		#region function
		private void InitComponent()
		{
			// Each control is bound only if the layout contains it; a missing control leaves its
			// set item untouched.
			Check check = this.Find("IDC_DeleteCropRange", true) as Check;
			if (check != null)
			{
				Binder.BindCheck(check, this.Set, (int)ItemId.IDC_DeleteCropRange, false);
			}

			check = this.Find("IDC_ReSaveDisplaySize", true) as Check;
			if (check != null)
			{
				Binder.BindCheck(check, this.Set, (int)ItemId.IDC_ReSaveDisplaySize, false);
			}

			Button button = this.Find("IDC_ApplyAll", true) as Button;

			if (button != null)
			{
                button.Commanding += new System.EventHandler(this.CheckApplyAllItemCommanding);
			}

            Radio radio = this.Find("IDC_KeepCurrentDIP", true) as Radio;
            if(radio != null)
            {
                Binder.BindSelect(radio, this.Set, (int)ItemId.IDC_KeepCurrentDIP, (int)global::HwordApp.PictureResave.KeepCurrentDIP);
            }
        }

        private void OnCloseCommanding(object sender, System.Windows.RoutedEventArgs e)
		{
			this.OnCancel();
		}

		private void CheckApplyAllItemCommanding(object sender, System.EventArgs e)
		{
            // The flag is stored with the Optional apply mode before OnOK, so it is already in the
            // set when the dialog's OK handling runs.
            Set.SetUInt((int)ItemId.IDC_ApplyAll, (int)SetArg.Apply.Optional, (int)global::HwordApp.Dlg.ApplyAll.Enabled);
            OnOK();
        }
		#endregion
		#endregion
	}
}
