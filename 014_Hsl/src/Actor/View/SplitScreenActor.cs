using Hsl.Layout;
using TalretecParameterSetModule;

namespace Hsl.Actor.View
{
    /// <summary>
    /// View > Split screen: the normal view's editor in one pane, two one above the other, two side
    /// by side or three (HslLayoutManager's split, which the split screen checks read back from the
    /// normal view's property); then the engine's split action (33044, set 713) runs.
    /// </summary>
    abstract class SplitScreenActor : HslActor
    {
        protected abstract bool Split(HslLayoutManager layoutManager);

        protected override bool OnExecute(TalretecParameterSet set)
        {
            HslFrame frame = HslApp.Instance.Current;
            return frame != null && frame.LayoutManager != null && this.Split(frame.LayoutManager) && base.OnExecute(set);
        }
    }

    class SplitScreenNoneActor : SplitScreenActor
    {
        protected override bool Split(HslLayoutManager layoutManager) { return layoutManager.SplitScreenNone(); }
    }

    class SplitScreenHorizActor : SplitScreenActor
    {
        protected override bool Split(HslLayoutManager layoutManager) { return layoutManager.SplitScreenHoriz(); }
    }

    class SplitScreenVertActor : SplitScreenActor
    {
        protected override bool Split(HslLayoutManager layoutManager) { return layoutManager.SplitScreenVert(); }
    }

    class SplitScreenAllActor : SplitScreenActor
    {
        protected override bool Split(HslLayoutManager layoutManager) { return layoutManager.SplitScreenAll(); }
    }
}
