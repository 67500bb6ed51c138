/*
 * Lets the user enter a numbering value. On initialization, a spin found by name is bound as an
 * integer to the IDC_SetValueTo item (index 1) of the dialog's parameter set.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    public class NumberingSetValueDlg : ParameterSetDlg
    {
        #region Id Defines

        public enum ItemId
        {
            IDC_NewNumbering = 0,
            IDC_SetValueTo = 1,
        }

        public enum SetId
        {
            Main = 0
        }

        #endregion

        #region Public Function
        public NumberingSetValueDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_numbering_set_value_dlg.xml")
        {

        }

        #endregion
        
        #region Protected Function

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitComponent();
        }

        #endregion

        #region Private Function

        private void InitComponent()
        {
            Spin newValueSpin = Find("IDC_SetValueTo") as Spin;
            if (newValueSpin != null)
            {
                // If the layout has no such spin, nothing is bound and the set keeps its incoming
                // value.
                Binder.BindNumberEdit(newValueSpin, Set, (int)ItemId.IDC_SetValueTo, (int)TalretecParameterSetModule.TalretecTypeEnum.Int);
            }
        }

        #endregion
        
    }
}
