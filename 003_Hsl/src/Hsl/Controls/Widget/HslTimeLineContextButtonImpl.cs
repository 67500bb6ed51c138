using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Hsl.Controls.Util;
using Lannelia.Controls.Widget;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The context button of a timeline row: checking it asks the row's notifier to pop up the
    /// row's context menu; the host unchecks it when the menu closes.
    /// </summary>
    public class HslTimeLineContextButtonImpl : ToggleButton, IDisposable
    {
        private bool disposed = false;

        public void Dispose()
        {
            disposed = true;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }

        /// <summary>
        /// Back to unchecked, as when the row's selection changes.
        /// </summary>
        public void InitContextMenu()
        {
            IsChecked = false;
        }

        protected override void OnToggle()
        {
            OnToggleContextMenu();
        }

        /// <summary>
        /// Toggles the check; when it becomes checked the row's menu is popped up.
        /// </summary>
        public void OnToggleContextMenu()
        {
            if (disposed)
                return;
            IsChecked = IsChecked != true;
            if (IsChecked != true)
                return;
            var row = HslSearchControl.GetParent(this, typeof(LanneliaAnimationTimelineListItem), false) as LanneliaAnimationTimelineListItem;
            if (row != null)
                row.Notify_PopUp_Context();
        }
    }
}
