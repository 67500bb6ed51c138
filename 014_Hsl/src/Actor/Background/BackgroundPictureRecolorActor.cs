/*
 * Maps the clicked button to a recolor code and sends it to the current frame. The code goes under
 * key 28673 of the actor's set, which is executed through ActionId and disposed, and the action's
 * result is returned. A null args, no current frame or a sender that isn't a Button returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Actor.Background
{
  class BackgroundPictureRecolorActor:HslFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      if (args == null)
      {
        return false;
      }

      var st = HslApp.Instance.Current;
      if (st==null)
      {
        return false;
      }

      Button btn = args.Sender as Button;
      if (btn==null)
      {
        return false;
      }

      // Any button id not listed below keeps 0, the same code as IDC_None.
      int tag = 0;
      

      switch (btn.Id)
      {
        case "IDC_Grayscale":
          tag = 1;
          break;
        case "IDC_BlackOrWhite":
          tag = 2;
          break;
        case "IDC_Sepia":
          tag = 3;
          break;
        case "IDC_None":
          tag = 0;
          break;
      }

      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      set.SetUInt(28673, 6, tag);

      bool create = st.ExecuteSetAction(ActionId, set);
      set.Dispose();
      return create;
    }
  }
}
