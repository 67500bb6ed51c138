/*
 * Shape width control that relies wholly on the inherited number-editable updater.
 */
namespace Hword.Updater.Shape
{
    class ShapeWidthUpdater : HwordNumberEditableUpdater
    {
    }
}
