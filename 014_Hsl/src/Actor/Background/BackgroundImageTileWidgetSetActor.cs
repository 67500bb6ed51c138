/*
 * Reads the tile controls from the panel that raised the event and sends them as a background
 * image tile fill. It looks up nine alignment buttons, two offset spins, two scale spins and a
 * symmetry combo by id, and any one missing returns false without running anything. The alignment
 * index, offsets, scales and symmetry code go into a 32787 set. That set is placed in a 32788 set
 * with type 3, as the stretch actor does, then in a 32804 set under key 28672 of the actor's set.
 * The set is executed through ActionId and disposed, and the action's result is returned.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;


namespace Hsl.Actor.Background
{
  class BackgroundImageTileWidgetSetActor:HslFrameActor
  {
    protected override bool OnRun(Talretec.Controls.RunEventArgs args)
    {
      var st = HslApp.Instance.Current;
      if (st == null)
      {
        return false;
      }

      Linear frame = args.Sender as Linear;
      if (frame==null)
      {
        return false;
      }

      var leftTop=frame.Find("IDC_TileLeftTop", true) as Button;
      if (leftTop==null)
      {
        return false;
      }

      var top= frame.Find("IDC_TileTop", true) as Button;
      if (top==null)
      {
        return false;
      }

      var rightTop=frame.Find("IDC_TileRightTop", true) as Button;
      if (rightTop==null)
      {
        return false;
      }

      var left=frame.Find("IDC_TileLeft", true) as Button;
      if (left==null)
      {
        return false;
      }

      var center=frame.Find("IDC_TileCenter", true) as Button;
      if (center==null)
      {
        return false;
      }

      var right=frame.Find("IDC_TileRight", true) as Button;
      if (right==null)
      {
        return false;
      }

      var leftBottom=frame.Find("IDC_TileLeftBottom", true) as Button;
      if (leftBottom==null)
      {
        return false;
      }

      var bottom=frame.Find("IDC_TileBottom", true) as Button;
      if (bottom==null)
      {
        return false;
      }

      var rightBottom=frame.Find("IDC_TileRightBottom", true) as Button;
      if (rightBottom==null)
      {
        return false;
      }
      var x=frame.Find("IDC_TileOffsetX", true) as Spin;
      if (x==null)
      {
        return false;
      }
      var y=frame.Find("IDC_TileOffsetY", true) as Spin;
      if (y==null)
      {
        return false;
      }
      var scaleX=frame.Find("IDC_TileScaleX", true) as Spin;
      if (scaleX==null)
      {
        return false;
      }
      var scaleY=frame.Find("IDC_TileScaleY", true) as Spin;
      if (scaleY==null)
      {
        return false;
      }
      var flip=frame.Find("IDC_TileSymmetry", true) as Combo;
      if (flip==null)
      {
        return false;
      }

      // The buttons are tested in grid order from 0 to 8, and a later checked one overrides an
      // earlier one. For example, if both top and center are checked, alignment ends at 4. With
      // none checked it stays 0.
      int alignment = 0;
      if (leftTop.IsChecked==true)
      {
        alignment = 0;
      }
      if (top.IsChecked==true)
      {
        alignment = 1;
      }
      if (rightTop.IsChecked==true)
      {
        alignment = 2;
      }
      if (left.IsChecked==true)
      {
        alignment = 3;
      }
      if (center.IsChecked==true)
      {
        alignment = 4;
      }
      if (right.IsChecked==true)
      {
        alignment = 5;
      }
      if (leftBottom.IsChecked==true)
      {
        alignment = 6;
      }
      if (bottom.IsChecked==true)
      {
        alignment = 7;
      }
      if (rightBottom.IsChecked==true)
      {
        alignment = 8;
      }

      // Offsets are passed through unscaled, unlike the scales below.
      float hOffset =Convert.ToSingle(x.Value);
      float vOffset = Convert.ToSingle(y.Value);

      // Scales are percentages, so a spin value of 150 becomes 1.5f.
      float xScale = Convert.ToSingle(scaleX.Value/100.0);
      float yScale = Convert.ToSingle(scaleY.Value/100.0);

      int symmetry = 0;

      // Combo index 0 maps to 0, 1 to 3, 2 to 2 and 3 to 4. Any other index, such as -1 when
      // nothing is selected, leaves symmetry at 0.
      switch (flip.SelectedIndex)
      {
          case 0:
              symmetry = 0;
              break;
          case 1:
              symmetry = 3;
              break;
          case 2:
               symmetry = 2;
              break;
          case 3:
               symmetry = 4;
              break;
      }
     

      var set = new TalretecParameterSetModule.TalretecParameterSet(SetId);

      var level3 = new TalretecParameterSetModule.TalretecParameterSet(32787);
      level3.SetFloat(40967, 10, hOffset);

      level3.SetFloat(40968, 10, vOffset);
      level3.SetFloat(40969, 10, xScale);

      level3.SetFloat(40970, 10, yScale);

      // Alignment goes under key 40971 and symmetry under key 40966, the key where the stretch
      // actor writes a fixed 1.
      level3.SetUInt(40971, 6, alignment);
      level3.SetUInt(40966, 6, symmetry);

      var level5 = new TalretecParameterSetModule.TalretecParameterSet(32788);

      level5.SetItemSet(40966, level3);

      level5.SetUInt(40962, 6, 3);

      var backgroundProperty = new TalretecParameterSetModule.TalretecParameterSet(32804);
      backgroundProperty.SetItemSet(40962, level5);

      set.SetItemSet(28672, backgroundProperty);

      bool create = st.ExecuteSetAction(ActionId, set);
      set.Dispose();
      return create;
    }
  }
}
