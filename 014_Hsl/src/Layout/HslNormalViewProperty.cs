/*
 * Holds the normal-view layout state: restore ratios on a 0–100000 scale (matching FixedUnit),
 * splitter states, and pixel limits for the thumbnail and outline views. GetViewProperty and
 * SetViewProperty copy part of this state to and from a TalretecParameterSet, and ratios read back
 * outside 0–100000 fall back to the Reset defaults. The Set… methods update a ratio and derive the
 * matching splitter state. UpdateChangeSize and UpdateThumbnailViewMaxMin recompute the view
 * maxima from the window width.
 */
using System.Windows;

using Hsl.Define;

using TalretecParameterSetModule;

namespace Hsl.Layout
{
    /// <summary>
    /// HslLayoutFrame State Class
    /// </summary>
    public class HslNormalViewProperty
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public HslNormalViewProperty()
        {
            // Starts from the defaults with IsValid false until a saved set is loaded.
            this.Reset(true);
        }

        /// <summary>
        /// 重值视图相对于初始化大小的比例
        /// </summary>
        /// <param name="isInit">是否初始化</param>
        public void Reset(bool isInit)
        {
            // Only isInit affects IsValid, so Reset(false) restores the defaults but keeps
            // IsValid. SplitScreenType and the editor splitter states are left untouched.
            NoteTextViewMaxRatio = 100000;
            NoteTextViewMinRatio = 28333;
            ThumbnailViewMax = 517d;
            ThumbnailViewMin = 68d;
            OutlineViewMax = 1000d;
            OutlineViewMin = 110d;
            RestoreVerticalRatio = 12579;
            RestoreVerticalOutlineRatio = 27578;
            RestoreHorizontalRatio = 90000;
            IsSnapVertical = true;
            ThumbnailViewSplitterState = HslSplitterBarState.eSplitterRestored;
            NoteViewSplitterState = HslSplitterBarState.eSplitterRestored;
            IsOutlineIcon = true;
            ThumbnailViewBaseMax = 539;
            if (isInit)
            {
                IsValid = false;
            }
        }

        /// <summary>
        /// 缺省单位值
        /// </summary>
        public double FixedUnit { get { return 100000d; } }

        /// <summary>
        /// 侧边视图的最小宽度
        /// </summary>
        public double SideRegionMinWidth { get { return 27d; } }

        /// <summary>
        /// 指定一个在限定范围内的最大备注栏视图大小
        /// 用于用户拖动得到一个精确的阙值（%）
        /// </summary>
        public double NoteTextViewMaxRatio { get; private set; }

        /// <summary>
        /// 指定一个在限定范围内的最小备注栏视图大小
        /// 用于用户拖动得到一个精确的阙值（%）
        /// </summary>
        public double NoteTextViewMinRatio { get; private set; }

        /// <summary>
        /// 指定一个在限定范围内的最大缩略视图大小
        /// 用于用户拖动得到一个精确的阙值（%）
        /// </summary>
        public double ThumbnailViewMax { set; get; }

        /// <summary>
        /// 指定一个在限定范围内的最小缩略视图大小
        /// 用于用户拖动得到一个精确的阙值（%）
        /// </summary>
        public double ThumbnailViewMin { set; get; }

        /// <summary>
        /// 大纲视图的最大值
        /// </summary>
        public double OutlineViewMax { get; private set; }

        /// <summary>
        /// 大纲视图的最小值
        /// </summary>
        public double OutlineViewMin { get; private set; }

        /// <summary>
        /// 垂直方向对水平上下页面的还原比例（0 -- 100000）
        /// 由“缩略视图”拖动或点击上下图标按钮时改变
        /// </summary>
        public double RestoreVerticalRatio { set; get; }

        /// <summary>
        /// 垂直方向对水平上下页面的还原比例（0 -- 100000）
        /// 由大纲视图拖动或点击上下图标按钮时改变
        /// </summary>
        public double RestoreVerticalOutlineRatio { set; get; }

        /// <summary>
        /// 水平方向对中心正文的还原比例（0 -- 100000）
        /// 由“备注栏视图”拖动或点击上下图标按钮时改变
        /// </summary>
        public double RestoreHorizontalRatio { set; get; }

        /// <summary>
        /// 是否自动吸附缩略视图
        /// </summary>
        public bool IsSnapVertical { set; get; }

        /// <summary>
        /// 与m_VerticalSplitterState公用
        /// </summary>
        public bool IsValid { set; get; }

        /// <summary>
        /// 垂直方向的 “列表栏” 状态
        /// </summary>
        public HslSplitterBarState ThumbnailViewSplitterState { get; set; }

        /// <summary>
        /// 水平方向的 “备注栏” 状态
        /// </summary>
        public HslSplitterBarState NoteViewSplitterState { set; get; }

