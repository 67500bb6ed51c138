/*
 * Sends a picked shadow color to the active frame, with the action chosen by selection type. After
 * a successful base initialization, OnInit stores 55126 in ActionId for a frame selection and
 * 55620 for anything else. OnToParameterSet switches on that stored value, so OnInit must have run
 * for the current selection before a color is converted.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using Hword.Actor;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using Hword.Util;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 颜色表(阴影颜色)
    /// </summary>
    internal class ShapeShadowColorListActor : HwordColorPickerActor
    {
        #region 构造函数
        public ShapeShadowColorListActor()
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
            // When base initialization fails, the selection is not read, ActionId is unchanged,
            // and false is returned.
            if (base.OnInit(command))
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                HwordMarkerProxy markerProxy = frame.Marker;
                SelectionType selectionType = markerProxy.GetSelectionType();

                if (selectionType == SelectionType.SELECTION_FRAME)
                {
                    ActionId = 55126;
                }
                else
                {
                    ActionId = 55620;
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
                case 55126:
                    // For a frame selection, the converted color set is itself the parameter set
                    // that is returned.
                    return ParameterSetUtil.ToColorParameterSet(colorInfo);

                default:
                {
                    // Any other ActionId places the color set under key 584 of a new set 34, which
                    // is returned without being disposed here.
                    TalretecParameterSet parameter = new TalretecParameterSet(34);

                    parameter.SetItemSet(584, HwordParameterSetUtil.ToColorParameterSet(colorInfo));

                    return parameter;
                }
            }
        }
        #endregion
    }
}
