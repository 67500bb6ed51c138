/*
 * Colour button that reads the text shadow colour parameter type through the inherited WS
 * colour-button updater.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowColorUpdater : HwordColorButtonWSUpdater
    {
        public TextShadowColorUpdater()
            : base(AppModule.ParameterType.TextShadowColor)
        {

        }
    }
}
