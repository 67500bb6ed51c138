/*
 * Automation peer that CheckImpl builds when its SubCount is positive. It reports the class name
 * CheckImpl and builds its accessible name from the wrapper's caption and mnemonic, in the same
 * way as CheckBoxImplAutomationPeer.
 */
using System.Text;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// CheckImpl을 위한 CheckAutomationPeer 컨트롤입니다.
    /// </summary>
    public class CheckImplAutomationPeer : ToggleImplAutomationPeer
    {
        #region 생성자.

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="owner">소유자</param>
        public CheckImplAutomationPeer(CheckImpl owner)
            : base(owner)
        {
        }

        #endregion 생성자.

        #region 재정의.

        /// <summary>
        /// 컨트롤의 클래스 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "CheckImpl";
        }

        /// <summary>
        /// 컨트롤의 접근 키 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            CheckImpl owner = this.Owner as CheckImpl;
            // An owner of any other type gets an empty name.
            if (owner == null) return string.Empty;

            // Reads Caption and Mnemonic from the wrapper, not from its inner box; example:
            // caption Options with mnemonic O gives "Options : ALT+O", and neither gives an empty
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
