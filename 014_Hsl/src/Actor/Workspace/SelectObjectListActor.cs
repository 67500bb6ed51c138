/*
 * Applies edits from the object tree view to shapes through the workspace's select-object base:
 * selecting, showing or hiding, renaming and locking. The command type picks the operation. The
 * sender decides whether it applies to all shapes (the tree view) or to a single shape (a tree
 * view item). Each item's Tag carries the shape id and ink flag that identify its shape. The
 * result is true only when a branch finds a matching sender and acts.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Actor.Workspace;
using HslAppModule;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Hsl.Actor.Workspace
{
    class SelectObjectListActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var wsManager = frame.FrameProxy.GetWorkspaceManager();
            if (wsManager == null)
                return false;

            // Wraps the select-object base from the workspace manager. It is created before the
            // command type is checked, so unhandled command types still create it and return
            // false.
            HslWSSelectObjectBase selectObject = new HslWSSelectObjectBase(wsManager.GetSelectObjectBase());

            bool result = false;
            if (args.CommandType == CommandType.Select)
            {
                ObjectTreeView objectTreeView = args.Sender as ObjectTreeView;
                if (objectTreeView != null)
                {
                    // Holds one pair of shape id and ink flag per selected entry that is an
                    // ObjectTreeViewItem. Other selected entries are skipped.
                    List<KeyValuePair<uint, bool>> shapeID = new List<KeyValuePair<uint, bool>>();

                    for (int i = 0, iSize = objectTreeView.SelectedItems.Count; i < iSize; i++)
                    {
                        ObjectTreeViewItem objectTreeViewItem = objectTreeView.SelectedItems[i] as ObjectTreeViewItem;
                        if (objectTreeViewItem != null)
                        {
                            // Tag is cast directly to HslShapeIdData, and the same holds in every
                            // branch below.
                            HslShapeIdData data = (HslShapeIdData)objectTreeViewItem.Tag;
                            shapeID.Add(new KeyValuePair<uint, bool>(data.shapeID, data.IsInk));
                        }
                    }
                    // The whole list is passed in one call. An empty selection still sends an
                    // empty list and returns true.
                    selectObject.SetShapeSelect(shapeID, true);

                    result = true;
                }
            }
            else if (args.CommandType == CommandType.Done_IsCheck)
            {
                ObjectTreeView objectTreeView = args.Sender as ObjectTreeView;
                if (objectTreeView != null)
                {
                    // A null IsChecked does nothing and leaves the result false.
                    if (objectTreeView.IsChecked != null)
                    {
                        // The checked value is applied to all shapes at once, followed by a
                        // framework update.
                        selectObject.ToggleAllShapeHidden(objectTreeView.IsChecked.Value);
                        HslApp.Framework.Update(2048);

                        result = true;
                    }
                }
                else
                {
                    // A single item toggles the visibility of its own shape only, and no framework
                    // update is requested here.
                    ObjectTreeViewItem objectTreeViewItem = args.Sender as ObjectTreeViewItem;
                    if (objectTreeViewItem != null)
                    {
                        HslShapeIdData data = (HslShapeIdData)objectTreeViewItem.Tag;
                        selectObject.ToggleVisible(data.shapeID, data.IsInk);

                        result = true;
                    }
                }
            }
            else if (args.CommandType == CommandType.Done_TextChange)
            {
                ObjectTreeViewItem objectTreeViewItem = args.Sender as ObjectTreeViewItem;
                if (objectTreeViewItem != null)
                {
                    HslShapeIdData data = (HslShapeIdData)objectTreeViewItem.Tag;
                    // The item's current Caption becomes the shape's new name.
                    selectObject.ChangeShapeName(data.shapeID, data.IsInk, objectTreeViewItem.Caption);

                    result = true;
                }
            }
            else if (args.CommandType == CommandType.Done_IsLocked)
            {
                ObjectTreeView objectTreeView = args.Sender as ObjectTreeView;
                if (objectTreeView != null)
                {
                    if (objectTreeView.IsLocked != null)
                    {
                        // Locking or unlocking all shapes runs through named commands on the actor
                        // manager rather than through the select-object base.
                        Command com = HslApp.CommandManager.GetCommand(objectTreeView.IsLocked.Value ? "LockShapeObjectAll" : "UnLockShapeObjectAll");

                        HslApp.ActorManager.Run(com, null);

                        HslApp.Framework.Update(2048);

                        result = true;
                    }
                }
                else
                {
                    ObjectTreeViewItem objectTreeViewItem = args.Sender as ObjectTreeViewItem;
                    if (objectTreeViewItem != null)
                    {
                        HslShapeIdData data = (HslShapeIdData)objectTreeViewItem.Tag;
                        // A single item toggles the lock state of its own shape.
                        selectObject.ToggleSelectLock(data.shapeID, data.IsInk);

                        result = true;
                    }
                }
            }
            return result;
        }
    }
}
