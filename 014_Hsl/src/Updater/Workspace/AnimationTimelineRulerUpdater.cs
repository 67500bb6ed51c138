/*
 * Keeps the timeline ruler widget usable in the animation layouts. It links the ruler to the
 * "TimeLine_ME" list found under the widget's grandparent, adds a single ruler item when the ruler
 * is empty, and reapplies the workspace's seconds unit size on every update so the ruler tracks
 * the list's scale.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using Hsl.Controls.Widget;

namespace Hsl.Updater.Workspace
{
    class AnimationTimelineRulerUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
                return false;

            int toolTab = current.LayoutManager.GetActiveLayoutType();
            switch (toolTab)
            {
                case (int)AnimationLayout.Type.Grid:
                case (int)AnimationLayout.Type.Workspace:
                case (int)VSTOLayout.Type.Animation:
                    return true;
            }
            return false;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslAnimationTimelineRuler ruler = widget as HslAnimationTimelineRuler;
            if (ruler == null)
                return;

            if (ruler.GetTimeline() == null && widget.Parent != null)
            {
                HslAnimationTimelineList timeline = widget.Parent.Parent.Find("TimeLine_ME", true) as HslAnimationTimelineList;
                if (timeline != null)
                {
                    ruler.SetTimeline(timeline);
                }
            }


            // An empty ruler is cleared and given exactly one item; later passes see a count above
            // zero and leave it alone.
            if (ruler.GetCount() == 0)
            {
                ruler.Clear();
                HslAnimationTimelineRulerItem rulerItem = new
HslAnimationTimelineRulerItem();
                ruler.AddItem(rulerItem);
            }

            // Applied on every pass, even when unchanged, so a new unit size chosen elsewhere
            // reaches the ruler on the next update.
            double secondsUnitSize = HslApp.Instance.WorkspaceProperty.GetProperty(Hsl.Define.HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            ruler.SetSecondsScale(secondsUnitSize);
        }
    }
}
