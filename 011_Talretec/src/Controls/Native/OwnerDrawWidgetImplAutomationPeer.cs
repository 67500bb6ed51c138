namespace Talretec.Controls.Native
{
    using System.Collections.Generic;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;

    /// <summary>
    /// 그림 표시되는 위젯 오토메이션 Peer
    /// </summary>
    public class OwnerDrawWidgetImplAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="owner"></param>
        public OwnerDrawWidgetImplAutomationPeer(OwnerDrawWidgetImpl owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 클래스 이름 얻기
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            // Fixed class name that UI Automation clients see for this widget, whatever its
            // runtime type name.
            return "OwnerDrawWidgetImpl";
        }

        /// <summary>
        /// 오토메이션 타입 반환
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Image;
        }

        /// <summary>
        /// 이름 반환
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            string result = string.Empty;

            OwnerDrawWidgetImpl owner = this.Owner as OwnerDrawWidgetImpl;

            if (owner == null)
            {
                return result;
            }

            // Only a string tooltip becomes the name. A tooltip holding other content, or no
            // tooltip, leaves the name empty.
            if (owner.ToolTip != null && owner.ToolTip is string)
            {
                result = owner.ToolTip as string;
            }

            return result;
        }

        /// <summary>
        /// 차일드 엘리먼트 Peer 반환
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null exposes no child peers, so the drawn content stays a single leaf
            // Image in the automation tree.
            return null;
        }
    }
}
