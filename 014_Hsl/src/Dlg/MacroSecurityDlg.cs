/*
 * Shows a macro security dialog with one radio group and stores the chosen level in the Main
 * parameter slot. On init it selects the radio that matches the stored level. It then attaches a
 * handler that writes the level back whenever the selection changes.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// 매크로 보안
    /// </summary>
    public class MacroSecurityDlg : ParameterSetDlg
    {
        #region 아이템
        public enum ItemId
        {
            None = -1,

            IDC_SecurityLevel,

        }

        public enum SetId
        {
            Main
        }
        #endregion

        /// <summary>
        /// Radio indices map in reverse order: index 0 is eExceptMacro (4), index 1 is
        /// eExceptMacroNoti (3) and index 2 is eAllMacro (1).
        /// </summary>
        public enum MacroSecurityLevel
        {
            eAllMacro = 1,
            eExceptMacroNoti = 3,
            eExceptMacro = 4,
        }

        #region 컨스트럭터
        public MacroSecurityDlg(Engine engine, string uxXmlPath)
            : base(engine, uxXmlPath)
        {
        }
        public MacroSecurityDlg(Engine engine)
            : base(engine, @"hshow_macro_security_dlg.xml")
        {
        }
        #endregion

        #region 오버라이딩
        /// <summary>
        /// InitControl runs before InitCommanding, so the initial selection is set before
        /// LevelRadio_Commanding is attached.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            InitControl();
            InitCommanding();
        }
        #endregion

        #region 컨트롤 이벤트
        /// <summary>
        /// Any index other than 0, 1 or 2 writes nothing and leaves the slot as it was.
        /// </summary>
        private void LevelRadio_Commanding(object sender, EventArgs e)
        {
            ITalretecSelectable ctrl = this.Find(ItemId.IDC_SecurityLevel.ToString(), true) as ITalretecSelectable;
            if (ctrl != null)
            {
                if (ctrl.SelectedIndex == 0)
                {
                    this.Set.SetUInt((int)SetId.Main, 8, (uint)MacroSecurityLevel.eExceptMacro);
                }
                else if (ctrl.SelectedIndex == 1)
                {
                    this.Set.SetUInt((int)SetId.Main, 8, (uint)MacroSecurityLevel.eExceptMacroNoti);
                }
                else if (ctrl.SelectedIndex == 2)
                {
                    this.Set.SetUInt((int)SetId.Main, 8, (uint)MacroSecurityLevel.eAllMacro);
                }
            }
        }
        #endregion

        #region 컨트롤
        private void InitControl()
        {
            ITalretecSelectable ctrl = this.Find(ItemId.IDC_SecurityLevel.ToString(), true) as ITalretecSelectable;
            // When Main is absent or holds a value outside the enum, the radio selection is not
            // changed here.
            if (ctrl != null && this.Set.ItemExist((int)SetId.Main))
            {
                if (this.Set.GetUInt((int)SetId.Main) == (uint)MacroSecurityLevel.eExceptMacro)
                {
                    ctrl.SelectedIndex = 0;
                }
                else if (this.Set.GetUInt((int)SetId.Main) == (uint)MacroSecurityLevel.eExceptMacroNoti)
                {
                    ctrl.SelectedIndex = 1;
                }
                else if (this.Set.GetUInt((int)SetId.Main) == (uint)MacroSecurityLevel.eAllMacro)
                {
                    ctrl.SelectedIndex = 2;
                }
            }
        }
        private void InitCommanding()
        {
            // Looked up as Radio here, while InitControl only needs ITalretecSelectable; if the
            // control is not a Radio, no handler is attached and choices are not saved.
            Radio radio = this.Find(ItemId.IDC_SecurityLevel.ToString(), true) as Radio;
            if (radio != null)
            {
                radio.Commanding += LevelRadio_Commanding;
            }
        }
        #endregion
    }
}
