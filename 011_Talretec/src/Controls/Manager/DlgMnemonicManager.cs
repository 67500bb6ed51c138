using System;
using Talretec.Controls.Views;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Mnemonic (key tip) handling of a dialog.
    /// </summary>
    public sealed class DlgMnemonicManager : IDisposable
    {
        public DlgMnemonicManager(Engine engine, Dialog dialog, DialogImpl impl)
        {
        }

        public void Dispose()
        {
        }
    }
}
