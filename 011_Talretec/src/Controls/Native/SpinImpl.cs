using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the Spin widget: numeric edit box with up/down buttons and a unit.
    /// </summary>
    public sealed class SpinImpl : Control, IDisposable
    {
        public SpinImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
