/*
 * Colour picker bound to the text outline colour parameter type; otherwise it uses the inherited
 * picker behaviour.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextOutlineColorListUpdater : HwordColorPickerUpdater
    {
        public TextOutlineColorListUpdater()
            : base(AppModule.ParameterType.TextOutLineColor)
        {

        }
    }
}
