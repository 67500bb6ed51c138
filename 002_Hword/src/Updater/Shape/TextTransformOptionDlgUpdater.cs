/*
 * Enables the text transform options dialog command unless the marker is missing or a text-box
 * related selection is not tied to a text box.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextTransformOptionDlgUpdater: HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;
            if (mark == null)
            {
                return false;
            }

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.TextboxSel
                        && mark.HasTextboxInSeletedShape() == false)
            {
                return false;
            }

            if (selectionType == AppModule.SelectionType.ObjInTextBox && mark.IsInTextBox() == false)
            {
                return false;
            }

            // Unlike the none updater, this one also checks the text-edit selection, which needs
            // the marker to be inside a text box.
            if (selectionType == AppModule.SelectionType.ObjTextEdit && mark.IsInTextBox() == false)
            {
                return false;
            }

            return true;
        }
    }
}
