using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Tab widget.
    /// </summary>
    public sealed class TabImpl : TabControl, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
