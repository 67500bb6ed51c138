using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ウィジットメニュー項目クラス。
    /// </summary>
    public class WidgetMenuItemImpl : MenuItemBaseImpl
    {
        #region fields

        private bool disposed;

        private AutomationPeer automationPeer;

        #endregion

        #region constructors

        /// <summary>
        /// static constructor
        /// </summary>
        static WidgetMenuItemImpl()
        {
            // Points the default style key at this type so its own implicit style and template are
            // used instead of the style of MenuItemBaseImpl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WidgetMenuItemImpl),
                new FrameworkPropertyMetadata(typeof(WidgetMenuItemImpl)));
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Releases the unmanaged resources used by an instance of this class and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so handlers are never removed twice and the base
            // is never disposed twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Detaches the access-key handler from the header before the base clears Header to
                // null; after that the header can no longer be reached.
                this.UnregisterEvent();
                this.automationPeer = null;
            }

            // SHOULD call the base class Dispose().
            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            // A header that is plain text or another non-FrameworkElement never had a handler
            // added, so nothing is removed.
            if (this.Header is FrameworkElement)
            {
                AccessKeyManager.RemoveAccessKeyPressedHandler(
                    this.Header as FrameworkElement, impl_AccessKeyPressed);
            }
        }

        #endregion

        #region protected override methods

        /// <summary>
        /// サービスの自動化が可能な専用のサービス クラスを返します。
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disconnect the Header's eventhandler in order to use the original event handling.
            if (this.Header != null)
            {
                // Removes the handler that OnHeaderChanged added, so access keys pressed inside
                // the header take the default routing once a peer exists.
                AccessKeyManager.RemoveAccessKeyPressedHandler(
                    this.Header as FrameworkElement, this.impl_AccessKeyPressed);
            }

            // A leaf item whose header is an element exposes the header's own peer, so screen
            // readers see the embedded widget rather than a menu item wrapper.
            if (this.HasHeader && !this.HasItems)
            {
                UIElement uiElement = this.Header as UIElement;

                if (uiElement != null)
                {
                    this.automationPeer = UIElementAutomationPeer.CreatePeerForElement(uiElement);

                    if (this.automationPeer != null)
                    {
                        return this.automationPeer;
                    }
                }
            }

            // Used for items with children, a header that is not an element, or a header with no
            // peer.
            this.automationPeer = new WidgetMenuItemImplAutomationPeer(this);
            return this.automationPeer;
        }

        /// <summary>
        /// メニューアイテムがキーボード フォーカスを受け取ったときに発生するイベントです。
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Only reacts when focus lands on the item itself; focus moving inside the header
            // passes through unchanged.
            if (e.NewFocus == this)
            {
                // Arriving with Up or End means the user came from below, so focus goes to the
                // last element inside the header; Down, Left, Right and Home go to the first.
                if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.End))
                {
                    (this.Header as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
                }
                else if (Keyboard.IsKeyDown(Key.Down) ||
                    Keyboard.IsKeyDown(Key.Left) ||
                    Keyboard.IsKeyDown(Key.Right) ||
                    Keyboard.IsKeyDown(Key.Home))
                {
                    (this.Header as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
                else
                {
                    // With no navigation key held, focus is only passed into the header when the
                    // item sits in a smart-tag button.
                    ButtonImpl button = this.FindLogicalParent<ButtonImpl>();

                    if (button != null && button.ContainerType == ContainerType.SmartTag)
                    {
                        // A grid header gets the first chance to pick its own focused cell; focus
                        // goes to its first element only when FocusItem returns false.
                        if (this != null && this.Header is GridImpl && (this.Header as GridImpl).FocusItem())
                        {
                            return;
                        }

                        (this.Header as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                }
            }
        }

        /// <summary>
        /// マウスのボタンを押してからボタンを離したときに発生するイベントです。
        /// </summary>
        /// <param name="e">マウスボタンのイベント引数。</param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // A mouse-up outside the header area is marked handled, so clicks on the item's chrome
            // do not reach the MenuItem click and close logic.
            if (this.Header == null || !Util.Contains(this.Header as FrameworkElement, e))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handle Click event.
        /// </summary>
        protected override void OnClick()
        {
            // MenuItem.OnClick() is not called. (empty method)
        }

        /// <summary>
        /// This method is invoked before <see cref="FrameworkElement"/> receives 
        ///  MouseEnter event from the mouse pointer.
        /// </summary>
        /// <param name="e">
        /// An instance of <see cref="RoutedEventArgs"/> 
        ///  that describes the reason, origin and state of the event.
        /// </param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Skipping the base call keeps hover from selecting the item or opening its submenu
            // while it is hosted in a floating popup.
            if (this.Parent is FloatingPopupImpl)
            {
                return;
            }

            // While an edit control has keyboard focus, hover must not take selection or focus
            // away from it.
            if (Keyboard.FocusedElement is EditImplBase)
            {
                return;
            }

            base.OnMouseEnter(e);
        }

        /// <summary>
        /// This method is invoked before <see cref="FrameworkElement"/> receives 
        ///  MouseLeave event from the mouse pointer.
        /// </summary>
        /// <param name="e">
        /// An instance of <see cref="RoutedEventArgs"/> 
        ///  that describes the reason, origin and state of the event.
        /// </param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Keeps the item from losing its highlight and submenu state while a text box inside
            // it is being edited.
            if (Keyboard.FocusedElement is TextBox)
            {
                return;
            }

            base.OnMouseLeave(e);
        }

        /// <summary>
        /// This method is invoked before <see cref="FrameworkElement"/> receives 
        ///  KeyDown event from the system.
        /// </summary>
        /// <param name="e">
        /// An instance of <see cref="RoutedEventArgs"/> 
        ///  that describes the reason, origin and state of the event.
        /// </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Left)
            {
                // Left or Right that would keep focus on this item is swallowed only when it came
                // from a submenu-panel button; otherwise it returns unhandled without running the
                // base handling.
                if (KeyUtil.PredictFocus(e.Key) == this)
                {
                    if (e.OriginalSource is ButtonImpl && (e.OriginalSource as ButtonImpl).ContainerType == ContainerType.SubmenuPanel)
                    {
                        e.Handled = true;
                    }

                    return;
                }
            }
            else if (e.Key == Key.Right)
            {
                // Inside a button menu, Right is always handled here so it cannot open or move to
                // a submenu.
                if (this.FindLogicalParent<ButtonMenuImpl>() != null)
                {
                    e.Handled = true;
                }
                else if (KeyUtil.PredictFocus(e.Key) == this)
                {
                    if (e.OriginalSource is ButtonImpl && (e.OriginalSource as ButtonImpl).ContainerType == ContainerType.SubmenuPanel)
                    {
                        e.Handled = true;
                    }

                    return;
                }
            }
            else if (e.Key == Key.Down || e.Key == Key.Up)
            {
                // Up or Down that resolves back to this item explicitly focuses the item itself,
                // which OnGotKeyboardFocus then forwards into the header.
                if (KeyUtil.PredictFocus(e.Key) == this)
                {
                    this.Focus();
                    e.Handled = true;
                    return;
                }
            }

            // Keys handled above skip MenuItem's default navigation.
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Called when the <see cref="Header"/> property changes.
        /// </summary>
        /// <param name="oldHeader">
        /// The old value of the <see cref="Header"/> property.
        /// </param>
        /// <param name="newHeader">
        /// The new value of the <see cref="Header"/> property.
        /// </param>
        protected override void OnHeaderChanged(object oldHeader, object newHeader)
        {
            base.OnHeaderChanged(oldHeader, newHeader);

            // Moves the access-key handler from the old header to the new one, so exactly one
            // header is hooked at a time.
            if (oldHeader != null)
            {
                AccessKeyManager.RemoveAccessKeyPressedHandler(
                    oldHeader as FrameworkElement, this.impl_AccessKeyPressed);
            }

            if (newHeader != null)
            {
                AccessKeyManager.AddAccessKeyPressedHandler(
                    newHeader as FrameworkElement, this.impl_AccessKeyPressed);
            }
        }

        /// <summary>
        /// This method is invoked when <see cref="FrameworkElement"/> receives 
        ///  PreviewKeyDown event from the system.
        /// </summary>
        /// <param name="e">
        /// An instance of <see cref="RoutedEventArgs"/> 
        ///  that describes the reason, origin and state of the event.
        /// </param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Keys typed in an edit control are text input and must not be treated as mnemonics.
            if (e.Source is EditImpl || e.OriginalSource is EditImpl)
            {
                return;
            }

            FrameworkElement parent = Keyboard.FocusedElement as FrameworkElement;

            // Only while focus is somewhere inside a widget menu item are plain keys turned into
            // mnemonics and sent to the parent's access-key scope.
            if (parent != null && parent.FindParent<WidgetMenuItemImpl>() != null)
            {
                string mnemonic = Controls.Manager.MnemonicManager.ToMnemonicChar(e.GetRealKey());

                // A key with no mnemonic character is left for normal processing.
                if (mnemonic == null)
                {
                    return;
                }

                // Processing only registered keys leaves unrelated keystrokes unhandled, so they
                // still reach the focused widget.
                if (AccessKeyManager.IsKeyRegistered(this.Parent, mnemonic))
                {
                    AccessKeyManager.ProcessKey(this.Parent, mnemonic, false);
                    e.Handled = true;
                }
            }
        }

        private void impl_AccessKeyPressed(object sender, AccessKeyPressedEventArgs e)
        {
            FrameworkElement element = Keyboard.FocusedElement as FrameworkElement;

            // mnemonic event arises with self-focused-element.
            if (element == null || e.Target == null || element == sender || element == e.Target)
            {
                return;
            }

            // mnemonic event arises with own child element.
            if (element.FindParent<WidgetMenuItemImpl>() != null && e.Target.FindParent<WidgetMenuItemImpl>() != null)
            {
                return;
            }

            // mnemonic must fire only when target element is visible.
            if (e.Target is ButtonImpl && (e.Target as ButtonImpl).IsVisible)
            {
                (e.Target as ButtonImpl).OccurOnAccessKey(e.Key);
                e.Handled = true;
            }
        }

        #endregion
    }
}
