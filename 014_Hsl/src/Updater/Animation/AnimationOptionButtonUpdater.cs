using Hsl.Define;
using Hsl.Util;
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Hsl.Updater.Animation
{
    /// <summary>
    /// Shows an icon on the animation option button that matches the selected effect's option type
    /// and current value.
    /// </summary>
    class AnimationOptionButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Runs while disabled too, so a disabled button falls back to the generic option icon.
        /// </summary>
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

            if (!button.IsEnabled)
            {
                button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                return;
            }

            TalretecParameterSet paraSet = new TalretecParameterSet(12337);
            // Needs both the effect id and its option item set; otherwise the generic icon is
            // used.
            if (frame.GetSelectShapeAnimationProperty(paraSet) != 0 && paraSet != null && paraSet.ItemExist(28672) && paraSet.ItemExist(28676))
            {
                int effectId = paraSet.GetUInt(28672);
                bool isReversed = false;
                if (paraSet.ItemExist(28673))
                {
                    isReversed = (paraSet.GetUInt(28673) != 0 ? true : false);
                }

                TalretecParameterSet itemSet = paraSet.GetItemSet(28676);
                if (itemSet != null)
                {
                    bool hasIcon = false;
                    // Read before the option type is known; only the direction case uses it.
                    HslAnimationDef.HslDirection direction = (HslAnimationDef.HslDirection)itemSet.GetUInt(28673);
                    if (itemSet.ItemExist(28672))
                    {
                        int itemId = itemSet.GetUInt(28672);
                        // The option type id chooses the icon: 0 direction, 1 font, 3 font size, 4
                        // and 5 color, 6 percent, 8 generic.
                        switch (itemId)
                        {
                            case 0:
                                {
                                    string imageName;
                                    // Effects 24 and 25 use split icons, vertical or horizontal,
                                    // inward for out-to-in and outward for any other direction.
                                    if (effectId == 24)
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
                                    else if (effectId == 25)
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
                            case 3:
                                {
                                    DataSource fontSizeSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionFontSize");
                                    int fontSizeSelectIndex = HslAnimationUtil.GetFontSizeSelectIndex(itemSet);
                                    // -1 means the size is not one of the listed choices, so the
                                    // generic icon is shown.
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
                            case 4:
                            case 5:
                                button.Image = HslApp.ImageManager.GetImage("transition_setting_color.png");
                                hasIcon = true;
                                break;
                            case 6:
                                {
                                    DataSource percentSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionPercent");
                                    button.Image = percentSource.GetAt(HslAnimationUtil.GetPropertySelectIndex(itemSet)).Image;
                                    hasIcon = true;
                                    break;
                                }
                            case 8:
                                button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                                hasIcon = true;
                                break;
                            default:
                                {
                                    if (itemSet.ItemExist(28682) && itemSet.GetUInt(28682) != 0)
                                    {
                                        DataSource sequenceSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionSequence");
                                        button.Image = sequenceSource.GetAt(HslAnimationUtil.GetSquenceSelectIndex(itemSet)).Image;
                                        hasIcon = true;
                                    }

                                    break;
                                }
                        }
                    }
                    else if (paraSet.GetUInt(28679) == 3)
                    {
                        DataSource pathTypeSource = frameEngine.DataSourceManager.GetAt(HslAnimationUtil.GetPathTypeImageString(effectId));
                        if (pathTypeSource != null)
                        {
                            button.Image = pathTypeSource.GetAt(HslAnimationUtil.GetPathTypeSelectIndex(effectId)).Image;
                            hasIcon = true;
                        }
                    }
                    else if (itemSet.ItemExist(28682) && itemSet.GetUInt(28682) != 0)
                    {
                        DataSource sequenceSource = frameEngine.DataSourceManager.GetAt("IDD_AnimationOptionSequence");
                        if (sequenceSource != null)
                        {
                            button.Image = sequenceSource.GetAt(HslAnimationUtil.GetSquenceSelectIndex(itemSet)).Image;
                            hasIcon = true;
                        }
                    }

                    // Any case that set no icon falls back to the generic one.
                    if (!hasIcon)
                    {
                        button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
                    }

                    paraSet.Dispose();
                    return;
                }
            }

            button.Image = HslApp.ImageManager.GetImage("lg_animationoption.png");
            paraSet.Dispose();
        }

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

            // Enabled only when the frame allows action 34372.
            return current.IsEnabledAction(34372, true);
        }

        protected override string GetDRMCommandName()
        {
            return "AnimationOptionButton";
        }
    }
}
