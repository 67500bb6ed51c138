/*
 * Fills the soft edge size slider and spin of a format panel from the soft edge effect set in the
 * current frame's property cache. It always requests the shape soft edge type, since this updater
 * has no text tab switch. With no set, the whole panel goes to don't care and the sub panel is
 * disabled. With a set, the sub panel is enabled and, if the ID is the soft edge one, both editors
 * receive the radius.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using static Hsl.HslApp;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    class SoftEdgeEffectUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            var panel = widget as Linear;
            if (panel == null)
            {
                return;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            TalretecParameterSet set = frame.PropertyCache.GetEffectSet(ParameterType.MPT_SOFTEDGEEFF);
            if (set == null)
            {
                // The reset only happens when the sub panel exists, and it covers every editor of
                // the panel, not just the sub panel.
                if (widget.Find("IDC_SoftEdgeEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (widget.Find("IDC_SoftEdgeEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                if (widget.Find("IDC_SoftEdgeEffectSubPanel", true) != null)
                {
                    (widget.Find("IDC_SoftEdgeEffectSubPanel", true) as Widget).IsEnabled = true;
                }
            }

            // The sub panel stays enabled even when this ID check returns early, so its previous
            // values remain.
            if (set.GetSetID() != ParameterSetID.MMPS_SOFTEDGEEFF) {
                set = null;
                return;
            }
            
            var sizeSlider = panel.Find("IDC_SoftEdgeSizeSlider", true) as Slider;
            if (sizeSlider != null)
            {
                // The radius is shown unscaled; when it is missing, the editor is marked don't
                // care.
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SOFTEDEFF_RAD))
                    sizeSlider.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SOFTEDEFF_RAD);
                else
                    sizeSlider.IsDontCare = true;
            }
            var sizeSpin = panel.Find("IDC_SoftEdgeSizeSpin", true) as Spin;
            if (sizeSpin != null)
            {
                if (set.ItemExist((int)PARAEFFAMT.PARAEFFAMT_SOFTEDEFF_RAD))
                    sizeSpin.Value = set.GetFloat((int)PARAEFFAMT.PARAEFFAMT_SOFTEDEFF_RAD);
                else
                    sizeSpin.IsDontCare = true;
            }

            set = null;
        }
    }
}
