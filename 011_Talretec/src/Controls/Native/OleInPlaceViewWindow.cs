using System;
using System.Windows;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Window that hosts an OLE object being edited in place.
    /// </summary>
    public sealed class OleInPlaceViewWindow : Window
    {
    }
}
