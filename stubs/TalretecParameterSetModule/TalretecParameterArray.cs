// Managed parameter array: an indexed list of typed values that a parameter set can hold as one item.
using System;

namespace TalretecParameterSetModule
{
    /// <summary>
    /// An array of typed elements. Like a set, it is a handle on shared contents: storing it in a
    /// set keeps the contents, GetItemArray returns a handle on them, and Dispose releases only
    /// the handle. Writing past the end grows the array.
    /// </summary>
    public class TalretecParameterArray : IDisposable
    {
        private ArrayNode node;

        public TalretecParameterArray(int count)
        {
            node = new ArrayNode(count);
        }

        internal TalretecParameterArray(ArrayNode node)
        {
            this.node = node;
        }

        internal ArrayNode Node
        {
            get { return node; }
        }

        public int GetCount()
        {
            return node.Elements.Count;
        }

        /// <summary>
        /// Resizes the array: new elements are empty, elements past the new count are dropped.
        /// </summary>
        public void SetCount(int count)
        {
            node.Resize(count);
        }

        public void SetInt(int index, long type, int value)
        {
            node.Put(index, ParameterItem.OfInteger(type, value));
        }

        public void SetUInt(int index, long type, int value)
        {
            node.Put(index, ParameterItem.OfInteger(type, unchecked((uint)value)));
        }

        public void SetUInt(int index, long type, uint value)
        {
            node.Put(index, ParameterItem.OfInteger(type, value));
        }

        public void SetString(int index, string value)
        {
            node.Put(index, ParameterItem.OfString(value));
        }

        public void SetItemSet(int index, TalretecParameterSet set)
        {
            if (set == null || set.Node.Contains(node))
            {
                return;
            }
            node.Put(index, ParameterItem.OfSet(set.Node));
        }

        public void SetItemArray(int index, TalretecParameterArray array)
        {
            if (array == null || array.Node.Contains(node))
            {
                return;
            }
            node.Put(index, ParameterItem.OfArray(array.Node));
        }

        public int GetInt(int index)
        {
            ParameterItem item = node.Get(index);
            return item == null ? 0 : item.AsInt();
        }

        public int GetUInt(int index)
        {
            ParameterItem item = node.Get(index);
            return item == null ? 0 : item.AsInt();
        }

        public string GetString(int index)
        {
            ParameterItem item = node.Get(index);
            return item == null ? string.Empty : item.AsString();
        }

        public TalretecParameterSet GetItemSet(int index)
        {
            ParameterItem item = node.Get(index);
            return item == null || item.Set == null ? null : new TalretecParameterSet(item.Set);
        }

        public TalretecParameterArray GetItemArray(int index)
        {
            ParameterItem item = node.Get(index);
            return item == null || item.Array == null ? null : new TalretecParameterArray(item.Array);
        }

        /// <summary>
        /// Makes <paramref name="target"/> an independent copy of this array.
        /// </summary>
        public void Clone(TalretecParameterArray target)
        {
            if (target == null || ReferenceEquals(target.node, node))
            {
                return;
            }
            ArrayNode copy = node.DeepCopy();
            target.node.Elements.Clear();
            target.node.Elements.AddRange(copy.Elements);
        }

        public void Dispose()
        {
            node = new ArrayNode(0);
        }
    }
}
