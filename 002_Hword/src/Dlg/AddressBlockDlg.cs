/*
 * Runs the mail-merge address block dialog. On init it looks up its checkboxes, name-format list
 * and country radios, binds them to items of the dialog's parameter set and fills the list with
 * sample name formats for the current culture. Checkbox clicks enable or disable the dependent
 * controls. On OK the current control states are written back into the set before the base class
 * step runs. The insert-name and address checkboxes start checked; the company checkbox and the
 * country radios are disabled when the set has no item for them.
 */
using System;
using TalretecParameterSetModule;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Dlg
{
    internal sealed class AddressBlockDlg : ParameterSetDlg
    {
#pragma warning disable 1591
        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Keys of the items in the dialog's parameter set; each enum value is the item id passed
        /// to Set and Binder.
        /// </summary>
        public enum ItemId
        {
            None = -1,            
            ID_InsertCompany = 0,            
            ID_InsertAddress = 1,            
            ID_InsertName = 2,    //wParam: insert name, lParam: name fromat
            ID_RegionType = 3,
            ID_FormattedName = 4,
        }

        /// <summary>
        /// Value stored under ID_RegionType on OK: NeverInclude when the never-include radio is
        /// checked, otherwise AlwaysInclude.
        /// </summary>
        public enum RegionType
        {
            NeverInclude = 0,
            AlwaysInclude = 1
        }

        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;
        public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;

        /// <summary>
        /// Sample renderings of each name format. Entries 0 to 20 are shown for every culture but
        /// ja-JP, and entries 21 to 24 only for ja-JP.
        /// </summary>
        private string[] nameTypeList = new string[]
        {
            "Josh",
            "Josh Randall Jr.",
            "Josh Q. Randall Jr.",
            "Joshua",
            "Joshua Randall Jr.",
            "Joshua Q. Randall Jr.",
            "Mr. Josh Randall Jr.",
            "Mr. Josh Q. Randall Jr.",
            "Mr. Joshua Randall Jr.",
            "Mr. Joshua Q. Randall Jr.",
            "The Randall Familly",
            "Josh and Cynthia",
            "Joshua and Cynhtia",
            "Josh and Cynthia Randall",
            "Josh Q. and Cynthia Randall",
            "Josh Randall Jr. and Cynthia Smith",
            "Joshua Randall Jr. and Cynthia Smith",
            "Joshua and Cynthia Randall",
            "Mr. and Mrs. Josh Randall",
            "Mr. and Mrs. Joshua Randall",
            "Joshua Q. and Cynthia Randall",

            "山田一郎様",
            "山田一郎様 花子様",
            "山田一郎様 鈴木花子様",
            "山田家御一同様"
        };

#pragma warning restore 1591
        /// <summary>
        /// HwordApp.AddressBlockDlg class constructor.
        /// </summary>
        /// <param name="engine">core control engine</param>
        public AddressBlockDlg(Engine engine)
            : base(engine, "hword_mailmerge_addressblock_dlg.xml")
        {
        }

        /// <summary>
        /// Process OnDispose.
        /// </summary>
        /// <param name="disposing">Method called from the Dispose method or the finalizer</param>
        protected override void Dispose(bool disposing)
        {
#pragma warning disable 1591
            // The flag stops a second Dispose call from unregistering again or reaching the base
            // twice.
            if (disposed)
                return;

            if (disposing)
                UnregisterEvent();

            base.Dispose(disposing);
            disposed = true;
#pragma warning restore 1591
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
            ToDlgSet.Dispose();
        }

#pragma warning restore 1591
        /// <summary>
        /// Processing OnInitDialog.
        /// Called immediately after the Create method returns.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        private void InitComponent()
        {
            // InsertName
            insertName = Find("IDC_CHECK_InsertRecipientName", true) as Check;
            if (insertName != null)
            {
                Binder.BindCheck(insertName, Set, (int)ItemId.ID_InsertName, false);
                insertName.Commanding += InsertName_Commanding;
                insertName.IsChecked = true;
            }

            // Name Type
            nameType = Find("IDC_LIST_NameType", true) as List;
            if (nameType != null)
            {
                /*
                [0]   Josh                                    
                [1]   Josh Randall Jr.                      
                [2]   Josh Q. Randall Jr.                     
                [3]   Joshua                                  
                [4]   Joshua Randall Jr.                    
                [5]   Joshua Q. Randall Jr.                   
                [6]   Mr. Josh Randall Jr.                  
                [7]   Mr. Josh Q. Randall Jr.                 
                [8]   Mr. Joshua Randall Jr.                
                [9]   Mr. Joshua Q. Randall Jr.               
                [10]  The Randall Familly                     
                [11]  Josh and Cynthia                   
                [12]  Joshua and Cynhtia             
                [13]  Josh and Cynthia Randall     
                [14]  Josh Q. and Cynthia Randall
                [15]  Josh Randall Jr. and Cynthia Smith  
                [16]  Joshua Randall Jr. and Cynthia Smith  
                [17]  Joshua and Cynthia Randall      
                [18]  Mr. and Mrs. Josh Randall          
                [19]  Mr. and Mrs. Joshua Randall        
                [20]  Joshua Q. and Cynthia Randall
                [21]  山田一郎様
                [22]  山田一郎様 花子様
                [23]  山田一郎様 鈴木花子様
                [24]  山田家御一同様                        
                 */

                int start = 0;
                int last = nameTypeList.Length;
                int initialSel = 0;

                // Only an exact match on "ja-JP" counts. Any other culture name, such as "ja" or
                // "en-US", gets the 21 western formats and starts on the fifth of them.
                string cultureName = Engine.PathManager.CultureName;
                if (cultureName.Equals("ja-JP"))
                {
                    start = 21;
                    last = 25;
                    initialSel = 0;                    
                }
                else
                {
                    start = 0;
                    last = 21;
                    initialSel = 4;
                }

                // Only the slice from start up to last is added, so a list position is relative to
                // start: in ja-JP, position 0 is array entry 21.
                for (int i = start; i < last; ++i)
                {
                    string text = nameTypeList[i];
                    nameType.Add(new Data(text));
                }         

                Binder.BindSelect(nameType, Set, (int)ItemId.ID_FormattedName, 8);
                nameType.SelectedIndex = initialSel;
            }

            // Company
            insertCompany = Find("IDC_CHECK_InsertCompanyName", true) as Check;
            if (insertCompany != null)
            {
                // A set without the company item leaves the checkbox shown but disabled, and it is
                // still bound.
                if (Set.ItemExist((int)ItemId.ID_InsertCompany) == false)
                    insertCompany.IsEnabled = false;
                Binder.BindCheck(insertCompany, Set, (int)ItemId.ID_InsertCompany, false);
            }

            // Address
            insertAddress = Find("IDC_CHECK_InsertPostalAddress", true) as Check;
            if (insertAddress != null)
            {
                Binder.BindCheck(insertAddress, Set, (int)ItemId.ID_InsertAddress, false);
                insertAddress.Commanding += InsertAddress_Commanding;
                insertAddress.IsChecked = true;
            }

            // The radios must be looked up before the handler call below, which reads both of them
            // to set their first enabled state.
            neverInclude = Find("IDC_RADIO_NeverIncludeCountry", true) as Radio;
            alwaysInclude = Find("IDC_RADIO_AlwaysIncludeCountry", true) as Radio;
            // Called once by hand so the radios start in the state that matches the address
            // checkbox and the set, before any click.
            InsertAddress_Commanding(insertAddress, null);
        }

        /// <summary>
        /// Called at itemid_okbutton clicked.
        /// </summary>
        protected override void OnOK()
        {
            // Checkbox states become 1 or 0, and anything other than true counts as 0.
            Set.SetUInt((int)ItemId.ID_InsertName, 9, (insertName.IsChecked == true ? 1 : 0));
            if(insertName.IsChecked == true)
                Set.SetUInt((int)ItemId.ID_FormattedName, 8, nameType.SelectedIndex);

            Set.SetUInt((int)ItemId.ID_InsertCompany, 9, (insertCompany.IsChecked == true ? 1 : 0));
            Set.SetUInt((int)ItemId.ID_InsertAddress, 9, (insertAddress.IsChecked == true ? 1 : 0));
            // The country setting is written only while addresses are inserted; otherwise this
            // method leaves that item as it was.
            if (insertAddress.IsChecked == true)
                Set.SetUInt((int)ItemId.ID_RegionType, 9, (neverInclude.IsChecked == true ? (int)RegionType.NeverInclude : (int)RegionType.AlwaysInclude));
            
            // Runs after every value is stored, so the set is complete when the base OK step runs.
            base.OnOK();
        }

        private void InsertName_Commanding(object sender, EventArgs e)
        {
            // The format list is usable only while the insert-name box is checked.
            nameType.IsEnabled = (insertName.IsChecked == true ? true : false);
        }

        private void InsertAddress_Commanding(object sender, EventArgs e)
        {
            // Without a region item in the set, both radios stay disabled whatever the address box
            // shows; otherwise they follow that box.
            if (Set.ItemExist((int)ItemId.ID_RegionType) == false)
            {
                neverInclude.IsEnabled = false;
                alwaysInclude.IsEnabled = false;
            }
            else
            {
                neverInclude.IsEnabled = (insertAddress.IsChecked == true ? true : false);
                alwaysInclude.IsEnabled = (insertAddress.IsChecked == true ? true : false);
            }            
        }

        private Check insertName;
        private List nameType;
        private Check insertCompany;
        private Check insertAddress;
        private Radio neverInclude;
        private Radio alwaysInclude;
        /// <summary>
        /// Set by Dispose so cleanup runs once.
        /// </summary>
        private bool disposed = false;
#pragma warning restore 1591 
    }
}
