using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Grid splitter를 표시하기 위한 컨트롤.
    /// </summary>
    public sealed class GridSplitter : Widget
    {
        /// <summary>
        /// Created on first GetImpl call and dropped on Dispose.
        /// </summary>
        private GridSplitterImpl impl;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GridSplitter" /> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        private GridSplitter(Engine engine) : base(engine) { }

        /// <summary>
        /// Creates the specified engine for creating grid splitter instance.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns>The GridSplitter instance.</returns>
        public static GridSplitter Create(Engine engine)
        {
            GridSplitter instance = new GridSplitter(engine);
            instance.Init();
            return instance;
        }
        #endregion Constructors

        #region implements Disposable
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Only a managed dispose releases the impl; a finalizer path leaves it alone.
            if (disposing && impl != null)
            {
                this.impl.Dispose();
                this.impl = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
        #endregion

        #region implements Widget
        /// <summary>
        /// Always null, including for this widget's own Id.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion

        /// <summary>
        /// 구현체 얻음.
        /// </summary>
        /// <returns>Widget의 구현체를 반환.</returns>
        private GridSplitterImpl GetImpl()
        {
            // Has no events to forward, so creation needs no wiring.
            if (this.impl == null)
                this.impl = new GridSplitterImpl(); 
            
            return this.impl;
        }
    }
}
