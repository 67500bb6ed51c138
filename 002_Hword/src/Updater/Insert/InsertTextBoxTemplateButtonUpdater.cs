/*
 * Enables the text box template button whenever a marker exists and no document property is
 * selected.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
   class InsertTextBoxTemplateButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            return !marker.IsDocumentPropertySelected();
        }
    }
}
