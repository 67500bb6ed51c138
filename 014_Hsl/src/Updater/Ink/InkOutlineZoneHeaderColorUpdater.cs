/*
 * Adds no members and uses ZoneHeaderColorBaseUpdater behavior as inherited.
 */
namespace Hsl.Updater.Ink;

using Hsl.Updater.Shape;

class InkOutlineZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
{
}
