/*
 * Sends the gradient stops of a GradationSlider to the current frame as a background fill. Each
 * stop becomes a 32784 set holding its color, its alpha as a fraction and its offset. The stops
 * are collected into an array placed under 32785, then 32788 with type 2, then 32804, and finally
 * the actor's set. The set is executed through ActionId and disposed right away, and the action's
 * result is returned. A null args, no current frame or a sender that isn't a GradationSlider
 * returns false without running anything.
 */
namespace Hsl.Actor.Background
{
  class BackgroundGradientStopActor:HslFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {

      if (args == null)
      {
        return false;
      }

      TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
      if (set == null)
      {
        return false;
      }

      HslFrame st = HslApp.Instance.Current;
      if (st == null)
      {
        return false;
      }

      Talretec.Controls.Widgets.GradationSlider slider = args.Sender as Talretec.Controls.Widgets.GradationSlider;
      if (slider == null)
      {
        return false;
      }



      var level1 = new TalretecParameterSetModule.TalretecParameterSet(32804);
      if (level1 == null)
      {
        return false;
      }


      var level2 = new TalretecParameterSetModule.TalretecParameterSet(32788);
      if (level2 == null)
      {
        return false;
      }

      var level3 = new TalretecParameterSetModule.TalretecParameterSet(32785);
      if (level3 == null)
      {
        return false;
      }
      // The slider always returns an array of stops, so values is never null here.
      var values = slider.GetGradientStops();

      // The array is sized to the stop count before the loop, so its length matches the slider
      // even if some stops are skipped below.
      var stopArray = new TalretecParameterSetModule.TalretecParameterArray(values.Length);

      if (values != null && stopArray != null)
      {

        for (int i = 0; i < values.Length; i++)
        {
          var offset = values[i].Offset;
          // Alpha comes in as a percentage: a stop alpha of 50 becomes 0.5f, while the offset is
          // only cast to float.
          var alpha = values[i].Alpha/100.0f;
          var colorSet = Talretec.Office.Util.ParameterSetUtil.ToColorParameterSet(values[i].ColorInfo);
          // A stop whose color can't be converted is skipped, so this loop leaves its slot in the
          // array unset.
          if (colorSet != null)
          {
            var stopSet = new TalretecParameterSetModule.TalretecParameterSet(32784);
            if (stopSet != null)
            {
              stopSet.SetItemSet(40961, colorSet);
              stopSet.SetFloat(40962, 10, alpha);
              stopSet.SetFloat(40963, 10, (float)offset);
              stopArray.SetItemSet(i, stopSet);
            }
          }
        }
       
      }
      level3.SetItemArray(40968,stopArray);
      level2.SetItemSet(40964, level3);
      // Type 2 goes under key 40962 of the 32788 set, the same key where the hatch actors write 4
      // and the image actors write 3.
      level2.SetUInt(40962, 6, 2);
      level1.SetItemSet(40962, level2);
      set.SetItemSet(28672, level1);

      bool create = st.ExecuteSetAction(ActionId,set);
      // The set is disposed once the frame has run the action, so it must not be used after this
      // point.
      set.Dispose();
      return create;

    }
  }
}
