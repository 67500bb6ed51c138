/*
 * Fills the caller's set with a background bitmap fill taken from the clipboard. The current frame
 * runs action 40969 into a 16389 set, which yields a file path and an include flag. These are
 * copied into a 32787 bitmap set, which is nested under 32788 and then 32804. The method returns 1
 * when it writes the set and 0 when it writes nothing.
 */
using System.Text;

namespace Hsl.Actor.Background
{
  class BackgroundFillInsertPictureClipboardActor:HslActor
  {
    protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
    {
      var frame = HslApp.Instance.Current;
      if (frame==null)
      {
        return 0;
      }

      var fillFeatureSet=new TalretecParameterSetModule.TalretecParameterSet(16389);
      // With no current frame or a failed action, the caller's set is left untouched and 0 tells
      // the caller nothing was changed.
      if (!frame.ExecuteSetAction(40969,fillFeatureSet))
      {
        return 0;
      }
      var filePath = fillFeatureSet.GetString(28673);
      var includeDoc = fillFeatureSet.GetUInt(28674);

      var bitmapFill = new TalretecParameterSetModule.TalretecParameterSet(32787);
      bitmapFill.SetString(40963, filePath);
      bitmapFill.SetUInt(40961, 6, 1);

      // The include flag is passed through exactly as the action reported it, under the key the
      // picture dialog actor fills from its checkbox.
      bitmapFill.SetUInt(40965, 6,includeDoc);

      var fillTexture = new TalretecParameterSetModule.TalretecParameterSet(32788);
      fillTexture.SetItemSet(40966, bitmapFill);

      var background = new TalretecParameterSetModule.TalretecParameterSet(32804);
      background.SetItemSet(40962, fillTexture);


      set.SetItemSet(28672, background);

      return 1;
    }
  }
}
