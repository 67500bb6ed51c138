/*
 * Wraps a native standard-palette control as a Widget, exposing its current color and color scheme
 * and re-raising its color change with this widget as sender. Impl builds the control and
 * subscribes to its single event on first use. Dispose unhooks that handler, clears the references
 * and disposes the control, and does so only once.
 */
using System;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    public sealed class ColorPickerStandardPalette : Widget
    {
        /// <summary>
        /// Property for <see cref="Impl"/>. 
        /// </summary>
        private ColorPickerStandardPaletteImpl impl;

        /// <summary>
        /// Set after base.Dispose completes; later calls return at once.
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

        private ColorPickerStandardPalette(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// The constructor is private, so construction and Init always happen together here.
        /// </summary>
        public static ColorPickerStandardPalette Create(Engine engine)
        {
            ColorPickerStandardPalette obj = new ColorPickerStandardPalette(engine);
            obj.Init();
            return obj;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if(disposing)
            {
                // Unhooks from impl while the field still holds it.
                UnregisterEvent();

                if (this.impl != null)
                {
                    // impl is non-null here, so these setters reach the existing control instead
                    // of creating a new one.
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
            if (this.impl != null)
            {
                this.impl.CurrentColorChanged -= impl_CurrentColorChanged;
            }

            this.CurrentColorChanged.Dispose();
        }

        /// <summary>
        /// <see cref="Talretec.Foundation.Interface.ITalretecView.Find"/>
        /// </summary>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Returns null regardless of id or descendant, so there is no child lookup.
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
            // Unlike the default palette, this forwards without checking IsEventLock.
            if (CurrentColorChanged != null)
            {
                CurrentColorChanged(this, e);
            }
        }

        /// <summary>
        /// Impl getter.
        /// </summary>
        private ColorPickerStandardPaletteImpl Impl
        {
            get
            {
                // The handler is attached only when the control is built, so it is attached once
                // per native instance.
                if (impl == null)
                {
                    impl = new ColorPickerStandardPaletteImpl(this.Engine);
                    impl.CurrentColorChanged += impl_CurrentColorChanged;
                }
                return impl;
            }
        }
    }
}
