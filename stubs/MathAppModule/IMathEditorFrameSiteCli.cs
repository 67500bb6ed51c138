// Stand-in for the equation engine's callback into its host frame (MathAppModule): what the engine tells the frame.
namespace MathAppModule
{
    public interface IMathEditorFrameSiteCli
    {
        /// <summary>
        /// The text or its format at the caret changed (the frame refreshes its buttons).
        /// </summary>
        void OnCaretPositionChanged();

        /// <summary>
        /// The view's zoom changed.
        /// </summary>
        void OnZoomSelChanged();
    }
}
