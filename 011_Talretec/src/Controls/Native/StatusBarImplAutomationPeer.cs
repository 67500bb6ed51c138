using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 자동화 식별자에 대한 상태바 구현 클래스입니다.
    /// </summary>
    public class StatusBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        #region 생성자.

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        /// <param name="owner">소유자</param>
        public StatusBarImplAutomationPeer(FrameworkElement owner) : base(owner) { }

        #endregion 생성자.

        #region 재정의.

        /// <summary>
        /// 컨트롤의 클래스 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetClassNameCore()
        {
            return "StatusBarImpl";
        }

        /// <summary>
        /// 컨트롤의 이름을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            return "StatusBar";
        }

        /// <summary>
        /// AutomationControlType을 가져옵니다.
        /// </summary>
        /// <returns></returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.StatusBar;
        }

        /// <summary>
        /// 우리가 이 노드에 포함 하고자
        /// 하는 트리의 하위 노드를 반환합니다.
        /// </summary>
        /// <returns></returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Only a StatusBarImpl owner exposes children. Any other owner returns null, which UI
            // Automation reads as having no children.
            StatusBarImpl owner = this.Owner as StatusBarImpl;
            if (owner == null) return null;

            // Children come from the Grid that is set as Content. Content of any other type gives
            // no children.
            Grid itemHostGrid = owner.Content as Grid;
            if (itemHostGrid == null) return null;

            // The list is created only when the first peer is found, so a grid with no
            // peer-producing children returns null, not an empty list.
            List<AutomationPeer> listPeer = null;
            foreach (object item in itemHostGrid.Children)
            {
                // CreatePeerForElement takes a UIElement, so other children are skipped.
                if (item is UIElement == false) continue;

                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(item as UIElement);
                if (peer != null)
                {
                    if (listPeer == null)
                    {
                        listPeer = new List<AutomationPeer>();
                    }

                    listPeer.Add(peer);
                }
            }
            return listPeer;
        }

        #endregion 재정의.
    }
}
