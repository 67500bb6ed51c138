using Talretec.Controls;

namespace MathEditor.Actor
{
    /// <summary>
    /// Adds nothing to MathEditorActor, so Run sends the command's ActionId.
    /// </summary>
    class LineSpacingFrontActor : MathEditorActor
    {
    }
}
