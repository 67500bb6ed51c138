/*
 * Colour picker bound to the text fill colour parameter type; otherwise it uses the inherited
 * picker behaviour.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextFillColorListUpdater : HwordColorPickerUpdater
    {
        public TextFillColorListUpdater()
            : base(AppModule.ParameterType.TextFillColor)
        {
        }
    }
}
