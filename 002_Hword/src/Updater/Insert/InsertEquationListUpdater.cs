/*
 * Feeds the owner-drawn equation preset gallery, whose items are 328 by 103 pixels and scaled for
 * DPI. The item count comes from the active frame's math presets for InsertAutoFormula, and no
 * item is marked selected. The list is enabled only where the marker allows editing content
 * controls.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;


namespace Hword.Updater.Insert
{
   class InsertEquationListUpdater : HwordListOwnerDrawUpdater
    {
        public InsertEquationListUpdater() 
        {
            ImageWidth = 328;
            ImageHeight = 103;
            ApplyDPI = true;
        }

        protected override int OnGetItemCount(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return 0;
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return 0;
            return helper.GetMathPresetItemCount((int)ComCommandIDDef.InsertAutoFormula, 0);
        }

        protected override bool OnIsEnabled()
        {
            HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (marker == null)
                return false;

            if (!marker.CanEditContentControl())
            {
                return false;
            }

            return true;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // Returns -1 on every refresh, so no item is shown as selected.
            return -1;
        }
    }
}
