/*
 * Toggle button that opens and closes an attached ContextMenuImpl and shows its open state.
 * Setting the ContextMenuImpl property binds IsChecked one way to the menu's IsOpen and hooks the
 * menu's Closed event. Checking the button flips IsOpen, and unchecking closes the menu. Mouse
 * enter and leave switch the menu's StaysOpen. Dispose drops the menu reference and clears every
 * binding on the button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    public sealed class ContextMenuButtonImpl : ToggleButton, IDisposable
    {
		#region Public Fields
		public static readonly DependencyProperty CaptionProperty;
		#endregion // Public Fields

		#region Instance Fields
		/// <summary>
		/// Backing field of ContextMenuImpl; while it is null the mouse and check handlers below
		/// leave the menu alone.
		/// </summary>
		ContextMenuImpl contextMenuImpl;
        #endregion // Instance Fields

        #region Static Constructor

        static ContextMenuButtonImpl()
        {
			CaptionProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ContextMenuButtonImpl), new PropertyMetadata(ContainerType.Workspace));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(ContextMenuButtonImpl), new FrameworkPropertyMetadata(typeof(ContextMenuButtonImpl)));
        }

        #endregion // Static Constructor

        #region Public Properties
        /// <summary>
        /// The getter is private, so only this class reads the menu; other code attaches or
        /// detaches it by setting the property.
        /// </summary>
        public ContextMenuImpl ContextMenuImpl
        {
            private get
            {
                return this.contextMenuImpl;
            }
            set
            {
                // Detaching (non-null to null) removes the IsChecked binding, which returns
                // IsChecked to its default value, and unhooks Closed.
                if (this.contextMenuImpl != null && value == null)
                {
					this.ClearValue(IsCheckedProperty);

					this.contextMenuImpl.Closed -= contextMenuImpl_Closed;
                }

                this.contextMenuImpl = value;
                if (this.contextMenuImpl != null)
                {
					// The menu's IsOpen drives IsChecked, so the button shows checked while the
					// menu is open and pops back up when the menu closes on its own.
					Binding binding = new Binding();
                    {
                        binding.Source = this.contextMenuImpl;
                        binding.Path = new PropertyPath("IsOpen");
                        binding.Mode = BindingMode.OneWay;
                    }
                    this.SetBinding(ToggleButton.IsCheckedProperty, binding);

					this.contextMenuImpl.Closed += contextMenuImpl_Closed;
                }
            }
        }
		public ContainerType ContainerType { get; set; }
        #endregion // Public Properties

        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
        }

        bool disposed;

        // NOTE: 리소스가 해제된 객체 내 함수들(소멸자, Dispose 등)에서는 다른 맴버에 접근할 수가 없다.(참조하지 않도록 각별히 주의할 것)
        void Dispose(bool disposing)
        {
            // A second Dispose returns here without repeating the cleanup.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Assigns the field directly, then ClearAllBindings removes the
                // IsChecked-to-IsOpen binding made by the setter.
                this.contextMenuImpl = null;

                BindingOperations.ClearAllBindings(this);
            }

            disposed = true;
        }
        #endregion // IDisposable Members

        #region Event Handlers
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            // StaysOpen is true only while the pointer is over the button, so the menu does not
            // close itself on a click there and the toggle logic below decides.
            if (this.ContextMenuImpl != null)
            {
                this.ContextMenuImpl.StaysOpen = true;
            }
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            if (this.ContextMenuImpl != null)
            {
                this.ContextMenuImpl.StaysOpen = false;
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            if (this.ContextMenuImpl != null)
            {
                if (this.Focusable)
                {
                    this.Focus();
                }

                // IsOpen is flipped rather than set: with the menu closed, a check opens it, and
                // the binding then keeps IsChecked true.
                this.ContextMenuImpl.IsOpen = !this.ContextMenuImpl.IsOpen;
            }

            // Handled is set even when there is no menu, and base.OnChecked is not called, so no
            // Checked routed event is raised from here.
            e.Handled = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            // The IsOpen test skips the write when the uncheck itself came from the menu closing
            // through the binding.
            if (this.ContextMenuImpl != null && this.ContextMenuImpl.IsOpen)
            {
                this.ContextMenuImpl.IsOpen = false;
            }
        }

        void contextMenuImpl_Closed(object sender, RoutedEventArgs e)
        {
        }
        #endregion // Event Handlers
    }
}
