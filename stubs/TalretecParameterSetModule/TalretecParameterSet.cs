// Managed parameter set: the typed property bag that dialogs, actors and the engine stand-ins pass values through.
using System;

namespace TalretecParameterSetModule
{
    /// <summary>
    /// A set of typed items addressed by item id, carrying a set id. Each item keeps the type code
    /// the caller gave and its value; nested sets and arrays are items too.
    /// </summary>
    /// <remarks>
    /// A set object is a handle on shared contents. SetItemSet stores the contents of the given set,
    /// not a snapshot, so writes made through that handle afterwards show in the parent, and
    /// GetItemSet returns a handle on the stored contents. Dispose releases only the handle: the
    /// contents stay wherever they are stored, and the disposed handle then reads as an empty set.
    /// Clone gives an independent deep copy.
    /// </remarks>
    public class TalretecParameterSet : IDisposable
    {
        /// <summary>
        /// Type code that the word processor's dialogs pass for their integer items.
        /// </summary>
        public const int HWORDPARAM = (int)TalretecTypeEnum.Int;

        /// <summary>
        /// Value types named by the engine's own sets.
        /// </summary>
        public enum eTalretecValType
        {
            eTalretecValueU1 = TalretecTypeEnum.UInt8,
            eTalretecValueU4 = TalretecTypeEnum.UInt
        }

        /// <summary>
        /// Vertical position of text: on the baseline, raised (superscript) or lowered (subscript).
        /// </summary>
        public enum VerticalType
        {
            VTDS_BASELINE = 0,
            VTDS_SUP = 1,
            VTDS_SUB = 2
        }

        private SetNode node;

        public TalretecParameterSet()
            : this(0)
        {
        }

        public TalretecParameterSet(int setId)
        {
            node = new SetNode(setId);
        }

        public TalretecParameterSet(uint setId)
            : this(unchecked((int)setId))
        {
        }

        internal TalretecParameterSet(SetNode node)
        {
            this.node = node;
        }

        internal SetNode Node
        {
            get { return node; }
        }

        public int GetSetID()
        {
            return node.SetId;
        }

        public bool ItemExist(long id)
        {
            return node.Items.ContainsKey(id);
        }

        /// <summary>
        /// The type code the item was written with, or ItemType.ITEM_TYPE_INVALID when it is absent.
        /// </summary>
        public int GetItemType(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? ItemType.ITEM_TYPE_INVALID : item.Type;
        }

        public int GetItemCount()
        {
            return node.Items.Count;
        }

        public int GetCount()
        {
            return node.Items.Count;
        }

        public void RemoveItem(long id)
        {
            node.Remove(id);
        }

        /// <summary>
        /// Empties the set and gives it <paramref name="setId"/>, as a freshly created set.
        /// </summary>
        public void RemoveAll(int setId)
        {
            node.Clear();
            node.SetId = setId;
        }

        public void SetInt(long id, int value)
        {
            SetInt(id, (long)TalretecTypeEnum.Int, value);
        }

        public void SetInt(long id, long type, int value)
        {
            node.Put(id, ParameterItem.OfInteger(type, value));
        }

        public void SetUInt(long id, int value)
        {
            SetUInt(id, (long)TalretecTypeEnum.UInt, value);
        }

        public void SetUInt(long id, uint value)
        {
            SetUInt(id, (long)TalretecTypeEnum.UInt, value);
        }

        public void SetUInt(long id, long type, int value)
        {
            node.Put(id, ParameterItem.OfInteger(type, unchecked((uint)value)));
        }

        public void SetUInt(long id, long type, uint value)
        {
            node.Put(id, ParameterItem.OfInteger(type, value));
        }

        public void SetFloat(long id, float value)
        {
            SetFloat(id, (long)TalretecTypeEnum.Float, value);
        }

        public void SetFloat(long id, long type, float value)
        {
            node.Put(id, ParameterItem.OfReal(type, value));
        }

        /// <summary>
        /// The same, for callers that pass the type code as a float.
        /// </summary>
        public void SetFloat(long id, float type, float value)
        {
            SetFloat(id, (long)type, value);
        }

        public void SetDouble(long id, double value)
        {
            SetDouble(id, (long)TalretecTypeEnum.Double, value);
        }

        public void SetDouble(long id, long type, double value)
        {
            node.Put(id, ParameterItem.OfReal(type, value));
        }

        public void SetString(long id, string value)
        {
            node.Put(id, ParameterItem.OfString(value));
        }

        public void SetPointer(long id, long type, IntPtr value)
        {
            node.Put(id, ParameterItem.OfInteger(type, value.ToInt64(), ItemKind.Pointer));
        }

