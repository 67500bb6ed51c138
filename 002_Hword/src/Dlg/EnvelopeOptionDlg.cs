/*
 * Edits an envelope's page size, its address spacings and its address run formats, which are held
 * in the dialog's parameter set, and keeps working copies in the change* fields. OnInitDialog
 * loads the size and spacings from the set and binds the layout controls. SetPaperType then maps
 * the size to a row of EnvelopeSizeData, and ChangeSpacing derives each spin's limits from the
 * size, the page margins and the frame sizes. Picking an envelope type or entering a custom size
 * writes the new width and height into the set and reruns ChangeSpacing. On OK, the chosen type
 * goes to the engine as a property, and each spacing is stored or removed according to its
 * automatic check box.
 */
namespace Hword.Dlg
{
    using System;
    using TalretecParameterSetModule;
    using Talretec.Foundation.Interface;
    using Talretec.Controls;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Office.Dlg;
    using Hword.Util;

    /// <summary>
    /// 编辑信封样式属性对话框
    /// </summary>
    internal sealed class EnvelopeOptionDlg : ParameterSetDlg
    {
        #region 对话框ItemId
        /// <summary>对话框数据项ID</summary>
        public enum ItemId
        {
            /// <summary>
            /// 未知
            /// </summary>
            None = -1,

            /// <summary>
            /// 信封页宽
            /// </summary>
            ID_EnvelopePageWidth,

            /// <summary>
            /// 信封页高
            /// </summary>
            ID_EnvelopePageHeight,

            /// <summary>
            /// 右页边距
            /// </summary>
            ID_EnvelopePageRightMargin,

            /// <summary>
            /// 下页边距
            /// </summary>
            ID_EnvelopePageBottomMargin,

            /// <summary>
            /// 收信地址内容框宽
            /// </summary>
            ID_EnvelopeReceiveFrameWidth,

            /// <summary>
            /// 收信地址内容框高
            /// </summary>
            ID_EnvelopeReceiveFrameHeight,

            /// <summary>
            /// 收信地址内容框左边距
            /// </summary>
            ID_EnvelopeReceiveLeftSpacing,

            /// <summary>
            /// 收信地址内容框上边距
            /// </summary>
            ID_EnvelopeReceiveTopSpacing,

            /// <summary>
            /// 收信地址格式
            /// </summary>
            ID_EnvelopeReceiveRunFormat,

            /// <summary>
            /// 寄信地址内容框宽
            /// </summary>
            ID_EnvelopeReturnFrameWidth,

            /// <summary>
            /// 寄信地址内容框高
            /// </summary>
            ID_EnvelopeReturnFrameHeight,

            /// <summary>
            /// 寄信地址内容框左边距
            /// </summary>
            ID_EnvelopeReturnLeftSpacing,

            /// <summary>
            /// 寄信地址内容框上边距
            /// </summary>
            ID_EnvelopeReturnTopSpacing,

            /// <summary>
            /// 寄信地址格式
            /// </summary>
            ID_EnvelopeReturnRunFormat,
        }

        /// <summary>数据项的集合，表示地址相关的数据项集合</summary>
        public enum SetId
        {
            /// <summary>
            /// 主集合
            /// </summary>
            Main,
        }
        #endregion

        #region 私有成员
        /// <summary>
        /// changedEnvelopeWidth
        /// </summary>
        private int changeEnvelopeWidth;

        /// <summary>
        /// changedEnvelopeHeight
        /// </summary>
        private int changeEnvelopeHeight;

        /// <summary>信封类型，值为-1时为自定义类型</summary>
        private int changeEnvelopeType { get; set; }

        /// <summary>
        /// changedReceiveLeftSpacing
        /// </summary>
        private float changeReceiveLeftSpacing;

        /// <summary>
        /// changedReceiveTopSpacing
        /// </summary>
        private float changeReceiveTopSpacing;

        /// <summary>
        /// changedReturnLeftSpacing
        /// </summary>
        private float changeReturnLeftSpacing;

        /// <summary>
        /// changedReturnTopSpacing
        /// </summary>
        private float changeReturnTopSpacing;

