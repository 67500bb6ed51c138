/*
 * Dialog button built on ButtonImpl that gives UI Automation its own class name through a
 * dedicated peer. Each instance creates one peer and reuses it. Tooltips never show, because every
 * tooltip-opening event is marked handled.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class DialogButtonImplAutomationPeer : ButtonImplAutomationPeer
    {
        public DialogButtonImplAutomationPeer(DialogButtonImpl owner)
            : base(owner)
        {

        }

        protected override string GetClassNameCore()
        {
            return "DialogButtonImpl";
        }
    }

    public sealed class DialogButtonImpl : ButtonImpl
    {
        public bool IsDefault { get; set; }
        private bool disposed;
        private AutomationPeer automationPeer;

        static DialogButtonImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogButtonImpl), new FrameworkPropertyMetadata(typeof(DialogButtonImpl)));
        }

        /// <summary>
        /// A second call returns at once. The cached peer is dropped before the base cleanup runs,
        /// and the flag is set only after that cleanup finishes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                automationPeer = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// The peer is created on first request and returned on later calls until Dispose clears
        /// it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new DialogButtonImplAutomationPeer(this);
            }

            return automationPeer;
        }

        protected override void OnToolTipOpening(ToolTipEventArgs e)
        {
            e.Handled = true;
        }
    }
}
