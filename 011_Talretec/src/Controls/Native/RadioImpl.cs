using System;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Radio widget.
    /// </summary>
    public sealed class RadioImpl : ContentControl, IDisposable
    {
        public RadioImpl(Radio owner)
        {
            this.Owner = owner;
        }

        public Radio Owner { get; private set; }

        public void Dispose()
        {
        }
    }
}
