/*
 * Edits style display options kept in the parameter set Set under ItemId keys. The shown-styles
 * combo is a four-way choice stored as four 0/1 items. InitComponent maps the stored items to a
 * combo index, and StyleShowType_Commanding writes the matching pattern back on each combo
 * command. Five checkboxes are bound directly to their items through Binder.BindCheck.
 * changeHeadingFlag records the ShowNextHeading value at init, and OnOK turns it into whether that
 * value changed while the dialog was open.
 */
using Talretec.Office.Dlg;
using System;
using TalretecControl = Talretec.Controls;
using TalretecEO = Talretec.Enums.EO;
using TalretecHwordDoc = HwordAppModule.HwordDoc;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hword.Dlg
{
    public class WSStyleOptionDlg : ParameterSetDlg
    {

        /// <summary>
        /// 对话框和参数集的项ID
        /// </summary>
        public enum ItemId
        {
            //样式项
            None = -1,
            /// <summary>
            /// ID_ALL_STYLES through ID_VISIBLE_STYLES together encode the combo choice;
            /// StyleShowType_Commanding writes one fixed pattern per index.
            /// </summary>
            ID_ALL_STYLES = 0,
            ID_LATENT_STYLES = 1,
            ID_STYLES_INUSE = 2,
            ID_VISIBLE_STYLES = 3,

            //修改样式对话框中信息
            IDC_CHECK_ParaLevelFormatting = 4,
            IDC_CHECK_FontFormatting = 5,
            IDC_CHECK_BulletAndNumberringFormatting = 6,
            IDC_CHECK_ShowNextHeading = 7,
            IDC_CHECK_HideBuiltinName = 8,
        }

        public enum SetId
        { 
            Main = 0,
        }

        #region 成员变量 用于构造返回数据

        /// <summary>
        /// Public field read after OK: true when the ShowNextHeading item differs from its value at
        /// init. It is initialized only when the style combo is found.
        /// </summary>
        public Boolean changeHeadingFlag;
        #endregion

        #region 构造函数

        public WSStyleOptionDlg(TalretecControl.Engine engine)
            : base(engine, "hword_ws_style_option_dlg.xml")
        {
           
        }
        #endregion

        protected override void OnOK()
        {
            // XOR with the current value: start 1 and end 0 gives true ^ false = true, start 1 and
            // end 1 gives false. If the item is absent, the flag keeps its init value.
            if (Set.ItemExist((int)ItemId.IDC_CHECK_ShowNextHeading))
                changeHeadingFlag ^= Set.GetInt((int)ItemId.IDC_CHECK_ShowNextHeading) == 1;
            base.OnOK();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitComponent();
        }

        private void InitComponent()
        {
            Combo shownCombo = Find("IDC_COMBO_StyleShowType", true) as Combo;
            if (shownCombo != null)
            {
                shownCombo.Commanding += this.StyleShowType_Commanding;

                // Checked in priority order: in use first, then all styles, then latent. Latent
                // with visible maps to 0, latent alone to 3, and no flag set falls back to 0. For
                // example, ALL=1 with INUSE=0 selects index 2.
                if (Set.GetInt((int)ItemId.ID_STYLES_INUSE) == 1)
                {
                    shownCombo.SelectedIndex = 1;
                }
                else if (Set.GetInt((int)ItemId.ID_ALL_STYLES) == 1)
                {
                    shownCombo.SelectedIndex = 2;
                }
                else if (Set.GetInt((int)ItemId.ID_LATENT_STYLES) == 1)
                {
                    if (Set.GetInt((int)ItemId.ID_VISIBLE_STYLES) == 1)
                        shownCombo.SelectedIndex = 0;
                    else
                        shownCombo.SelectedIndex = 3;
                }
                else
                {
                    shownCombo.SelectedIndex = 0;
                }

                // Captures the starting value that OnOK compares against; an absent item counts as
                // false.
                changeHeadingFlag = false;
                if (Set.ItemExist((int)ItemId.IDC_CHECK_ShowNextHeading))
                    changeHeadingFlag = Set.GetInt((int)ItemId.IDC_CHECK_ShowNextHeading) == 1;
            }

            Check checkBoxID = Find("IDC_CHECK_ParaLevelFormatting", true) as Check;
            if (checkBoxID != null)
            {
                Binder.BindCheck(checkBoxID, Set, (int)ItemId.IDC_CHECK_ParaLevelFormatting, false);
            }

            checkBoxID = Find("IDC_CHECK_FontFormatting", true) as Check;
            if (checkBoxID != null)
            {
                Binder.BindCheck(checkBoxID, Set, (int)ItemId.IDC_CHECK_FontFormatting, false);
            }

            checkBoxID = Find("IDC_CHECK_BulletAndNumberringFormatting", true) as Check;
            if (checkBoxID != null)
            {
                Binder.BindCheck(checkBoxID, Set, (int)ItemId.IDC_CHECK_BulletAndNumberringFormatting, false);
            }

            checkBoxID = Find("IDC_CHECK_ShowNextHeading", true) as Check;
            if (checkBoxID != null)
            {
                Binder.BindCheck(checkBoxID, Set, (int)ItemId.IDC_CHECK_ShowNextHeading, false);
            }

            checkBoxID = Find("IDC_CHECK_HideBuiltinName", true) as Check;
            if (checkBoxID != null)
            {
                Binder.BindCheck(checkBoxID, Set, (int)ItemId.IDC_CHECK_HideBuiltinName, false);
            }
        }

        private void StyleShowType_Commanding(object sender, EventArgs e)
        {
            // Looks the combo up by id again rather than using sender.
            Combo shownCombo = Find("IDC_COMBO_StyleShowType", true) as Combo;
            if (shownCombo != null)
            {
                // Each index writes all four items so no flag from an earlier choice survives: 0
                // sets LATENT and VISIBLE, 1 sets INUSE, 2 sets ALL, 3 sets LATENT only. Each
                // pattern reads back to the same index in InitComponent, and any other index
                // leaves Set unchanged.
                switch (shownCombo.SelectedIndex)
                {
                    case 0:
                        this.Set.SetInt((int)ItemId.ID_ALL_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_LATENT_STYLES, (int)TalretecEO.DataType.DT_INT, 1);
                        this.Set.SetInt((int)ItemId.ID_STYLES_INUSE, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_VISIBLE_STYLES, (int)TalretecEO.DataType.DT_INT, 1);
                        break;
                    case 1:
                        this.Set.SetInt((int)ItemId.ID_ALL_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_LATENT_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_STYLES_INUSE, (int)TalretecEO.DataType.DT_INT, 1);
                        this.Set.SetInt((int)ItemId.ID_VISIBLE_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        break;
                    case 2:
                        this.Set.SetInt((int)ItemId.ID_ALL_STYLES, (int)TalretecEO.DataType.DT_INT, 1);
                        this.Set.SetInt((int)ItemId.ID_LATENT_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_STYLES_INUSE, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_VISIBLE_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        break;
                    case 3:
                        this.Set.SetInt((int)ItemId.ID_ALL_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_LATENT_STYLES, (int)TalretecEO.DataType.DT_INT, 1);
                        this.Set.SetInt((int)ItemId.ID_STYLES_INUSE, (int)TalretecEO.DataType.DT_INT, 0);
                        this.Set.SetInt((int)ItemId.ID_VISIBLE_STYLES, (int)TalretecEO.DataType.DT_INT, 0);
                        break;

                }

            }
        }
    }
}
