/*
 * Lets the user name a user-defined braille page layout. When the dialog opens, it fills the name
 * edit with a default built from the lines-per-page and characters-per-page values already in the
 * parameter set. The OK button stays enabled only while that name is non-empty. On OK, the name is
 * written back into the set before the dialog closes, and Cancel just closes through OnCancel.
 */
using System;
using System.Text;
using System.Windows;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.Dlg;


namespace Hword
{
    namespace Dlg
    {
        public class BraileUserDefDlg : ParameterSetDlg
        {
            /// <summary>
            /// Item keys of the parameter set. The numeric values are the keys the set is read and
            /// written with, so renumbering them breaks the exchange with whoever fills the set.
            /// </summary>
            public enum ItemId
            {
                None = -1,                
                IDC_LinePerPage = 7,
                IDC_CharPerPage = 8,
                ID_UserDefName = 11,
            };

            public enum SetId
            {
                Main = 0,
            };

            public BraileUserDefDlg(Engine engine) : base(engine,  "hword_braille_userdef_dlg.xml")
            {
                
            }

            protected override void OnInitDialog()
            {
                base.OnInitDialog();

                Button ok = this.Find("IDOK") as Button;
                if (ok != null)
                {
                    ok.Commanding += ok_Commanding;                    
                }

                Button cancel = this.Find("IDCANCEL") as Button;
                if (cancel != null)
                {
                    cancel.Commanding += cancel_Commanding;
                }

                Edit userDefName = this.Find("IDC_EDIT_JUMJA_USER_DEF_NAME") as Edit;
                if (userDefName != null)
                {
                    int linePerPage = Set.GetInt((uint)ItemId.IDC_LinePerPage);
                    int charPerPage = Set.GetInt((uint)ItemId.IDC_CharPerPage);
                    string local = Engine.StringManager.GetString("IDS_PI_LOCAL_USERDEF");
                    string line = Engine.StringManager.GetString("IDS_Line");
                    string characters = Engine.StringManager.GetString("IDS_Characters");
                    // For 25 lines and 30 characters the text is the localized prefix, then "
                    // (25", the line label, "x30", the characters label and ")". No spaces are
                    // added around the labels.
                    string pageInfo = local + " (" + linePerPage + line + "x" + charPerPage + characters + ")";
                    userDefName.Text = pageInfo;
                    // The handler is subscribed after the default text is assigned, so that first
                    // assignment does not run it.
                    userDefName.TextChanged += jumjaUserDefName_Commading;
                }                              
            }


            private void ok_Commanding(Object sender, EventArgs e)
            {
                Edit userDefName = this.Find("IDC_EDIT_JUMJA_USER_DEF_NAME") as Edit;
                // If the edit cannot be found, OK does nothing and the dialog stays open.
                if (userDefName != null)
                {
                    Set.SetString((uint)ItemId.ID_UserDefName, userDefName.Text);
                    OnOK();
                }
            }

            private void cancel_Commanding(Object sender, EventArgs e)
            {
                OnCancel();
            }

            private void jumjaUserDefName_Commading(Object sender, RoutedEventArgs e)
            {
                Edit userDefName = this.Find("IDC_EDIT_JUMJA_USER_DEF_NAME") as Edit;
                Button ok = this.Find("IDOK") as Button;
                if (userDefName != null && ok != null)
                {
                    // An empty name disables OK. Any non-empty text, even spaces only, enables it
                    // again.
                    if (userDefName.Text.Length <= 0)
                    {
                        ok.IsEnabled = false;
                    }
                    else
                    {
                        ok.IsEnabled = true;
                    }                    
                }                   
            }
        }
    }
}
