/*
 * Colour picker bound to the text shadow colour parameter type, with otherwise inherited
 * behaviour.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowColorListUpdater : HwordColorPickerUpdater
    {
        public TextShadowColorListUpdater()
            : base(AppModule.ParameterType.TextShadowColor)
        {
        }
    }
}