        // 信封尺寸数据，二维数组，第二维长度固定
        // 第二维中分别是高和宽(单位mm)
        private float[,] EnvelopeSizeData = 
        {
            { 92.1f,  165.1f },
            { 98.4f,  225.4f },
            { 104.8f, 241.3f },
            { 114.3f, 263.5f },
            { 120.7f, 279.4f },
            { 127f,   292.1f },
            { 250f,   353f   },
            { 176f,   250f   },
            { 125f,   176f   },
            { 324f,   458f   },
            { 229f,   324f   },
            { 162f,   229f   },
            { 114f,   162f   },
            { 114f,   229f   },
            { 110f,   220f   },
            { 220f,   310f   },
            { 155f,   220f   },
            { 110f,   155f   },
            { 110f,   220f   },
            { 110f,   230f   },
            { 155f,   223f   },
            { 112f,   223f   },
            { 98.4f,  190.5f },
            { 215.9f, 355.6f },
            { 215.9f, 279.4f },
        };

        /// <summary>
        /// envelopeType
        /// </summary>
        private Combo envelopeType;

        /// <summary>
        /// receiveLeftSpacing
        /// </summary>
        private Spin receiveLeftSpacing;

        /// <summary>
        /// receiveTopSpacing
        /// </summary>
        private Spin receiveTopSpacing;

        /// <summary>
        /// returnLeftSpacing
        /// </summary>
        private Spin returnLeftSpacing;

        /// <summary>
        /// returnTopSpacing
        /// </summary>
        private Spin returnTopSpacing;

        /// <summary>
        /// autoReceiveLeftSpacing
        /// </summary>
        private Check autoReceiveLeftSpacing;

        /// <summary>
        /// autoReceiveTopSpacing
        /// </summary>
        private Check autoReceiveTopSpacing;

        /// <summary>
        /// autoReturnLeftSpacing
        /// </summary>
        private Check autoReturnLeftSpacing;

        /// <summary>
        /// autoReturnTopSpacing
        /// </summary>
        private Check autoReturnTopSpacing;

        // 释放标志
        private bool disposed;
        #endregion

        #region 事件
        /// <summary>
        /// 转换到Engine的参数集
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        /// <summary>
        /// 转换到对话框的参数集
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToDlgSet;
        #endregion

