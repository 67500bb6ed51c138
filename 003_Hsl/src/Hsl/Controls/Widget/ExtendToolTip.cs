using System;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A tooltip that a control owns and places itself (PlacementTarget, offsets, Content set on
    /// each mouse move), and closes and lets go of when it is disposed.
    /// </summary>
    public class ExtendToolTip : ToolTip, IDisposable
    {
        private bool disposed = false;

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            IsOpen = false;
            PlacementTarget = null;
            Content = null;
            disposed = true;
        }
    }
}
