/*
 * Keeps each animation gallery list in step with the animation of the currently selected shapes.
 * The list's Id picks one of five groups through animationListMap. OnUpdate then reads the
 * selection's animation into a parameter set and decides which item to highlight. For the emphasis
 * gallery it also enables or disables items by their Tag. Each group's list starts with a fixed
 * run of default items counted in HslAnimationDef, and any item past that run is an extra.
 * OnUpdate appends an extra for an effect not among the defaults, and deleteExtraAnimationItem and
 * deleteAllExtraAnimationItem trim extras away. GetAnimationString and GetAnimationImage look up
 * the caption key and icon for such extras in per-group mapping tables.
 */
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
    class AnimationListUpdater : HslUpdater
    {
        /// <summary>
        /// The numeric values 0 to 4 are also the groupIndex values tested by GetAnimationImage,
        /// GetAnimationString and both trimming methods, so reordering members would break those
        /// lookups.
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
        /// <summary>
        /// Ids of the five gallery lists; OnUpdate ignores any List whose Id is not one of these.
        /// </summary>
        private const string NONEID = "IDC_None";
        private const string APPEARID = "IDC_Appear";
        private const string EMPHASISID = "IDC_Emphasis";
        private const string EXITID = "IDC_Exit";
        private const string PATHID = "IDC_MotionPaths";
        /// <summary>
        /// Pixel size of an extra item's icon: GetAnimationImage crops to this rectangle from the
        /// top-left of the source bitmap and uses the same size for placeholder images.
        /// </summary>
        readonly int AnimationItemWidth = 50;
        readonly int AnimationItemHeight = 42;

        /// <summary>
        /// Maps a gallery Id to its AnimationToolBarGroup value; filled once per instance by the
        /// constructor.
        /// </summary>
        private Dictionary<string,int> animationListMap = new Dictionary<string, int>();
        /// <summary>
        /// Every instance builds its own map, including instances of subclasses such as the
        /// add-animation list updater.
        /// </summary>
        public AnimationListUpdater()
        {
            CreateAnimationListMap();
        }
        /// <summary>
        /// Uses Dictionary.Add, which throws on a duplicate key, so calling this again on an
        /// already filled instance raises an ArgumentException.
        /// </summary>
        protected void CreateAnimationListMap()
        {
            animationListMap.Add(NONEID, (int)AnimationToolBarGroup.AnimationToolbarNoneGroup);
            animationListMap.Add(APPEARID, (int)AnimationToolBarGroup.AnimationToolbarApperGroup);
            animationListMap.Add(EMPHASISID, (int)AnimationToolBarGroup.AnimationToolbarEmphasisGroup);
            animationListMap.Add(EXITID, (int)AnimationToolBarGroup.AnimationToolbarFinishGroup);
            animationListMap.Add(PATHID, (int)AnimationToolBarGroup.AnimationToolbarMovePathGroup);
        }
           
        /// <summary>
        /// Computes the index to select in the gallery and adjusts its extra items. The animation
        /// property count drives the outcome. A count of 0 selects the first item, and only in the
        /// none list. A count of 1 selects the matching default or extra item, but only in the list
        /// whose group equals the effect's preset class. A count above 1 shows a combined item at
        /// index 1 of the none list.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            List galleryList = widget as List;
            if (galleryList == null || galleryList.Id == null)
            {
                return;
            }

            // Unknown Ids leave the list untouched; from here on groupIndex is 0 to 4.
            int groupIndex = -1;
            if (!animationListMap.TryGetValue(galleryList.Id, out groupIndex))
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

            // The list is not changed while a preview runs.
            if (uIHelper.IsPreviewRunning())
            {
                return;
            }

            // Only the emphasis gallery filters its items. With a group or table in the selection,
            // items tagged all or group are disabled. Otherwise, when there is no text shape,
            // items tagged all or text are disabled. Every other item is enabled.
            if (galleryList.Id.Equals(EMPHASISID))
            {
                // The non-short-circuit | evaluates both helper calls; the boolean result is the
                // same as with ||.
                bool hasGroupOrTable = (HslAppModule.HslEnableUtilHelper.ContainsGroupShape(frame.FrameProxy) | HslAppModule.HslEnableUtilHelper.ContainsTable(frame.FrameProxy));
                bool hasTextShape = HslAppModule.HslEnableUtilHelper.ContainsTextObjectShape(frame.FrameProxy);
                bool isEnabled = true;
                foreach (Talretec.Controls.Data itemData in galleryList.ItemsSource)
                {
                    if (hasGroupOrTable)
                    {
                        if (itemData.Tag != null && (itemData.Tag.Equals("all") || itemData.Tag.Equals("group")))
                        {
                            isEnabled = false;
                        }
                    }
                    else if (!hasTextShape && itemData.Tag != null && (itemData.Tag.Equals("all") || itemData.Tag.Equals("text")))
                    {
                        isEnabled = false;
                    }

                    // Writing only on change leaves items whose state already matches untouched.
                    if (itemData.IsEnabled != isEnabled)
                    {
                        itemData.IsEnabled = isEnabled;
                    }

                    // Reset so each item starts enabled before its own Tag is checked.
                    isEnabled = true;
                }
            }

            int effectGroupIndex = 0;
            int selectedIndex = -1;
            // Filled by GetSelectShapeAnimationProperty; each later exit from the method disposes
            // it first.
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(12337);
            int selectShapeAnimationProperty = frame.GetSelectShapeAnimationProperty(talretecParameterSet);
            if (talretecParameterSet == null)
            {
                return;
            }

            // A count above 1 whose set still carries both an Option and a MainType is handled as
            // a single animation, so the list shows that effect instead of the combined item.
            if (selectShapeAnimationProperty > 1 && talretecParameterSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) && talretecParameterSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType))
            {
                selectShapeAnimationProperty = 1;
            }

            // No animation: extras are stripped from every list, and only the none list gets a
            // selection, at index 0; other lists keep -1.
            if (selectShapeAnimationProperty == 0)
            {
                deleteAllExtraAnimationItem(galleryList, groupIndex, isNotDeleteNoneGroup: false);
                if (groupIndex == 0)
                {
                    selectedIndex = 0;
                }
            }
            else if (selectShapeAnimationProperty == 1)
            {
                // Without an Option value there is no effect to match, so the selection is
                // cleared.
                if (!talretecParameterSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
                {
                    galleryList.SelectedIndex = -1;
                    talretecParameterSet.Dispose();
                    return;
                }

                int animationId = talretecParameterSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
                if (!talretecParameterSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType))
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                // Converts the preset class into the group whose gallery should show the effect; a
                // class outside the four handled ones leaves the list unchanged.
                HslAnimationDef.HslTimeNodePresetClassType presetClass = (HslAnimationDef.HslTimeNodePresetClassType)talretecParameterSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType);
                if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr)
                {
                    effectGroupIndex = (int)AnimationToolBarGroup.AnimationToolbarApperGroup;
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph)
                {
                    effectGroupIndex = (int)AnimationToolBarGroup.AnimationToolbarEmphasisGroup;
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit)
                {
                    effectGroupIndex = (int)AnimationToolBarGroup.AnimationToolbarFinishGroup;
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                {
                    effectGroupIndex = (int)AnimationToolBarGroup.AnimationToolbarMovePathGroup;
                }
                else
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                // Galleries for other groups lose their selection and extras, so only one gallery
                // highlights the effect.
                if (groupIndex != effectGroupIndex)
                {
                    galleryList.SelectedIndex = -1;
                    deleteAllExtraAnimationItem(galleryList, groupIndex, isNotDeleteNoneGroup: false);
                    talretecParameterSet.Dispose();
                    return;
                }

                // Each search below leaves selectedIndex at the matching default position. When
                // nothing matches, it stops at the default count, which is exactly the index where
                // the first extra item sits. For example, with a default count of 12 and no match,
                // selectedIndex ends at 12.
                bool isDefaultEntry = false;
                if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_ApperAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_ApperAnimationDefaultList[selectedIndex])
                        {
                            isDefaultEntry = true;
                            break;
                        }
                    }
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_EmphasisAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_EmphasisAnimationDefaultList[selectedIndex])
                        {
                            isDefaultEntry = true;
                            break;
                        }
                    }
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Exit)
                {
                    selectedIndex = 0;
                    for (; selectedIndex < HslAnimationDef.s_FinishAnimationDefaultListCount; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_FinishAnimationDefaultList[selectedIndex])
                        {
                            isDefaultEntry = true;
                            break;
                        }
                    }
                }
                else if (presetClass == HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                {
                    selectedIndex = 0;
                    // The last two default slots are left out of the search; the flags read below
                    // choose them instead.
                    for (; selectedIndex < HslAnimationDef.s_MovePathAnimationDefaultListCount - 2; selectedIndex++)
                    {
                        if (animationId == HslAnimationDef.s_MovePathAnimationDefaultList[selectedIndex])
                        {
                            isDefaultEntry = true;
                            break;
                        }
                    }

                    // Flag 28681 selects the first of the two skipped slots, at count minus 2
                    // where the loop stopped. Flag 28682 selects the second, at count minus 1.
                    // With neither flag, selectedIndex moves to count, the first extra position.
                    // Each flag value is only used when ItemExist confirms that its item is
                    // present.
                    if (!isDefaultEntry)
                    {
                        int firstCustomPathFlag = talretecParameterSet.GetUInt(28681);
                        int secondCustomPathFlag = talretecParameterSet.GetUInt(28682);
                        if (talretecParameterSet.ItemExist(28681) && firstCustomPathFlag != 0)
                        {
                            animationId = 1;
                            isDefaultEntry = true;
                        }
                        else if (talretecParameterSet.ItemExist(28682) && secondCustomPathFlag != 0)
                        {
                            animationId = 2;
                            isDefaultEntry = true;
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

                // The effect is not a default item: it is either one of the listed path ids that
                // share a fixed slot, or it needs an extra item at the end of the list.
                if (!isDefaultEntry)
                {
                    bool isMappedPathSlot = false;
                    // This re-reads the MainType already held in presetClass, so the switch runs
                    // only for path effects.
                    if (talretecParameterSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType) == (int)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                    {
                        isMappedPathSlot = true;
                        // Several path ids map onto one slot; for example 129 selects slot 1 and
                        // 100 selects slot 4. Ids not listed fall through with isMappedPathSlot
                        // false.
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
                                isMappedPathSlot = false;
                                break;
                        }
                    }

                    // deleteExtraAnimationItem runs first and trims extras up to one whose caption
                    // matches this effect. When a match is kept, selectedIndex already points at
                    // it. A new extra item is appended only when nothing matched and no path slot
                    // applies. It is then selected at the list count taken before the add.
                    if (!deleteExtraAnimationItem(galleryList, groupIndex, animationId) && !isMappedPathSlot)
                    {
                        selectedIndex = galleryList.Count;
                        Talretec.Controls.Data extraItem = new Talretec.Controls.Data(HslApp.StringManager.GetString(GetAnimationString(groupIndex, animationId), false));
                        extraItem.Tag = 0;
                        extraItem.Image = GetAnimationImage(groupIndex, animationId);
                        galleryList.ItemsSource.Add(extraItem);
                    }
                }
                else
                {
                    // A default match needs no extra item, so all extras are removed.
                    deleteAllExtraAnimationItem(galleryList, groupIndex, isNotDeleteNoneGroup: false);
                }
            }
            else if (selectShapeAnimationProperty > 1)
            {
                // Several different animations: extras are stripped from the four effect groups,
                // while the none list keeps its items. Effect lists return here without changing
                // their selection. The none list gets a combined entry built from id 9999 if it
                // has fewer than 2 items, then selects index 1.
                deleteAllExtraAnimationItem(galleryList, groupIndex, isNotDeleteNoneGroup: true);
                if (groupIndex != 0)
                {
                    talretecParameterSet.Dispose();
                    return;
                }

                if (galleryList.Count < 2)
                {
                    Talretec.Controls.Data multipleItem = new Talretec.Controls.Data(HslApp.StringManager.GetString(GetAnimationString(groupIndex, 9999), false));
                    multipleItem.Tag = 0;
                    multipleItem.Image = GetAnimationImage(groupIndex, 9999);
                    galleryList.ItemsSource.Add(multipleItem);
                }

                selectedIndex = 1;
            }

            // A disabled list never shows a selection, whatever was computed.
            if (galleryList.IsEnabled)
            {
                galleryList.SelectedIndex = selectedIndex;
            }
            else
            {
                galleryList.SelectedIndex = -1;
            }

            talretecParameterSet.Dispose();
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }

        /// <summary>
        /// Finds the image file name for animationID in the mapping table of groupIndex and returns
        /// that bitmap's top-left AnimationItemWidth by AnimationItemHeight region as a new image.
        /// An unknown group or id, a missing image, or a source that is not a BitmapSource each
        /// yields a blank placeholder of the same size.
        /// </summary>
        private Talretec.Controls.Image GetAnimationImage(int groupIndex, int animationID)
        {
           
            bool found = false;
            string imageFileName = "";
            if (groupIndex == 0)
            {
                for (int i = 0; i < HslAnimationDef.s_NoneGroupCount; i++)
                {
                    if (HslAnimationDef.s_NoneGroupMappingTable[i].AnimationId == animationID)
                    {
                        imageFileName = HslAnimationDef.s_NoneGroupMappingTable[i].ImageFileName;
                        found = true;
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
                        imageFileName = HslAnimationDef.s_ApperGroupMappingTable[j].ImageFileName;
                        found = true;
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
                        imageFileName = HslAnimationDef.s_EmphasisGroupMappingTable[k].ImageFileName;
                        found = true;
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
                        imageFileName = HslAnimationDef.s_FinishGroupMappingTable[l].ImageFileName;
                        found = true;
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
                        imageFileName = HslAnimationDef.s_MovePathGroupMappingTable[m].ImageFileName;
                        found = true;
                        break;
                    }
                }
            }

            if (found)
            {
                BitmapSource bitmapSource = null;
                Talretec.Controls.Image image = HslApp.ImageManager.GetImage(imageFileName);
                if (image != null)
                {
                    bitmapSource = image.Source as BitmapSource;
                }

                if (bitmapSource == null)
                {
                    return Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, AnimationItemWidth, AnimationItemHeight);
                }

                // Round-trips through pixel data so only the cropped rectangle is copied into a
                // new BitmapSource.
                BitmapSource croppedSource = PixelsUtil.PixelsToBitmapSource(PixelsUtil.BitmapSourceToPixels(bitmapSource, new System.Windows.Int32Rect(0, 0, AnimationItemWidth, AnimationItemHeight)));
                return new Talretec.Controls.Image(HslApp.ControlEngine, croppedSource, null);
            }

            return Talretec.Controls.Image.CreateNullImage(HslApp.ControlEngine, AnimationItemWidth, AnimationItemHeight);
        }

        /// <summary>
        /// Returns the string resource key for animationID in the mapping table of groupIndex. When
        /// the group is outside 0 to 4 or no entry matches, it returns an empty string. Callers
        /// pass the key on to StringManager.GetString.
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
        /// Removes extras one at a time from the front of the extra run. It stops at the first one
        /// whose caption equals the localized caption of animationID and returns true, keeping that
        /// item and any after it. Without a match the list ends at its default count and false is
        /// returned. Example: defaults 12, extra X at 12 and Y at 13, target Y: X is removed, Y
        /// shifts to 12 and matches, leaving 13 items. Matching is by caption, so two ids with the
        /// same caption count as one.
        /// </summary>
        private bool deleteExtraAnimationItem(Talretec.Controls.Widgets.List list, int groupIndex, int animationID)
        {
            bool result = false;
            string effectCaption = HslApp.StringManager.GetString(GetAnimationString(groupIndex, animationID), false);
            if (groupIndex == 0)
            {
                while (list.Count > HslAnimationDef.s_NoneAnimationDefaultListCount)
                {
                    Talretec.Controls.Data extraItem = list.ItemsSource.GetAt(HslAnimationDef.s_NoneAnimationDefaultListCount);
                    if (effectCaption == extraItem.Caption)
                    {
                        result = true;
                        break;
                    }

                    // Removing at the same fixed index shifts the next extra into place for the
                    // next loop check.
                    list.ItemsSource.RemoveAt(HslAnimationDef.s_NoneAnimationDefaultListCount);
                }
            }
            else if (groupIndex == 1)
            {
                while (list.Count > HslAnimationDef.s_ApperAnimationDefaultListCount)
                {
                    Talretec.Controls.Data extraItem = list.ItemsSource.GetAt(HslAnimationDef.s_ApperAnimationDefaultListCount);
                    if (effectCaption == extraItem.Caption)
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
                    Talretec.Controls.Data extraItem = list.ItemsSource.GetAt(HslAnimationDef.s_EmphasisAnimationDefaultListCount);
                    if (effectCaption == extraItem.Caption)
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
                    Talretec.Controls.Data extraItem = list.ItemsSource.GetAt(HslAnimationDef.s_FinishAnimationDefaultListCount);
                    if (effectCaption == extraItem.Caption)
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
                    Talretec.Controls.Data extraItem = list.ItemsSource.GetAt(HslAnimationDef.s_MovePathAnimationDefaultListCount);
                    if (effectCaption == extraItem.Caption)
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
        /// Cuts the list back to its group's default count. isNotDeleteNoneGroup matters only for
        /// group 0. When it is set, group 0 skips the first branch, reaches the final else and
        /// returns there because it is not 4, so the none list keeps its extras. Groups outside 0
        /// to 4 are left alone.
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
