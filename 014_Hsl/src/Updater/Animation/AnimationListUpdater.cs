using Hsl.Define;
using Hsl.Util;
using Talretec.Controls;
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using System.Windows;
using System.Windows.Media.Imaging;
using Talretec.Presenter;

namespace Hsl.Updater.Animation
{
    /// <summary>
    /// Drives one of the animation gallery lists: picks the item matching the selected shape's
    /// effect and appends an extra item when the effect is not among the group's default entries.
    /// </summary>
    class AnimationListUpdater : HslUpdater
    {
        /// <summary>
        /// Values double as group indexes; the order must match the group checks in
        /// GetAnimationImage, GetAnimationString and the delete helpers (0 none, 1 appear, 2
        /// emphasis, 3 exit, 4 motion path).
        /// </summary>
        private enum AnimationToolBarGroup
        {
            AnimationToolbarNoneGroup = 0,
            AnimationToolbarApperGroup,
            AnimationToolbarEmphasisGroup,
            AnimationToolbarFinishGroup,
            AnimationToolbarMovePathGroup,
            AnimationToolbarGroupCount
        }
        private const string NONEID = "IDC_None";
        private const string APPEARID = "IDC_Appear";
        private const string EMPHASISID = "IDC_Emphasis";
        private const string EXITID = "IDC_Exit";
        private const string PATHID = "IDC_MotionPaths";
        readonly int AnimationItemWidth = 50;
        readonly int AnimationItemHeight = 42;

        /// <summary>
        /// Maps a list widget Id to its group index, so one updater instance can serve all five
        /// gallery lists.
        /// </summary>
        private Dictionary<string,int> animationListMap = new Dictionary<string, int>();
        public AnimationListUpdater()
        {
            CreateAnimationListMap();
        }
        protected void CreateAnimationListMap()
        {
            animationListMap.Add(NONEID, (int)AnimationToolBarGroup.AnimationToolbarNoneGroup);
            animationListMap.Add(APPEARID, (int)AnimationToolBarGroup.AnimationToolbarApperGroup);
            animationListMap.Add(EMPHASISID, (int)AnimationToolBarGroup.AnimationToolbarEmphasisGroup);
            animationListMap.Add(EXITID, (int)AnimationToolBarGroup.AnimationToolbarFinishGroup);
            animationListMap.Add(PATHID, (int)AnimationToolBarGroup.AnimationToolbarMovePathGroup);
        }
           
        /// <summary>
        /// Order matters: emphasis items are enabled or disabled before the selection is computed,
        /// and every path after the parameter set is created disposes it except the null check.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            List e = widget as List;
            if (e == null || e.Id == null)
            {
                return;
            }

            int num = -1;
            // Lists whose Id is not one of the five known gallery Ids are left untouched.
            if (!animationListMap.TryGetValue(e.Id, out num))
            {
                return;
            }

            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
            {
                return;
            }

            // The gallery is not refreshed while a preview runs.
            if (uIHelper.IsPreviewRunning())
            {
                return;
            }

            // Only the emphasis list filters items by the selection's content: with a group or
            // table selected, items tagged "all" or "group" are disabled; otherwise, without a
            // text shape, items tagged "all" or "text" are disabled.
            if (e.Id.Equals(EMPHASISID))
            {
                bool flag2 = (HslAppModule.HslEnableUtilHelper.ContainsGroupShape(frame.FrameProxy) | HslAppModule.HslEnableUtilHelper.ContainsTable(frame.FrameProxy));
                bool flag3 = HslAppModule.HslEnableUtilHelper.ContainsTextObjectShape(frame.FrameProxy);
                bool isEnabled = true;
                foreach (Talretec.Controls.Data item2 in e.ItemsSource)
                {
                    if (flag2)
                    {
                        if (item2.Tag != null && (item2.Tag.Equals("all") || item2.Tag.Equals("group")))
                        {
                            isEnabled = false;
                        }
                    }
                    else if (!flag3 && item2.Tag != null && (item2.Tag.Equals("all") || item2.Tag.Equals("text")))
                    {
                        isEnabled = false;
                    }

                    if (item2.IsEnabled != isEnabled)
                    {
                        item2.IsEnabled = isEnabled;
                    }

                    // Reset per item so one disabled item does not carry over to the next.
                    isEnabled = true;
                }
            }

