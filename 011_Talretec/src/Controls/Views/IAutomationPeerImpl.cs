namespace Talretec.Controls.Views
{
    /// <summary>
    /// A native control that reports its widget's mnemonic to UI automation.
    /// </summary>
    public interface IAutomationPeerImpl
    {
        string Mnemonic { get; set; }
    }
}
