/*
 * Drives the two text transform galleries. The UI helper returns a pair of preset kind and index.
 * The warp gallery receives the index only for the texture-warp kind and the follow-path gallery
 * only for the path kind; otherwise -1 is returned. Both galleries are enabled only for text-box
 * style selections in a shape that holds a text box.
 */
using System.Collections.Generic;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextTransformListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            KeyValuePair<int, int> kvpIndex = uiHelper.GetSelctionIndex(AppModule.UIID.IDCS_GETINDEXTEXTTRANSDROP);
            int localIndex = kvpIndex.Key;
            int index = kvpIndex.Value;

            // For example, a pair of (path kind, 2) gives 2 to IDC_TextTransformFollowPathList and
            // -1 to IDC_TextTransformWarpList.
            if (localIndex == (int)AppModule.HwordPresetTextWarpType.PRESET_TEXT_WARPTYPE_TEXURE && id == "IDC_TextTransformWarpList")
            {
                return index;
            }
            else if (localIndex == (int)AppModule.HwordPresetTextWarpType.PRESET_TEXT_WARPTYPE_PATH && id == "IDC_TextTransformFollowPathList")
            {
                return index;

            }

            return -1;
        }

        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;
            if (mark == null)
            {
                return false;
            }

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            // Each of the three text-box selection types passes only together with
            // HasTextboxInSeletedShape; all other selection types disable the lists.
            if ((selectionType == AppModule.SelectionType.ObjInTextBox
                || selectionType == AppModule.SelectionType.TextboxSel
                || selectionType == AppModule.SelectionType.ObjTextEdit)
                && mark.HasTextboxInSeletedShape())
            {
                return true;
            }

            return false;
        }
    }
}
