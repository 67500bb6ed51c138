using System;
using Hsl.Controls.Widget;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// A command of the thumbnail view's actions, by name.
    /// </summary>
    public class LanneliaActionEventArgs : EventArgs
    {
        public string Command { get; set; }
    }

    /// <summary>
    /// A page added to the selection, and how (plain, Ctrl or Shift).
    /// </summary>
    public class LanneliaAddSelectPageEventArgs : EventArgs
    {
        public AddSelectType Type { get; set; }
        public string PageGuid { get; set; }
    }

    /// <summary>
    /// What the context menu was opened on.
    /// </summary>
    public class LanneliaContextMenuEventArgs : EventArgs
    {
        public SelectItemType ItemType { get; set; }
    }

    /// <summary>
    /// Where the insert line now stands: the section and the thumbnail before which it sits.
    /// </summary>
    public class LanneliaInsertCursorEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
        public int ThumbnailIndex { get; set; }
        public bool IsValid { get; set; }
    }

    /// <summary>
    /// A drag-move of the selected items (or a section) to MoveIndex in SectionIndex; -1 for no
    /// section. IsMaster tells a master or layout move in the master view.
    /// </summary>
    public class LanneliaMoveItemEventArgs : EventArgs
    {
        public int MoveIndex { get; set; }
        public int SectionIndex { get; set; }
        public bool IsMaster { get; set; }
    }

    /// <summary>
    /// The page whose animation is to be previewed.
    /// </summary>
    public class LanneliaPreviewAnimationEventArgs : EventArgs
    {
        public int PageIndex { get; set; }
    }

    /// <summary>
    /// A section expanded or collapsed.
    /// </summary>
    public class LanneliaSectionExpandedEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
        public bool IsExpanded { get; set; }
    }

    /// <summary>
    /// A section selected as a whole.
    /// </summary>
    public class LanneliaSelectSlideSectionEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
    }
}
