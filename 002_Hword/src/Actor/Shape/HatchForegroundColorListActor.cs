/*
 * Lets a color picker set the foreground color of a shape's fill pattern, using one of two actions
 * depending on what is selected. OnInit runs the base initialization and, only if that succeeds,
 * stores 55121 in ActionId for a frame selection and 55652 for any other selection.
 * OnToParameterSet later switches on the stored ActionId, so OnInit must have run for the current
 * selection before a color is converted. OnSaveColorSet is overridden with an empty body, so the
 * base version of that step never runs for this actor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hword.Actor;
using HwordDefine;
using Hword.Util;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 颜色表(图案前景颜色)
    /// </summary>
    internal class HatchForegroundColorListActor : HwordColorPickerActor
    {
        #region 构造函数
        public HatchForegroundColorListActor()
            : base(HwordDefine.Default.FrameProperty.PROPERTY_SHAPE_COLOR)
        {
        }
        #endregion

        #region HwordMenuActor 覆盖
        /// <summary>
        /// 初始化选区参数
        /// </summary>
        /// <param name="command">菜单命令</param>
        /// <returns></returns>
        protected override bool OnInit(HwordCommand command)
        {
            // When base initialization fails, the selection is not inspected, ActionId keeps its
            // previous value, and false is returned.
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy markerProxy = frame.Marker;
                SelectionType selectionType = markerProxy.GetSelectionType();

                if (selectionType == SelectionType.SELECTION_FRAME)
                {
                    ActionId = 55121;
                }
                else
                {
                    ActionId = 55652;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 转换参数数据类型
        /// </summary>
        /// <param name="colorInfo">颜色选择器类型参数</param>
        /// <returns></returns>
        protected override TalretecParameterSet OnToParameterSet(Talretec.Controls.Widgets.ColorInfo colorInfo)
        {
            switch (ActionId)
            {
                case 55121:
                {
                    //系统设置
                    if (colorInfo == null)
                    {
                        return null;
                    }
                    // The frame path builds three levels. The color set goes under key 40962 of
                    // set 32786, and set 32786 goes under key 40965 of set 32788. The outer set
                    // 32788 also carries the unsigned value 4 under its own key 40962.
                    TalretecParameterSet parameterFile3DColor = new TalretecParameterSet(32788);
                    TalretecParameterSet fileSolidColorSet = new TalretecParameterSet(32786);

                    TalretecParameterSet colorSetSolid = ParameterSetUtil.ToColorParameterSet(colorInfo);

                    fileSolidColorSet.SetItemSet(40962, colorSetSolid);
                    parameterFile3DColor.SetUInt(40962, 6, 4);
                    parameterFile3DColor.SetItemSet(40965, fileSolidColorSet);


                    // Both inner sets are disposed after being attached, and only the outermost
                    // set is returned to the caller.
                    colorSetSolid.Dispose();
                    fileSolidColorSet.Dispose();

                    return parameterFile3DColor;
                }

                default:
                {
                    // 客户端设置

                    TalretecParameterSet parameter = new TalretecParameterSet(34);
                    TalretecParameterSet parameterFill = new TalretecParameterSet(110);

                    parameterFill.SetItemSet(517, HwordParameterSetUtil.ToColorParameterSet(colorInfo));
                    parameter.SetItemSet(552, parameterFill);

                    parameterFill.Dispose();
                    parameterFill = null;

                    return parameter;
                }
            }
        }

        /// <summary>
        /// This override is empty and does not call the base, so this actor saves no color set.
        /// </summary>
        protected override void OnSaveColorSet(TalretecParameterSet set)
        {
        }
        #endregion 
    }
}
