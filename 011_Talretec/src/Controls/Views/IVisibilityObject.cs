using System;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// A toolbar, tool box or workspace item whose visibility the user switches from a
    /// visibility list.
    /// </summary>
    public interface IVisibilityObject
    {
        string Caption { get; }

        Image Image { get; }

        AttrType.Visibility VisibilityStatus { get; set; }

        bool IsDisabled { get; }

        bool IsEnabled { get; }

        event EventHandler VisibilityChanged;

        /// <summary>
        /// Called before the object is shown; false keeps it hidden.
        /// </summary>
        bool OnBeforeShowVisibilityStatus();
    }
}
