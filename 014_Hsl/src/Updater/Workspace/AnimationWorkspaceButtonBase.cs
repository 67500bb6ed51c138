/*
 * Shared base for the animation workspace toolbar buttons. It enables them only in the grid,
 * workspace and VSTO animation layouts, and caches the timeline list so subclasses can check its
 * selection and item count.
 */
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Controls.Widget;

namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceButtonBase : HslUpdater
    {
        /// <summary>
        /// Filled only by OnVisible; until then it is null, and the subclasses that read it report
        /// disabled.
        /// </summary>
        protected HslAnimationTimelineList timelineList;
        private ITalretecView timelineListParent = null;

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            var current = HslApp.Instance.Current;
            if (current == null)
                return false;

            int toolTab = current.LayoutManager.GetActiveLayoutType();
            switch (toolTab)
            {
                case (int)HslLayoutDef.HslLayoutType.Grid:
                case (int)HslLayoutDef.HslLayoutType.Workspace:
                case (int)VSTOLayout.Type.Animation:
                    return true;
            }
            return false;
        }
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            ITalretecView parent = widget.Parent;
            if (parent == null)
                return;
            // The list is searched under the grandparent again whenever the parent changes. If the
            // search finds nothing, the previous cache is kept unchanged.
            if (timelineList == null || timelineListParent != parent)
            {
                if (parent.Parent == null)
                    return;

                HslAnimationTimelineList timeline = parent.Parent.Find("TimeLine_ME", true) as HslAnimationTimelineList;
                if (timeline != null)
                {
                    timelineList = timeline;
                    timelineListParent = parent;
                }
            }
        }
    }
}
