using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the TabItem widget.
    /// </summary>
    public sealed class TabItemImpl : TabItem, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
