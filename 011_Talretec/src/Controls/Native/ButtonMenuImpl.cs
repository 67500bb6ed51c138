/*
 * ButtonMenuImpl is a Menu that hosts ButtonImpl items and, when it holds exactly one, defers to
 * that button. It does not act as its own focus scope and exposes the single button's automation
 * peer. While that button's submenu is closed it keeps Escape and Alt from the base Menu; while
 * the submenu is open it marks mouse-wheel events handled. Dispose clears items and bindings once.
 */
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace Talretec.Controls.Native
{
    public class ButtonMenuImpl : Menu, IDisposable, IEventLocker
    {
        public bool IsEventLock { get; set; }

        AutomationPeer automationPeer;
        bool disposed = false;

        static ButtonMenuImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonMenuImpl), new FrameworkPropertyMetadata(typeof(ButtonMenuImpl)));
        }

        public ButtonMenuImpl()
        {
            // Menu is a focus scope by default; turning that off keeps focus inside this menu part
            // of the surrounding scope.
            FocusManager.SetIsFocusScope(this, false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                if (Items != null)
                {
                    Items.Clear();
                }
                BindingOperations.ClearAllBindings(this);

                automationPeer = null;
            }

            disposed = true;
        }

        void UnregisterEvent()
        {
        }

        /// <summary>
        /// A single ButtonImpl item is exposed through its own peer, so automation sees the button
        /// rather than a menu wrapper. The peer is rebuilt on each call.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (HasItems && Items.Count == 1 && Items[0] is ButtonImpl)
            {
                automationPeer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(Items[0] as UIElement);
            }
            else
            {
                automationPeer = new ButtonMenuImplAutomationPeer(this);
            }

            return automationPeer;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var key = e.GetRealKey();
            switch (key)
            {
                case Key.Escape:
                case Key.LeftAlt:
                case Key.RightAlt:
                    // With a single ButtonImpl whose submenu is closed, these keys return without
                    // the base Menu handling. A ColorPopupButtonImpl gets the base handling, but
                    // the event is left unhandled.
                    ButtonImpl target = null;
                    if (Items != null && Items.Count == 1)
                    {
                        target = Items[0] as ButtonImpl;
                    }

                    if (target != null && !target.IsSubmenuOpen)
                    {
                        if (target is ColorPopupButtonImpl)
                        {
                            base.OnKeyDown(e);
                            e.Handled = false;
                        }
                        return;
                    }
                    break;
                default:
                    break;
            }
           
            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            ButtonImpl target = null;
            if (Items != null && Items.Count == 1)
            {
                target = Items[0] as ButtonImpl;
            }
            // While the single button's submenu is open, the wheel event is marked handled before
            // the base handling runs.
            if (target != null && target.IsSubmenuOpen)
            {
                e.Handled = true;
            }

            base.OnMouseWheel(e);
        }
    }
}
