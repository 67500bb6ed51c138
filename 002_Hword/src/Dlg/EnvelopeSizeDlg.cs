/*
 * Lets the user enter a custom envelope width and height. InitComponent reads both values from the
 * set the caller passes in and puts them on two spins with fixed limits. It then binds each spin
 * to its item with the PT_ManualSize type, the same ids that EnvelopeOptionDlg reads back after
 * ShowDialog returns true.
 */
namespace Hword.Dlg
{
    using System;
    using TalretecParameterSetModule;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Office.Dlg;

    /// <summary>
    /// 信封设置对话框
    /// </summary>
    internal sealed class EnvelopeSizeDlg : ParameterSetDlg
    {
        #region 对话框ItemId
        /// <summary>数据项的集合，表示地址相关的数据项集合</summary>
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
        }

        /// <summary>
        /// 数据项的集合，表示编辑信封类型属性格式项集合
        /// </summary>
        public enum SetId
        {
            /// <summary>
            /// 主集合
            /// </summary>
            Main,
        }
        #endregion

        #region 常量
        /// <summary>
        /// 最小宽度
        /// </summary>
        private const float minWidth = 7370f;

        /// <summary>
        /// 最小高度
        /// </summary>
        private const float minHeight = 3401f;

        /// <summary>
        /// 最大值
        /// </summary>
        private const float maxWidthHeight = 31676f;
        #endregion

        #region 私有成员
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
        public EnvelopeSizeDlg(Engine engine)
            : base(engine, "hword_envelope_size_dlg.xml")
        {
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        /// <param name="disposing">是否释放</param>
        protected override void Dispose(bool disposing)
        {
            // Repeat calls return early, events are released only on explicit disposal, and the
            // flag is set after base cleanup.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // UnregisterEvent runs only when disposing is true.
                this.UnregisterEvent();
            }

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
            // 调用基类中的初始化函数
            base.OnInitDialog();

            // 初始化对话框的控件
            this.InitComponent();
        }

        /// <summary>
        /// 初始化对话框的控件
        /// </summary>
        private void InitComponent()
        {
            // 信封宽度
            int envelopeWidth = 0;

            // 信封高度
            int envelopeHeight = 0;

            // A missing item leaves 0, which lies below both spin minimums set below.
            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageWidth))
            {
                envelopeWidth = base.Set.GetInt((int)ItemId.ID_EnvelopePageWidth);
            }

            if (base.Set.ItemExist((int)ItemId.ID_EnvelopePageHeight))
            {
                envelopeHeight = base.Set.GetInt((int)ItemId.ID_EnvelopePageHeight);
            }

            Spin width = this.Find("IDC_SPIN_Width", true) as Spin;
            if (width != null)
            {
                // The width range is 7370 to 31676 and the height range 3401 to 31676, in the same
                // units as the set's values. The 3401 height floor equals the
                // defaultMinEnvelopeHeight used in EnvelopeOptionDlg.ChangeSpacing.
                width.Min = minWidth;
                width.Max = maxWidthHeight;
                width.Cur = envelopeWidth;
                // Limits and Cur are set before binding. The binding ties the spin to the width
                // item with PT_ManualSize, the item and type EnvelopeOptionDlg writes and later
                // reads.
                Binder.BindNumberEdit(width, base.Set, (int)ItemId.ID_EnvelopePageWidth, (uint)PropertyType.PT_ManualSize);
            }

            Spin height = this.Find("IDC_SPIN_Height", true) as Spin;
            if (height != null)
            {
                height.Min = minHeight;
                height.Max = maxWidthHeight;
                height.Cur = envelopeHeight;
                // The height spin is set up the same way and bound to the height item.
                Binder.BindNumberEdit(height, base.Set, (int)ItemId.ID_EnvelopePageHeight, (uint)PropertyType.PT_ManualSize);
            }
        }
        #endregion
    }
}
