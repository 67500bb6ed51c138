/*
 * Turns a list selection into a set holding 1 at key 28672 and the item index at 28673. The group
 * index is ignored, and with no current frame the method returns null.
 */
using TalretecParameterSetModule;

namespace Hsl.Actor.Background
{
  class BackgroundPictureRecolorListActor:HslSelectEditableActor
  {
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
    {
      var st = HslApp.Instance.Current;
      if (st == null)
      {
        return null;
      }
      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      set.SetUInt(28672, 6, 1);
      set.SetUInt(28673, 6, itemIndex);
      return set;
    }
  }
}
