/*
 * Pairs a group index, fixed at construction, with a Data reference that can be replaced later.
 */
namespace Talretec.Controls
{
    public class OwnerDrawingInfo
    {
        public int GroupIndex
        {
            get;
            private set;
        }

        public Data Data
        {
            set;
            get;
        }

        public OwnerDrawingInfo(int groupIndex, Data data)
        {
            GroupIndex = groupIndex;
            this.Data = data;
        }
    }
}
