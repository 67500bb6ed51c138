using System;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the AttributeGrid widget: a list of name/value rows.
    /// </summary>
    public sealed class AttributeGridImpl : Control, IDisposable
    {
        public AttributeGridImpl(Engine engine, AttributeGrid owner)
        {
            this.Engine = engine;
            this.Owner = owner;
        }

        public Engine Engine { get; private set; }

        public AttributeGrid Owner { get; private set; }

        public void Dispose()
        {
        }
    }
}
