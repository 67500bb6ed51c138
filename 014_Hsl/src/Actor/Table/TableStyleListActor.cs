/*
 * Maps a style gallery pick to a set. The group id IDC_General, IDC_Bright, IDC_Normal or IDC_Dark
 * becomes 0 to 3, and the set carries the group under 28672 and the item under 28673. For example,
 * IDC_Dark item 4 gives 3 and 4.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
    class TableStyleListActor : HslSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            switch(id)
            {
                case "IDC_General":
                    return 0;
                case "IDC_Bright":
                    return 1;
                case "IDC_Normal":
                    return 2;
                case "IDC_Dark":
                    return 3;
                default:
                    // An unknown id gives -1, which OnGetParameterSet turns into no set.
                    return -1;

            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // No set is produced if either index is -1.
            if (groupIndex == -1 || itemIndex == -1)
                return null;
            
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetUInt(28672, 9, groupIndex);
            set.SetUInt(28673, 9, itemIndex);
            return set;
        }
    }
}
