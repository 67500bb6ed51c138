/*
 * Wraps a BorderImpl and one child View. SetContent hands the child's native element to the impl
 * for display, while the content field keeps the View for Find, mnemonic focus and disposal.
 * GetImpl creates the impl on the first property or content access.
 */
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
	public sealed class Border : Widget
	{
		public bool BorderVisibility
		{
			get { return this.GetImpl().BorderVisibility; }
			set { this.GetImpl().BorderVisibility = value; }
		}

		public bool Space
		{
			get { return this.GetImpl().Space; }
			set { this.GetImpl().Space = value; }
		}

		/// <summary>
		/// The getter casts Background to SolidColorBrush, so it holds only while BackgroundBrush
		/// has not been given another brush type.
		/// </summary>
		public Color Background
		{
			get { return ((SolidColorBrush)this.GetImpl().Background).Color; }
			set { this.GetImpl().Background = new SolidColorBrush(value); }
		}

		public Brush BackgroundBrush
		{
			get { return this.GetImpl().Background; }
			set { this.GetImpl().Background = value; }
		}

		public View Content
		{
			get { return content; }
		}

		private Border(Engine engine) : base(engine) { }

		public static Border Create(Engine engine)
		{
			Border item = new Border(engine);
			item.Init();
			return item;
		}

		BorderImpl impl;
		View content;
		bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// 컨트롤 종속적인 Release
				if (impl != null)
				{
					impl.Dispose();
					impl = null;
				}
				if (content != null)
				{
					content.Dispose();
					content = null;
				}
			}

			// 리소스 관리
			base.Dispose(disposing);
			this.disposed = true;
		}

		bool isSupportMnemonic;
		public override bool IsSupportMnemonic
		{
			get { return this.isSupportMnemonic; }
			set { this.isSupportMnemonic = value; }
		}

		/// <summary>
		/// The border's own Id is not matched; the search checks the child's Id and then delegates
		/// into the child.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (this.content != null)
			{
				if (this.content.Id == id)
					return this.content;
				else
					return this.content.Find(id, descendant);
			}
			return null;
		}

		public override FrameworkElement GetNativeImpl()
		{
			return this.GetImpl();
		}

		/// <summary>
		/// With mnemonic support on, focus moves to the child before the base behaviour runs.
		/// </summary>
		public override IMnemonicContainer DoMnemonic()
		{
            if(this.isSupportMnemonic)
            {
                if (content != null)
                    content.Focus();
            }
			return base.DoMnemonic();
		}

		public void SetContent(View panel)
		{
			// Only the first non-null panel is kept in content. Later calls still replace what the
			// impl shows, but Content, Find and Dispose keep using that first panel.
			if (this.content == null)
				this.content = panel;

			if (panel != null)
				this.GetImpl().Content = panel.GetNativeImpl();
		}

		BorderImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new BorderImpl();
			}

			return impl;
		}
	}
}
