/*
 * Selects the text reflection gallery entry through the inherited index lookup, using the text-art
 * reflection hit id.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextReflectionListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            return GetSelectedIndex(AppModule.UIID.IDCS_TYPE_HIT_REFLEC_TEXTART);
        }
    }
}
