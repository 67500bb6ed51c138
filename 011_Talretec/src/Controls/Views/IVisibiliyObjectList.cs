using System.Collections.Generic;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// Holder of visibility objects that a visibility list shows as check items.
    /// </summary>
    public interface IVisibiliyObjectList
    {
        List<IVisibilityObject> GetIVisibilityObjects();
    }
}
