/*
 * Supplies the default parameter set by storing -1 under key 28673 as an unsigned-integer
 * property, then reporting success.
 */
using Talretec.Controls;
using HslAppModule;
using UIAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    internal class InsertAllSlideThemeDesignActor : HslActor
    {

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            // The value -1 is handed to SetUInt as given; no other keys are set in the defaults.
            set.SetUInt(28673, PropertyType.UnsignedInteger, -1);
            return true;
        }
    }
}
