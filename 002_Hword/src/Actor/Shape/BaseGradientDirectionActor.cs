/*
 * Converts a pick from a gradient direction list into a pair of numbers and applies them as the
 * workspace background gradient. The constructor fills two lookup tables with one row per list
 * position, so they exist before any run. In each row, column 0 is a gradation direction value and
 * column 1 is a second number. OnRun reads shapeUImap, while chartUImap is read by the
 * GradientDirectionActor subclass.
 */
using System.Collections.Generic;
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class BaseGradientDirectionActor : HwordFrameActor
    {
        #region 变量
        /// <summary>
        /// 渐变方向
        /// </summary>
        private enum GradientUIStyle
        {
            /// <summary>
            /// Eighteen styles numbered 0 to 17, the same count as the rows of each map and the
            /// entries of gradationDirectionUIIndex.
            /// </summary>
            LeftTopToRightBottom = 0,
            RightTopToLeftBottom,
            TopToBottom,
            LeftToRight,
            LeftBottomToRightTop,
            RightBottomToLeftTop,
            BottomToTop,
            RightToLeft,
            RightBottomCircle,
            LeftBottomCircle,
            RightBottomRect,
            LeftBottomRect,
            RightTopCircle,
            LeftTopCircle,
            RightTopRect,
            LeftTopRect,
            CenterCircle,
            CenterRect
        }

        /// <summary>
        /// 渐变类型
        /// </summary>
        private const int GRADIENT_LINEAR = 0; // 线性
        /// <summary>
        /// Gradient kinds are numbered 0 to 3: linear, circle, rectangle and shape.
        /// </summary>
        private const int GRADIENT_CIRCLE = 1; // 圆形
        private const int GRADIENT_RECTANGLE = 2; // 矩形
        private const int GRADIENT_SHAPE = 3; // 形状

        /// <summary>
        /// 渐变方向
        /// </summary>
        private const int DIRECTION_LEFT_TOP = 0;
        /// <summary>
        /// The nine directions number a 3 by 3 grid row by row, from 0 at the top left through 4 at
        /// the centre to 8 at the bottom right; column 1 of chartUImap draws from this same 0 to 8
        /// range.
        /// </summary>
        private const int DIRECTION_TOP = 1;
        private const int DIRECTION_RIGHT_TOP = 2;
        private const int DIRECTION_LEFT = 3;
        private const int DIRECTION_CENTER = 4;
        private const int DIRECTION_RIGHT = 5;
        private const int DIRECTION_LEFT_BOTTOM = 6;
        private const int DIRECTION_BOTTOM = 7;
        private const int DIRECTION_RIGHT_BOTTOM = 8;

        /// <summary>
        /// 页面显示和SDK定义的渐变方向参数的映射关系，二维数，第一位对应页面显示方向参数，第二位对应SDK定义参数
        /// 图形和9宫格对应的数值不同，于是就用了两个表，其实也可以用一个表，通过类型区分开，但不好记且不直观
        /// 另外下面的列表确认实际上与ABKernal枚举定义无关, ABKernal只是个桥梁，用ParameterSet存值
        /// </summary>
        public int[,] shapeUImap;
        /// <summary>
        /// Each map is an 18 by 2 array indexed as [listIndex, column], so rows exist only for list
        /// indexes 0 to 17.
        /// </summary>
        public int[,] chartUImap;

        public int[] gradationDirectionUIIndex;
        #endregion

        #region 构造函数
        public BaseGradientDirectionActor()
        {
            // Only three direction values appear in column 0 (left top, right top, left bottom),
            // while column 1 runs from 0 to 7, so the pair tells the rows apart. Row 6, for
            // example, is left top with 3.
            shapeUImap = new int[,] {
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,1},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,1},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,1},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,3},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,4},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,3},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,4},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,3},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,4},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,2},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,5},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,6},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,7},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,2},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,2}};

            // Column 0 repeats the shapeUImap sequence, but column 1 differs and draws from 0 to
            // 8; row 6 here is left top with 6 instead of 3.
            chartUImap = new int[,] {
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,2},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,2},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,0},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,2},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,6},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,8},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,6},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,8},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,6},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,8},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,1},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,7},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,3},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftTop,5},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionRightTop,4},
	            { (int)talretecColor.gradationDirection.talretecGradationDirectionLeftBottom,4}};

            // Holds each of 0 to 17 exactly once, in a different order; position 2 holds 8 and
            // position 12 holds 2.
            gradationDirectionUIIndex = new int[] {
                    0, 1, 8, 9, 10, 11, 4, 5, 12, 13, 14, 15, 2, 6, 3, 7, 16, 17
            };
        }
        #endregion

        #region 重载属性
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="args"></param>
        protected override bool OnRun(RunEventArgs args)
        {
            // With no active frame there is nothing to apply the gradient to, so the run reports
            // false.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // Only a List sender with an Id carries a selection index this method can use.
            List sender = args.Sender as List;
            if (sender == null || sender.Id == null)
            {
                return false;
            }

            // A negative index means nothing is selected. Otherwise the index reads straight into
            // shapeUImap, which has rows only for 0 to 17.
            int index = sender.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            // For index 3 the row is {right top, 1}, giving orientation right top and position 1.
            int orientation = this.shapeUImap[index, 0];
            int position = this.shapeUImap[index, 1];
            ParameterSet parameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
            // The direction goes under the gradient direction key and the second number under the
            // shade key of a background fill color set, which is sent with the workspace gradient
            // action.
            parameterSet.SetUInt(talretecShapeApp.INDEX_BGFILL_GRADIENT_DIRECTION, talretecCoreParameterSet.UINT32, (uint)orientation);
            parameterSet.SetUInt(talretecShapeApp.INDEX_BGFILL_GRADIENT_SHADE, talretecCoreParameterSet.UINT32, (uint)position);
            bool ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_FILL_WORKSPACE_GRAD_INFO, parameterSet);
            // The set is disposed once the action returns, and the action's result becomes the
            // run's result.
            parameterSet.Dispose();
            parameterSet = null;
            return ret;
        }
        #endregion
    }

}
