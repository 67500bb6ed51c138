using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// MenuTab 닫힐 때에 발생하는 이벤트 정보.
    /// </summary>
    public sealed class MenuTabClosingEventArgs : EventArgs
    {
        /// <summary>
        /// 닫히는 MenuTab 들의 Id 목록
        /// </summary>
        public string[] ClosingMenuTabIds { get; private set; }

        /// <summary>
        /// ClearMenuTab() 메서드를 호출시, 다음에 보여질 MenuTab의 id를 지정한다.
        /// </summary>
        public string NextMenuTabId { get; set; }

        public MenuTabClosingEventArgs(string[] closingMenuTabIds)
        {
            this.ClosingMenuTabIds = closingMenuTabIds;
        }
    }
}
