/*
 * Gradient preset list that never marks an entry selected; it always reports -1.
 */
namespace Hword.Updater.Shape
{
    class TextGradientPresetListUpdater: HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
