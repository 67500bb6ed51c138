using System;
using Talretec.Controls.Views;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Mnemonic (key tip) handling of a frame window.
    /// </summary>
    public sealed class FrameMnemonicManager : IDisposable
    {
        public FrameMnemonicManager(Engine engine, FrameWindow frame, FrameWindowImpl impl)
        {
        }

        public void Dispose()
        {
        }
    }
}
