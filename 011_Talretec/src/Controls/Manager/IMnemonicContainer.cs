namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A view whose children take part in mnemonic (key tip) mode: it hands out the items whose
    /// keys are shown while it is the current container.
    /// </summary>
    public interface IMnemonicContainer
    {
        MnemonicItems GetMnemonicItems();

        MnemonicItems GetMnemonicItems(bool reset);
    }

    /// <summary>
    /// A view that shows a mnemonic key tip.
    /// </summary>
    public interface IMnemonic
    {
        string Mnemonic { get; set; }

        void ShowMnemonic();

        void HideMnemonic();
    }
}
