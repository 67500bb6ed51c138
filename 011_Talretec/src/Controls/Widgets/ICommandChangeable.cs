namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A button that takes over the image and command of the sub item last run from its menu.
    /// </summary>
    public interface ICommandChangeable
    {
        void SetData(Image image, Command command);
    }
}
