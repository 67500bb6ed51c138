using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the ColorThemeItem widget: one row of theme colours.
    /// </summary>
    public sealed class ColorThemeItemImpl : ItemsControl, IDisposable
    {
        public ColorThemeItemImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
