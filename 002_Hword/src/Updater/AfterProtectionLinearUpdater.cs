/*
 * Decides the widget's visibility and enabled state from the active frame's document-protection
 * parameter set, which it reads through the frame's marker proxy on each visibility refresh. Item
 * 515 equal to 1 gives Visibility.MAX and enables the widget. Any other value, or a missing item,
 * gives Visibility.ONLY and disables it. BeforeProtectionLinearUpdater applies the same test with
 * the opposite visibility.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using static Talretec.Controls.Data;
using Talretec.Controls.Views;
using Talretec.Foundation;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater
{
    class AfterProtectionLinearUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            // With no active frame or no marker, the widget keeps its current state.
            if (activeFrame == null)
                return;

            if(activeFrame.Marker == null)
                return;

            HwordMarkerProxy Marker = activeFrame.Marker;
            TalretecParameterSet pParamDocProtection = Marker.GetDocumentProtection();

            bool bCheck = false;
            if (pParamDocProtection.ItemExist(515))
            {
                int nType = pParamDocProtection.GetInt(515);
                bCheck = (nType == 1) ? true : false;
            }

            if (bCheck)
            {
                widget.Visibility = AttrType.Visibility.MAX;
                widget.IsEnabled = true;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.ONLY;
                widget.IsEnabled = false;
            }//if (bCheck)
        }
    }
}
