/*
 * Reads four stretch spins from the panel that raised the event and sends them as a background
 * image fill. The left, right, top and bottom values are found by control id and scaled from
 * percentages. They go into a 32769 rectangle set, which sits in a 32787 set with 1 at key 40966,
 * then a 32788 set with type 3, then a 32804 set. The set is executed through ActionId and
 * disposed, and the action's result is returned. No current frame, a sender that isn't a Linear,
 * or any spin that can't be found returns false without running anything.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;


namespace Hsl.Actor.Background
{
  class BackgroundImageStretchWidgetSetActor:HslFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      var st = HslApp.Instance.Current;
      if (st==null)
      {
        return false;
      }

      Linear frame = args.Sender as Linear;
      if (frame==null)
      {
        return false;
      }

      var left=frame.Find("IDC_StretchLeft", true) as Spin;
      if (left==null)
      {
        return false;
      }

      var right=frame.Find("IDC_StretchRight", true) as Spin;
      if (right==null)
      {
        return false;
      }

      var top=frame.Find("IDC_StretchTop", true) as Spin;
      if (top==null)
      {
        return false;
      }

      var bottom=frame.Find("IDC_StretchBottom", true) as Spin;
      if (bottom==null)
      {
        return false;
      }
      // Spins hold percentages, so a spin value of 10 becomes 0.1f.
      float l = Convert.ToSingle(left.Value / 100.0);
      float r = Convert.ToSingle(right.Value / 100.0);
      float t = Convert.ToSingle(top.Value / 100.0);
      float b = Convert.ToSingle(bottom.Value / 100.0);


      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);

      var fillRect=new TalretecParameterSetModule.TalretecParameterSet(32769);

      // Key order is left 40961, top 40962, right 40963, bottom 40964, which differs from the
      // order of these calls.
      fillRect.SetFloat(40961, 10, l);
      fillRect.SetFloat(40963, 10, r);
      fillRect.SetFloat(40962, 10, t);
      fillRect.SetFloat(40964, 10, b);

      var square = new TalretecParameterSetModule.TalretecParameterSet(32787);
      square.SetItemSet(40972, fillRect);

      // The tile actor writes its symmetry choice under this same key 40966 of a 32787 set, while
      // here it is fixed at 1.
      square.SetUInt(40966, 6, 1);

      // The fill set is built with 32788, as the tile actor does.
      var fillTexture = new TalretecParameterSetModule.TalretecParameterSet(32788);
      fillTexture.SetItemSet(40966, square);
      fillTexture.SetUInt(40962, 6, 3);

      var background = new TalretecParameterSetModule.TalretecParameterSet(32804);
      background.SetItemSet(40962, fillTexture);

      set.SetItemSet(28672, background);

      bool create = st.ExecuteSetAction(ActionId, set);
      set.Dispose();
      return create;
    }
  }
}
