// The value store behind TalretecParameterSet and TalretecParameterArray: typed items, shared between wrappers.
using System;
using System.Collections.Generic;

namespace TalretecParameterSetModule
{
    /// <summary>
    /// The storage class of an item, fixed by the setter that wrote it. The type code the caller
    /// passes is kept apart, as metadata, so that GetItemType returns what was given.
    /// </summary>
    internal enum ItemKind
    {
        Integer,
        Real,
        String,
        Set,
        Array,
        Pointer
    }

    /// <summary>
    /// One stored value with its caller-given type code.
    /// </summary>
    internal sealed class ParameterItem
    {
        public int Type;
        public ItemKind Kind;
        public long Integer;
        public double Real;
        public string Text;
        public SetNode Set;
        public ArrayNode Array;

        public static ParameterItem OfInteger(long type, long value, ItemKind kind = ItemKind.Integer)
        {
            return new ParameterItem { Type = (int)type, Kind = kind, Integer = value };
        }

        public static ParameterItem OfReal(long type, double value)
        {
            return new ParameterItem { Type = (int)type, Kind = ItemKind.Real, Real = value };
        }

        public static ParameterItem OfString(string value)
        {
            return new ParameterItem { Type = (int)TalretecTypeEnum.String, Kind = ItemKind.String, Text = value };
        }

        public static ParameterItem OfSet(SetNode node)
        {
            return new ParameterItem { Type = (int)TalretecTypeEnum.Set, Kind = ItemKind.Set, Set = node };
        }

        public static ParameterItem OfArray(ArrayNode node)
        {
            return new ParameterItem { Type = (int)TalretecTypeEnum.Array, Kind = ItemKind.Array, Array = node };
        }

        public int AsInt()
        {
            switch (Kind)
            {
                case ItemKind.Integer:
                case ItemKind.Pointer:
                    return unchecked((int)Integer);
                case ItemKind.Real:
                    return (int)Real;
                default:
                    return 0;
            }
        }

        public double AsReal()
        {
            switch (Kind)
            {
                case ItemKind.Integer:
                case ItemKind.Pointer:
                    return Integer;
                case ItemKind.Real:
                    return Real;
                default:
                    return 0;
            }
        }

        public string AsString()
        {
            return Kind == ItemKind.String ? (Text ?? string.Empty) : string.Empty;
        }

        /// <summary>
        /// A copy that shares nothing with this item: nested sets and arrays are copied too.
        /// </summary>
        public ParameterItem DeepCopy()
        {
            ParameterItem copy = (ParameterItem)MemberwiseClone();
            if (Set != null)
            {
                copy.Set = Set.DeepCopy();
            }
            if (Array != null)
            {
                copy.Array = Array.DeepCopy();
            }
            return copy;
        }

        public bool Holds(object node)
        {
            return (Set != null && Set.Contains(node)) || (Array != null && Array.Contains(node));
        }

        public bool SameValue(ParameterItem other)
        {
            if (other == null || other.Kind != Kind || other.Type != Type)
            {
                return false;
            }
            switch (Kind)
            {
                case ItemKind.Real:
                    return Real.Equals(other.Real);
                case ItemKind.String:
                    return string.Equals(Text, other.Text, StringComparison.Ordinal);
                case ItemKind.Set:
                    return Set.SameContent(other.Set);
                case ItemKind.Array:
                    return Array.SameContent(other.Array);
                default:
                    return Integer == other.Integer;
            }
        }
    }

    /// <summary>
    /// The items of one parameter set, keyed by item id in the order they were first written.
    /// Several TalretecParameterSet wrappers may share one node.
    /// </summary>
    internal sealed class SetNode
    {
        public int SetId;
        public readonly Dictionary<long, ParameterItem> Items = new Dictionary<long, ParameterItem>();
        public readonly List<long> Order = new List<long>();

        public SetNode(int setId)
        {
            SetId = setId;
        }

        public ParameterItem Get(long id)
        {
            ParameterItem item;
            return Items.TryGetValue(id, out item) ? item : null;
        }

        public void Put(long id, ParameterItem item)
        {
            if (!Items.ContainsKey(id))
            {
                Order.Add(id);
            }
            Items[id] = item;
        }

        public bool Remove(long id)
        {
            if (!Items.Remove(id))
            {
                return false;
            }
            Order.Remove(id);
            return true;
        }

        public void Clear()
        {
            Items.Clear();
            Order.Clear();
        }

        public SetNode DeepCopy()
        {
            SetNode copy = new SetNode(SetId);
            foreach (long id in Order)
            {
                copy.Put(id, Items[id].DeepCopy());
            }
            return copy;
        }

        /// <summary>
        /// Whether this node is <paramref name="other"/> (a set or array node) or holds it somewhere
        /// below, so that nothing is ever stored inside itself.
        /// </summary>
        public bool Contains(object other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            foreach (ParameterItem item in Items.Values)
            {
                if (item.Holds(other))
                {
                    return true;
                }
            }
            return false;
        }

        public bool SameContent(SetNode other)
        {
            if (other == null || other.Items.Count != Items.Count)
            {
                return false;
            }
            foreach (KeyValuePair<long, ParameterItem> pair in Items)
            {
                if (!pair.Value.SameValue(other.Get(pair.Key)))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The elements of one parameter array; an element that was never written is null.
    /// </summary>
    internal sealed class ArrayNode
    {
        public readonly List<ParameterItem> Elements = new List<ParameterItem>();

        public ArrayNode(int count)
        {
            Resize(count);
        }

        public void Resize(int count)
        {
            if (count < 0)
            {
                count = 0;
            }
            if (Elements.Count > count)
            {
                Elements.RemoveRange(count, Elements.Count - count);
            }
            while (Elements.Count < count)
            {
                Elements.Add(null);
            }
        }

        public ParameterItem Get(int index)
        {
            return index >= 0 && index < Elements.Count ? Elements[index] : null;
        }

        /// <summary>
        /// Writes an element; an index past the end grows the array to hold it.
        /// </summary>
        public void Put(int index, ParameterItem item)
        {
            if (index < 0)
            {
                return;
            }
            if (index >= Elements.Count)
            {
                Resize(index + 1);
            }
            Elements[index] = item;
        }

        public ArrayNode DeepCopy()
        {
            ArrayNode copy = new ArrayNode(0);
            foreach (ParameterItem element in Elements)
            {
                copy.Elements.Add(element == null ? null : element.DeepCopy());
            }
            return copy;
        }

        public bool Contains(object other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            foreach (ParameterItem element in Elements)
            {
                if (element != null && element.Holds(other))
                {
                    return true;
                }
            }
            return false;
        }

        public bool SameContent(ArrayNode other)
        {
            if (other == null || other.Elements.Count != Elements.Count)
            {
                return false;
            }
            for (int i = 0; i < Elements.Count; i++)
            {
                ParameterItem mine = Elements[i];
                ParameterItem theirs = other.Elements[i];
                if (mine == null ? theirs != null : !mine.SameValue(theirs))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