        #region 构造和析构
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine">Engine对象</param>
        public EnvelopeOptionDlg(Engine engine)
            : base(engine, "hword_envelope_option_dlg.xml")
        {
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        /// <param name="disposing">是否释放</param>
        protected override void Dispose(bool disposing)
        {
            // A second call returns at once, so the events are unregistered and the base is
            // disposed only once.
            if (this.disposed)
            {
                return;
            }

            // Events are released only for an explicit Dispose, not on the path where disposing is
            // false.
            if (disposing)
            {
                this.UnregisterEvent();
            }

            // Base cleanup runs before the flag is set, so if it throws, disposed stays false.
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        private void UnregisterEvent()
        {
            this.ToEngineSet.Dispose();
            this.ToDlgSet.Dispose();
        }
        #endregion

        #region 总体初始化
        /// <summary>
        /// override OnInitDialog 在这里编写对话框初始化代码
        /// </summary>
        protected override void OnInitDialog()
        {
            // 基类初始化
            base.OnInitDialog();

            // Every working value is reset before the set is read, so a spacing missing from the
            // set stays 0. ChangeSpacing treats 0 as out of range and shows that spacing as
            // automatic.
            this.changeEnvelopeWidth = 0;
            this.changeEnvelopeHeight = 0;
            this.changeReceiveLeftSpacing = 0;
            this.changeReceiveTopSpacing = 0;
            this.changeReturnLeftSpacing = 0;
            this.changeReturnTopSpacing = 0;

            // 获取信封相关数值
            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageWidth))
            {
                // The page width is read as an int, in the same units that ConvertTwipToMilli
                // expects in SetPaperType.
                this.changeEnvelopeWidth = base.Set.GetInt((int)ItemId.ID_EnvelopePageWidth);
            }
            else
            {
                // Without a stored width, the first table row is used: column 1 is the width and
                // column 0 the height, in millimetres, converted to twips and truncated to int.
                this.changeEnvelopeWidth = (int)HwordUnitConverter.ConvertMilliToTwip(this.EnvelopeSizeData[0, 1]);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageHeight))
            {
                // The height falls back the same way, to column 0 of the first row when no item
                // exists.
                this.changeEnvelopeHeight = base.Set.GetInt((int)ItemId.ID_EnvelopePageHeight);
            }
            else
            {
                this.changeEnvelopeHeight = (int)HwordUnitConverter.ConvertMilliToTwip(this.EnvelopeSizeData[0, 0]);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveLeftSpacing))
            {
                // Each spacing is read only when present; an absent item means automatic and keeps
                // the 0 set above.
                this.changeReceiveLeftSpacing = base.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveLeftSpacing);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveTopSpacing))
            {
                this.changeReceiveTopSpacing = base.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveTopSpacing);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReturnLeftSpacing))
            {
                this.changeReturnLeftSpacing = base.Set.GetFloat((int)ItemId.ID_EnvelopeReturnLeftSpacing);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReturnTopSpacing))
            {
                this.changeReturnTopSpacing = base.Set.GetFloat((int)ItemId.ID_EnvelopeReturnTopSpacing);
            }

            // InitComponent must run first, because SetPaperType writes envelopeType.SelectedIndex
            // and ChangeSpacing writes all four spins and check boxes without null checks.
            // ChangeSpacing also needs the width and height loaded above.
            this.InitComponent();
            this.SetPaperType();
            this.ChangeSpacing();
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitComponent()
        {
            // 纸张类型
            this.envelopeType = this.Find("IDC_COMBO_EnvelopeType", true) as Combo;
            // Handlers are attached only to controls found in the layout. SetPaperType,
            // ChangeSpacing, OnOK and the handlers use these fields without null checks, so the
            // layout must contain the combo, the four spins and the four check boxes.
            if (this.envelopeType != null)
            {
                this.envelopeType.Commanding += new EventHandler(this.EnvelopeType_Commanding);
            }
            
            // 收信地址格式
            Button receiveFont = this.Find("IDC_BUTTON_ReceiveFont", true) as Button;
            if (receiveFont != null)
            {
                // Both font buttons go to the shared FontDlg command, each with its own run-format
                // subset of the set.
                receiveFont.Commanding += new System.EventHandler(this.ReceiveRunFormat_Commanding);
            }

            // 寄信地址格式
            Button returnFont = this.Find("IDC_BUTTON_ReturnFont", true) as Button;
            if (returnFont != null)
            {
                returnFont.Commanding += new System.EventHandler(this.ReturnRunFormat_Commanding);
            }

            // 收信地址左边距
            this.receiveLeftSpacing = this.Find("IDC_SPIN_ReceiveFromLeft", true) as Spin;
            if (this.receiveLeftSpacing != null)
            {
                this.receiveLeftSpacing.Commanding += new EventHandler(this.ReceiveLeftSpacing_Commanding);
            }

            // 收信地址上边距
            this.receiveTopSpacing = this.Find("IDC_SPIN_ReceiveFromTop", true) as Spin;
            if (this.receiveTopSpacing != null)
            {
                this.receiveTopSpacing.Commanding += new EventHandler(this.ReceiveTopSpacing_Commanding);
            }

            // 寄信地址左边距
            this.returnLeftSpacing = this.Find("IDC_SPIN_ReturnFromLeft", true) as Spin;
            if (this.returnLeftSpacing != null)
            {
                this.returnLeftSpacing.Commanding += new EventHandler(this.ReturnLeftSpacing_Commanding);
            }

            // 寄信地址上边距
            this.returnTopSpacing = this.Find("IDC_SPIN_ReturnFromTop", true) as Spin;
            if (this.returnTopSpacing != null)
            {
                this.returnTopSpacing.Commanding += new EventHandler(this.ReturnTopSpacing_Commanding);
            }

            // 收信地址左边距自动
            this.autoReceiveLeftSpacing = this.Find("IDC_CHECK_ReceiveFromLeft", true) as Check;
            if (this.autoReceiveLeftSpacing != null)
            {
                // Each auto check box switches its matching spin on or off. Its state decides in
                // OnOK whether that spacing is stored or removed.
                this.autoReceiveLeftSpacing.Commanding += new EventHandler(this.AutoReceiveLeftSpacing_Commanding);
            }

            // 收信地址上边距自动
            this.autoReceiveTopSpacing = this.Find("IDC_CHECK_ReceiveFromTop", true) as Check;
            if (this.autoReceiveTopSpacing != null)
            {
                this.autoReceiveTopSpacing.Commanding += new EventHandler(this.AutoReceiveTopSpacing_Commanding);
            }

            // 寄信地址左边距自动
            this.autoReturnLeftSpacing = this.Find("IDC_CHECK_ReturnFromLeft", true) as Check;
            if (this.autoReturnLeftSpacing != null)
            {
                this.autoReturnLeftSpacing.Commanding += new EventHandler(this.AutoReturnLeftSpacing_Commanding);
            }

            // 寄信地址上边距自动
            this.autoReturnTopSpacing = this.Find("IDC_CHECK_ReturnFromTop", true) as Check;
            if (this.autoReturnTopSpacing != null)
            {
                this.autoReturnTopSpacing.Commanding += new EventHandler(this.AutoReturnTopSpacing_Commanding);
            }
        }
        #endregion

        #region 对话框关闭
        /// <summary>
        /// OnOK
        /// </summary>
        protected override void OnOK()
        {
            // The type goes to the engine at once through the site proxy, not through the
            // parameter set; -1 marks a custom size. SetPaperType later reads this property back
            // to tell rows 14 and 18 apart.
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)PropertyType.PT_EnvelopeType, this.changeEnvelopeType);

            // A checked auto box removes the item, so the next OnInitDialog finds it absent, keeps
            // 0 and shows automatic again. An unchecked box stores the spin's current value as a
            // float, passing 10 as the second argument.
            if (this.autoReceiveLeftSpacing.IsChecked == true)
            {
                base.Set.RemoveItem((int)ItemId.ID_EnvelopeReceiveLeftSpacing);
            }
            else
            {
                base.Set.SetFloat((int)ItemId.ID_EnvelopeReceiveLeftSpacing, 10, (float)this.receiveLeftSpacing.Cur);
            }

            if (this.autoReceiveTopSpacing.IsChecked == true)
            {
                base.Set.RemoveItem((int)ItemId.ID_EnvelopeReceiveTopSpacing);
            }
            else
            {
                base.Set.SetFloat((int)ItemId.ID_EnvelopeReceiveTopSpacing, 10, (float)this.receiveTopSpacing.Cur);
            }

            if (this.autoReturnLeftSpacing.IsChecked == true)
            {
                base.Set.RemoveItem((int)ItemId.ID_EnvelopeReturnLeftSpacing);
            }
            else
            {
                base.Set.SetFloat((int)ItemId.ID_EnvelopeReturnLeftSpacing, 10, (float)this.returnLeftSpacing.Cur);
            }

            if (this.autoReturnTopSpacing.IsChecked == true)
            {
                base.Set.RemoveItem((int)ItemId.ID_EnvelopeReturnTopSpacing);
            }
            else
            {
                base.Set.SetFloat((int)ItemId.ID_EnvelopeReturnTopSpacing, 10, (float)this.returnTopSpacing.Cur);
            }

            // base.OnOK runs last, when the set already holds the spacing items and the width and
            // height written by EnvelopeType_Commanding.
            base.OnOK();
        }
        #endregion

        #region 控件处理
        /// <summary>
        /// 根据信封实际大小显示纸张类型
        /// </summary>
        private void SetPaperType()
        {
            // Twips are converted back to millimetres and truncated to whole numbers before
            // matching. For example, 165.9 mm becomes 165, which still lies within 1 mm of the
            // 165.1 in row 0.
            float width = (int)HwordUnitConverter.ConvertTwipToMilli(this.changeEnvelopeWidth);
            float height = (int)HwordUnitConverter.ConvertTwipToMilli(this.changeEnvelopeHeight);
            // The search starts at the row count, one past the last row, meaning no standard size
            // matched. The combo index equal to this count is taken as the custom entry.
            int envelopeIndex = EnvelopeSizeData.GetLength(0);

            // 根据信封大小值确定其类型
            for (int i = 0; i < EnvelopeSizeData.GetLength(0); i++)
            {
                // 容许以1mm的误差来判断是否是标准的纸张
                if (Math.Abs(EnvelopeSizeData[i, 0] - height) <= 1.0 && Math.Abs(EnvelopeSizeData[i, 1] - width) <= 1.0)
                {
                    // The first matching row wins, so a size that matches two rows always lands on
                    // the earlier one.
                    envelopeIndex = i;
                    break;
                }
            }

            // 两种类型尺寸相同时，需要根据文档属性值区分
            if (envelopeIndex == 14)
            {
                // Rows 14 and 18 hold the same 110 x 220 size, so the loop above always stops at
                // 14. The type that the engine holds from an earlier OnOK decides which of the two
                // is meant.
                int envelopType = -1;
                HwordApp.Instance.EngineSiteProxy.GetProperty((uint)PropertyType.PT_EnvelopeType, ref envelopType);
                // A stored type of -1 maps to the custom index, 18 maps to row 18, and any other
                // value keeps row 14.
                if (envelopType == -1)
                {
                    envelopeIndex = EnvelopeSizeData.GetLength(0);
                }
                else if (envelopType == 18)
                {
                    envelopeIndex = 18;
                }
                else
                {
                    envelopeIndex = 14;
                }
            }

            // The combo index equals the row index for standard sizes and the row count for
            // custom. This works only if the combo lists one entry per table row, in table order,
            // followed by the custom entry, which EnvelopeType_Commanding finds at Count - 1.
            this.envelopeType.SelectedIndex = envelopeIndex;
            // The type is -1 for the no-match index and the row index otherwise. OnOK sends it to
            // the engine unchanged if the user picks nothing else.
            this.changeEnvelopeType = envelopeIndex == EnvelopeSizeData.GetLength(0) ? -1 : envelopeIndex;
        }

        /// <summary>
        /// 当改变信封大小时相应修改一些控件
        /// </summary>
        private void ChangeSpacing()
        {
            // 信封页右边距
            int pageRightMargin = 0;

            // 信封页下边距
            int pageBottomMargin = 0;

            // 收信地址内容框宽
            float receiveFrameWidth = 0;

            // 收信地址内容框高
            float receiveFrameHeight = 0;

            // 寄信地址框宽
            float returnFrameWidth = 0;

            // 寄信地址框高
            float returnFrameHeight = 0;

            // Margins and frame sizes default to 0 when absent, which makes every computed maximum
            // larger.
            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageRightMargin))
            {
                pageRightMargin = base.Set.GetInt((int)ItemId.ID_EnvelopePageRightMargin);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageBottomMargin))
            {
                pageBottomMargin = base.Set.GetInt((int)ItemId.ID_EnvelopePageBottomMargin);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveFrameWidth))
            {
                receiveFrameWidth = base.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveFrameWidth);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReceiveFrameHeight))
            {
                receiveFrameHeight = base.Set.GetFloat((int)ItemId.ID_EnvelopeReceiveFrameHeight);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReturnFrameWidth))
            {
                returnFrameWidth = base.Set.GetFloat((int)ItemId.ID_EnvelopeReturnFrameWidth);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopeReturnFrameHeight))
            {
                returnFrameHeight = base.Set.GetFloat((int)ItemId.ID_EnvelopeReturnFrameHeight);
            }

            // 收信地址内容框左边距最小值
            int defaultMinLeftSpacing = 1440;
            // 内容上边距最小值
            int defaultMinTopSpacing = 566;
            // 收信地址内容框上边距最小值的上限
            int defaultMaxTopSpacing = 1698;
            // 信封最小高度
            int defaultMinEnvelopeHeight = 3401;
            // 寄信地址内容框左边距最小值
            const int MinValue = 56;

            // 收信地址内容框上边距最小值
            float receiveTopMin = 0;

            // 中间变量maxSpacing，各边距的最大值
            float maxSpacing = 0;

            // 最大值不足时追加的固定值
            int defaultMoreMax = 58;

            // 收信地址内容框右侧保留的宽度
            int receiveRightReserve = 425;

            // 对收信地址内容框左边距最大值进行初始化
            maxSpacing = this.changeEnvelopeWidth - pageRightMargin - receiveFrameWidth - receiveRightReserve;

            // 赋值到receiveLeftSpacing
            this.receiveLeftSpacing.Min = defaultMinLeftSpacing;
            // The left maximum is the width minus the right margin, the receive frame width and a
            // 425 reserve, while the minimum stays fixed at 1440. For example, width 12000, margin
            // 1000 and frame 4000 give 12000 - 1000 - 4000 - 425 = 6575.
            this.receiveLeftSpacing.Max = maxSpacing;
            // A working value is kept only if it lies within Min and Max. 0, the value for an
            // absent or reset item, is below 1440 and so always takes the automatic branch.
            if (this.changeReceiveLeftSpacing >= defaultMinLeftSpacing && this.changeReceiveLeftSpacing <= maxSpacing)
            {
                this.receiveLeftSpacing.Cur = this.changeReceiveLeftSpacing;
                this.autoReceiveLeftSpacing.IsChecked = false;
            }
            else
            {
                // Out of range, the spin is set to its minimum, shown as don't-care with 0,
                // disabled, and its auto box checked. The working field is reset to 0, so reruns
                // of ChangeSpacing after a size change also stay automatic. The in-range branch
                // sets only Cur and the check box and leaves IsEnabled and IsDontCare as they
                // were.
                this.receiveLeftSpacing.Cur = defaultMinLeftSpacing;
                this.receiveLeftSpacing.IsDontCare = true;
                this.receiveLeftSpacing.SetDontCareValue(0);
                this.receiveLeftSpacing.IsEnabled = false;
                this.changeReceiveLeftSpacing = 0;
                this.autoReceiveLeftSpacing.IsChecked = true;
            }

            // 计算匹配新的信封大小时的上边距最小值
            receiveTopMin = defaultMinTopSpacing + (this.changeEnvelopeHeight - (float)defaultMinEnvelopeHeight);

            // 修正最小值
            receiveTopMin = receiveTopMin > defaultMaxTopSpacing ? defaultMaxTopSpacing : receiveTopMin;

            // 收信地址框上边距最大值
            maxSpacing = this.changeEnvelopeHeight - pageBottomMargin - receiveFrameHeight;

            // 对收信地址框上边距的最大值进行修正
            maxSpacing = maxSpacing > receiveTopMin ? maxSpacing : receiveTopMin + defaultMoreMax;

            // 赋值到receiveTopSpacing
            this.receiveTopSpacing.Min = receiveTopMin;
            // The minimum grows with the height above 3401 and is capped at 1698: height 3401
            // gives 566, 4000 gives 566 + 599 = 1165, and 5000 gives 2165, which is capped to
            // 1698. The maximum is the height minus the bottom margin and the receive frame
            // height. If it is not above the minimum, it becomes the minimum + 58, so Max always
            // exceeds Min here.
            this.receiveTopSpacing.Max = maxSpacing;
            // A reset working value of 0 passes this test only when receiveTopMin is 0 or less,
            // which means a height of 2835 or less (566 + 2835 - 3401 = 0).
            if (this.changeReceiveTopSpacing >= receiveTopMin && this.changeReceiveTopSpacing <= maxSpacing)
            {
                this.receiveTopSpacing.Cur = this.changeReceiveTopSpacing;
                this.autoReceiveTopSpacing.IsChecked = false;
            }
            else
            {
                this.receiveTopSpacing.Cur = receiveTopMin;
                this.receiveTopSpacing.IsDontCare = true;
                this.receiveTopSpacing.SetDontCareValue(0);
                this.receiveTopSpacing.IsEnabled = false;
                this.changeReceiveTopSpacing = 0;
                this.autoReceiveTopSpacing.IsChecked = true;
            }

            // 寄信地址内容框左边距最大值
            maxSpacing = this.changeEnvelopeWidth / 2 - returnFrameWidth;

            // 修正寄信地址内容框左边距最大值
            maxSpacing = maxSpacing > MinValue ? maxSpacing : MinValue + defaultMoreMax;

            // 赋值到returnLeftSpacing
            this.returnLeftSpacing.Min = MinValue;
            // The return-left maximum is half the width, by integer division, minus the return
            // frame width; for example, width 12001 and frame 3000 give 6000 - 3000 = 3000. A
            // result of 56 or less becomes 56 + 58 = 114, so the range is never empty.
            this.returnLeftSpacing.Max = maxSpacing;

            // 0 is below the fixed minimum of 56, so an absent or reset value is shown as
            // automatic.
            if (this.changeReturnLeftSpacing >= MinValue && this.changeReturnLeftSpacing <= maxSpacing)
            {
                this.returnLeftSpacing.Cur = this.changeReturnLeftSpacing;
                this.autoReturnLeftSpacing.IsChecked = false;
            }
            else
            {
                this.returnLeftSpacing.Cur = MinValue;
                this.returnLeftSpacing.IsDontCare = true;
                this.returnLeftSpacing.SetDontCareValue(0);
                this.returnLeftSpacing.IsEnabled = false;
                this.changeReturnLeftSpacing = 0;
                this.autoReturnLeftSpacing.IsChecked = true;
            }

            // 计算寄信地址框上边距最大值
            maxSpacing = this.changeEnvelopeHeight - pageBottomMargin - receiveFrameHeight - returnFrameHeight;

            // 修正寄信地址框上边距最大值
            maxSpacing = maxSpacing > defaultMinTopSpacing ? maxSpacing : defaultMinTopSpacing + defaultMoreMax;

            // 赋值到returnTopSpacing
            this.returnTopSpacing.Min = defaultMinTopSpacing;
            // The return-top maximum subtracts the bottom margin and both frame heights from the
            // height; for example, 6000 - 500 - 2000 - 1000 = 2500. A result of 566 or less
            // becomes 566 + 58 = 624.
            this.returnTopSpacing.Max = maxSpacing;
            // 0 is below the fixed minimum of 566, so an absent or reset value is shown as
            // automatic.
            if (this.changeReturnTopSpacing >= defaultMinTopSpacing && this.changeReturnTopSpacing <= maxSpacing)
            {
                this.returnTopSpacing.Cur = this.changeReturnTopSpacing;
                this.autoReturnTopSpacing.IsChecked = false;
            }
            else
            {
                this.returnTopSpacing.Cur = defaultMinTopSpacing;
                this.returnTopSpacing.IsDontCare = true;
                this.returnTopSpacing.SetDontCareValue(0);
                this.returnTopSpacing.IsEnabled = false;
                this.changeReturnTopSpacing = 0;
                this.autoReturnTopSpacing.IsChecked = true;
            }
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// EnvelopeType_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void EnvelopeType_Commanding(object sender, EventArgs e)
        {
            // i is the combo index, which also serves as the row index into EnvelopeSizeData for
            // every entry except the last.
            int i = envelopeType.SelectedIndex;

            // 如果为自定义类型则弹出对话框
            if (envelopeType.SelectedIndex == envelopeType.Count - 1)
            {
                // The last item is the custom entry. A size dialog is created by name through the
                // factory and given a new set that holds the current width and height under
                // EnvelopeSizeDlg's item ids.
                DlgFactory dlgCreator = new DlgFactory(HwordApp.ControlEngine);
                ParameterSetDlg dlg = dlgCreator.Create("EnvelopeSizeDlg");

                TalretecParameterSet showSet = new TalretecParameterSet((uint)SetId.Main);
                showSet.SetInt((int)EnvelopeSizeDlg.ItemId.ID_EnvelopePageWidth, (uint)PropertyType.PT_ManualSize, this.changeEnvelopeWidth);
                showSet.SetInt((int)EnvelopeSizeDlg.ItemId.ID_EnvelopePageHeight, (uint)PropertyType.PT_ManualSize, this.changeEnvelopeHeight);
                dlg.Set = showSet;

                if (dlg != null)
                {
                    // Only an accepted dialog replaces the working size. On cancel the old width
                    // and height stay, but the type still becomes -1 below.
                    if (dlg.ShowDialog() == true)
                    {
                        this.changeEnvelopeWidth = dlg.Set.GetInt((int)EnvelopeSizeDlg.ItemId.ID_EnvelopePageWidth);
                        this.changeEnvelopeHeight = dlg.Set.GetInt((int)EnvelopeSizeDlg.ItemId.ID_EnvelopePageHeight);
                    }
                }

                if (dlg != null)
                {
                    // The child dialog is disposed here whether or not it was accepted.
                    dlg.Dispose();
                }

                // ChangeSpacing reruns so the spin limits follow the new size; working spacings
                // already reset to 0 stay automatic.
                this.ChangeSpacing();

                this.changeEnvelopeType = -1;
            }
            else
            {
                // A standard row's millimetres are converted to twips and truncated to int, column
                // 1 to the width and column 0 to the height. This must happen before ChangeSpacing
                // reads them.
                this.changeEnvelopeWidth = (int)HwordUnitConverter.ConvertMilliToTwip(this.EnvelopeSizeData[i, 1]);
                this.changeEnvelopeHeight = (int)HwordUnitConverter.ConvertMilliToTwip(this.EnvelopeSizeData[i, 0]);

                this.ChangeSpacing();

                this.changeEnvelopeType = i;
            }

            // The size is always written back to the set, even when the custom dialog was
            // cancelled, so OnOK commits it through the base dialog.
            base.Set.SetInt((int)ItemId.ID_EnvelopePageWidth, (uint)PropertyType.PT_ManualSize, this.changeEnvelopeWidth);
            base.Set.SetInt((int)ItemId.ID_EnvelopePageHeight, (uint)PropertyType.PT_ManualSize, this.changeEnvelopeHeight);
        }

        /// <summary>
        /// ReceiveRunFormat_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReceiveRunFormat_Commanding(object sender, EventArgs e)
        {
            // The receive address's run-format subset gets a localized preview text and is then
            // shown in the shared FontDlg command.
            TalretecParameterSet objSet = base.Set.GetItemSet((int)ItemId.ID_EnvelopeReceiveRunFormat);
            string previewText = base.Engine.StringManager.GetString("IDS_MAILMERGE_RECEIVE_ADDRESS");
            objSet.SetString((uint)PropertyType.PT_FontPreview, previewText);

            HwordCommand objCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");
            TalretecParameterSet set = HwordParameterSetUtil.ShowDialog(objCommand, objSet);
            // A null result leaves everything unchanged. Otherwise the subset in the set is
            // replaced, the Cancel button's caption is switched to the IDS_Close string, and the
            // returned set is disposed after SetItemSet.
            if (set != null)
            {
                base.Set.SetItemSet((int)ItemId.ID_EnvelopeReceiveRunFormat, set);
                Button btnCancel = this.Find("IDC_Cancel", true) as Button;
                if (btnCancel != null)
                {
                    btnCancel.Caption = base.Engine.StringManager.GetString("IDS_Close");
                }

                set.Dispose();
                set = null;
            }
        }

        /// <summary>
        /// ReturnRunFormat_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReturnRunFormat_Commanding(object sender, EventArgs e)
        {
            // This follows the same flow as ReceiveRunFormat_Commanding, on the return address
            // subset with its own preview string.
            TalretecParameterSet objSet = base.Set.GetItemSet((int)ItemId.ID_EnvelopeReturnRunFormat);
            string previewText = base.Engine.StringManager.GetString("IDS_MAILMERGE_RETURN_ADDRESS");
            objSet.SetString((uint)PropertyType.PT_FontPreview, previewText);

            HwordCommand objCommand = (HwordCommand)HwordApp.CommandManager.GetCommand("FontDlg");
            TalretecParameterSet set = HwordParameterSetUtil.ShowDialog(objCommand, objSet);
            if (set != null)
            {
                base.Set.SetItemSet((int)ItemId.ID_EnvelopeReturnRunFormat, set);
                Button btnCancel = this.Find("IDC_Cancel", true) as Button;
                if (btnCancel != null)
                {
                    btnCancel.Caption = base.Engine.StringManager.GetString("IDS_Close");
                }

                set.Dispose();
                set = null;
            }
        }

        /// <summary>
        /// ReceiveLeftSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReceiveLeftSpacing_Commanding(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ReceiveTopSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReceiveTopSpacing_Commanding(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// ReturnLeftSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReturnLeftSpacing_Commanding(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ReturnTopSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void ReturnTopSpacing_Commanding(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AutoReceiveLeftSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void AutoReceiveLeftSpacing_Commanding(object sender, EventArgs e)
        {
            // A checked box disables the spin; OnOK then removes the item, so the spin's value is
            // not stored.
            if (this.autoReceiveLeftSpacing.IsChecked == true)
            {
                this.receiveLeftSpacing.IsEnabled = false;
            }
            else
            {
                this.receiveLeftSpacing.IsEnabled = true;
                // A spin still in don't-care state from ChangeSpacing gets its own minimum as a
                // concrete value when the user switches to manual.
                if (this.receiveLeftSpacing.IsDontCare == true)
                {
                    this.receiveLeftSpacing.Cur = this.receiveLeftSpacing.Min;
                }
            }
        }

        /// <summary>
        /// AutoReceiveTopSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void AutoReceiveTopSpacing_Commanding(object sender, EventArgs e)
        {
            // The receive top spin follows the same rule as the receive left one.
            if (this.autoReceiveTopSpacing.IsChecked == true)
            {
                this.receiveTopSpacing.IsEnabled = false;
            }
            else
            {
                this.receiveTopSpacing.IsEnabled = true;
                if (this.receiveTopSpacing.IsDontCare == true)
                {
                    this.receiveTopSpacing.Cur = this.receiveTopSpacing.Min;
                }
            }
        }

        /// <summary>
        /// AutoReturnLeftSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void AutoReturnLeftSpacing_Commanding(object sender, EventArgs e)
        {
            // The return left spin follows the same rule, with its fixed minimum of 56 as the
            // starting value.
            if (this.autoReturnLeftSpacing.IsChecked == true)
            {
                this.returnLeftSpacing.IsEnabled = false;
            }
            else
            {
                this.returnLeftSpacing.IsEnabled = true;
                if (this.returnLeftSpacing.IsDontCare == true)
                {
                    this.returnLeftSpacing.Cur = this.returnLeftSpacing.Min;
                }
            }
        }

        /// <summary>
        /// AutoReturnTopSpacing_Commanding
        /// </summary>
        /// <param name="sender">引发事件的对象</param>
        /// <param name="e">事件数据</param>
        private void AutoReturnTopSpacing_Commanding(object sender, EventArgs e)
        {
            // The return top spin follows the same rule, with its fixed minimum of 566 as the
            // starting value.
            if (this.autoReturnTopSpacing.IsChecked == true)
            {
                this.returnTopSpacing.IsEnabled = false;
            }
            else
            {
                this.returnTopSpacing.IsEnabled = true;
                if (this.returnTopSpacing.IsDontCare == true)
                {
                    this.returnTopSpacing.Cur = this.returnTopSpacing.Min;
                }
            }
        }
        #endregion
    }
}
