/*
 * A slide-animated popup that hosts a tool box panel through the ToolBoxPanel dependency property.
 * StaysOpen keeps it open when the user clicks elsewhere, so only setting IsOpen to false closes
 * it. IsShow mirrors the open state: it turns true when IsOpen becomes true and false in OnClosed.
 * Mouse, key and focus overrides forward to the frame window's mnemonic and focus handling only
 * while frameWindowRef is non-null. SetPanel is the entry that assigns the panel and also forces
 * it visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Talretec.Controls.Views;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ߹PopupԵPanel
    /// </summary>
    public sealed class ToolBoxPopupImpl : Popup, IDisposable
    {
        #region Field...
        /// <summary>
        /// Every override that uses this field null-checks it first, and Dispose clears it.
        /// </summary>
        private FrameWindow frameWindowRef = null;
        #endregion

        #region Property...
        //
        // PropName: ToolBoxPanel
        // PropType: System.Windows.FrameworkElement
        //
        public static readonly DependencyProperty ToolBoxPanelProperty = DependencyProperty.Register("ToolBoxPanel", typeof(FrameworkElement), typeof(ToolBoxPopupImpl), new PropertyMetadata(null));
        /// <summary>
        /// The popup's hosted panel. Setting it directly does not change the panel's visibility,
        /// whereas SetPanel does.
        /// </summary>
        public FrameworkElement ToolBoxPanel
        {
            get { return (FrameworkElement)GetValue(ToolBoxPanelProperty); }
            set { SetValue(ToolBoxPanelProperty, value); }
        }

        //
        // PropName: IsShow
        // PropType: System.Boolean
        //
        public bool IsShow { get; set; }
        #endregion

        #region Constructors/Destructor...
        /// <summary>
        /// ToolBoxPopupImplͨ幹캯
        /// </summary>
        static ToolBoxPopupImpl()
        {
        }
        /// <summary>
        /// ToolBoxPopupImpl
        /// </summary>
        public ToolBoxPopupImpl()
        {
            // The popup slides in when it opens.
            this.PopupAnimation = PopupAnimation.Slide;
            // With StaysOpen true, outside clicks do not close the popup, so it stays until IsOpen
            // is set to false.
            this.StaysOpen = true;
        }

        #endregion

        #region Method...
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// Repeated calls do nothing after the first. This only clears references and disposes
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                this.ToolBoxPanel = null;
                this.PlacementTarget = null;
                this.frameWindowRef = null;
            }
            disposed = true;
        }
        #endregion

        #region Event Handler...
        //override̳еOnPropertyChangedlose
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // IsShow is set after base processing of the change, and only on the transition to
            // open. The reset to false happens in OnClosed.
            base.OnPropertyChanged(e);
            if (e.Property == ToolBoxPopupImpl.IsOpenProperty && (bool)e.NewValue == true)
            {
                this.IsShow = true;

            }
        }

        //override̳еOnClosedڿӦʧ
        protected override void OnClosed(EventArgs e)
        {
            // OnClosed clears IsShow after the base close work completes.
            base.OnClosed(e);

            this.IsShow = false;
        }

        #region Mnemonic
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            if (this.frameWindowRef != null)
            {
                // Any mouse press or release inside the popup turns off the frame window's
                // mnemonic mode.
                this.frameWindowRef.IsMnemonicMode = false;  //ǰģʽAlt
            }
        }
        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.IsMnemonicMode = false;  //ǰģʽAlt
            }
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (this.frameWindowRef != null)
            {
                // The preview key-down, key-down and key-up phases are each forwarded to the frame
                // window, with this popup passed as the source.
                this.frameWindowRef.ProcessMnemonicForPreviewKeyDown(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyDown(this, e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (this.frameWindowRef != null)
            {
                this.frameWindowRef.ProcessMnemonicForKeyUp(this, e);
            }
        }
        #endregion
        
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            // The frame window's Focus is called only when focus is entering the popup from
            // outside, not when it moves within the popup.
            if (this.frameWindowRef != null && !this.IsKeyboardFocusWithin)
            {
                this.frameWindowRef.Focus();
            }
        }
        #endregion

        #region ...
        /// <summary>
        /// A null panel clears the property and changes no visibility. A non-null panel is made
        /// Visible even if it was collapsed before.
        /// </summary>
        public void SetPanel(FrameworkElement toolBoxPanel)
        {
            this.ToolBoxPanel = toolBoxPanel;

            if (toolBoxPanel != null) toolBoxPanel.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
