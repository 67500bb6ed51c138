using System;
using System.Windows.Controls;

namespace HShow.Controls.PlugIn
{
    /// <summary>
    /// The user interface a plug-in hands to the host (IPlug.GetUserControl). The host shows it in
    /// its plug-in workspace and gives it the document marker it may call.
    /// </summary>
    public class PlugUserControl : UserControl
    {
        /// <summary>
        /// The host's document functions; null until the host sets them.
        /// </summary>
        protected IPlugDocMarker DocMarker { get; private set; }

        public void SetDocMarker(IPlugDocMarker docMarker)
        {
            DocMarker = docMarker;
        }
    }

    /// <summary>
    /// Tells a plug-in what changed in the host's document (IPlug.SetChangedHandler).
    /// </summary>
    public class PlugInEventArgs : EventArgs
    {
        public PlugInEventArgs(PlugInChangedEventType changedType)
        {
            ChangedType = changedType;
        }

        public PlugInChangedEventType ChangedType { get; private set; }
    }
}
