/*
 * A Button whose impl is the ColorButtonImpl supplied by OnCreateButtonImpl, exposing its fill,
 * don't-care and color values. Setters hold IsEventLock while they change the impl. After
 * base.Init, color-change and focus events are wired so that compatibility state is refreshed
 * through the engine's CompatManager, which also opens or closes its tooltip.
 */
using System.Windows;

using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	public sealed class ColorButton : Button
	{
		public bool IsColorFill
		{
			get { return (this.GetImpl() as ColorButtonImpl).IsColorFill; }
			set
			{
				IsEventLock = true;
				(this.GetImpl() as ColorButtonImpl).IsColorFill = value;
				IsEventLock = false;
			}
		}

		public bool IsDontCare
		{
			get { return (this.GetImpl() as ColorButtonImpl).IsDontCare; }
			set
			{
				IsEventLock = true;
				(this.GetImpl() as ColorButtonImpl).IsDontCare = value;
				// Setting don't-care also drops the ColorInfo. Clearing don't-care leaves
				// ColorInfo null until a new one is set.
				if (value)
					(this.GetImpl() as ColorButtonImpl).ColorInfo = null;
				IsEventLock = false;
			}
		}

		public ColorInfo ColorInfo
		{
			get { return (this.GetImpl() as ColorButtonImpl).ColorInfo; }
			set
			{
				IsEventLock = true;
				(this.GetImpl() as ColorButtonImpl).ColorInfo = value;
				IsEventLock = false;
			}
		}

		private ColorButton(Engine engine) : base(engine) { }

		public static ColorButton Create(Engine engine)
		{
			ColorButton colorButton = new ColorButton(engine);
			colorButton.Init();
			return colorButton;
		}

		/// <summary>
		/// Handlers are attached after base.Init, to the ColorButtonImpl that OnCreateButtonImpl
		/// returns.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			(this.GetImpl() as ColorButtonImpl).ColorChanged += impl_ColorChanged;
			(this.GetImpl() as ColorButtonImpl).GotFocus += impl_GotFocus;
			(this.GetImpl() as ColorButtonImpl).LostFocus  += impl_LostFocus;
		}

		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				this.UnregisterEvent();
			}

			// 리소스 관리
			base.Dispose(disposing);
			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			(this.GetImpl() as ColorButtonImpl).ColorChanged -= impl_ColorChanged;
			(this.GetImpl() as ColorButtonImpl).GotFocus -= impl_GotFocus;
			(this.GetImpl() as ColorButtonImpl).LostFocus -= impl_LostFocus;
		}

		protected override ButtonImpl OnCreateButtonImpl()
		{
			return new ColorButtonImpl(this.Engine);
		}

		/// <summary>
		/// Acts only when compatibility items are set. It recomputes compatibility, then opens the
		/// tooltip if VisibleCompatToolTip is on and closes it otherwise. impl_GotFocus repeats the
		/// same steps.
		/// </summary>
		private void impl_ColorChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.CompatItems != null)
			{
				this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);
				if (this.VisibleCompatToolTip)
					this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
				else
					this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
			}
		}

		private void impl_GotFocus(object sender, RoutedEventArgs e)
		{
			if (this.CompatItems != null)
			{
				this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);
				if (this.VisibleCompatToolTip)
					this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
				else
					this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, true, false);
			}
		}
		/// <summary>
		/// Losing focus closes the tooltip whatever VisibleCompatToolTip says.
		/// </summary>
		private void impl_LostFocus(object sender, RoutedEventArgs e)
		{
			if (this.CompatItems != null)
			{
				this.Engine.CompatManager.CloseToolTip(this, this.CompatItems, false, false);
			}
		}
	}
}
