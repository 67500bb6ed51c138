/*
 * Wraps a lazily created HighlightItemImpl as a Widget and passes every text, font, margin and
 * wrap setting straight to it. The font and size properties can only be set; the other properties
 * also read back from the native element. Nothing is cached here, so the native element is the
 * single source of each value.
 */
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
	public sealed class HighlightItem : Widget
	{
		/// <summary>
		/// Native element behind every property. GetImpl creates it on first use and Dispose
		/// releases it.
		/// </summary>
		HighlightItemImpl impl;

		/// <summary>
		/// Write-only: there is no getter, so the current size can only be read from the native
		/// element itself.
		/// </summary>
		public uint HighlightSize
		{
			set
			{
				GetImpl().HighlightSize = value;
			}
		}
        public System.Windows.Media.FontFamily HighlightFontFamily
        {
            set
            {
                GetImpl().HighlightFontFamily = value;
            }
        }

				public Thickness HighlightMargin
				{
					get
					{
						return GetImpl().HighlightMargin;
					}
					set
					{
						GetImpl().HighlightMargin = value;
					}
				}

		public string Highlight
		{
			get
			{
				return GetImpl().Highlight;
			}
			set { GetImpl().Highlight = value; }
		}
        public uint ContentsFontSize
        {
            set
            {
                GetImpl().ContentsFontSize = value;
            }
        }
        public System.Windows.Media.FontFamily ContentsFontFamily
        {
            set
            {
                GetImpl().ContentsFontFamily = value;
            }
        }
        public string Expression1
        {
            get
            {
                return GetImpl().Expression1;
            }
            set { GetImpl().Expression1 = value; }
        }
        public string Delimiter1
        {
            get
            {
                return GetImpl().Delimiter1;
            }
            set { GetImpl().Delimiter1 = value; }
        }
        public string Expression2
        {
            get
            {
                return GetImpl().Expression2;
            }
            set { GetImpl().Expression2 = value; }
        }
        public string Delimiter2
        {
            get
            {
                return GetImpl().Delimiter2;
            }
            set { GetImpl().Delimiter2 = value; }
        }
        public string Expression3
        {
            get
            {
                return GetImpl().Expression3;
            }
            set { GetImpl().Expression3 = value; }
        }

		public string Description
		{
			get
			{
				return GetImpl().Description;
			}
			set { GetImpl().Description = value; }
		}

        public bool EnableWrapDescription
        {
            get
            {
                return GetImpl().EnableWrapDescription;
            }
            set { GetImpl().EnableWrapDescription = value; }
        }

		#region Creator
		private HighlightItem(Engine engine)
			: base(engine)
		{
		}
		/// <summary>
		/// The constructor is private and does no setup, so instances must come from this factory,
		/// which runs Init before returning.
		/// </summary>
		public static HighlightItem Create(Engine engine)
		{
			HighlightItem highlightItem = new HighlightItem(engine);
			highlightItem.Init();
			return highlightItem;
		}

		bool disposed;
		/// <summary>
		/// The disposed flag turns repeated calls into no-ops. The native element is disposed and
		/// cleared only on the managed path, before base cleanup runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;
			if (disposing)
			{
				UnregisterEvent();
				if (impl != null)
				{
					impl.Dispose();
					impl = null;
				}
			}
			base.Dispose(disposing);
			disposed = true;
		}

		void UnregisterEvent()
		{
		}
		#endregion

		/// <summary>
		/// The descendant flag is ignored because this widget holds no children. Only an exact
		/// match on its own Id returns anything.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (id == this.Id)
				return this;
			return null;
		}

		/// <summary>
		/// Does nothing for any flag. Displayed state changes only through the property setters.
		/// </summary>
		public override void Update(int flag)
		{
		}

		public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		/// <summary>
		/// Creates the element on first call, so property access never sees null. If a call comes
		/// after Dispose has cleared the field, it builds a fresh element.
		/// </summary>
		HighlightItemImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new HighlightItemImpl();
			}
			return impl;
		}
	}
}
