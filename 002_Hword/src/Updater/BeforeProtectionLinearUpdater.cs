/*
 * Sets the widget's visibility from the active frame's document-protection parameter set, using
 * the same item 515 test as AfterProtectionLinearUpdater with the outcome inverted. Value 1 gives
 * Visibility.ONLY; any other value, or a missing item, gives Visibility.MAX. This class does not
 * set IsEnabled, and it changes nothing when there is no active frame or marker.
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
    class BeforeProtectionLinearUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            if (activeFrame.Marker == null)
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
                widget.Visibility = AttrType.Visibility.ONLY;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.MAX;
            }
        }
    }
}
