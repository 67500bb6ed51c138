/*
 * Hosts a native window inside a Widget. When the lazily created HwndHostWidgetImpl needs its
 * window, it raises OnBuildWindowCore, and that call is relayed to the public BuildWindowCore
 * delegate. The handler receives the parent handle and hands back the native handle through
 * BuildWindowCoreEventArgs. Mnemonics are not supported, and Find matches only the widget's own
 * Id.
 */
using System;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Carries the parent window handle to the handler, and carries back the native window handle
    /// that the handler sets. HwndParent can be set only by the constructor, while NativeHandle is
    /// writable by the handler.
    /// </summary>
    public class BuildWindowCoreEventArgs : EventArgs
    {
        public HandleRef HwndParent { get; private set; }
        public IntPtr NativeHandle { get; set; }

        public BuildWindowCoreEventArgs(HandleRef hwndParent)
        {
            this.HwndParent = hwndParent;
        }
    }

     /// <summary>
    /// 외부 UI를 표시하기 위한 컨트롤
    /// </summary>
    public sealed class HwndHostWidget : Widget
    {
        private HwndHostWidgetImpl impl;

        /// <summary>
        /// A public delegate field rather than an event, so outside code can assign it or invoke it
        /// directly.
        /// </summary>
        public EventHandler<BuildWindowCoreEventArgs> BuildWindowCore;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HwndHostWidget" /> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        private HwndHostWidget(Engine engine) : base(engine) { }

        /// <summary>
        /// Create a <see cref="HwndHostWidget"/>.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns></returns>
        public static HwndHostWidget Create(Engine engine)
        {
            HwndHostWidget instance = new HwndHostWidget(engine);
            instance.Init();
            return instance;
        }
        #endregion Constructors

        #region implements Disposable
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
        #endregion

        #region implements Widget

        public override bool IsSupportMnemonic
        {
            get { return false; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.Id == id)
                return this;

            return null;
        }
        
        public override void Update(int flag)
        {
            // Updates are skipped unless the widget is in the Show state, so a hidden or otherwise
            // non-shown host does not refresh the hosted window.
            if (this.Visibility != AttrType.Visibility.Show)
                return;

            base.Update(flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        #endregion Methods

        /// <summary>
        /// 구현체 얻음.
        /// </summary>
        /// <returns>Widget의 구현체를 반환.</returns>
        private HwndHostWidgetImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new HwndHostWidgetImpl();
                // The field is read when the impl fires, not when it subscribes, so a handler
                // assigned after the impl exists is still called. If nothing is assigned, the call
                // is dropped.
                this.impl.OnBuildWindowCore += (sender, e) =>
                {
                    if (this.BuildWindowCore != null)
                        this.BuildWindowCore(sender, e);
                };
            }

            return impl;
        }
    }
}
