/*
 * Wraps a lazily created native hyperlink element, forwarding Caption and Image to it and turning
 * its Commanding events into an engine command run plus a public Commanding event. Instances come
 * only from Create, which runs Init after the private constructor. Dispose unhooks the element's
 * event and releases it.
 */
using Talretec.Controls.Native;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Represents a widget that shows a hyperlink.
    /// </summary>
    public sealed class Hyperlink : Widget, IEventLocker
    {
		#region Field

		/// <summary>
		/// Enables access to the underlying WPF implementation in this version of the managed wrapper.
		/// </summary>
		private HyperlinkImpl impl;

		/// <summary>
		/// Flag: Has Dispose already been called?
		/// </summary>
		private bool disposed = false;

		#endregion

		#region Properties

		public string Caption
		{
			get{ return GetImpl().Caption; }
			set{ GetImpl().Caption = value;}
		}

        public Image Image
		{
			get{ return GetImpl().Image; }
			set{ GetImpl().Image = value; }
		}

		#endregion

		#region Constructor

		private Hyperlink(Engine engine) : base(engine)
        {
        }

		#endregion

		#region Public Method

		public static Hyperlink Create(Engine engine)
		{
			var instance = new Hyperlink(engine);
			instance.Init();
			return instance;
		}

        #endregion

        #region Private Method

        /// <summary>
        /// Creates the native element on first call and subscribes to its Commanding event once;
        /// the properties and GetNativeImpl all go through here, so even a property read can create
        /// it.
        /// </summary>
        private HyperlinkImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new HyperlinkImpl();
				impl.Commanding += new EventHandler(impl_Commanding);
			}
			return impl;
		}

		#endregion

		#region Override Method

		/// <summary>
		/// Always returns null, whatever id or descendant is passed.
		/// </summary>
		public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
		{
			return null;
		}

		public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		#endregion

		#region Event Handler

		public event EventHandler Commanding;

		#endregion

		#region IDisposable Members

		/// <summary>
		/// The disposed flag makes repeated calls no-ops; the native element is released only when
		/// disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				this.UnregisterEvent();
				if (impl != null)
				{
					impl.Dispose();
					impl = null;
				}
			}
			base.Dispose(disposing);
			disposed = true;
		}

		#endregion

		#region EventRegister

		private void UnregisterEvent()
		{
			if (impl != null)
			{
				impl.Commanding -= new EventHandler(this.impl_Commanding);
			}
			Commanding.Dispose();
		}

		private void impl_Commanding(object sender, EventArgs e)
		{
			// While the event lock is set, clicks are dropped: neither the command nor subscribers
			// run.
			if (!this.IsEventLock)
			{
				if (this.CommandRef != null)
				{
					// The bound command runs through the engine before subscribers are notified.
					this.Engine.ActorManager.Run(this, null);
				}
				if (Commanding != null)
				{
					Commanding(this, e);
				}
			}
		}

        #endregion
    }
}
