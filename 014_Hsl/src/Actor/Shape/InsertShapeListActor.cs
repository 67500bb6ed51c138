/*
 * Turns a pick in the insert-shape gallery, or in its recent-shapes group, into the frame action
 * that starts inserting that shape. InsertShapeMultiActor shows the order the hooks are used in:
 * group index, OnModifyIndex, parameter set, then action id. Recent entries are translated to
 * their stored group and item, and new picks are added to the HShow recent list. Picking the shape
 * that is already being added clears both indexes, which produces action 45520 with a 519 set. In
 * multi-insert mode the action id is computed from the shape's position and no set is passed.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System;

namespace Hsl.Actor.Shape
{
    class InsertShapeListActor : HslSelectEditableActor
    {
        /// <summary>
        /// OnRun writes this field on every run, and OnModifyIndex and IsMultiInsertMode read it.
        /// InsertShapeMultiActor never calls this OnRun, so there it stays Done_Click.
        /// </summary>
        CommandType commandType = CommandType.Done_Click;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            commandType = args.CommandType;

            return base.OnRun(args);
        }

        protected override int OnGetGroupIndex(string id)
        {
            int groupIndex = -1;
            if (string.IsNullOrEmpty(id))
                return groupIndex;
            // Recent shapes get group 0 directly, before the map is consulted.
            if (string.Equals(id, "IDC_Recent"))
                return 0;
            InsertShapeMap.GetMap().TryGetValue(id, out groupIndex);
            return groupIndex;
        }

        protected override void OnModifyIndex(Talretec.Controls.Widgets.Widget sender, string id, ref int groupIndex, ref int itemIndex)
        {
            // For the recent group, itemIndex is a position in the HShow recent list, whose entry
            // holds the real group and item. Any other pick is added to that list.
            if (string.Equals(id, "IDC_Recent"))
            {
                if (0 <= itemIndex)
                {
                    var shapes = HslApp.RecentManager.GetShapes("HShow");
                    groupIndex = shapes[itemIndex].Key;
                    itemIndex = shapes[itemIndex].Value;
                }
            }
            else
            {
                HslApp.RecentManager.AddShape("HShow", groupIndex, itemIndex);
            }

            // When the picked shape equals the one GetCurrentAddShapeUIIndex reports, both indexes
            // become -1. OnGetParameterSet and OnGetActionId turn that into the 519 set and action
            // 45520. The check is skipped when the command type is None.
            if (commandType != CommandType.None)
            {
                var frame = HslApp.Instance.Current;
                if (frame == null)
                    return;
                var uiHelper = frame.GetUIHelper();
                if (uiHelper is null)
                    return;

                var currentUIIndex = uiHelper.GetCurrentAddShapeUIIndex();
                var curGroupIndex = currentUIIndex.Key;
                var curItemIndex = currentUIIndex.Value;

                if (curGroupIndex == groupIndex && curItemIndex == itemIndex)
                {
                    groupIndex = -1;
                    itemIndex = -1;
                }
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Both indexes at -1 is the case produced above: a 519 set with 3 at key 16384.
            if (groupIndex == -1 && itemIndex == -1)
            {
                var set = new TalretecParameterSet(519);
                set.SetUInt(16384, 8, 3);
                return set;
            }

            if (groupIndex != -1 && itemIndex != -1)
            {
                // A single insert passes the group and item inside a 12289 set under key 28672,
                // with 0 at 28673. Multi-insert mode, or a pair with only one index at -1, returns
                // null.
                if (!IsMultiInsertMode(groupIndex, itemIndex))
                {
                    var set = new TalretecParameterSet(SetId);
                    set.SetUInt(28673, 6, 0);
                    var itemSet = new TalretecParameterSet(12289);
                    itemSet.SetUInt(28672, 9, groupIndex);
                    itemSet.SetUInt(28673, 9, itemIndex);
                    set.SetItemSet(28672, itemSet);
                    itemSet.Dispose();
                    itemSet = null;
                    return set;
                }
            }
            return null;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            if (groupIndex == -1 && itemIndex == -1)
            {
                return 45520;
            }
            if (groupIndex != -1 && itemIndex != -1)
            {
                if (!IsMultiInsertMode(groupIndex, itemIndex))
                {
                    return base.OnGetActionId(groupIndex, itemIndex);
                }

                InsertShapeMap.GetGroupStartPos(groupIndex);
                // For groups 2 and above the item is shifted down by two before the group's start
                // position is added. So group 3, item 5 gives 45250 + GetGroupStartPos(3) + 3.
                if (2 <= groupIndex)
                    itemIndex = itemIndex - 2;
                return 45250 + (InsertShapeMap.GetGroupStartPos(groupIndex) + itemIndex);
            }
            return -1;
        }

        protected virtual bool IsMultiInsertMode(int groupIndex, int itemIndex)
        {
            // Parsed as Done_Click OR (None AND group 2, item 0 or 1). A click always gives single
            // insert; with None only the first two items of group 2 do, and every other case is
            // multi-insert.
            if (commandType == CommandType.Done_Click
                || commandType == CommandType.None
                    && (groupIndex == 2 && (itemIndex == 0 || itemIndex == 1))
                )
                return false;
            return true;
        }
    }

    class InsertShapeMultiActor : InsertShapeListActor
    {
        /// <summary>
        /// Drives the hooks itself without calling base.OnRun, using the widget's ExecuteIndex as
        /// the item. It returns true once a group and item were resolved, even when no action id
        /// was found.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // AddedDatas[1] must be both a Widget and an ITalretecMultiSelectEditable, or nothing runs.
            var widget = args.AddedDatas[1] as Talretec.Controls.Widgets.Widget;
            if (widget == null)
                return false;

            var selectEditable = args.AddedDatas[1] as ITalretecMultiSelectEditable;
            if (selectEditable == null)
                return false;

            var groupIndex = OnGetGroupIndex(selectEditable.Id);
            if (groupIndex == -1)
                return false;

            var itemIndex = selectEditable.ExecuteIndex;
            if (itemIndex == -1)
                return false;

            OnModifyIndex(widget, selectEditable.Id, ref groupIndex, ref itemIndex);

            TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex);
            var actionId = OnGetActionId(groupIndex, itemIndex);
            if (actionId != -1)
            {
                // Multi-insert yields a null set, so the action runs without parameters.
                if (set == null)
                    frame.ExecuteAction(actionId);
                else
                    frame.ExecuteSetAction(actionId, set);
            }

            if (set != null)
            {
                set.Dispose();
                set = null;
            }

            // The control is left with no selected item after each insert.
            selectEditable.SelectedIndex = -1;
            return true;
        }

        protected override bool IsMultiInsertMode(int groupIndex, int itemIndex)
        {
            // Unlike the base rule, the command type is ignored: only items 0 and 1 of group 2 are
            // single insert.
            if (groupIndex == 2)
            {
                if (itemIndex == 0 || itemIndex == 1)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// These text-box actors have no overrides and behave exactly as HslActor.
    /// </summary>
    class InsertTextBoxActor : HslActor
    {

    }

    class InsertHorizTextBoxActor : HslActor
    {

    }

    class InsertVertTextBoxActor : HslActor
    {

    }
}
