/*
 * Automation peer for CheckBoxImpl. It reports the CheckBox control type and the class name
 * CheckBoxImpl, and builds its accessible name from the owner's caption and mnemonic. It uses the
 * caption as the automation id and falls back to a GUID string generated for each peer.
 */
using System;
using System.Text;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// CheckBoxImpl을 위한 CheckBoxAutomationPeer 컨트롤입니다.
    /// </summary>
    public class CheckBoxImplAutomationPeer : ToggleButtonimplAutomationPeer
    {
        #region 멤버변수.

        /// <summary>
        /// Generated once per peer; because CheckBoxImpl keeps its peer, this fallback id stays the
        /// same for as long as that peer lives.
        /// </summary>
        private readonly string guid;

        #endregion 멤버변수.

        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="owner">소유자</param>
        public CheckBoxImplAutomationPeer(CheckBoxImpl owner)
            : base(owner)
        {
            this.guid = Guid.NewGuid().ToString();
        }

        #endregion 생성자.

        #region 재정의.

        /// <summary>
        /// 자동화 식별자
        /// </summary>
        /// <returns></returns>
        protected override string GetAutomationIdCore()
        {
            CheckBoxImpl owner = this.Owner as CheckBoxImpl;
            // An owner of any other type gets an empty id.
            if (owner == null) return string.Empty;

            // A non-empty caption is used directly as the id, so two boxes with the same caption
            // report the same id; only boxes without a caption get the GUID.
            if (!string.IsNullOrEmpty(owner.Caption))
                return owner.Caption;

            return this.guid;
        }

        /// <summary>
        /// 컨트롤의 클래스 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "CheckBoxImpl";
        }

        /// <summary>
        /// AutomationControlType을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.CheckBox;
        }

        /// <summary>
        /// 컨트롤의 접근 키 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            CheckBoxImpl owner = this.Owner as CheckBoxImpl;
            if (owner == null) return string.Empty;

            // Example: caption Save with mnemonic S gives "Save : ALT+S"; caption only gives "Save
            // : " with the separator left on; mnemonic only gives "ALT+S"; neither gives an empty
            // string.
            string caption = !string.IsNullOrEmpty(owner.Caption) ? owner.Caption : string.Empty;
            string mnemonic = !string.IsNullOrEmpty(owner.Mnemonic) ? owner.Mnemonic : string.Empty;

            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(caption))
            {
                builder.Append(string.Format("{0} : ", caption));
            }
            if (!string.IsNullOrEmpty(mnemonic))
            {
                builder.Append(string.Format("ALT+{0}", mnemonic));
            }
            return builder.ToString();
        }

        #endregion 재정의.
    }
}
