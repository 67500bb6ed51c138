/*
 * Wraps a lazily created ScriptImpl text editor as a Widget, with Text, caret row and column, and
 * selection. The first GetImpl call subscribes four handlers that re-raise the impl's
 * text-changed, focus and preview-key-up events with this widget as sender, unless IsEventLock is
 * set. Setting Text holds the lock, so text changed from code does not raise TextChanged. Init
 * sizes the control from the skin dictionary after base initialization.
 */
using Wpf = System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using Wpfcore = System.Windows.Media.Effects;
using System.Windows.Input;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;


namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// <see cref="Widget" /> class for Script.
    /// </summary>
    public class Script : Widget
    {
        protected ScriptImpl impl;
        private bool disposed = false;

        public string Text
        {
            get { return this.GetImpl().Text; }
            set
            {
                // Text-changed notifications that the impl raises synchronously during this
                // assignment are dropped by impl_TextChange, so TextChanged reports user edits
                // only.
                IsEventLock = true;
                this.GetImpl().Text = value;
                IsEventLock = false;
            }
        }
        /// <summary>
        /// Reads the caret position as the impl reports it through CurrentColIndex, and RowNumber
        /// below reads CurrentLineIndex.
        /// </summary>
        public int ColumnNumber
        {
            get { return this.GetImpl().CurrentColIndex; }
        }

        public int RowNumber
        {
            get { return this.GetImpl().CurrentLineIndex; }
        }

        public event TextChangedEventHandler TextChanged;
        public event System.Windows.RoutedEventHandler GotFocus;
        public event System.Windows.RoutedEventHandler LostFocus;
        public event KeyEventHandler PreviewKeyUped;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Script" /> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        private Script(Engine engine) : base(engine) { }

        /// <summary>
        /// Create a <see cref="Script"/>.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <returns></returns>
        public static Script Create(Engine engine)
        {
            Script instance = new Script(engine);
            instance.Init();
            return instance;
        }

        /// <summary>
        /// Runs after base.Init from Create. Both the minimum width and the starting width come
        /// from the Control.MinWidth entry, so the editor starts at its minimum width. The entries
        /// must hold boxed doubles, or the casts throw.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            this.MinWidth = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
            this.Width = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
            this.MinHeight = (double)this.Engine.SkinManager.Dic["Control.MinHeight"];
        }
        #endregion Constructors

        #region implements Disposable
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.TextChanged -= this.impl_TextChange;
                this.impl.GotFocus -= this.impl_GotFocus;
                this.impl.LostFocus -= this.impl_LostFocus;
                this.impl.PreviewKeyUp -= this.impl_PreviewKeyUp;
            }
            this.TextChanged.Dispose();
            this.GotFocus.Dispose();
            this.LostFocus.Dispose();
            this.PreviewKeyUped.Dispose();
        }
        #endregion

        #region implements Widget
        public override ITalretecView Find(string id, bool descendant)
        {
            // A null or empty id returns before the Id comparison, so a widget whose Id is unset
            // never matches an empty query.
            if (string.IsNullOrEmpty(id))
                return null;

            if (this.Id == id)
                return this;

            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        /// <summary>
        /// This handler and the three below share one pattern: they drop the event while
        /// IsEventLock is set, and otherwise forward the original args with this widget as sender.
        /// </summary>
        private void impl_TextChange(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.TextChanged != null)
                {
                    this.TextChanged(this, e);
                }
            }
        }

        private void impl_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.GotFocus != null)
                {
                    this.GotFocus(this, e);
                }
            }
        }

        private void impl_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.LostFocus != null)
                {
                    this.LostFocus(this, e);
                }
            }
        }

        private void impl_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.PreviewKeyUped != null)
                {
                    this.PreviewKeyUped(this, e);
                }
            }
        }

        /// <summary>
        /// Public and virtual, with impl protected, so a subclass can supply its own ScriptImpl. An
        /// override that builds its own impl must also subscribe the handlers, or the public events
        /// never fire.
        /// </summary>
        public virtual ScriptImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ScriptImpl(this.Engine);
                this.impl.TextChanged += this.impl_TextChange;
                this.impl.GotFocus += this.impl_GotFocus;
                this.impl.LostFocus += this.impl_LostFocus;
                this.impl.PreviewKeyUp += this.impl_PreviewKeyUp;
            }

            return this.impl;
        }

        public void Select(int start, int length)
        {
            this.GetImpl().Select(start, length);
        }
    }
}
