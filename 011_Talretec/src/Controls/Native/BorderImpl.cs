using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Border widget.
    /// </summary>
    public sealed class BorderImpl : Border, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