        /// <summary>
        /// Stores the contents of <paramref name="set"/> under <paramref name="id"/>; a null set,
        /// or one that holds this set, removes nothing and stores nothing.
        /// </summary>
        public void SetItemSet(long id, TalretecParameterSet set)
        {
            if (set == null || set.node.Contains(node))
            {
                return;
            }
            node.Put(id, ParameterItem.OfSet(set.node));
        }

        public void SetItemArray(long id, TalretecParameterArray array)
        {
            if (array == null || array.Node.Contains(node))
            {
                return;
            }
            node.Put(id, ParameterItem.OfArray(array.Node));
        }

        /// <summary>
        /// Integer value of the item, 0 when it is absent or holds no number.
        /// </summary>
        public int GetInt(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? 0 : item.AsInt();
        }

        /// <summary>
        /// Unsigned value of the item with its bits returned as an int, 0 when it is absent.
        /// </summary>
        public int GetUInt(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? 0 : item.AsInt();
        }

        public float GetFloat(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? 0f : (float)item.AsReal();
        }

        public double GetDouble(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? 0d : item.AsReal();
        }

        /// <summary>
        /// Text of the item, an empty string when it is absent or holds no text.
        /// </summary>
        public string GetString(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null ? string.Empty : item.AsString();
        }

        /// <summary>
        /// A handle on the nested set stored under <paramref name="id"/>, null when there is none.
        /// </summary>
        public TalretecParameterSet GetItemSet(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null || item.Set == null ? null : new TalretecParameterSet(item.Set);
        }

        public TalretecParameterArray GetItemArray(long id)
        {
            ParameterItem item = node.Get(id);
            return item == null || item.Array == null ? null : new TalretecParameterArray(item.Array);
        }

        /// <summary>
        /// Makes <paramref name="target"/> an independent copy of this set: the same set id and
        /// items, nested sets and arrays copied too.
        /// </summary>
        public void Clone(TalretecParameterSet target)
        {
            if (target == null || ReferenceEquals(target.node, node))
            {
                return;
            }
            SetNode copy = node.DeepCopy();
            target.node.Clear();
            target.node.SetId = copy.SetId;
            foreach (long id in copy.Order)
            {
                target.node.Put(id, copy.Items[id]);
            }
        }

        /// <summary>
        /// Copies every item of <paramref name="source"/> into this set, replacing items with the
        /// same id; where both hold a nested set under one id, the two are merged item by item.
        /// </summary>
        public void Merge(TalretecParameterSet source)
        {
            if (source == null)
            {
                return;
            }
            MergeNodes(node, source.node);
        }

        private static void MergeNodes(SetNode into, SetNode from)
        {
            if (ReferenceEquals(into, from))
            {
                return;
            }
            foreach (long id in from.Order)
            {
                ParameterItem incoming = from.Items[id];
                ParameterItem existing = into.Get(id);
                if (existing != null && existing.Set != null && incoming.Set != null)
                {
                    MergeNodes(existing.Set, incoming.Set);
                }
                else
                {
                    into.Put(id, incoming.DeepCopy());
                }
            }
        }

        /// <summary>
        /// Keeps in this set only what differs from <paramref name="other"/>: an item equal in type
        /// and value to the other's is removed, and a nested set keeps only its own differences
        /// (it is removed when none are left).
        /// </summary>
        public void GetDifference(TalretecParameterSet other)
        {
            if (other == null)
            {
                return;
            }
            DifferenceNodes(node, other.node);
        }

        private static void DifferenceNodes(SetNode mine, SetNode theirs)
        {
            foreach (long id in mine.Order.ToArray())
            {
                ParameterItem item = mine.Items[id];
                ParameterItem other = theirs.Get(id);
                if (other == null)
                {
                    continue;
                }
                if (item.Set != null && other.Set != null && !ReferenceEquals(item.Set, other.Set))
                {
                    DifferenceNodes(item.Set, other.Set);
                    if (item.Set.Items.Count == 0)
                    {
                        mine.Remove(id);
                    }
                }
                else if (item.SameValue(other))
                {
                    mine.Remove(id);
                }
            }
        }

        /// <summary>
        /// Puts into <paramref name="target"/>, under <paramref name="targetId"/>, an independent
        /// copy of this set's item <paramref name="id"/> with its type code; nothing happens when the
        /// item is absent.
        /// </summary>
        public void CopyItem(long id, TalretecParameterSet target, long targetId)
        {
            ParameterItem item = node.Get(id);
            if (item == null || target == null)
            {
                return;
            }
            target.node.Put(targetId, item.DeepCopy());
        }

        /// <summary>
        /// The engine's native object behind the set: IntPtr.Zero, as this managed set has none.
        /// </summary>
        public IntPtr GetNative()
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Releases this handle. The contents stay with any set or array that stores them; the
        /// handle itself reads as an empty set afterwards.
        /// </summary>
        public void Dispose()
        {
            node = new SetNode(node.SetId);
        }
    }
}
