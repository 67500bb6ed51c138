/*
 * Wraps a native spectrum color picker as a Widget. It passes current color and color scheme
 * through and re-raises the control's color-change and close events with this widget as sender.
 * The control and its event subscriptions come into being on first access to Impl. Dispose removes
 * the subscriptions, clears the control's color references and then disposes it.
 */
using System;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    public sealed class ColorPickerSpectrum : Widget
    {
        /// <summary>
        /// Property for <see cref="Impl"/>. 
        /// </summary>
        private ColorPickerSpectrumImpl impl;

        /// <summary>
        /// Guards Dispose so its body runs at most once.
        /// </summary>
        private bool disposed;

        public ColorInfo CurrentColor
        {
            get { return Impl.CurrentColorRef; }
            set { Impl.CurrentColorRef = value; }
        }

        public ColorScheme ColorSchemeRef
        {
            get { return Impl.ColorSchemeRef; }
            set { Impl.ColorSchemeRef = value; }
        }

        public event EventHandler CurrentColorChanged;

        public event EventHandler Closed;

        private ColorPickerSpectrum(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Init runs before the widget is returned, so the width it assigns is in place for every
        /// caller.
        /// </summary>
        public static ColorPickerSpectrum Create(Engine engine)
        {
            ColorPickerSpectrum obj = new ColorPickerSpectrum(engine);
            obj.Init();
            return obj;
        }

        protected override void Init()
        {
            base.Init();

            this.Width = -2;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if(disposing)
            {
                // Must run before impl is nulled, since it unhooks handlers from that instance.
                UnregisterEvent();

                if (this.impl != null)
                {
                    this.CurrentColor = null;
                    this.ColorSchemeRef = null;
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if(this.impl != null)
            {
                this.impl.CurrentColorChanged -= impl_CurrentColorChanged;
                this.impl.Closed -= impl_Closed;
            }

            this.CurrentColorChanged.Dispose();
            this.Closed.Dispose();
        }

        /// <summary>
        /// <see cref="Talretec.Foundation.Interface.ITalretecView.Find"/>
        /// </summary>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Returns null for every id, so no child views are exposed to lookup.
            return null;
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return Impl;
        }

        /// <summary>
        /// Event handler. Called by Impl for CurrentColorChanged event.
        /// </summary>
        private void impl_CurrentColorChanged(object sender, EventArgs e)
        {
            if (CurrentColorChanged != null)
            {
                CurrentColorChanged(this, e);
            }
        }

        /// <summary>
        /// Event handler. Called by Impl for Closed event.
        /// </summary>
        private void impl_Closed(object sender, EventArgs e)
        {
            // Forwarded only when a handler is attached, with this widget as sender.
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        /// <summary>
        /// Impl getter.
        /// </summary>
        private ColorPickerSpectrumImpl Impl
        {
            get
            {
                // The first access builds the native control and subscribes both events once.
                // Later accesses reuse it until Dispose resets the field.
                if (impl == null)
                {
                    impl = new ColorPickerSpectrumImpl(this.Engine);
                    impl.CurrentColorChanged += impl_CurrentColorChanged;
                    impl.Closed += impl_Closed;
                }
                return impl;
            }
        }

        public void SetUserColors(System.Collections.Generic.List<ColorInfo> userColors)
        {
            // Unlike the default palette, only user colors can be supplied to the spectrum.
            Impl.SetUserColors(userColors);
        }
    }
}
