/*
 * Enables the document property button unless there is no marker, a picture or table is selected,
 * or a document property is already selected.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class DocPropertyButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            SelectionType selType = marker.GetSelectionType();
            switch (selType)
            {
                case SelectionType.selObPic:
                case SelectionType.selTable:
                    return false;
            }

            // Every other selection type, including selNone, goes on to the property check.
            return !marker.IsDocumentPropertySelected();
        }
    }
}
