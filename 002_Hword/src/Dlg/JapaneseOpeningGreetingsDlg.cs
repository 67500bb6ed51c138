/*
 * Lets the user pick or type a Japanese opening phrase for a letter body. A list of stock phrases
 * feeds an edit box that is bound to the Main slot of the parameter set. The text confirmed on OK
 * is kept as an application property, and it is preselected, or appended to the list, when the
 * dialog opens again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
    internal sealed class JapaneseOpeningGreetingsDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            ID_GreetingText = 0, // 필요없어서 사용 안함.
        }

        public enum SetId
        {
            Main = 0,
        }

        Edit greetingEdit;
        List greetingList;

        String[] openingGreetings = new String[]
        {
            "さて",
            "ところで",
            "他でもございませんが",
            "誠に恐縮ですが",
            "実はお願いがあるのですが",
            "早速ですが",
        };

        public JapaneseOpeningGreetingsDlg(Engine engine)
            : base(engine, @"hword_japanese_opening_greetings_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        void InitComponent()
        {
            greetingEdit = Find("IDC_EDIT_Greeting", true) as Edit;
            if (greetingEdit != null)
            {
                // The binding ties the edit text to the Main slot, so OnOK writes only the
                // remembered property and never sets the slot itself.
                Binder.BindEdit(greetingEdit, Set, (int)SetId.Main);
            }

            greetingList = Find("IDC_LIST_Greeting", true) as List;
            if (greetingList != null)
            {
                foreach (string name in openingGreetings)
                {
                    greetingList.Add(new Data(name));
                }
                greetingList.Commanding += GreetingList_Commanding;

                String prevGreeting = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_OpeningGreeting);
                int findIndex = greetingList.GetFirstItemIndex(prevGreeting);
                // An empty remembered phrase falls back to the first entry, "さて".
                greetingList.SelectedIndex = (findIndex != -1) ? findIndex : 0;

                // Typed text that is missing from the stock list is appended and selected so it
                // shows again; an empty saved value adds nothing.
                if (findIndex == -1 && prevGreeting.Length > 0)
                {
                    greetingList.Add(new Data(prevGreeting));
                    greetingList.SelectedIndex = greetingList.GetFirstItemIndex(prevGreeting);
                }

                // This direct call with null arguments copies the initial selection into the edit
                // box.
                GreetingList_Commanding(null, null);
            }
        }

        protected override void OnOK()
        {
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)HwordApp.PropertyId.HPP_OpeningGreeting, greetingEdit.Text);

            base.OnOK();
        }

        void GreetingList_Commanding(object sender, EventArgs e)
        {
            // The caption goes into the bound edit box, and selecting all of it lets typing
            // replace the whole phrase.
            greetingEdit.Text = greetingList.SelectedItem.Caption;
            greetingEdit.SelectAll();
        }
    }
}
