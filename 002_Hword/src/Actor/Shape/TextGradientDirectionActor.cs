/*
 * Applies the gradient direction picked in a list to a shape's text fill. The selected index picks
 * a row from the inherited shapeUImap table: column 0 gives the gradation type and column 1 gives
 * the flip. Both are sent through the text gradient action, whose result is returned.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class TextGradientDirectionActor : BaseGradientDirectionActor
  {
    #region ### 오버라이드 ###
    protected override bool OnRun(RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var sender = args.Sender as Talretec.Controls.Widgets.List;
      if (null == sender || null == sender.Id) return false;
      
      // The selected index goes straight into shapeUImap. There is no chart branch and no
      // negative-index check, unlike the outline direction actor.
      var index = sender.SelectedIndex;

      int nTileType = shapeUImap[index, 0];
      int nFlipType = shapeUImap[index, 1];
      var set = new TalretecParameterSet((int)ParamSetId.HPS_FILLPARABASE);
      set.SetUInt((int)ShapeFillGradAngleItem.GradationType, 9, nTileType);
      set.SetUInt((int)ShapeFillGradAngleItem.GradationFlip, 9, nFlipType);
      bool isSucceed = activeFrame.ExecuteSetAction((int)ActionIdType.ShapeTextGradPropertySettingCmd, set);
      set.Dispose();
      set = null;

      return isSucceed;
    }
    #endregion
  }
}
