using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the VisibilityList widget.
    /// </summary>
    public sealed class VisibilityListImpl : StackPanel, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
