/*
 * Colour picker bound to the text glow colour parameter type, with otherwise inherited behaviour.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextGlowColorListUpdater : HwordColorPickerUpdater
    {
        public TextGlowColorListUpdater()
            : base(AppModule.ParameterType.TextGlowColor)
        {
        }
    }
}
