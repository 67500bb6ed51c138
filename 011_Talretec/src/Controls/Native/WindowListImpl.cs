using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the WindowList widget: one item per open frame window.
    /// </summary>
    public sealed class WindowListImpl : StackPanel, IDisposable
    {
        public WindowListImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
