/*
 * Wraps a lazily created HslTimeLineLeftScrollButtonImpl as a Talretec widget so the engine can
 * host it. GetNativeImpl and DoMnemonic both go through GetImpl, which builds the WPF button on
 * first use and then returns that same instance until Dispose releases it. Dispose frees the inner
 * button before the base widget, and its guard makes a second call do nothing. Update forwards to
 * the Updater only while the widget is visible, and Find never resolves a child.
 */
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;
using System.Runtime.CompilerServices;
namespace Hsl.Controls.Widget
{
    public class HslTimeLineLeftScrollButton : Talretec.Controls.Widgets.Widget
    {
        #region 内部变量
        private HslTimeLineLeftScrollButtonImpl m_Impl;
        #endregion

        #region 构造和析构
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="engine"></param>
        public HslTimeLineLeftScrollButton(Engine engine)
            : base(engine)
        {
        }

        private bool disposed;
        protected override void Dispose(bool bDisposing)
        {
            // 检查是否重复调用
            if (this.disposed)
                return;

            if (bDisposing)
            {
               
                // m_Impl is null when the native button was never requested, so nothing is
                // disposed in that case. Clearing it afterwards means a later GetImpl call builds
                // a fresh button.
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }
            base.Dispose(bDisposing);
            this.disposed = true;
        }
        #endregion

        /// <summary>
        /// 查找控件
        /// </summary>
        /// <param name="id"></param>
        /// <param name="descendant"></param>
        /// <returns></returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }
        /// <summary>
        /// 更新界面
        /// </summary>
        /// <param name="flag"></param>
        public override void Update(int flag)
        {
            // A refresh requested while the widget is hidden or collapsed is not passed on to the
            // Updater.
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Visible)
                return;

            if (Updater == null)
                return;

            Updater.Update(this, flag);
        }
        /// <summary>
        /// 获取控件
        /// </summary>
        /// <returns></returns>
        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        /// <summary>
        /// 获取快捷键
        /// </summary>
        /// <returns></returns>
        public override Talretec.Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            // Focus moves to the WPF button, which is created here if it does not exist yet,
            // before the base mnemonic handling runs.
            GetImpl().Focus();
            return base.DoMnemonic();
        }
        #region private method
        /// <summary>
        /// 获取控件Impl
        /// </summary>
        /// <returns></returns>
        private HslTimeLineLeftScrollButtonImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new HslTimeLineLeftScrollButtonImpl();
            }
            return m_Impl;
        }
        #endregion
    }
}
