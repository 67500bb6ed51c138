using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the UndoRedo widget: list of undo steps to undo at once.
    /// </summary>
    public sealed class UndoRedoImpl : Control, IDisposable
    {
        public UndoRedoImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public void Dispose()
        {
        }
    }
}
