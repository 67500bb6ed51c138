/*
 * Colour button bound to the text fill colour parameter type through the inherited WS
 * colour-button updater.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextFillColorWSUpdater : HwordColorButtonWSUpdater
    {
        public TextFillColorWSUpdater()
            : base(AppModule.ParameterType.TextFillColor)
        {

        }
    }
}
