/*
 * Maps a list pick to a fixed action id rather than to a set: items 0, 1, 2 and 3 give 33193,
 * 33194, 33195 and 33196, and any other item gives -1.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class CellMarginsListActor : HslSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // No set is built for any item, so the chosen action id alone carries the choice.
            return null;
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            switch (itemIndex)
            {
                case 0:
                    return 33193;
                case 1:
                    return 33194;
                case 2:
                    return 33195;
                case 3:
                    return 33196;
            }
            return -1;
        }
    }
}
