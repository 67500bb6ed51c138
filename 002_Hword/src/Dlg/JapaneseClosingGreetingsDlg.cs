/*
 * Lets the user pick or type a Japanese closing greeting. The list is filled with seventeen preset
 * phrases plus the last greeting used, which is kept in engine site property 132. Choosing a list
 * entry copies its caption into the edit box, which is bound to ID_GreetingText. On OK, the edit
 * text, whether chosen or typed, is saved as the next default.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using HwordAppModule;

namespace Hword.Dlg
{
    internal sealed class JapaneseClosingGreetingsDlg : ParameterSetDlg
    {
        private const uint ClosingGreetingPropertyKey = 132;

        private Edit greetingEdit;
        private List greetingList;
        /// <summary>
        /// Preset phrases added to the list in this order; their positions are the list indexes
        /// used for selection.
        /// </summary>
        private string[] closingGreetings =
        {
            "まずは右まで。",
            "まずは用件のみ。",
            "乱筆お許しください。",
            "乱筆乱文ご容赦。",
            "ご自愛のほど祈ります。",
            "ご健康にはくれぐれもお気を付けください。",
            "お元気でご活躍ください。",
            "ご健康とご活躍を祈ります。",
            "今後ともご指導、ご鞭撻を賜りますよう、よろしくお願い申し上げます。",
            "引き続き倍旧のご厚情を賜りたく、切にお願い申し上げます。",
            "末筆ながらご一同様にくれぐれもよろしく申し上げてください。",
            "奥様へよろしくお伝えください。",
            "ご返事お待ち申し上げております。",
            "ご返事いただければ幸せです。",
            "お手数ながらご返事をお願い申し上げます。",
            "いずれまたお便りします。",
            "近日中にお目にかかって申し上げます。",
        };

        public JapaneseClosingGreetingsDlg(Engine engine)
           : base(engine, "hword_japanese_closing_greetings_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            //IDC_EDIT_Greeting
            this.greetingEdit = Find("IDC_EDIT_Greeting", true) as Edit;
            if (null != this.greetingEdit) {
                Binder.BindEdit(this.greetingEdit, Set, (int)ItemId.ID_GreetingText, false);
            }
            //IDC_LIST_Greeting
            this.greetingList = Find("IDC_LIST_Greeting", true) as List;
            if (null != this.greetingList) {
                foreach (string closingGreeting in this.closingGreetings) {
                    this.greetingList.Add(new Data(closingGreeting));
                }
                // The handler is attached before the saved greeting is selected, and it is also
                // called directly afterwards so the edit box always starts with the selected
                // caption.
                this.greetingList.Commanding += GreetingList_Commanding;
                string lastClosingGreeting = HwordApp.Instance.EngineSiteProxy.GetProperty(ClosingGreetingPropertyKey);
                // GetFirstItemIndex returns -1 when the saved text matches no item in the list.
                int index = this.greetingList.GetFirstItemIndex(lastClosingGreeting);
                // An empty saved greeting selects the first preset.
                this.greetingList.SelectedIndex = index == -1 ? 0 : index;
                // A custom greeting not in the presets is appended and selected, so the edit gets
                // the saved text.
                if (index == -1 && lastClosingGreeting.Length > 0) {
                    this.greetingList.Add(new Data(lastClosingGreeting));
                    this.greetingList.SelectedIndex = this.greetingList.GetFirstItemIndex(lastClosingGreeting);
                }
                GreetingList_Commanding(null, null);
            }
        }

        protected override void OnOK()
        {
            // Saves the edit text rather than the list selection, so a typed greeting is what the
            // next opening restores and appends.
            HwordApp.Instance.EngineSiteProxy.SetProperty(ClosingGreetingPropertyKey, this.greetingEdit.Text);
            base.OnOK();
        }

        private void GreetingList_Commanding(object sender, System.EventArgs e)
        {
            // Overwrites whatever was typed, and selects all of it so that typing replaces it.
            this.greetingEdit.Text = this.greetingList.SelectedItem.Caption;
            this.greetingEdit.SelectAll();
        }

        public enum ItemId : int
        {
            None = -1,
            ID_GreetingText = 0,
        }

        public enum SetId : int
        {
            Main = 0,
        }
    }
}
