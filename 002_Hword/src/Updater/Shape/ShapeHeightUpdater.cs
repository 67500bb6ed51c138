/*
 * Shape height control that relies entirely on the inherited number-editable updater behaviour.
 */
namespace Hword.Updater.Shape
{
    class ShapeHeightUpdater : HwordNumberEditableUpdater
    {
    }
}
