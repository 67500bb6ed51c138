/*
 * Gives a content container its own default style key so that a theme style for this type applies.
 * Its Dispose only marks the instance as disposed, so repeated calls are harmless and nothing is
 * released.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    internal sealed class FramePopupBorderImpl : ContentControl, IDisposable
    {
        private bool disposed = false;

        static FramePopupBorderImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FramePopupBorderImpl), new FrameworkPropertyMetadata(typeof(FramePopupBorderImpl)));
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;
        }
    }
}
