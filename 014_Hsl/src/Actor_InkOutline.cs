/*
 * Ink actors that turn toolbar input into parameter sets and run them against the current frame to
 * change an ink object's outline and size. Outline actors either clear the outline color property
 * or build a solid brush set marked HSL_OUTLINE_SOLID. Shape actors write width, height or ratio
 * values, and the fixed-size buttons write equal width and height ratios. Percent inputs are
 * divided by 100 before they are stored as floats, and the run methods that build their own outer
 * set dispose it after the action executes.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;

using Hsl.Define;
using Hsl.Define.HslID;

namespace Hsl
{
    namespace Actor
    {
        namespace Ink
        {
            /// <summary>
            /// Clears the outline color property only after the base execution reports success, so
            /// a failed execution leaves the current color in place.
            /// </summary>
            class InkOutlineEmptyActor : HslActor
            {
                protected override bool OnExecute(TalretecParameterSet set)
                {
                    bool ret = base.OnExecute(set);

                    if (ret == true)
                    {
                        // Null is stored rather than a color; InkOutlineColorListActor below is
                        // bound to this same property.
                        HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR, null);
                    }

                    return ret;
                }
            }

            /// <summary>
            /// Maps the selected tab to an outline kind: index 0 delegates to the actor registered
            /// as "InkOutlineEmpty" and index 1 applies a solid outline from the recent brush. Any
            /// other index, or a missing sender, frame or helper, returns false.
            /// </summary>
            class InkLineTabActor : HslFrameActor
            {
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    Tab tab = args.Sender as Tab;

                    if (tab == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper == null)
                    {
                        return false;
                    }

                    int index = tab.SelectedIndex;
                    if (index == 0)
                    {
                        // Runs the outline-clearing actor by name with no arguments, so the
                        // no-outline tab goes through the same code as that actor's own command.
                        return HslApp.ActorManager.Run("InkOutlineEmpty", null);
                    }
                    else if (index == 1)
                    {
                        // A null result means no recent brush is available, and nothing is
                        // applied.
                        TalretecParameterSet commonBrushSet = uiHelper.GetRecentInkBrush(index, true);
                        if (commonBrushSet == null)
                        {
                            return false;
                        }

                        // Whatever outline kind the recent brush held, it is forced to solid
                        // before being wrapped into the brush-property set.
                        commonBrushSet.SetUInt((int)InkBrushSetId.ID_P_OUTLINE_KIND, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_INT, (int)HslOutlineKind.HSL_OUTLINE_SOLID);
                        TalretecParameterSet set = new TalretecParameterSet((int)InkPropertySetID.ID_HF_INKPROPERTY_BRUSH);
                        set.SetItemSet((int)InkPropertySetID.ID_P_INKPROPERTY_BRUSH_PROPERTY, commonBrushSet);
                        bool ret = frame.ExecuteSetAction((int)HwpCtrlActionID.HWPCTL_ACTION_INK_SET_PROPERTY, set);
                        // Only the wrapper set created in this method is disposed here.
                        set.Dispose();
                        return ret;
                    }

                    return false;
                }
            }

            class InkOutlineZoneHeaderColorActor : HslColorButtonActor
            {
                /// <summary>
                /// Passes no frame property, together with the name of the outline-clearing actor,
                /// to the color-button base.
                /// </summary>
                public InkOutlineZoneHeaderColorActor()
                    : base(HslDef.HslFrameProperty.HSL_PROPERTY_NONE, "InkOutlineEmpty")
                {

                }
            }

            class InkOutlineColorListActor : HslColorPickerActor
            {
                /// <summary>
                /// Binds the color picker to the outline color property, the same property
                /// InkOutlineEmptyActor sets to null.
                /// </summary>
                public InkOutlineColorListActor()
                    : base(HslDef.HslFrameProperty.HSL_PROPERTY_OUTLINE_COLOR)
                {

                }
            }

            class InkOutlineSolidBrushActor : HslNumberEditableActor
            {
                /// <summary>
                /// Builds three nested levels: a solid-brush set holding the transparency, inside a
                /// common brush set marked solid, inside the actor's own set under the
                /// brush-property id.
                /// </summary>
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet(SetId);

                    TalretecParameterSet brushSet = new TalretecParameterSet((int)InkBrushSetId.ID_HF_INKBRUSH_SOLID);
                    // The control value is a percentage; for example 30 becomes 0.3f.
                    brushSet.SetFloat((int)InkBrushSetId.ID_P_SOLID_TRANSPARENCY, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, Convert.ToSingle((double)value / 100));

                    TalretecParameterSet commonBrushSet = new TalretecParameterSet((int)InkBrushSetId.ID_HF_INKBRUSH_COMMON);
                    commonBrushSet.SetItemSet((int)InkBrushSetId.ID_P_OUTLINE_SOLID_SETTING, brushSet);
                    commonBrushSet.SetUInt((int)InkBrushSetId.ID_P_OUTLINE_KIND, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_INT, (int)HslOutlineKind.HSL_OUTLINE_SOLID);

                    Set.SetItemSet((int)InkPropertySetID.ID_P_INKPROPERTY_BRUSH_PROPERTY, commonBrushSet);
                    return Set;
                }
            }

            class InkPenWidthStyleListActor : HslSelectEditableActor
            {
                /// <summary>
                /// Turns the chosen list entry or the typed spin value into a width set; OnRun
                /// calls this overload directly with the sender widget. A sender that is not a
                /// SpinCombo yields null, and then no action runs.
                /// </summary>
                protected TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex, Widget widget)
                {
                    float value = 0;

                    float pulutoPoint = 914400;

                    SpinCombo spinCombo = widget as SpinCombo;

                    if (spinCombo == null)
                    {
                        return null;
                    }

                    // An itemIndex of -1 means no list entry was picked, so the spin combo's
                    // current value is used unchanged, without the conversion applied to list
                    // entries.
                    if (itemIndex == -1)
                    {
                        value = (float)spinCombo.Value;
                    }
                    else
                    {
                        // Nine preset widths, so itemIndex must be between 0 and 8; a larger index
                        // would throw IndexOutOfRangeException.
                        float[] data = { 0.25f, 0.5f, 0.75f, 1.0f, 1.5f, 2.25f, 3.0f, 4.5f, 6.0f };

                        // Each preset is divided by 72 and scaled by pulutoPoint; for example 1.0f
                        // gives 1.0 / 72 * 914400 = 12700, and 0.25f gives 3175.
                        value = data[itemIndex] / 72.0f * pulutoPoint;
                    }

                    TalretecParameterSet Set = new TalretecParameterSet(SetId);
                    Set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, value);
                    return Set;
                }

                /// <summary>
                /// Follows the select-editable flow (group index, item index, OnModifyIndex,
                /// parameter set, action) but calls the widget-aware OnGetParameterSet overload
                /// above.
                /// </summary>
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        return false;
                    }

                    ITalretecSelectEditable selectWidget = args.Sender as ITalretecSelectEditable;
                    if (selectWidget == null)
                    {
                        return false;
                    }

                    int groupIndex = OnGetGroupIndex(selectWidget.Id);
                    // An id the group lookup does not recognise ends the run with false before any
                    // set is built.
                    if (groupIndex == -1)
                    {
                        return false;
                    }

                    int itemIndex = selectWidget.SelectedIndex;

                    // OnModifyIndex may rewrite both indexes through ref before the set is built
                    // from them.
                    OnModifyIndex(selectWidget as Widget, selectWidget.Id, ref groupIndex, ref itemIndex);

                    TalretecParameterSet set = OnGetParameterSet(groupIndex, itemIndex, args.Sender);
                    if (set != null)
                    {
                        // The action's result is not used; OnRun returns true whenever the group
                        // index was found, even if no set was built.
                        frame.ExecuteSetAction(ActionId, set);

                        set.Dispose();
                        set = null;
                    }

                    // The selection is cleared after every run, leaving the list with no selected
                    // entry.
                    selectWidget.SelectedIndex = -1;

                    return true;
                }
            }

            class InkShapeWidthActor : HslNumberEditableActor
            {
                /// <summary>
                /// Width is passed through as a float with no scaling, unlike the ratio actors,
                /// which divide by 100.
                /// </summary>
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet(SetId);
                    Set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, (float)value);
                    return Set;
                }
            }

            class InkShapeHeightActor : HslNumberEditableActor
            {
                /// <summary>
                /// Height is passed through unscaled; InkShapeHeightRatioActor handles the
                /// percentage form.
                /// </summary>
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet(SetId);
                    Set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_HEIGHT, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, (float)value);
                    return Set;
                }

            }

            class InkShapeWidthRatioActor : HslNumberEditableActor
            {
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet(SetId);
                    // Percent to ratio: 150 becomes 1.5f.
                    Set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, Convert.ToSingle((double)value / 100));
                    return Set;
                }

            }

            class InkShapeHeightRatioActor : HslNumberEditableActor
            {
                protected override TalretecParameterSet OnGetParameterSet(double value)
                {
                    TalretecParameterSet Set = new TalretecParameterSet(SetId);
                    // Same conversion for height: 50 becomes 0.5f.
                    Set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_HEIGHT_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, Convert.ToSingle((double)value / 100));
                    return Set;
                }

            }

            /// <summary>
            /// Resets the selected object to its original size by setting both width and height
            /// ratios to 1.0; only a Button sender is accepted, and the action's result is
            /// returned.
            /// </summary>
            class InkSetOriginSizeActor : HslFrameActor
            {
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    Button button = args.Sender as Button;

                    if (button == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;

                    if (frame == null)
                    {
                        return false;
                    }

                    TalretecParameterSet set = new TalretecParameterSet(SetId);

                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, 1.0f);
                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_HEIGHT_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, 1.0f);

                    bool ret = frame.ExecuteSetAction(ActionId, set);

                    set.Dispose();
                    set = null;

                    return ret;
                }
            }

            /// <summary>
            /// Same flow as InkSetOriginSizeActor, but with both ratios set to 0.5.
            /// </summary>
            class InkObjectSetHalfSizeActor : HslFrameActor
            {
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    Button button = args.Sender as Button;

                    if (button == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;

                    if (frame == null)
                    {
                        return false;
                    }

                    TalretecParameterSet set = new TalretecParameterSet(SetId);

                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, 0.5f);
                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_HEIGHT_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, 0.5f);

                    bool ret = frame.ExecuteSetAction(ActionId, set);

                    set.Dispose();
                    set = null;

                    return ret;
                }
            }

            class InkObjectSetTwoThirdSizeActor : HslFrameActor
            {
                protected override bool OnRun(Talretec.Controls.RunEventArgs args)
                {
                    if (args == null)
                    {
                        return false;
                    }

                    Button button = args.Sender as Button;

                    if (button == null)
                    {
                        return false;
                    }

                    HslFrame frame = HslApp.Instance.Current;

                    if (frame == null)
                    {
                        return false;
                    }

                    TalretecParameterSet set = new TalretecParameterSet(SetId);

                    // Convert.ToSingle(2.0 / 3.0) is about 0.6666667f and is applied to both axes,
                    // so width and height shrink by the same factor.
                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_WIDTH_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, Convert.ToSingle(2.0 / 3.0));
                    set.SetFloat((int)InkShapeSetId.ID_P_INKSHAPE_HEIGHT_RATIO, (int)HwpCtrlParameterSetType.TALRETEC_PARAMETER_FLOAT, Convert.ToSingle(2.0 / 3.0));

                    bool ret = frame.ExecuteSetAction(ActionId, set);

                    set.Dispose();
                    set = null;

                    return ret;
                }
            }
        }
    }
}