        /// <summary>
        /// 窗口编辑栏-水平状态
        /// </summary>
        public HslSplitterBarState EditorViewHorizSplitterState { set; get; }

        /// <summary>
        /// 窗口编辑栏-垂直状态
        /// </summary>
        public HslSplitterBarState EditorViewVertSplitterState { set; get; }

        /// <summary>
        /// 展开/收缩 图标
        /// </summary>
        public bool IsOutlineIcon { set; get; }

        /// <summary>
        /// 获取展现样式
        /// </summary>
        public HslDef.HslSplitScreenType SplitScreenType { set; get; }

        /// <summary>
        /// 指定一个在限定范围内的缩略视图的基础值
        /// 用于用于挤压调整的的最大值mainView和mainPara便可以
        /// eSplitScreenNone ： 13.2cm
        /// eSplitScreenLeftRight： 16.8cm
        /// eSplitScreenUpDown ： 18.7cm
        /// </summary>
        private double ThumbnailViewBaseMax { get; set; }

        /// <summary>
        /// 缩略图状态
        /// </summary>
        public enum HslSplitterBarState
        {
            /// <summary>
            /// 最小化状态
            /// </summary>
            eSplitterMinimized = 0,

            /// <summary>
            /// 还原状态
            /// </summary>
            eSplitterRestored = 1,

            /// <summary>
            /// 最大化状态
            /// </summary>
            eSplitterMaximized = 2
        }

        /// <summary>
        /// Get viewProperty
        /// </summary>
        /// <returns>TalretecParameterSet</returns>
        public TalretecParameterSet GetViewProperty()
        {
            // Only one vertical ratio is written, chosen by IsOutlineIcon; SetViewProperty reads
            // it back into the same field.
            TalretecParameterSet paraSave = new TalretecParameterSet((int)HslDef.HslParaSetType.eParaHslNormalView);

            // IsOutlineIcon is stored under the eVertSnapMode key and IsSnapVertical under
            // eExpandConstantView, as 1 for true and 0 for false.
            paraSave.SetUInt((int)HslDef.HslParaSetID.eVertSnapMode, (int)HslDef.HslValueSetType.eValSetRadio, (IsOutlineIcon == false) ? 0 : 1);

            if (IsOutlineIcon)
            {
                paraSave.SetFloat((int)HslDef.HslParaSetID.eVertRecoverRatio, (int)HslDef.HslValueSetType.eValSetDouble, (float)RestoreVerticalRatio);
            }
            else
            {
                paraSave.SetFloat((int)HslDef.HslParaSetID.eVertRecoverRatio, (int)HslDef.HslValueSetType.eValSetDouble, (float)RestoreVerticalOutlineRatio);
            }

            paraSave.SetUInt((int)HslDef.HslParaSetID.eVertSpliterState, (int)HslDef.HslValueSetType.eValSetRadio, (int)ThumbnailViewSplitterState);
            paraSave.SetUInt((int)HslDef.HslParaSetID.eExpandConstantView, (int)HslDef.HslValueSetType.eValSetRadio, (IsSnapVertical == false) ? 0 : 1);
            // The int cast drops the fraction before storing, so 90000.7 is saved as 90000.
            paraSave.SetFloat((int)HslDef.HslParaSetID.eHorzRecoverRatio, (int)HslDef.HslValueSetType.eValSetDouble, (float)(int)RestoreHorizontalRatio);
            paraSave.SetUInt((int)HslDef.HslParaSetID.eHorzSpliterState, (int)HslDef.HslValueSetType.eValSetRadio, (int)NoteViewSplitterState);

            return paraSave;
        }

        /// <summary>
        /// 设置storeProperty
        /// </summary>
        /// <param name="set">TalretecParameterSet</param>
        public void SetViewProperty(TalretecParameterSet set)
        {
            // Restores IsOutlineIcon first, then reads into the matching field, mirroring GetViewProperty.
            IsOutlineIcon = (set.GetUInt((int)HslDef.HslParaSetID.eVertSnapMode) == 0) ? false : true;
            if (IsOutlineIcon)
            {
                // A loaded value outside 0–100000 falls back to the same default that Reset uses.
                RestoreVerticalRatio = set.GetFloat((int)HslDef.HslParaSetID.eVertRecoverRatio);
                if (RestoreVerticalRatio < 0.0 || RestoreVerticalRatio > 100000.0)
                {
                    RestoreVerticalRatio = 12579.0;
                }
            }
            else
            {
                RestoreVerticalOutlineRatio = set.GetFloat((int)HslDef.HslParaSetID.eVertRecoverRatio);
                if (RestoreVerticalOutlineRatio < 0.0 || RestoreVerticalOutlineRatio > 100000.0)
                {
                    RestoreVerticalOutlineRatio = 27578.0;
                }
            }

            // Splitter states are restored as the raw stored integers cast to the enum.
            ThumbnailViewSplitterState = (HslSplitterBarState)set.GetUInt((int)HslDef.HslParaSetID.eVertSpliterState);
            IsSnapVertical = (set.GetUInt((int)HslDef.HslParaSetID.eExpandConstantView) == 0) ? false : true;
            RestoreHorizontalRatio = set.GetFloat((int)HslDef.HslParaSetID.eHorzRecoverRatio);
            if (RestoreHorizontalRatio < 0.0 || RestoreHorizontalRatio > 100000.0)
            {
                RestoreHorizontalRatio = 90000.0;
            }
            NoteViewSplitterState = (HslSplitterBarState)set.GetUInt((int)HslDef.HslParaSetID.eHorzSpliterState);
            // Marks the state as loaded from a saved set.
            IsValid = true;
        }

