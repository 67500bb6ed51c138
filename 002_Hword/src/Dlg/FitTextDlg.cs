/*
 * Shows the current text-fit width and lets the user enter a new one through a spin control bound
 * to item 0 (IDC_NewTextFit) of the dialog's parameter set. At initialization the current value is
 * converted from twips to millimetres and shown in a label. The spin's range comes from the set's
 * min and max items, but only when both exist. The remove button writes zero into item 0 and
 * closes through OnOK, and it is enabled only when the set's IDC_Remove item holds 1.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Office.Dlg;
using Talretec.Foundation.Interface;

namespace Hword.Dlg
{
    public class FitTextDlg : ParameterSetDlg
    {
        #region Id Defines
        
        /// <summary>
        /// Indices into the dialog's parameter set. IDC_NewTextFit and IDC_Remove are also the
        /// names of layout controls, while the min and max entries exist only in the set.
        /// </summary>
        public enum ItemId
        {
            None                    = -1,
            IDC_NewTextFit          = 0,
            IDC_Remove              = 1,
            ID_NewTextFitMin        = 2,
            ID_NewTextFitMax        = 3
        }

        public enum SetId
        {
            Main    = 0
        }
        #endregion

        #region Public Function
        public FitTextDlg(Talretec.Controls.Engine engine)
            : base(engine, "hword_text_fit_dlg.xml")
        {
        }
        #endregion

        #region Protected Function
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            
            InitComponent();
            InitEnable();
        }

        #endregion

        #region Private Function

        private void InitComponent()
        {
            Label fitTextLabel = Find("IDC_CurrentTextFit") as Label;
            if (fitTextLabel != null && Set.ItemExist((int)ItemId.IDC_NewTextFit))
            {
                // Item 0 is IDC_NewTextFit, held in twips. The converted value is formatted with
                // N2, so a converted 12.5 shows as "12.50 mm".
                float nowTextFit = Set.GetFloat(0);
                fitTextLabel.Caption = String.Format("{0:N2}", Hword.Util.HwordUnitConverter.ConvertTwipToMilli(nowTextFit)) + " mm";
            }
            
            Spin newTextFitSpin = Find("IDC_NewTextFit") as Spin;
            if (newTextFitSpin != null)
            {
                if (Set.ItemExist((int)ItemId.IDC_NewTextFit))
                {
                    // Limits are applied only when both items exist; with either one missing, the
                    // spin keeps whatever Min and Max it already had.
                    if (Set.ItemExist((int)ItemId.ID_NewTextFitMin) && Set.ItemExist((int)ItemId.ID_NewTextFitMax))
                    {
                        newTextFitSpin.Min = Set.GetFloat((int)ItemId.ID_NewTextFitMin);
                        newTextFitSpin.Max = Set.GetFloat((int)ItemId.ID_NewTextFitMax);
                    }
                    // Binds the spin to IDC_NewTextFit as a float, so edits in the spin are
                    // written back into the set.
                    Binder.BindNumberEdit(newTextFitSpin, Set, (int)ItemId.IDC_NewTextFit, (int)TalretecParameterSetModule.TalretecTypeEnum.Float);
                }

                // The default character width is cast to int before the multiplication, so a width
                // of 210.7 gives 210 * 5 = 1050.
                newTextFitSpin.Ratio = (int)HwordApp.Marker.GetDefaultCharWidth() * 5;
                Int32 iUnit = 0;
                // Any positive value of engine property 45 switches the spin to centimetres. A
                // zero or negative value, or a read that leaves iUnit at 0, keeps the spin's
                // current unit.
                HwordApp.Instance.EngineSiteProxy.GetProperty(45, ref iUnit);
                if (iUnit > 0)
                {
                    newTextFitSpin.Unit = UnitType.Centimeter;
                }
            }

            DialogButton IDC_Remove = Find("IDC_Remove") as DialogButton;
            if (IDC_Remove != null)
            {
                IDC_Remove.Commanding += RemoveButton_Commanding;
            }
        }

        private void InitEnable()
        {
            DialogButton removeButton = Find("IDC_Remove") as DialogButton;
            if (removeButton != null && Set.ItemExist((int)ItemId.IDC_Remove))
            {
                // Enabled only when the item equals exactly 1; any other value, such as 2,
                // disables it. If the item is absent, the button keeps its layout state.
                removeButton.IsEnabled = (Set.GetInt((int)ItemId.IDC_Remove) == 1) ? true : false;
            }
        }

        private void RemoveButton_Commanding(object sender, EventArgs e)
        {
            // Writes 0 into item 0 (IDC_NewTextFit) and closes through OnOK, so the returned set
            // carries a zero text-fit value.
            Set.SetFloat(0, (int)TalretecParameterSetModule.TalretecTypeEnum.Float, 0);
            this.OnOK();
            
        }

        #endregion

    }
}
