namespace Talretec.Controls.Native
{
    /// <summary>
    /// A native control showing an error tooltip, closed when focus leaves its edit box.
    /// </summary>
    public interface IErrorToolTip
    {
        bool CloseToolTip();
    }
}
