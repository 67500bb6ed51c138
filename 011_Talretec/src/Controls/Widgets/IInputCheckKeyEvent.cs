namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A checkable widget that a dialog's check-all key sets.
    /// </summary>
    public interface IInputCheckKeyEvent
    {
        void SetCheckState(bool isChecked);
    }
}
