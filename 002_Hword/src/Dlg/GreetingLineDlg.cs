/*
 * Fills the four combos of the mail-merge greeting dialog when it opens and writes three of their
 * texts to the parameter Set on OK. The salutation list depends on the engine's culture name, and
 * the name-format list comes from greetingName and is bound to item 1. The punctuation and
 * default-greeting lists are fixed or localized. The salutation, punctuation and default lists
 * each have the localized IDS_GREETING_NONE string as their third entry, and OnOK writes a combo's
 * text only when its selection is not ComboBoxSelectIndex.Third.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hword.Dlg
{
    /// <summary>
    /// Dialog to set up the mail merge greeting line
    /// </summary>
    internal sealed class GreetingLineDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main,
        }

        /// <summary>
        /// Values 0 to 3 are the Set item indexes: the name combo is bound to item 1, and OnOK
        /// writes items 0, 2 and 3.
        /// </summary>
        public enum ItemId
        {
            None = -1,

            ID_GreetingFirst,
            ID_GreetingSecond,
            ID_GreetingThird,
            ID_DefaultGreeting           
        }

        // NAME TYPE : First, Middle, Last Name
        private string[] greetingName = {
                                            @"Mr.Randall",
                                            @"Mr.and Mrs.Randall",
                                            @"Mr.Joshua Randall Jr.",
                                            @"Mr.Josh Randall Jr.",
                                            @"Joshua Randall Jr.",
                                            @"Josh Randall Jr.",
                                            @"Joshua and Cynthia Randall",
                                            @"Josh and Cynthia Randall",
                                            @"Joshua",
                                            @"Josh",
                                            @"Joshua and Cynthia",
                                            @"Josh and Cynthia"
                                        };

        /// <summary>
        /// These are kept as fields because OnOK reads the combos that InitComponent found and
        /// filled.
        /// </summary>
        private Combo greetingTypeFirst;
        private Combo greetingTypeSecond;
        private Combo greetingTypeThird;
        private Combo defaultGreeting;

        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSetModule.TalretecParameterSet, TalretecParameterSetModule.TalretecParameterSet> ToDlgSet;

        public GreetingLineDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_mailmerge_greeting_dlg.xml")
        {
        }

        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls return at once. Event cleanup runs only when
        /// disposing is true, and the base class is disposed before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // dispose managed resources
                UnregisterEvent();
            }

            // dispose unmanaged resources
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            // Greeting 종류
            greetingTypeFirst = Find("IDC_COMBO_FirstGreeting", true) as Combo;
            if (greetingTypeFirst != null)
            {
                string currentCulture = Engine.PathManager.CultureName;
                // Equals is an exact, case-sensitive match, so only the culture name "ja-JP" gets
                // the Japanese salutations; any other or empty name gets the English ones.
                if (!string.IsNullOrEmpty(currentCulture) && currentCulture.Equals("ja-JP"))
                {                    
                    greetingTypeFirst.Add(new Talretec.Controls.Data("様"));
                    greetingTypeFirst.Add(new Talretec.Controls.Data("殿"));                    
                }
                else
                {                    
                    greetingTypeFirst.Add(new Talretec.Controls.Data("Dear"));
                    greetingTypeFirst.Add(new Talretec.Controls.Data("To"));
                }
                // 없음                
                greetingTypeFirst.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_GREETING_NONE", false)));

                greetingTypeFirst.SelectedIndex = (int)ComboBoxSelectIndex.First;
            }

            // Name 종류
            greetingTypeSecond = Find("IDC_COMBO_SecondGreeting", true) as Combo;
            if (greetingTypeSecond != null)
            {
                foreach (string item in greetingName)
                {
                    greetingTypeSecond.Add(new Talretec.Controls.Data(item));
                } 
                
                Binder.BindSelect(greetingTypeSecond, Set, 1, 6);
                // This is assigned after BindSelect, so the combo opens on this entry whatever
                // selection the binding gave it.
                greetingTypeSecond.SelectedIndex = (int)ComboBoxSelectIndex.Fifth;
            }

            // 종결 문자 종류
            greetingTypeThird = Find("IDC_COMBO_ThirdGreeting", true) as Combo;
            if (greetingTypeThird != null)
            {                
                greetingTypeThird.Add(new Talretec.Controls.Data(","));
                greetingTypeThird.Add(new Talretec.Controls.Data(":"));
                greetingTypeThird.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_GREETING_NONE", false)));

                greetingTypeThird.SelectedIndex = (int)ComboBoxSelectIndex.First;
            }

            // 기본인사
            defaultGreeting = Find("IDC_COMBO_DefaultGreeting", true) as Combo;
            if (defaultGreeting != null)
            {
                defaultGreeting.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_GREETING_DEFAULT_TYPE_01", false)));
                defaultGreeting.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_GREETING_DEFAULT_TYPE_02", false)));
                // 없음                
                defaultGreeting.Add(new Talretec.Controls.Data(Engine.StringManager.GetString("IDS_GREETING_NONE", false)));

                defaultGreeting.SelectedIndex = (int)ComboBoxSelectIndex.First;
            }
        }

        /// <summary>
        /// The name combo is not written here; item 1 goes through its BindSelect binding. The
        /// three combos are used without null checks, so InitComponent must have found all of them.
        /// </summary>
        protected override void OnOK()
        {
            // Greeting 값
            if (greetingTypeFirst.SelectedIndex != (int)ComboBoxSelectIndex.Third)
            {
                Set.SetString((int)ItemId.ID_GreetingFirst, greetingTypeFirst.Text);
            }

            // 종결문자 값
            if (greetingTypeThird.SelectedIndex != (int)ComboBoxSelectIndex.Third)
            {
                Set.SetString((int)ItemId.ID_GreetingThird, greetingTypeThird.Text);
            }

            // Default greeting 값
            if (defaultGreeting.SelectedIndex != (int)ComboBoxSelectIndex.Third)
            {
                Set.SetString((int)ItemId.ID_DefaultGreeting, defaultGreeting.Text);
            }

            base.OnOK();
        }
    }
}
