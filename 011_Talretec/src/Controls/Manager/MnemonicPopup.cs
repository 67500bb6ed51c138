using System;
using System.Windows;
using System.Windows.Documents;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Key-tip badge drawn over a widget while mnemonic mode is on.
    /// </summary>
    public sealed class MnemonicPopup : Adorner, IDisposable
    {
        public MnemonicPopup(Engine engine, View view)
            : base(view.GetNativeImpl())
        {
            this.Engine = engine;
            this.View = view;
        }

        public Engine Engine { get; private set; }

        public View View { get; private set; }

        public void Dispose()
        {
        }
    }
}
