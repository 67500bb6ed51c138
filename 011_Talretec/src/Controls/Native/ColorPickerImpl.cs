using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the ColorPicker widget.
    /// </summary>
    public sealed class ColorPickerImpl : ContentControl, IDisposable
    {
        public ColorPickerImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
