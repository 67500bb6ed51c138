/*
 * InsertHanjaUpdater enables the command for any marker selection except none or an object.
 * InsertHanjaButtonUpdater adds nothing to CollapseTalroToUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
    class InsertHanjaUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            //根据光标定位更新
            if (marker.GetSelectionType() == SelectionType.selNone || marker.GetSelectionType() == SelectionType.selOb)
                return false;
            // Text and any other selection types enable it.
            return true;
        }
    }

    class InsertHanjaButtonUpdater : CollapseTalroToUpdater
    {
    }
}
