/*
 * Supplies the zone grid's child index for the selection id that a subclass stores in texEffectId.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hword.Updater.Shape
{
    class TextEffectZoneUpdater : WSZoneUpdater
    {
        protected int texEffectId { get; set; }
        protected override int GetChildIndex()
        {
            var frame = HwordFrame.GetUIHelper();
            if (frame == null)
                return -1;
            var idx = frame.GetSelctionIndex(texEffectId);
            var groupIndex = idx.Key;
            var childIndex = idx.Value;
            // The group part of the pair is unused. The child index is shifted by one, so child 0
            // maps to grid position 1; without a UI helper the method returns -1.
            return childIndex + 1;
        }
    }
}
