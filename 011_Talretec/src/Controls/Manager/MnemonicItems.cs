using System;
using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// The views of one container that take part in mnemonic (key tip) mode.
    /// </summary>
    public sealed class MnemonicItems : IDisposable
    {
        public MnemonicItems(bool isDialog)
        {
            this.IsDialog = isDialog;
        }

        public bool IsDialog { get; private set; }

        public void Dispose()
        {
        }
    }
}
