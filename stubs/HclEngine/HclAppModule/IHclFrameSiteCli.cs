// Stand-in for the spreadsheet engine's managed face (HclAppModule): the site of one frame, through which the engine closes the frame's window.
namespace HclAppModule
{
    public interface IHclFrameSiteCli
    {
        /// <summary>Closes the frame's window without asking to save; the frame then destroys its engine frame.</summary>
        void CloseFrameWindow();
    }
}
