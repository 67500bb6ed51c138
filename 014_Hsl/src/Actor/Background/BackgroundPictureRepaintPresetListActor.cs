/*
 * Turns a list selection into a set holding only the item index at key 28673. Unlike the recolor
 * list actor, it writes nothing at 28672. The group index is ignored, and with no current frame
 * the method returns null.
 */
using TalretecParameterSetModule;

namespace Hsl.Actor.Background
{
  class BackgroundPictureRepaintPresetListActor:HslSelectEditableActor
  {
    public BackgroundPictureRepaintPresetListActor()
    {
    }
    protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
    {
      var st = HslApp.Instance.Current;
      if (st == null)
      {
        return null;
      }
      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      set.SetUInt(28673, 6, itemIndex);
      return set;
    }
  }
}
