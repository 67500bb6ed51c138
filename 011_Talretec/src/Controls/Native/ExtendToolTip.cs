using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tooltip the framework opens on a frame window on request (Framework.ShowToolTip), with an
    /// optional title line above its message.
    /// </summary>
    public sealed class ExtendToolTip : ToolTip, IDisposable
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ExtendToolTip), new PropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public void Dispose()
        {
            ClearValue(TitleProperty);
            this.Content = null;
        }
    }
}
