using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the TabPanel panel: shows the element of the child that is current.
    /// </summary>
    public sealed class TabPanelImpl : ContentControl, IDisposable
    {
        public void Dispose()
        {
            this.Content = null;
        }
    }
}
