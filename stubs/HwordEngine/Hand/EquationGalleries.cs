// Stand-in for the word engine's equation galleries: their presets are the equation engine's (MathAppModule), galleries 37133–37145 being its preset lists 0xD650–0xD65C in the same order; the Insert tab's auto-formula gallery (54328) lists the default presets.
using System;

namespace HwordAppModule
{
    internal static class EquationGalleries
    {
        private const int FirstGalleryId = 37133;
        private const int LastGalleryId = 37145;
        private const int FirstPresetListId = 0xD650;

        /// <summary>
        /// The equation engine's preset list of a gallery (the Insert tab's auto-formula gallery
        /// lists the default presets); -1 for a control that is no equation gallery.
        /// </summary>
        public static int PresetListOf(int ctrlId)
        {
            if (ctrlId == ComCommandIDDef.InsertAutoFormula)
            {
                return FirstPresetListId;
            }
            return ctrlId >= FirstGalleryId && ctrlId <= LastGalleryId ? FirstPresetListId + (ctrlId - FirstGalleryId) : -1;
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// Number of presets in an equation gallery's group; 0 for other controls.
        /// </summary>
        public int GetMathPresetItemCount(int ctrlId, int groupIndex)
        {
            int list = EquationGalleries.PresetListOf(ctrlId);
            return list < 0 ? 0 : new MathAppModule.MathEditorUIHelper().GetMathPresetItemCount(list, groupIndex);
        }
    }

    public partial class HwordFrameProxy
    {
        /// <summary>
        /// The picture of a gallery item: an equation preset written out (no equation layout);
        /// IntPtr.Zero for other galleries (no document renderer here).
        /// </summary>
        public IntPtr GetOwnerDrawItem(int actionId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int ctrlId)
        {
            int list = EquationGalleries.PresetListOf(actionId);
            return list < 0 ? IntPtr.Zero : new MathAppModule.MathEditorUIHelper().GetDrawItem(list, groupIndex, itemIndex, imageWidth, imageHeight);
        }
    }
}
