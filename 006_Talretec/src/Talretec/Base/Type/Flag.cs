using System.Collections.Generic;

namespace Talretec.Base.Type
{
    /// <summary>
    /// A set of on/off flags keyed by an enum value; a flag that was never set reads as false.
    /// </summary>
    public sealed class Flag<T>
    {
        private readonly HashSet<T> set = new HashSet<T>();

        private Flag() { }

        public static Flag<T> Create(params T[] flags)
        {
            Flag<T> flag = new Flag<T>();
            foreach (T item in flags)
                flag[item] = true;

            return flag;
        }

        public bool this[T key]
        {
            get { return set.Contains(key); }
            set
            {
                if (value)
                    set.Add(key);
                else
                    set.Remove(key);
            }
        }
    }
}
