/*
 * Dialog with two buttons, IDC_Maximize and IDC_Justify, that act as a mutually exclusive pair and
 * record the choice in parameter 9 of the Main set: 0 for maximize, 1 for justify. Its layout
 * comes from the XML file named in the constructor. On init it checks maximize and writes 0,
 * attaches one shared Commanding handler to both buttons, then focuses the OK button.
 */
using HShow.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System;

namespace Hsl.Dlg
{
    internal sealed class SetupSlideSizeDlg : ParameterSetDlg
    {
        public enum ItemId { None = -1, IDC_Justify = 0 };

        public enum SetId { Main = 0 };

        public SetupSlideSizeDlg(Engine engine)
            : base(engine, "hshow_setup_slide_size_dlg.xml")
        {

        }


        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Defaults are written before the handlers are attached, so the initial state never
            // passes through Button_Commanding.
            this.InitCtrl();
            this.SetupBinder();

            this.SetFocusCtrl();
        }

        /// <summary>
        /// Shared by both buttons: checks the sender, unchecks its partner and writes 0 or 1 to
        /// parameter 9; senders with any other Id change nothing.
        /// </summary>
        private void Button_Commanding(object sender, EventArgs e)
        {
            Button ctrl = sender as Button;
            if (null == ctrl)
                return;


            if (ctrl.Id == "IDC_Maximize")
            {
                ctrl.IsChecked = true;

                Button other_button = this.Find("IDC_Justify", true) as Button;
                if (other_button != null)
                    other_button.IsChecked = false;

                base.Set.SetUInt((int)SetId.Main, 9, 0);
            }
            else if (ctrl.Id == "IDC_Justify")
            {
                ctrl.IsChecked = true;

                Button other_button = this.Find("IDC_Maximize", true) as Button;
                if (other_button != null)
                    other_button.IsChecked = false;

                base.Set.SetUInt((int)SetId.Main, 9, 1);
            }
        }

        /// <summary>
        /// If IDC_Maximize is missing from the layout, nothing is checked and parameter 9 is not
        /// set here.
        /// </summary>
        private void InitCtrl()
        {
            Button maximize_button = this.Find("IDC_Maximize", true) as Button;
            if (maximize_button != null)
            {
                maximize_button.IsChecked = true;

                base.Set.SetUInt((int)SetId.Main, 9, 0);
            }

        }

        private void SetupBinder()
        {
            Button maximize_button = this.Find("IDC_Maximize", true) as Button;
            if (maximize_button != null)
                maximize_button.Commanding += new EventHandler(Button_Commanding);

            Button justify_button = this.Find("IDC_Justify", true) as Button;
            if (justify_button != null)
                justify_button.Commanding += new EventHandler(Button_Commanding);
        }

        /// <summary>
        /// Runs last in OnInitDialog; does nothing if no DialogButton with Id IDC_Ok exists.
        /// </summary>
        private void SetFocusCtrl()
        {
            DialogButton ok_button = this.Find("IDC_Ok", true) as DialogButton;
            if (ok_button != null)
                ok_button.Focus();
        }
    }
}
