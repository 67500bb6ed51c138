using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the TabPanel panel.
    /// </summary>
    public sealed class TabPanelImpl : ContentControl, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
