/*
 * Declares the delegate types for the thumbnail view control's events; each pairs an object sender
 * with its own Lannelia event-args type.
 */
using System.Windows;

namespace Lannelia.Controls.Widget
{
    public class LanneliaThumbnailViewCtrlEvent
    {
        #region ThumbnailViewCtrl Event
        public delegate void ActionHandler(object sender, LanneliaActionEventArgs e);
        public delegate void ContextMenuHandler(object sender, LanneliaContextMenuEventArgs e);
        public delegate void MoveItemHandler(object sender, LanneliaMoveItemEventArgs e);
        /// <summary>
        /// Takes the same LanneliaMoveItemEventArgs as MoveItemHandler, so section moves and item
        /// moves carry arguments of the same shape.
        /// </summary>
        public delegate void MoveSectionItemHandler(object sender, LanneliaMoveItemEventArgs e);
        public delegate void SectionExpandedHandler(object sender, LanneliaSectionExpandedEventArgs e);
        public delegate void SelectSlideSectionHandler(object sender, LanneliaSelectSlideSectionEventArgs e);
        public delegate void PreviewAnimationHandler(object sender, LanneliaPreviewAnimationEventArgs e);
        public delegate void AddSelectPageHandler(object sender, LanneliaAddSelectPageEventArgs e);
        public delegate void InsertCursorHandler(object sender, LanneliaInsertCursorEventArgs e);
        #endregion
    }
}
