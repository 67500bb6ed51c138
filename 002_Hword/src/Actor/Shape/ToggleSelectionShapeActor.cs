/*
 * Switches object display in the object tree according to the check state of the sender. It runs
 * the always-display action when the sender is checked and the never-display action otherwise,
 * then returns that action's result.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class ToggleSelectionShapeActor : HwordFrameActor
  {
    #region ### 오버라이드 ###
    protected override bool OnRun(RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;

      var checkable = args.Sender as ITalretecCheckable;
      if (null == checkable) return false;

      bool isSucceed = false;
      // Casting a nullable IsChecked to bool requires a value, so an indeterminate (null) state
      // cannot take either branch.
      if ((bool)checkable.IsChecked)
      {
        isSucceed = activeFrame.ExecuteAction((int)ActionIdType.ObjectTreeDisplaysObjectAlwaysCmd);
      }
      else
      {
        isSucceed = activeFrame.ExecuteAction((int)ActionIdType.ObjectTreeDisplaysObjectNeverCmd);
      }

      return isSucceed;
    }
    #endregion
  }
}