        /// <summary>
        /// 设置对水平上下页面的还原比例
        /// </summary>
        /// <param name="isOutline">大纲or缩略图</param>
        /// <param name="ratio">比例（30 -- 50000）</param>
        /// <param name="isSetState">是否设置状态</param>
        public void SetRestoreVerticalRatio(bool isOutline, double ratio, bool isSetState)
        {
            if (isOutline)
            {
                // isOutline true writes RestoreVerticalRatio, the field GetViewProperty saves when
                // IsOutlineIcon is true; false writes RestoreVerticalOutlineRatio.
                RestoreVerticalRatio = ratio;
            }
            else
            {
                RestoreVerticalOutlineRatio = ratio;
            }

            // When isSetState is false, the vertical splitter state is left as it was.
            if (isSetState)
            {
                ThumbnailViewSplitterState = HslSplitterBarState.eSplitterRestored;
            }
        }

        /// <summary>
        /// 设置对中心正文的还原比例
        /// </summary>
        /// <param name="ratio">比例（30 -- 50000）</param>
        public void SetRestoreHorizontalRatio(double ratio)
        {
            // The ratio is stored as given and the state is then derived from the limits. With max
            // 100000 and min 28333: 100000 gives maximized, 28333 gives minimized, and 50000 gives
            // restored.
            RestoreHorizontalRatio = ratio;
            if (RestoreHorizontalRatio >= NoteTextViewMaxRatio)
            {
                NoteViewSplitterState = HslSplitterBarState.eSplitterMaximized;
            }
            else if (RestoreHorizontalRatio <= NoteTextViewMinRatio)
            {
                NoteViewSplitterState = HslSplitterBarState.eSplitterMinimized;
            }
            else
            {
                NoteViewSplitterState = HslSplitterBarState.eSplitterRestored;
            }
        }

        /// <summary>
        /// check split screen
        /// </summary>
        /// <returns>result</returns>
        public bool IsRestoreVerticalSplitter()
        {
            // True only when the vertical splitter is minimized.
            if (ThumbnailViewSplitterState == HslSplitterBarState.eSplitterMinimized)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// check split screen
        /// </summary>
        /// <returns>result</returns>
        public bool IsSplitScreen()
        {
            // Both an unset value (0) and the explicit none type count as no split screen.
            if ((SplitScreenType == 0) || (SplitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitNone))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// resize of main window
        /// </summary>
        /// <param name="newSize">resize of window</param>
        public void UpdateChangeSize(Size newSize)
        {
            // Caps the outline view at 85% of the window width, or at width − 220 when that 85%
            // exceeds 740. For example, width 1000 gives 780 and width 800 gives 680.
            double tmp = newSize.Width * 0.85;
            if (tmp > 740)
            {
                OutlineViewMax = newSize.Width - 220;
            }
            else
            {
                OutlineViewMax = tmp;
            }

            // Below the base maximum (539 after Reset), the thumbnail maximum becomes 85% of the
            // width, for example 500 gives 425; otherwise it is the base maximum.
            if (newSize.Width < ThumbnailViewBaseMax)
            {
                ThumbnailViewMax = newSize.Width * 0.85;
            }
            else
            {
                ThumbnailViewMax = ThumbnailViewBaseMax;
            }
        }

        /// <summary>
        /// update thumbnail max min size
        /// </summary>
        /// <param name="newSize">new size</param>
        /// <param name="max">max</param>
        /// <param name="min">min</param>
        public void UpdateThumbnailViewMaxMin(Size newSize, double max, double min)
        {
            // Both values zero means there are no limits to apply, so nothing changes.
            if (max == 0 && min == 0)
            {
                return;
            }

            // A narrow window shrinks only the current maximum and keeps the base; otherwise max
            // becomes the new base that UpdateChangeSize also uses.
            if (newSize.Width < max)
            {
                ThumbnailViewMax = newSize.Width * 0.85;
            }
            else
            {
                ThumbnailViewBaseMax = max;
                ThumbnailViewMax = ThumbnailViewBaseMax;
            }

            // The minimum is taken as given whichever branch ran.
            ThumbnailViewMin = min;
        }
    }
}