            int num2 = 0;
            int selectedIndex = -1;
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(12337);
            // The returned value acts as a count-like state: 0 means no animation, 1 a single
            // effect, larger values mixed effects.
            int selectShapeAnimationProperty = frame.GetSelectShapeAnimationProperty(talretecParameterSet);
            if (talretecParameterSet == null)
            {
                return;
            }

            // More than one reported effect is still treated as a single effect when both the
            // effect id and the preset class are present.
            if (selectShapeAnimationProperty > 1 && talretecParameterSet.ItemExist(28672) && talretecParameterSet.ItemExist(28679))
            {
                selectShapeAnimationProperty = 1;
            }

            // No animation: trims extra items, and only the none list gets a selection (its first
            // entry).
            if (selectShapeAnimationProperty == 0)
            {
                deleteAllExtraAnimationItem(e, num, isNotDeleteNoneGroup: false);
                if (num == 0)
                {
                    selectedIndex = 0;
                }
            }
            else if (selectShapeAnimationProperty == 1)
            {
                if (!talretecParameterSet.ItemExist(28672))
                {
                    e.SelectedIndex = -1;
                    talretecParameterSet.Dispose();
                    return;
                }

                int animationId = talretecParameterSet.GetUInt(28672);
                if (!talretecParameterSet.ItemExist(28679))
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                // The preset class decides which gallery group the effect belongs to; class 0 is
                // the appear group.
                HslAnimationDef.HslTimeNodePresetClassType uInt = (HslAnimationDef.HslTimeNodePresetClassType)talretecParameterSet.GetUInt(28679);
                if (uInt == 0)
                {
                    num2 = (int)AnimationToolBarGroup.AnimationToolbarApperGroup;
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph)
                {
                    num2 = (int)AnimationToolBarGroup.AnimationToolbarEmphasisGroup;
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit)
                {
                    num2 = (int)AnimationToolBarGroup.AnimationToolbarFinishGroup;
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                {
                    num2 = (int)AnimationToolBarGroup.AnimationToolbarMovePathGroup;
                }
                else
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                // The effect belongs to another gallery, so this list shows no selection and loses
                // its extra items.
                if (num != num2)
                {
                    e.SelectedIndex = -1;
                    deleteAllExtraAnimationItem(e, num, isNotDeleteNoneGroup: false);
                    talretecParameterSet.Dispose();
                    return;
                }

                bool flag4 = false;
                if (uInt == 0)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_ApperAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_ApperAnimationDefaultList[selectedIndex])
                        {
                            flag4 = true;
                            break;
                        }
                    }
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_EmphasisAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_EmphasisAnimationDefaultList[selectedIndex])
                        {
                            flag4 = true;
                            break;
                        }
                    }
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_FinishAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_FinishAnimationDefaultList[selectedIndex])
                        {
                            flag4 = true;
                            break;
                        }
                    }
                }
                else if (uInt == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                {
                    selectedIndex = 0;
                    // The last two motion path default entries are not matched by id; they are
                    // chosen through the flags read below.
                    for (; selectedIndex < HslAnimationDef.s_MovePathAnimationDefaultListCount - 2; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_MovePathAnimationDefaultList[selectedIndex])
                        {
                            flag4 = true;
                            break;
                        }
                    }

                    if (!flag4)
                    {
                        // Both values are read before their existence is checked; they are used
                        // only when the matching item exists.
                        int uInt3 = talretecParameterSet.GetUInt(28681);
                        int uInt4 = talretecParameterSet.GetUInt(28682);
                        if (talretecParameterSet.ItemExist(28681) && uInt3 != 0)
                        {
                            animationId = 1;
                            flag4 = true;
                        }
                        else if (talretecParameterSet.ItemExist(28682) && uInt4 != 0)
                        {
                            animationId = 2;
                            flag4 = true;
                            // Custom path entries sit after the id-matched entries: flag 28681
                            // selects the first of the last two, 28682 the second, and neither
                            // leaves the index two past the loop end, where an extra item is
                            // appended.
                            selectedIndex += 1;
                        }
                        else
                        {
                            selectedIndex += 2;
                        }
                    }
                }
                else
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                if (!flag4)
                {
                    bool flag5 = false;
                    // Class 3 (motion path) ids that are not default entries still map onto one of
                    // the first five gallery slots, so no extra item is added for them.
                    if (talretecParameterSet.GetUInt(28679) == 3)
                    {
                        flag5 = true;
                        switch (animationId)
                        {
                            case 133:
                            case 138:
                            case 140:
                                selectedIndex = 0;
                                break;
                            case 129:
                            case 134:
                            case 141:
                                selectedIndex = 1;
                                break;
                            case 125:
                            case 127:
                            case 139:
                                selectedIndex = 2;
                                break;
                            case 13:
                            case 16:
                            case 17:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                            case 24:
                            case 25:
                                selectedIndex = 3;
                                break;
                            case 100:
                            case 102:
                                selectedIndex = 4;
                                break;
                            default:
                                flag5 = false;
                                break;
                        }
                    }

                    // The extra item is appended only when no existing extra item already carries
                    // the same caption; its index becomes the old count, so it is the selected
                    // item.
                    if (!deleteExtraAnimationItem(e, num, animationId) && !flag5)
                    {
                        selectedIndex = e.Count;
                        Talretec.Controls.Data data2 = new Talretec.Controls.Data(HslApp.StringManager.GetString(GetAnimationString(num, animationId), false));
                        data2.Tag = 0;
                        data2.Image = GetAnimationImage(num, animationId);
                        e.ItemsSource.Add(data2);
                    }
                }
                else
                {
                    deleteAllExtraAnimationItem(e, num, isNotDeleteNoneGroup: false);
                }
            }
            else if (selectShapeAnimationProperty > 1)
            {
                // Mixed effects: only the none list shows anything, a "multiple" item (id 9999) in
                // slot 1.
                deleteAllExtraAnimationItem(e, num, isNotDeleteNoneGroup: true);
                if (num != 0)
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                // The item is added once; later updates reuse it and just select index 1.
                if (e.Count < 2)
                {
                    Talretec.Controls.Data data3 = new Talretec.Controls.Data(HslApp.StringManager.GetString(GetAnimationString(num, 9999), false));
                    data3.Tag = 0;
                    data3.Image = GetAnimationImage(num, 9999);
                    e.ItemsSource.Add(data3);
                }

                selectedIndex = 1;
            }

            // A disabled list never shows a selection.
            if (e.IsEnabled)
            {
                e.SelectedIndex = selectedIndex;
            }
            else
            {
                e.SelectedIndex = -1;
            }

            talretecParameterSet.Dispose();
        }

        /// <summary>
        /// Returning true lets this updater run while the widget is disabled, so the list is
        /// cleared and kept in step even then.
        /// </summary>
        protected override bool IsDisableUpdate()
        {
            return true;
        }

        /// <summary>
        /// Returns the group's icon for the id cropped to 50x42; an unknown id, missing image or
        /// non-bitmap source yields a blank image of the same size.
        /// </summary>
        private Talretec.Controls.Image GetAnimationImage(int groupIndex, int animationID)
        {
           
            bool flag = false;
            string text = "";
            if (groupIndex == 0)
            {
                for (int i = 0; i < HslAnimationDef.s_NoneGroupCount; i++)
                {
                    if (HslAnimationDef.s_NoneGroupMappingTable[i].AnimationId == animationID)
                    {
                        text = HslAnimationDef.s_NoneGroupMappingTable[i].ImageFileName;
                        flag = true;
                        break;
                    }
                }
            }
            else if (groupIndex == 1)
            {
                for (int j = 0; j < HslAnimationDef.s_ApperGroupCount; j++)
                {
                    if (HslAnimationDef.s_ApperGroupMappingTable[j].AnimationId == animationID)
                    {
                        text = HslAnimationDef.s_ApperGroupMappingTable[j].ImageFileName;
                        flag = true;
                        break;
                    }
                }
            }
            else if (groupIndex == 2)
            {
                for (int k = 0; k < HslAnimationDef.s_EmphasisGroupCount; k++)
                {
                    if (HslAnimationDef.s_EmphasisGroupMappingTable[k].AnimationId == animationID)
                    {
                        text = HslAnimationDef.s_EmphasisGroupMappingTable[k].ImageFileName;
                        flag = true;
                        break;
                    }
                }
            }
            else if (groupIndex == 3)
            {
                for (int l = 0; l < HslAnimationDef.s_FinishGroupCount; l++)
                {
                    if (HslAnimationDef.s_FinishGroupMappingTable[l].AnimationId == animationID)
                    {
                        text = HslAnimationDef.s_FinishGroupMappingTable[l].ImageFileName;
                        flag = true;
                        break;
                    }
                }
            }
            else if (groupIndex == 4)
            {
                for (int m = 0; m < HslAnimationDef.s_MovePathGroupCount; m++)
                {
                    if (HslAnimationDef.s_MovePathGroupMappingTable[m].AnimationId == animationID)
                    {
                        text = HslAnimationDef.s_MovePathGroupMappingTable[m].ImageFileName;
                        flag = true;
                        break;
                    }
                }
            }

            if (flag)
            {
                BitmapSource bitmapSource = null;
                Talretec.Controls.Image image = HslApp.ImageManager.GetImage(text);
                if (image != null)
                {
                    bitmapSource = image.Source as BitmapSource;
                }

                if (bitmapSource == null)
                {
                    return Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, AnimationItemWidth, AnimationItemHeight);
                }

                BitmapSource data = PixelsUtil.PixelsToBitmapSource(PixelsUtil.BitmapSourceToPixels(bitmapSource, new System.Windows.Int32Rect(0, 0, AnimationItemWidth, AnimationItemHeight)));
                return new Talretec.Controls.Image(HslApp.ControlEngine, data, null);
            }

            return Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, AnimationItemWidth, AnimationItemHeight);
        }

        /// <summary>
        /// Returns the string resource key for the id within its group, or an empty string when no
        /// entry matches.
        /// </summary>
        private string GetAnimationString(int groupIndex, int animationID)
        {
            if (groupIndex == 0)
            {
                for (int i = 0; i < HslAnimationDef.s_NoneGroupCount; i++)
                {
                    if (HslAnimationDef.s_NoneGroupMappingTable[i].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_NoneGroupMappingTable[i].StringRes;
                    }
                }
            }

            if (groupIndex == 1)
            {
                for (int j = 0; j < HslAnimationDef.s_ApperGroupCount; j++)
                {
                    if (HslAnimationDef.s_ApperGroupMappingTable[j].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_ApperGroupMappingTable[j].StringRes;
                    }
                }
            }

            if (groupIndex == 2)
            {
                for (int k = 0; k < HslAnimationDef.s_EmphasisGroupCount; k++)
                {
                    if (HslAnimationDef.s_EmphasisGroupMappingTable[k].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_EmphasisGroupMappingTable[k].StringRes;
                    }
                }
            }

            if (groupIndex == 3)
            {
                for (int l = 0; l < HslAnimationDef.s_FinishGroupCount; l++)
                {
                    if (HslAnimationDef.s_FinishGroupMappingTable[l].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_FinishGroupMappingTable[l].StringRes;
                    }
                }
            }

            if (groupIndex == 4)
            {
                for (int m = 0; m < HslAnimationDef.s_MovePathGroupCount; m++)
                {
                    if (HslAnimationDef.s_MovePathGroupMappingTable[m].AnimationId == animationID)
                    {
                        return HslAnimationDef.s_MovePathGroupMappingTable[m].StringRes;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Removes extra items after the group's default entries until one whose caption matches
        /// the effect's name is found; returns true if such an item was kept.
        /// </summary>
        private bool deleteExtraAnimationItem(Talretec.Controls.Widgets.List list, int groupIndex, int animationID)
        {
            bool result = false;
            string text = HslApp.StringManager.GetString(GetAnimationString(groupIndex, animationID), false);
            if (groupIndex == 0)
            {
                while (list.Count > HslAnimationDef.s_NoneAnimationDefaultListCount)
                {
                    Talretec.Controls.Data at = list.ItemsSource.GetAt(HslAnimationDef.s_NoneAnimationDefaultListCount);
                    if (text == at.Caption)
                    {
                        result = true;
                        break;
                    }

                    list.ItemsSource.RemoveAt(HslAnimationDef.s_NoneAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 1)
            {
                while (list.Count > HslAnimationDef.s_ApperAnimationDefaultListCount)
                {
                    Talretec.Controls.Data at2 = list.ItemsSource.GetAt(HslAnimationDef.s_ApperAnimationDefaultListCount);
                    if (text == at2.Caption)
                    {
                        result = true;
                        break;
                    }

                    list.ItemsSource.RemoveAt(HslAnimationDef.s_ApperAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 2)
            {
                while (list.Count > HslAnimationDef.s_EmphasisAnimationDefaultListCount)
                {
                    Talretec.Controls.Data at3 = list.ItemsSource.GetAt(HslAnimationDef.s_EmphasisAnimationDefaultListCount);
                    if (text == at3.Caption)
                    {
                        result = true;
                        break;
                    }

                    list.ItemsSource.RemoveAt(HslAnimationDef.s_EmphasisAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 3)
            {
                while (list.Count > HslAnimationDef.s_FinishAnimationDefaultListCount)
                {
                    Talretec.Controls.Data at4 = list.ItemsSource.GetAt(HslAnimationDef.s_FinishAnimationDefaultListCount);
                    if (text == at4.Caption)
                    {
                        result = true;
                        break;
                    }

                    list.ItemsSource.RemoveAt(HslAnimationDef.s_FinishAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 4)
            {
                while (list.Count > HslAnimationDef.s_MovePathAnimationDefaultListCount)
                {
                    Talretec.Controls.Data at5 = list.ItemsSource.GetAt(HslAnimationDef.s_MovePathAnimationDefaultListCount);
                    if (text == at5.Caption)
                    {
                        result = true;
                        break;
                    }

                    list.ItemsSource.RemoveAt(HslAnimationDef.s_MovePathAnimationDefaultListCount);
                }
            }

            return result;
        }

        /// <summary>
        /// Drops every item after the group's default entries; with isNotDeleteNoneGroup set, the
        /// none list keeps its extra item and the other groups are trimmed as usual.
        /// </summary>
        private void deleteAllExtraAnimationItem(Talretec.Controls.Widgets.List list, int groupIndex, bool isNotDeleteNoneGroup)
        {
            if (groupIndex == 0 && !isNotDeleteNoneGroup)
            {
                while (list.Count > HslAnimationDef.s_NoneAnimationDefaultListCount)
                {
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_NoneAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 1)
            {
                while (list.Count > HslAnimationDef.s_ApperAnimationDefaultListCount)
                {
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_ApperAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 2)
            {
                while (list.Count > HslAnimationDef.s_EmphasisAnimationDefaultListCount)
                {
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_EmphasisAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 3)
            {
                while (list.Count > HslAnimationDef.s_FinishAnimationDefaultListCount)
                {
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_FinishAnimationDefaultListCount);
                }
            }
            else
            {
                if (groupIndex != 4)
                {
                    return;
                }

                while (list.Count > HslAnimationDef.s_MovePathAnimationDefaultListCount)
                {
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_MovePathAnimationDefaultListCount);
                }
            }
        }
    }
}
