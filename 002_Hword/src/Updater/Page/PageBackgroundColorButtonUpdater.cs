/*
 * Decides whether the page background color button is enabled. It first rejects a missing marker
 * or an empty selection. It then asks the action manager to update ApplyPageBackColor with the
 * active frame's marker, view proxy and document.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Page
{
    class PageBackgroundColorButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;
            //根据光标定位更新
            if (marker.GetSelectionType() == SelectionType.selNone)
                return false;

            bool bVisiable = true;
            bool bEnable = true;
            HwordActionID actionID = HwordActionID.ApplyPageBackColor;
            HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker,
                                                         HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                                                         HwordFrameManager.Instance.ActiveFrame.Document,
                                                         (int)actionID,
                                                         ref bVisiable,
                                                         ref bEnable);
            // The result is bVisiable as UpdateAction leaves it. Both flags start true, so a flag
            // the manager does not set stays true.
            return bVisiable;
        }
    }
}
