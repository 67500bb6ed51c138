/*
 * Wraps a ruler view model in a WPF Button. The view model is built from the engine held by
 * LanneliaControlEngineSite.Instance and serves as both the button's content and its data context.
 * Skin changes and disposal are then forwarded to it. Left-button presses are passed on to
 * subscribers after the button's own handling.
 */
using Lannelia.Controls.Widget;
using Lannelia.Controls.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Talretec.Controls;

using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{    
    public class HslCenterRulerCtrl : Button, IDisposable
    {
        public HslCenterRulerCtrl()
        {
            viewModel = new LanneliaCenterRulerViewModel(LanneliaControlEngineSite.Instance.Engine);
            this.Content = this.viewModel;
            this.DataContext = this.viewModel;
        }

        LanneliaCenterRulerViewModel viewModel = null;
        public LanneliaCenterRulerViewModel ViewModel
        {
            get { return this.viewModel; }
        }

        static HslCenterRulerCtrl()
        {
            // Points the default style key at this type, so WPF looks up a theme style keyed to
            // HslCenterRulerCtrl instead of the plain Button style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslCenterRulerCtrl), new FrameworkPropertyMetadata(typeof(HslCenterRulerCtrl)));
        }
        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
                this.DataContext = null;

                if (viewModel != null)
                    viewModel.Dispose();
            }

            disposed = true;
        }
        #endregion

        public void ChangedSkin()
        {
            if (this.viewModel != null)
            {
                this.viewModel.ChangedSkin();
            }
        }

        public event MouseButtonEventHandler MouseLeftButtonDownEventHandler;
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (MouseLeftButtonDownEventHandler != null)
                MouseLeftButtonDownEventHandler(this, e);
        }

    }
}
