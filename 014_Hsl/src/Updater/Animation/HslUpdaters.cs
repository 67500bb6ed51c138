/*
 * Refreshes the widgets of an animation options panel so they reflect the animation on the
 * currently selected shape. Each updater casts the widget to a Linear container or a List and
 * fills a new parameter set through the current frame's GetSelectShapeAnimationProperty. It stops
 * early when that call returns zero or when the Option or ParaSet items are missing, then reads
 * the nested ParaSet set holding the effect's own values. Linear updaters first collapse their
 * container and make it Visible only when the stored option matches their case. List updaters
 * instead set the selection, and in some cases the items, from those values. The only shared state
 * is the application's current frame; the two color picker updaters hand all work to their base
 * class with a fixed parameter type.
 */
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using OfficeModel;
using TalretecParameterSetModule;
using Talretec.Office.Util;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using System.Collections.Generic;
using System.Windows;
using Talretec.Foundation.Interface;
using System.Xaml;
using System.Windows.Controls;
using System.Text;
using TalretecPanel=Talretec.Controls.Panels.Panel;

namespace Hsl.Updater.Animation
{
    #region AnimationOptionFontSizeLinearUpdater
    /// <summary>
    /// Shows its Linear container only when the nested animation parameter set stores the
    /// font-scale option under the Option key. When the frame, the selection data or either item is
    /// missing, the container stays collapsed.
    /// </summary>
    class AnimationOptionFontSizeLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The widget arrives as a plain Widget, and anything that is not a Linear container is
            // ignored without any change.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // The frame is checked before the container is collapsed, so with no current frame the
            // method returns and the container keeps the visibility it had from the last refresh.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The container is already collapsed here, so every early return below leaves it
            // hidden. The call fills the freshly created set, and a zero result ends the refresh.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // The outer set must hold both the Option item and the nested ParaSet item. When
            // either is missing there is nothing to compare, so the set is disposed and the method
            // returns.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }
            // The nested set carries the effect's own values and has its own Option key. The same
            // key id therefore means different things depending on which set is read, and this
            // method's test reads the nested one.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//过渡动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // ItemExist comes first, and && stops evaluation, so GetUInt only runs for a present
            // key. Example: nested Option equal to eFONT_SCALE makes the container Visible; any
            // other value, or no Option at all, leaves it collapsed.
            if ((transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option)) && (transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) == (uint)HslAnimationDef.HslFontScaleOption.eFONT_SCALE))
            {
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
            // Every path that returns after the set was created disposes it first. This final call
            // covers the path that reaches the visibility test.
            selectParaset.Dispose();//释放内存
        }
    }
    #endregion AnimationOptionFontSizeLinearUpdater

    #region AnimationOptionColorButtonLinearUpdater
    /// <summary>
    /// Shows its Linear container for the color-button option and also pushes the stored end color
    /// into the first ColorButton inside it, resolving a scheme-based color against the document's
    /// current color scheme first.
    /// </summary>
    class AnimationOptionColorButtonLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Non-Linear widgets are skipped. The container is collapsed only after a current
            // frame is confirmed, so a missing frame leaves its previous state in place.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // From the collapse onward, each early exit leaves the container hidden and the button
            // color unchanged.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // The Option and ParaSet items of the outer set are required before the nested values
            // can be read; without either one the set is disposed and the container stays
            // collapsed.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }
            // The nested set holds both the option code tested below and the DiamondEndColor item
            // used to color the button.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//过渡动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // The color work and the Visible switch both happen only when the nested Option equals
            // eCOLOR_BTN. Any other option keeps the container collapsed, and the button keeps the
            // color it already had.
            if ((transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option)) && (transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) == (uint)HslAnimationDef.HslColorBtnOption.eCOLOR_BTN))
            {
                ColorInfo sciColor = null;
                // sciColor stays null when DiamondEndColor is absent or its conversion yields
                // null. In that case no button is touched, but the container is still shown.
                if (transSubSet.ItemExist((int)OfficeModel.PropertyEnumCommonAnimation.DiamondEndColor))
                {
                    sciColor = ParameterSetUtil.ToColorInfo(transSubSet.GetItemSet((int)OfficeModel.PropertyEnumCommonAnimation.DiamondEndColor));
                    if (sciColor != null)
                    {
                        // A scheme-type color is only a reference into a color scheme. It receives
                        // a ColorSchemeRef built from the UI helper's current SchemeColor set, and
                        // colors of other types are used as converted.
                        if (sciColor.Type == ColorInfoType.ColorScheme)
                        {
                            HslUIHelper uiHelper = frame.GetUIHelper();
                            if (uiHelper != null)//匹配scheme
                            {
                                // The scheme set from the UI helper is disposed right after
                                // conversion, once ToColorScheme has produced the scheme
                                // reference. If the helper or the scheme set is null, the color
                                // keeps no scheme reference.
                                TalretecParameterSet curScheme = uiHelper.GetParameterSet(ParameterType.SchemeColor);
                                if (curScheme != null)
                                {
                                    sciColor.ColorSchemeRef = ParameterSetUtil.ToColorScheme(curScheme);
                                    curScheme.Dispose();
                                }
                            }
                        }
                    }
                }

                if (sciColor != null)
                {

                    // Children are searched in index order and the loop stops at the first
                    // ColorButton. Example: children [label, ColorButton, ColorButton] give the
                    // color to index 1 only. With no ColorButton child, nothing is assigned.
                    for (int i = 0; i < ctrl.Count; i++)
                    {
                        Talretec.Controls.Widgets.ColorButton colorbtn = ctrl.GetAt(i) as Talretec.Controls.Widgets.ColorButton;
                        if (colorbtn != null)
                        {
                            colorbtn.ColorInfo = sciColor;
                            break;
                        }
                    }
                }

                // Visibility does not depend on finding a color or a button; the matching option
                // alone shows the container.
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;


            }
            // The outer set is disposed on this path whether or not the option matched.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionColorButtonLinearUpdater

    #region AnimationOptionTwoColorButtonLinearUpdater
    /// <summary>
    /// Shows its Linear container only when the nested animation set's Option equals
    /// eColor_TexExpandFade; otherwise, or when data is missing, the container stays collapsed.
    /// </summary>
    class AnimationOptionTwoColorButtonLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A missing frame returns before the collapse below, so the container then keeps its
            // previous visibility.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);


            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The result code and the presence of the Option and ParaSet items gate everything
            // that follows, and each failed gate disposes the set and leaves the container
            // collapsed.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
             selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }
            // The option code for this updater is read from the nested set, not from the outer
            // Option item.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//过渡动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // The nested Option is read only after ItemExist confirms it. Example:
            // eColor_TexExpandFade gives Visible; a missing item or any other code leaves the
            // container collapsed.
            if ((transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option)) && 
                (transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) == (uint)HslAnimationDef.HslTwoColorBtnOption.eColor_TexExpandFade))
            {
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            }
            // Disposed on the path that reaches the option test; every earlier exit after creation
            // disposes it too.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionTwoColorButtonLinearUpdater

    #region AnimationFillColorListUpdater
    /// <summary>
    /// All behaviour comes from the color picker base updater, which this type configures with
    /// ParameterType.TextSchemeList through the constructor.
    /// </summary>
    class AnimationFillColorListUpdater : HslColorPickerUpdater
    {
        public AnimationFillColorListUpdater() : base(ParameterType.TextSchemeList) { }
    }
    #endregion AnimationFillColorListUpdater

    #region AnimationFillColorSecondListUpdater
    /// <summary>
    /// Same base updater as the fill color list above, configured instead with
    /// ParameterType.InteriorColorList, so the two pickers differ only in the parameter type passed
    /// in.
    /// </summary>
    class AnimationFillColorSecondListUpdater : HslColorPickerUpdater
    {
        public AnimationFillColorSecondListUpdater() : base(ParameterType.InteriorColorList) { }
    }
    #endregion AnimationFillColorSecondListUpdater


    #region AnimationOptionPropertyLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionPropertyLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // This property-option updater follows the shared pattern, and its container becomes
            // Visible only when the nested Option equals eProperty_Option.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // With no current frame the method returns before collapsing, leaving the container as
            // the previous refresh set it.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);


            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // From here on the container is collapsed, so any failed check below keeps it hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }
            // The nested set supplies the option code compared below.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//过渡动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // ItemExist is evaluated before GetUInt and && stops early, so a missing Option never
            // reaches the comparison. A match with eProperty_Option shows the container.
            if ((transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option)) && 
                (transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) == (uint)HslAnimationDef.HslPropertyOption.eProperty_Option))
            {
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            }
            // Final disposal for the path that reaches the comparison.
            selectParaset.Dispose();
           
        }
    }
    #endregion AnimationOptionPropertyLinearUpdater

    #region AnimationOptionSequenceLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionSequenceLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // This sequence updater shows its Linear container only when the nested set has both
            // BeginVisible and ClickToBegin present and non-zero.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // A missing frame exits before the collapse and leaves the earlier visibility intact.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The container has been collapsed, so every exit below that does not reach the final
            // test keeps it hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // Unlike some sibling updaters, no value is read from the outer Option item; it only
            // has to exist.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {
                selectParaset.Dispose();
                return;
            }

            // Both flags tested below live in this nested set.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            //获取开始属性选项

            //visible
            if (transSubSet.ItemExist((int)PropertyEnumCommonAnimation.BeginVisible) && 
                transSubSet.GetUInt((int)PropertyEnumCommonAnimation.BeginVisible) != 0 
                && transSubSet.ItemExist((int)PropertyEnumCommonAnimation.ClickToBegin) && 
                transSubSet.GetUInt((int)PropertyEnumCommonAnimation.ClickToBegin) != 0)
            {
                // Reached only when all four conditions hold. Example: BeginVisible 1 and
                // ClickToBegin 0 leaves it collapsed; BeginVisible 1 and ClickToBegin 2 shows it,
                // because any non-zero value counts.
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            }

            // The outer set is disposed after the flag test on this path.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionSequenceLinearUpdater

    #region AnimationOptionSequenceListUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionSequenceListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Sets the List's selection to match the stored sequence setting. Unlike the Linear
            // updaters, it never changes visibility, and it skips lists with a null Id.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // With no frame, or on any failed check below, the list keeps its current selection.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The fresh set is filled with the selected shape's animation data, and a zero result
            // disposes it and ends the refresh.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }


            // Both the Option item and the nested ParaSet item must exist on the outer set before
            // the sequence values can be read.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The sequence values used to compute the index come from this nested set.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            //获取开始属性选项

            //visible
            if (transSubSet.ItemExist((int)PropertyEnumCommonAnimation.BeginVisible) && transSubSet.GetUInt((int)PropertyEnumCommonAnimation.BeginVisible) != 0)
            {
                // The index is only updated when BeginVisible is present and non-zero. When it is
                // zero or missing, the list keeps its earlier selection, and the nested set is
                // handed whole to the helper to compute the index.
                ctrl.SelectedIndex = HslAnimationUtil.GetSquenceSelectIndex(transSubSet);

            }

            // Disposed once the selection step has run or been skipped.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionSequenceListUpdater

    #region AnimationOptionDirectionListUpdater
    /// <summary>
    /// 方向选项刷新器
    /// </summary>
    class AnimationOptionDirectionListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Rebuilds and selects a direction List for the selected animation. In the plain
            // direction mode it lists each direction the main effect supports, with a label and an
            // image, and selects the stored one. In rotation mode it lists clockwise and
            // counterclockwise and selects by the sign of the stored rotation.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // Lists with a null Id, a missing frame, or a failed check below leave the current
            // items and selection untouched.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // A zero result from filling the set ends the refresh before anything in the list
            // changes.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // The outer Option acts as the main effect type here. It picks the set of supported
            // directions and chooses the fixed split images further down.
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            // True only when DirectionIsExit exists and is non-zero. The value is passed to both
            // the label lookup and the image lookup, so one direction can get different text and
            // pictures for entrance and exit cases.
            bool optionhasexit = ((selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit)) &&
                                                                    (selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit) != 0)) ? true : false;

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The nested set holds the mode code compared below and the stored direction or
            // rotation value.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // With no nested Option, neither branch runs, and the list keeps its old items.
            if (transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
            {
                int val = transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

                // The plain direction mode lists every direction the main effect supports.
                if (val == (uint)HslAnimationDef.HslDirectionOption.eDirection_Option)
                {

                    // The stored direction is read without an ItemExist check, and its value is
                    // only used for matching against the supported directions in the loop below.
                    HslAnimationDef.HslDirection subDir = (HslAnimationDef.HslDirection)(transSubSet.GetUInt((int)HslAnimationDef.HslDirectionAnimationSub.eDirection));

                    // The main type is mapped to an int that describes its supported directions.
                    // Zero means none, and then the method returns before Clear, so the list keeps
                    // whatever it showed before.
                    int curMainSupportDirections = HslActionUtil.GetHslAnimationSupportedDirs(optionMainType);
                    if (curMainSupportDirections == 0)//没有方向支持
                    {
                        return;
                    }

                    // Clearing before the loop keeps items from piling up across refreshes,
                    // because the list is rebuilt from scratch each time.
                    ctrl.Clear();
                    int count = HslActionUtil.GetDirectionsCount(curMainSupportDirections);
                    // Stays 0 unless a supported direction equals the stored one, so an
                    // unsupported stored value selects the first item. Example: three supported
                    // directions with the stored one at position 2 give directionIdx 2.
                    int directionIdx = 0;
                    for (int i = 0; i < count; i++)
                    {
                        HslAnimationDef.HslDirection direction = (HslAnimationDef.HslDirection)HslActionUtil.GetDirectionInDirectionsByIndex(curMainSupportDirections, i);
                        if (subDir == direction)
                        {
                            directionIdx = i;
                        }
                        // Label text is looked up per direction and per exit flag through the
                        // string manager, and the same lookup feeds every branch below.
                        string displayString = HslApp.StringManager.GetString(HslAnimationUtil.GetDirectionResourceString(direction, optionhasexit), false);//获取显示名称

                        Data data = null;

                        //动画如果是平滑和分割，需要特殊处理
                        if (optionMainType == (uint)HslAnimationDef.HslAnimationOption.eAnimationOption_SurfaceSplit)//单张图片形式
                        {
                            string resourceUri = "";
                            if (direction == HslAnimationDef.HslDirection.eAnimationDirection_OutToIn)
                            {
                                resourceUri = "transition_setting_split_vertical_inward.png";
                            }
                            else
                            {
                                resourceUri = "transition_setting_split_vertical_outward.png";
                            }
                            data = new Data(displayString, HslApp.ImageManager.GetImage(resourceUri));
                        }
                        else if (optionMainType == (uint)HslAnimationDef.HslAnimationOption.eAnimationOption_LevelSplit)//单张图片形式
                        {
                            string resourceUri = "";
                            if (direction == HslAnimationDef.HslDirection.eAnimationDirection_OutToIn)
                            {
                                resourceUri = "transition_setting_split_horizontal_inward.png";
                            }
                            else
                            {
                                resourceUri = "transition_setting_split_horizontal_outward.png";
                            }
                            data = new Data(displayString, HslApp.ImageManager.GetImage(resourceUri));
                        }
                        else
                        {
                            // All other main types get the image from the same helper inputs as
                            // the label, namely direction and exit flag.
                            data = new Data(displayString, HslAnimationUtil.GetDirectionResourceImage(direction, optionhasexit));//获取资源名
                        }
                        // Items are added in the order the util returns directions, so list
                        // indices match the loop index i used for directionIdx.
                        ctrl.Add(data);
                    }

                    // Selection is set only after all items exist, so the index points into the
                    // rebuilt list.
                    ctrl.SelectedIndex = directionIdx;

                }
                else if (val == (uint)HslAnimationDef.HslDirectionOption.eDirection_RotateOption)
                {
                    // Rotation mode swaps in exactly two items: clockwise at index 0 and
                    // counterclockwise at index 1.
                    ctrl.Clear();


                    Data data = null;
	                // Clockwise stays selected when no rotation value is stored.
	                int index = 0;//默认为顺时针

                    {
                        data = new Data(HslApp.StringManager.GetString("IDS_Animation_Propertie_ClockWise", false), HslApp.ImageManager.GetImage("transition_setting_rotation_clockwise.png"));
                        ctrl.Add(data);
                                                
                        data = new Data(HslApp.StringManager.GetString("IDS_Animation_Propertie_CounterClockWise", false), HslApp.ImageManager.GetImage("transition_setting_rotation_counterclockwise.png"));
                        ctrl.Add(data);
        
                        
                        //获取方向
                        if (transSubSet.ItemExist((int)HslAnimationDef.HslRotationAnimationSub.eRotation))
                        {
	                        // The sign of the stored rotation picks the item. Example: 90 or 0
	                        // gives index 0 (clockwise), and -90 gives index 1 (counterclockwise).
	                        if (transSubSet.GetInt((int)HslAnimationDef.HslRotationAnimationSub.eRotation) >= 0)
                            {
		                        index = 0;
	                        }
	                        else
	                        {
		                        index = 1;
	                        }
                        }
                    }

                    // The index is applied after both items are added.
                    ctrl.SelectedIndex = index;
                }
            }

            // The outer set is disposed after either mode has run.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionDirectionListUpdater

    #region AnimationOptionFontStyleListUpdater
    /// <summary>
    /// 字号转换选框数据适配器
    /// </summary>
    class AnimationOptionFontStyleListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Mirrors the stored font style flags into a multi-select List, where index 0 is bold,
            // 1 italic and 2 underline, provided BeginVisible is non-zero and a font scale style
            // item exists.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // A missing frame or a failed check below leaves the current multi-selection
            // unchanged.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The set filled here carries the shape's animation data, and a zero result disposes
            // it and exits.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // Both outer items must exist before the nested style flags can be read.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The style flags and the BeginVisible flag are all read from this nested set.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // Three conditions must hold: BeginVisible present, BeginVisible non-zero, and the
            // eFontScaleStyle item present. If any fails, the earlier selection is left in place
            // rather than cleared.
            if ((transSubSet.ItemExist((int)PropertyEnumCommonAnimation.BeginVisible)) && 
                (transSubSet.GetUInt((int)PropertyEnumCommonAnimation.BeginVisible) != 0)
                && (transSubSet.ItemExist((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle)))
            {
                // The old selection is cleared while IsEventLock is set, and the lock is lifted
                // again before the new index list is assigned.
                ctrl.IsEventLock = true;
                ctrl.SelectedIndexes.Clear();
                ctrl.IsEventLock = false;
                // Index positions are fixed: bold 0, italic 1, underline 2. Each flag counts only
                // when present and non-zero. Example: bold 1, italic 0, underline 1 gives [0, 2].
                List<int> selectIndexes = new List<int>();
                //Bold
                if (transSubSet.ItemExist((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Bold) && (transSubSet.GetUInt((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Bold) != 0))
                {
                    selectIndexes.Add(0);
                }
                //Italic
                if (transSubSet.ItemExist((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Italic) && (transSubSet.GetUInt((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Italic) != 0))
                {
                    selectIndexes.Add(1);
                }
                //Underline
                if (transSubSet.ItemExist((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Underline) && (transSubSet.GetUInt((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle_Underline) != 0))
                {
                    selectIndexes.Add(2);
                }
                // Assigning the whole list replaces the selection in one step. When no flag is
                // set, the list is empty and nothing stays selected.
                ctrl.SelectedIndexes = selectIndexes;

            }
            // Disposed whether or not the style block ran.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionFontStyleListUpdater

    #region AnimationOptionFontSizeListUpdater
    /// <summary>
    /// 字号转换选框数据适配器
    /// </summary>
    class AnimationOptionFontSizeListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Selects the stored font size in a single-select List, using the same BeginVisible
            // and font scale style checks as the style list above.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // With no frame or a failed check below, the list keeps its current selection.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // A zero result from filling the set ends the refresh after disposing it.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // The outer Option and ParaSet items are both required.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The helper below computes the size index from this whole nested set.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // When BeginVisible is zero or missing, or no eFontScaleStyle item exists, the
            // selection is not touched.
            if ((transSubSet.ItemExist((int)PropertyEnumCommonAnimation.BeginVisible)) && 
                (transSubSet.GetUInt((int)PropertyEnumCommonAnimation.BeginVisible) != 0)
                && (transSubSet.ItemExist((int)HslAnimationDef.HslFontScaleAnimationSub.eFontScaleStyle)))
            {
                // The index comes entirely from the helper; this method does no range check of its
                // own.
                ctrl.SelectedIndex = HslAnimationUtil.GetFontSizeSelectIndex(transSubSet);
            }
            // Disposed on this path after the optional selection update.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionFontSizeListUpdater

    #region AnimationOpacityOptionPropertyListUpdater
    class AnimationOpacityOptionPropertyListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Sets the selection of a property List from the nested animation set. Once the set
            // exists there is no further condition, so it updates on every refresh that gets that
            // far.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // A missing frame or a failed check below leaves the current selection unchanged.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The parameter set is filled for the selected shape, and a zero result disposes it
            // and returns.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // Both outer items must exist; the values of the outer Option and ParaSet are not
            // otherwise read here.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The whole nested set is handed to the helper that picks the index.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // Unlike the font lists, no BeginVisible test comes first, so the index is set
            // whenever the nested set exists.
            ctrl.SelectedIndex = HslAnimationUtil.GetPropertySelectIndex(transSubSet);
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOpacityOptionPropertyListUpdater
    #region AnimationOptionPathLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionPathLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Shows its Linear container only when the outer MainType equals 3 and the outer
            // Option is one of the listed codes.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // A missing frame returns before the collapse, keeping the previous visibility.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The container is collapsed by now, so every exit below leaves it hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // MainType is read without an ItemExist check. Any value other than 3 disposes the set
            // and leaves the container collapsed.
            if(selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType) != 3)
            {
                selectParaset.Dispose();
                return;
            }

            // The outer Option supplies the code tested in the switch below.
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {
                selectParaset.Dispose();
                return;
            }

            // The nested set is required to exist, but its contents are not read in this method.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // Only the codes listed make the container Visible. Example: 127 shows it, while 126
            // and 128 fall to default and it stays collapsed.
            switch(optionMainType)
            {
            case 122:
            case 123:
            case 124:
            case 125:
            case 127:
            case 129:
            case 133:
            case 134:
            case 138:
            case 139:
            case 140:
            case 141:
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible; break;
            default:break;

            }
            // Disposed after the switch on this path.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionPathLinearUpdater
    #region AnimationOptionPathListUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionPathListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Sets a path List's selected index from the outer Option and, when a data source for
            // that option's image string exists, replaces the list's items with it.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // A missing frame or a failed check below leaves both the items and the selection as
            // they were.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;


            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // A zero result from filling the set ends the refresh after disposing it.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // The outer Option is the value that decides both the selected index and the image
            // data source below.
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            bool optionhasexit = ((selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit)) &&
                                                                    (selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit) != 0)) ? true : false;

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The nested set must exist for the update to proceed, though its values are not read
            // here.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }
            // Data sources are looked up by name through the frame engine's data source manager.
            HslFrameEngine framengine = HslApp.Instance.FrameEngine;
            DataSource ds = null;
            // The selected index is set first, and the items source is assigned afterwards.
            ctrl.SelectedIndex = HslAnimationUtil.GetPathTypeSelectIndex(optionMainType);
            ds = framengine.DataSourceManager.GetAt(HslAnimationUtil.GetPathTypeImageString(optionMainType));//路径图片资源
            // ItemsSource is replaced only when the lookup finds a source. Otherwise the list
            // keeps its previous items alongside the newly set index.
            if (ds != null)
            {
                ctrl.ItemsSource = ds;
            }

            // Disposed after both list updates.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionPathListUpdater

    #region AnimationOptionShapesLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionShapesLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Shows its Linear container only when the outer MainType equals 3 and the outer
            // Option is one of the listed entrance effects (the character-based ones, Random, and
            // RandomBars).
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // A missing frame exits before the collapse and keeps the last visibility.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // After the collapse, every early exit below keeps the container hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // MainType must equal 3; any other value disposes the set and returns with the
            // container collapsed.
            if(selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType) != 3)
            {
                selectParaset.Dispose();
                return;
            }

            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {
                selectParaset.Dispose();
                return;
            }

            // Only the presence of the nested set is required; its contents are not read here.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // The outer Option is matched against named entrance effect values. Any value not
            // listed falls to default and keeps the container collapsed.
            switch(optionMainType)
            {
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_Chars:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsBlinds:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsCheckerboard:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsCircle:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsDiamond:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsPlus:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsUncover:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_CharsWheel:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_Random:
            case (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_RandomBars:
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible; break;
            default:break;

            }
            // Disposed after the switch.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionShapesLinearUpdater
    #region AnimationOptionShapesListUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionShapesListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Selects an item in a List from the outer Option through the path-type index helper.
            // It does not replace the list's items.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // A missing frame or a failed check below leaves the selection unchanged.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;


            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // A zero result from filling the set ends the refresh after disposing it.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // The outer Option must exist because its value is the only input to the index
            // computed below.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            bool optionhasexit = ((selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit)) &&
                                    (selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit) != 0)) ? true : false;

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The nested set only has to exist for the selection to be updated.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // Uses the same index helper as the path list, but leaves the items source untouched.
            ctrl.SelectedIndex = HslAnimationUtil.GetPathTypeSelectIndex(optionMainType);
            selectParaset.Dispose();

        }
    }
    #endregion AnimationOptionShapesListUpdater


    #region AnimationOptionRepeatLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionRepeatLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Shows its Linear container only when the outer MainType equals 3 and the outer
            // Option is eRepeat_Effect, eRepeat_ColorPulse or eRepeat_HPulse.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // A missing frame returns before the collapse, so the container keeps its previous
            // visibility.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The container is collapsed from here on, so every failed check below keeps it
            // hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // MainType must equal 3, and the value is read without an existence check; any other
            // value disposes the set and returns.
            if(selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType) != 3)
            {
                selectParaset.Dispose();
                return;
            }

            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {
                selectParaset.Dispose();
                return;
            }

            // The nested set must exist, but only the outer Option is compared below.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }
            // Exactly the three named repeat effects show the container; every other Option keeps
            // it collapsed.
            if(optionMainType == (int)HslAnimationDef.HslAnimationRepeatEffect.eRepeat_Effect||
                optionMainType == (int)HslAnimationDef.HslAnimationRepeatEffect.eRepeat_ColorPulse ||
                optionMainType == (int)HslAnimationDef.HslAnimationRepeatEffect.eRepeat_HPulse)
            {
                ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible; 
            }
            // Disposed after the test.
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionRepeatLinearUpdater

    #region AnimationOptionRepeatListUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionRepeatListUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Sets the selection of a repeat List from the outer Option through the path-type
            // index helper. The items are left as they are.
            if (widget == null) return;
            List ctrl = widget as List;
            if ((ctrl == null) || (ctrl.Id == null)) return;

            // A missing frame or a failed check below leaves the current selection in place.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;


            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // A zero result from filling the set ends the refresh after disposing it.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))) //没有该属性项
            {
                selectParaset.Dispose();
                return;
            }
            // The outer Option is the input to the index helper below.
            int optionMainType = selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);

            bool optionhasexit = ((selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit)) &&
                                                                    (selectParaset.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit) != 0)) ? true : false;

            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The nested set only has to exist for the selection to be updated.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//选项动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // This is the same index helper used by the path and shapes lists.
            ctrl.SelectedIndex = HslAnimationUtil.GetPathTypeSelectIndex(optionMainType);
            selectParaset.Dispose();
        }
    }
    #endregion AnimationOptionRepeatListUpdater

    #region AnimationOptionRotationLinearUpdater
    /// <summary>
    /// 属性选项刷新器
    /// </summary>
    class AnimationOptionRotationLinearUpdater : HslUpdater
    {
        /// <summary> 
        /// 刷新器被调用的处理入口。
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Shows its Linear container only when the nested animation set's Option equals
            // eEmphasis_Spin. Unlike the other updaters, it does not require an Option item on the
            // outer set.
            if (widget == null) return;
            Linear ctrl = widget as Linear;
            if (ctrl == null) return;

            // A missing frame returns before the collapse, keeping the container's earlier
            // visibility.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return;

            //首先置为不可见
            ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;

            //显示
            AnimationOptionDirectionLinearUpdater.UpdatePopupMeasure(ctrl);

            //获取选中shape相关的动画信息
            TalretecParameterSet selectParaset = new TalretecParameterSet();

            // The container is collapsed at this point, so every exit below that does not match
            // the spin option leaves it hidden.
            int flagresult = frame.GetSelectShapeAnimationProperty(selectParaset);

            if (selectParaset == null) return;

            if (flagresult == 0)//动画数量无法区分
            {
                selectParaset.Dispose();
                return;
            }

            // Only the nested ParaSet item is required on the outer set, and the outer Option item
            // is not checked here.
            if ((false == selectParaset.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet))) //没有设置过参数
            {

                selectParaset.Dispose();
                return;
            }

            // The option compared below comes from this nested set.
            TalretecParameterSet transSubSet = selectParaset.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);//路径动画动画子的具体数值

            if (transSubSet == null)
            {
                selectParaset.Dispose();
                return;
            }

            // When the nested set has no Option item, the container stays collapsed.
            if (transSubSet.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option))
            {
                // The spin emphasis code shows the container; every other code keeps it collapsed.
                if (transSubSet.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) == (uint)HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_Spin)
                {

                    ctrl.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
                // The outer set is disposed here, inside the block that runs when the nested
                // Option item exists.
                selectParaset.Dispose();
            }
        }
    }
    #endregion AnimationOptionRotationLinearUpdater
}
