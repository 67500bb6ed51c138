/*
 * Chooses the icon of the animation option button from the animation of the selected shapes.
 * OnUpdate reads the selection into a parameter set and takes the effect id and the nested option
 * set stored under ParaSet. It picks an image by the nested set's Option value, by the path main
 * type, or by a nonzero sequence item. Some images come from frame engine data sources. The
 * generic lg_animationoption.png is shown when the button is disabled, when no animation or nested
 * set is found, or when no branch supplies an image. OnIsEnabled gates the button on frame action
 * 34372.
 */
using Hsl.Define;
using Hsl.Util;
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Hsl.Updater.Animation
{
    class AnimationOptionButtonUpdater : HslUpdater
    {
        protected override bool IsDisableUpdate()
        {
            return true;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            FrameEngine frameEngine = HslApp.Instance.FrameEngine;
            if (frameEngine == null)
            {
                return;
            }

            // A disabled button shows the generic icon and skips reading the selection.
            if (!button.IsEnabled)
            {
                button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                return;
            }

            // Each path after this point disposes the set before leaving.
            TalretecParameterSet paraSet = new TalretecParameterSet(12337);
            // Needs a nonzero property count plus both the effect id and the nested option set.
            // Otherwise, and also when the nested set comes back null, control falls through to
            // the generic icon at the end.
            if (frame.GetSelectShapeAnimationProperty(paraSet) != 0 && paraSet != null && paraSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) && paraSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))
            {
                int effectId = paraSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
                bool isReversed = false;
                // isReversed is passed on to the direction image lookup and stays false when the
                // set has no DirectionIsExit item.
                if (paraSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit))
                {
                    isReversed = (paraSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit) != 0 ? true : false);
                }

                TalretecParameterSet itemSet = paraSet.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);
                if (itemSet != null)
                {
                    bool hasIcon = false;
                    // Direction is read before the nested set's Option is checked; only the
                    // direction option case uses it.
                    HslAnimationDef.HslDirection direction = (HslAnimationDef.HslDirection)itemSet.GetUInt((int)HslAnimationDef.HslDirectionAnimationSub.eDirection);
                    if (itemSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
                    {
                        int itemId = itemSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
                        // A C# switch cannot repeat a case label, so none of the enum constants
                        // used here equals the literal 1.
                        switch (itemId)
                        {
                            case (int)HslAnimationDef.HslDirectionOption.eDirection_Option:
                                {
                                    string imageName;
                                    // The two split effects have their own inward and outward
                                    // icons, chosen by whether the direction is out-to-in; every
                                    // other effect with a direction option takes its icon from
                                    // HslAnimationUtil.
                                    if (effectId == (int)HslAnimationDef.HslAnimationOption.eAnimationOption_SurfaceSplit)
                                    {
                                        imageName = "";
                                        if (direction == HslAnimationDef.HslDirection.eAnimationDirection_OutToIn)
                                        {
                                            imageName = "transition_setting_split_vertical_inward.png";
                                        }
                                        else
                                        {
                                            imageName = "transition_setting_split_vertical_outward.png";
                                        }
                                        button.Image = HslApp.ImageManager.GetImage(imageName);
                                        hasIcon = true;
                                    }
                                    else if (effectId == (int)HslAnimationDef.HslAnimationOption.eAnimationOption_LevelSplit)
                                    {
                                        imageName = "";
                                        if (direction == HslAnimationDef.HslDirection.eAnimationDirection_OutToIn)
                                        {
                                            imageName = "transition_setting_split_horizontal_inward.png";
                                        }
                                        else
                                        {
                                            imageName = "transition_setting_split_horizontal_outward.png";
                                        }
                                        button.Image = HslApp.ImageManager.GetImage(imageName);
                                        hasIcon = true;
                                    }
                                    else
                                    {
                                        button.Image = HslAnimationUtil.GetDirectionResourceImage(direction, isReversed);
                                        hasIcon = true;
                                    }
                                    break;
                                }
                            case 1:
                                button.Image = HslApp.ImageManager.GetImage("animation_setting_font.png");
                                hasIcon = true;
                                break;
                            case (int)HslAnimationDef.HslFontScaleOption.eFONT_SCALE:
                                {
                                    // A select index of -1 means no font size entry matches, so
                                    // the generic icon is used; otherwise the matching data source
                                    // item supplies the icon.
                                    DataSource fontSizeSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionFontSize");
                                    int fontSizeSelectIndex = HslAnimationUtil.GetFontSizeSelectIndex(itemSet);
                                    if (fontSizeSelectIndex != -1)
                                    {
                                        button.Image = fontSizeSource.GetAt(fontSizeSelectIndex).Image;
                                    }
                                    else
                                    {
                                        button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                                    }
                                    hasIcon = true;
                                    break;
                                }
                            // Both color option kinds share one color icon.
                            case (int)HslAnimationDef.HslColorBtnOption.eCOLOR_BTN:
                            case (int)HslAnimationDef.HslTwoColorBtnOption.eColor_TexExpandFade:
                                button.Image = HslApp.ImageManager.GetImage("transition_setting_color.png");
                                hasIcon = true;
                                break;
                            case (int)HslAnimationDef.HslPropertyOption.eProperty_Option:
                                {
                                    DataSource percentSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionPercent");
                                    // The percent data source must be registered in the frame
                                    // engine; its item at the index from GetPropertySelectIndex
                                    // supplies the icon.
                                    button.Image = percentSource.GetAt(HslAnimationUtil.GetPropertySelectIndex(itemSet)).Image;
                                    hasIcon = true;
                                    break;
                                }
                            case (int)HslAnimationDef.HslDirectionOption.eDirection_RotateOption:
                                button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                                hasIcon = true;
                                break;
                            // Any other option value shows the sequence icon only when the nested
                            // set has a nonzero sequence item; otherwise hasIcon stays false.
                            default:
                                {
                                    if (itemSet.ItemExist(HslAnimationUtil.SequenceItem) && itemSet.GetUInt(HslAnimationUtil.SequenceItem) != 0)
                                    {
                                        DataSource sequenceSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionSequence");
                                        button.Image = sequenceSource.GetAt(HslAnimationUtil.GetSquenceSelectIndex(itemSet)).Image;
                                        hasIcon = true;
                                    }

                                    break;
                                }
                        }
                    }
                    else if (paraSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType) == (int)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path)
                    {
                        // With no Option in the nested set, a path effect takes its icon from the
                        // data source named for its effect id; non-path effects try the sequence
                        // icon instead.
                        DataSource pathTypeSource = frameEngine.DataSourceManager.GetAt(HslAnimationUtil.GetPathTypeImageString(effectId));
                        if (pathTypeSource != null)
                        {
                            button.Image = pathTypeSource.GetAt(HslAnimationUtil.GetPathTypeSelectIndex(effectId)).Image;
                            hasIcon = true;
                        }
                    }
                    else if (itemSet.ItemExist(HslAnimationUtil.SequenceItem) && itemSet.GetUInt(HslAnimationUtil.SequenceItem) != 0)
                    {
                        DataSource sequenceSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionSequence");
                        if (sequenceSource != null)
                        {
                            button.Image = sequenceSource.GetAt(HslAnimationUtil.GetSquenceSelectIndex(itemSet)).Image;
                            hasIcon = true;
                        }
                    }

                    // Covers every branch above that left the icon unset.
                    if (!hasIcon)
                    {
                        button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                    }

                    paraSet.Dispose();
                    return;
                }
            }

            // Reached when the conditions above fail or the nested set is null.
            button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
            paraSet.Dispose();
        }

        /// <summary>
        /// Besides the base check, requires a current frame that reports action 34372 as enabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
            {
                return false;
            }

            return current.IsEnabledAction(34372, true);
        }

        protected override string GetDRMCommandName()
        {
            return "AnimationOptionButton";
        }
    }
}
