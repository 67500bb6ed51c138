/*
 * Handles the object tree view, for both click and check commands. A click reads the index of a
 * shape from the last word of the selected item's caption and asks the marker to select that
 * shape. A check on the tree control itself switches object display between the always and never
 * actions. A check on a tree item sends that item's parameter code and a state value through this
 * actor's own ActionId. Command types other than these two return true without doing anything.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;
using System.Windows.Input;

namespace Hword.Actor.Shape
{
  using ActionIdType = ActionId;

  class SelectObjectListActor : HwordFrameActor
  {
    #region ### 오버라이드 ###
    protected override bool OnRun(RunEventArgs args)
    {
      var activeFrame = HwordFrameManager.Instance.ActiveFrame;
      if (null == activeFrame) return false;
      if (args.CommandType == CommandType.Done_Click)
      {
        // A click fires only while the left mouse button is held down. Otherwise the method
        // returns true and selects nothing.
        if (Mouse.LeftButton != MouseButtonState.Pressed) return true; // 드래깅 시 실행 취소

        var objectTree = args.Sender as ObjectTreeView;
        if (null == objectTree) return false;

        var strStatus = objectTree.SelectedItem.Caption;
        if (string.IsNullOrEmpty(strStatus)) return false;

        // The shape index is the last word of the caption, split on spaces. For example,
        // "Rectangle 3" splits into ["Rectangle", "3"], which gives index 3. A caption with only
        // one word returns false, and the last word must parse as an integer for int.Parse.
        string[] captionWords = strStatus.Split(new char[] { ' ' });
        if (captionWords.Length < 2) return false;

        var indexText = (string)captionWords.GetValue(captionWords.Length - 1);
        if (null == indexText) return false;

        int shapeIndex = int.Parse(indexText);

        HwordMarkerProxy marker = activeFrame.Marker;
        // A selection the marker rejects is reported as false. A successful selection falls
        // through to the final return of true.
        if (!(marker.SelectShape(shapeIndex)))
        {
          return false;
        }
      }
      else if (args.CommandType == CommandType.Done_IsCheck)
      {
        string strClassType = args.Sender.GetType().FullName;

        string[] typeNameParts = strClassType.Split(new char[] { '.' });
        // The sender is classified by the last dot-separated part of its full type name. For
        // example, a type name ending in ".ObjectTreeView" gives "ObjectTreeView".
        string strType = (string)typeNameParts.GetValue(typeNameParts.Length - 1);
        if (strType == "ObjectTreeView")
        {
          var objectTree = args.Sender as ObjectTreeView;
          if (null != objectTree)
          {
            if (objectTree.IsChecked == true)
            {
              activeFrame.ExecuteAction((int)ActionIdType.ObjectTreeDisplaysObjectAlwaysCmd);
            }
            else
            {
              activeFrame.ExecuteAction((int)ActionIdType.ObjectTreeDisplaysObjectNeverCmd);
            }
            return true;
          }
        }
        else
        {
          var objectTreeSelect = args.Sender as ObjectTreeViewItem;
          if (null == objectTreeSelect) return false;
          // The item's Tag must hold a boxed int, because it is unboxed directly as the parameter
          // code.
          int nParameterCode = (int)objectTreeSelect.Tag;
          int nState = 0;
          // A checked item sends state 0, and an unchecked or indeterminate item sends state 1.
          if (objectTreeSelect.IsChecked == true)
          {
            nState = 0;
          }
          else
          {
            nState = 1;
          }

          TalretecParameterSet set = new TalretecParameterSet((int)ActionParameterType.ObjectTreeState);
          set.SetInt((int)ObjectTreeItem.ObjectTreeParameterCode, 5, nParameterCode);
          set.SetInt((int)ObjectTreeItem.ObjectTreeState, 5, nState);
          // The item branch runs this actor's configured ActionId and ignores the result, so the
          // method still returns true.
          activeFrame.ExecuteSetAction(ActionId, set);
          set.Dispose();
          set = null;
        }
      }
      return true;
    }
    #endregion

  }
}
