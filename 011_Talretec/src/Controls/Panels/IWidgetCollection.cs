using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Panels
{
    /// <summary>
    /// A panel whose child widgets siblings look through (radio groups, tab order).
    /// </summary>
    public interface IWidgetCollection
    {
        IList<Widget> Children { get; }
    }
}
