/*
 * Supplies default values for three selection actors. Each writes a 1 or 0 under key 16384 of the
 * given set and returns false only for a null set. The values are fixed for the contains and
 * intersect actors.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Shape
{
    class ToggleSelectionActor : HslActor
    {
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (set == null)
                return false;

            // Reports 1 when ToggleSelectionUpdater.IsContainsSelection() is true and 0 otherwise.
            set.SetUInt(16384, 8, Hsl.Updater.Shape.ToggleSelectionUpdater.IsContainsSelection() ? 1 : 0);

            return true;
        }
    }

    class ContainsSelectionActor : HslActor
    {
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (set == null)
                return false;

            set.SetUInt(16384, 8, 0);

            return true;
        }
    }


    class IntersectSelectionActor : HslActor
    {
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            if (set == null)
                return false;

            set.SetUInt(16384, 8, 1);

            return true;
        }
    }
}
