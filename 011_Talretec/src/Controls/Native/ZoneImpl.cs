using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Zone widget: a collapsible captioned area.
    /// </summary>
    public sealed class ZoneImpl : ContentControl, IDisposable
    {
        public ZoneImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
