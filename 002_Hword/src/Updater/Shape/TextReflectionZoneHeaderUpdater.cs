/*
 * Makes the inherited zone update look up selection id 45751.
 */
namespace Hword.Updater.Shape
{
    class TextReflectionZoneHeaderUpdater : TextEffectZoneUpdater
    {
        public TextReflectionZoneHeaderUpdater()
        {
            texEffectId = 45751;
        }
    }
}
