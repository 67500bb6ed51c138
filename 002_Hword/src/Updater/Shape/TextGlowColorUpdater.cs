/*
 * Colour button that reads the text glow colour parameter type through the inherited WS
 * colour-button updater.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextGlowColorUpdater : HwordColorButtonWSUpdater
    {
        public TextGlowColorUpdater()
            : base(AppModule.ParameterType.TextGlowColor)
        {

        }
    }
}
