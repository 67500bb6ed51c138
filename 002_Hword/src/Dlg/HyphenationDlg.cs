using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Dlg
{
    /// <summary>
    /// Hyphenation dialog that binds its checks and spins to the parameter set.
    /// </summary>
    public class HyphenationDlg : ParameterSetDlg
    {
        /// <summary>
        /// Item key in the document properties set that holds the compatibility mode.
        /// </summary>
        private const int CompatibilityModeItem = 513;

        public HyphenationDlg(Engine engine)
           : base(engine, "hword_hyphenation_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            // IDC_AutoHyphenation
            Check autoHyphenCheck = Find("IDC_AutoHyphenation", true) as Check;
            if (null != autoHyphenCheck)
            {
                Binder.BindCheck(autoHyphenCheck, Set, (int)ItemId.IDC_AutoHyphenation, false);
            }

            // IDC_HyphenateCaps
            Check hyphenateCheck = Find("IDC_HyphenateCaps", true) as Check;
            if (null != hyphenateCheck)
            {
                Binder.BindCheck(hyphenateCheck, Set, (int)ItemId.IDC_HyphenateCaps, false);
            }

            // IDC_HyphenationZone
            Spin hyphenationZoneSpin = Find("IDC_HyphenationZone", true) as Spin;
            // The hyphenation zone is editable only when the document's compatibility mode is 14
            // or lower. If the item is missing, OFFICE_2003 is assumed. Above 14, the spin and its
            // label are disabled and the zone is never bound.
            if (null != hyphenationZoneSpin)
            {
                HwordDefine.HwordCoreDef.CompatibilityMode nCompatibilityMode = HwordDefine.HwordCoreDef.CompatibilityMode.OFFICE_2003;
                TalretecParameterSetModule.TalretecParameterSet dps = HwordApp.Marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet();
                if (dps.ItemExist(CompatibilityModeItem))
                {
                    nCompatibilityMode = (HwordDefine.HwordCoreDef.CompatibilityMode)(dps.GetUInt(CompatibilityModeItem));
                }
                if ((int)nCompatibilityMode <= 14)
                {
                    Binder.BindNumberEdit(hyphenationZoneSpin, Set, (int)ItemId.IDC_HyphenationZone, 4);
                }
                else
                {
                    hyphenationZoneSpin.IsEnabled = false;
                    Label hyphenationLabel = Find("IDC_Label_HyphenationZone", true) as Label;
                    if (null != hyphenationLabel)
                    {
                        hyphenationLabel.IsEnabled = false;
                    }
                }
            }

            // IDC_ConsecutiveHyphenLimit
            Spin consecutiveHyphenLimitSpin = Find("IDC_ConsecutiveHyphenLimit", true) as Spin;
            if (null != consecutiveHyphenLimitSpin)
            {
                // A value of 0 shows the limitless text instead of a number; the check runs on
                // every change and once after binding, so the opening state matches the bound
                // value.
                consecutiveHyphenLimitSpin.Commanding += ConsecutiveHyphenLimitSpin_Commanding;
                consecutiveHyphenLimitSpin.StateText = Engine.StringManager.GetString("IDS_Limitless", false);
                Binder.BindNumberEdit(consecutiveHyphenLimitSpin, Set, (int)ItemId.IDC_ConsecutiveHyphenLimit, 4);
                UpdateConsecutiveHyphenLimitSpin(consecutiveHyphenLimitSpin);
            }
        }

        private void ConsecutiveHyphenLimitSpin_Commanding(object sender, EventArgs e)
        {
            Spin consecutiveHyphenLimitSpin = sender as Spin;
            UpdateConsecutiveHyphenLimitSpin(consecutiveHyphenLimitSpin);
        }

        void UpdateConsecutiveHyphenLimitSpin(Spin consecutiveHyphenLimitSpin)
        {
            // For example, 0 shows the limitless text and 3 shows the number 3.
            if (0 == consecutiveHyphenLimitSpin.Value)
            {
                consecutiveHyphenLimitSpin.VisibleStateText = true;
            }
            else
            {
                consecutiveHyphenLimitSpin.VisibleStateText = false;
            }
        }

        /// <summary>
        /// Item keys in the dialog's parameter set, one for each bound control.
        /// </summary>
        public enum ItemId : int
        {
            None = -1,
            IDC_AutoHyphenation = 0,
            IDC_HyphenateCaps = 1,
            IDC_HyphenationZone = 2,
            IDC_ConsecutiveHyphenLimit = 3,
        }

        public enum SetId : int
        {
            Main = 0,
        }
    }
}
