/*
 * Lets the user pick an image file and turns the choice into a background bitmap fill set in the
 * caller's set. It uses the same 32787 → 32788 → 32804 nesting as the clipboard actor. It returns
 * 0 when there is no current frame, the dialog gives no info, or no file is selected, and 1 after
 * the set is written.
 */
using System;

namespace Hsl.Actor.Background
{
  class BackgroundFillPictureDlgActor:HslActor
  {
    protected override int OnModify(ref TalretecParameterSetModule.TalretecParameterSet set)
    {
      var st = HslApp.Instance.Current;
      if (st == null)
      {
        return 0;
      }
      HslFileDialogManager.HslFileDialogInfo info;
      if (HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.Image, "", out info, false, false, 0, null, null, null) && info == null)
      {
        return 0;
      }

      // This also covers a dialog that returned false or an empty selection, so only a non-empty
      // FileNames array gets past here.
      if (info == null || info.FileNames==null||info.FileNames.Length==0)
      {
        return 0;
      }


      var bitmapFill = new TalretecParameterSetModule.TalretecParameterSet(32787);
      bitmapFill.SetString(40963, info.FileName);
      bitmapFill.SetUInt(40961, 6, 1);

      // The boolean choice is stored as 1 or 0, matching the unsigned flag the clipboard actor
      // copies from its action result.
      bitmapFill.SetUInt(40965, 6, info.IsIncludeDocument?1:0);

      var fillTexture = new TalretecParameterSetModule.TalretecParameterSet(32788);
      fillTexture.SetItemSet(40966, bitmapFill);

      var background = new TalretecParameterSetModule.TalretecParameterSet(32804);
      background.SetItemSet(40962,fillTexture);


      set.SetItemSet(28672, background);

      return 1;
    }
  }
}
