using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Mnemonic keys of a dialog, active while Alt is held.
    /// </summary>
    public sealed class DlgMnemonicManager : MnemonicManager
    {
        public DlgMnemonicManager(Engine engine, Dialog dialog, DialogImpl impl)
            : base(engine, dialog)
        {
            this.DialogImpl = impl;
        }

        public DialogImpl DialogImpl { get; private set; }
    }
}
