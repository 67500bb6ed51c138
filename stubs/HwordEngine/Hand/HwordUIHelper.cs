// Stand-in for the engine's UI helper members whose results the program reads in two forms.
using System.Collections.Generic;

namespace HwordAppModule
{
    /// <summary>
    /// The selected entry of a gallery control: its group and item index (-1 when nothing is
    /// selected). Callers read it as a (group, item) pair or as the item index alone.
    /// </summary>
    public struct SelectionIndex
    {
        public SelectionIndex(int group, int item)
        {
            Group = group;
            Item = item;
        }

        public int Group { get; private set; }
        public int Item { get; private set; }

        /// <summary>
        /// The pair's names when it is read as a (group, item) pair.
        /// </summary>
        public int Key
        {
            get { return Group; }
        }

        public int Value
        {
            get { return Item; }
        }

        public static implicit operator KeyValuePair<int, int>(SelectionIndex index)
        {
            return new KeyValuePair<int, int>(index.Group, index.Item);
        }

        public static implicit operator int?(SelectionIndex index)
        {
            return index.Item < 0 ? (int?)null : index.Item;
        }
    }

    public partial class HwordUIHelper
    {
        /// <summary>
        /// The selection last stored for the control (SetSelctionIndex), or none.
        /// </summary>
        public SelectionIndex GetSelctionIndex(int ctrlId)
        {
            object stored = StandInState.Get<object>(this, "SelctionIndex:" + ctrlId);
            return stored is SelectionIndex index ? index : new SelectionIndex(-1, -1);
        }

        public void SetSelctionIndex(int ctrlId, int group, int item)
        {
            StandInState.Set(this, "SelctionIndex:" + ctrlId, new SelectionIndex(group, item));
        }
    }

    public partial class CHwordEngineSiteProxy
    {
        /// <summary>
        /// A flag property; unset properties read as false.
        /// </summary>
        public void GetProperty(uint id, ref bool value)
        {
            object stored = StandInState.Get<object>(this, "Property:" + id);
            if (stored is bool flag)
            {
                value = flag;
            }
            else if (stored is int number)
            {
                value = number != 0;
            }
        }

        /// <summary>
        /// A number property; unset properties keep the caller's value.
        /// </summary>
        public void GetProperty(uint id, ref int value)
        {
            object stored = StandInState.Get<object>(this, "Property:" + id);
            if (stored is int number)
            {
                value = number;
            }
            else if (stored is bool flag)
            {
                value = flag ? 1 : 0;
            }
        }
    }
}
