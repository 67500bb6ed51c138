// Stand-in helper: the in-memory store behind the engine stand-ins' Set…/Get…/Is… members, so what is set can be read back.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace HwordAppModule
{
    internal static class StandInState
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> Stores = new ConditionalWeakTable<object, Dictionary<string, object>>();

        public static void Set(object owner, string key, object value)
        {
            lock (Stores)
            {
                Stores.GetOrCreateValue(owner)[key] = value;
            }
        }

        public static T Get<T>(object owner, string key)
        {
            lock (Stores)
            {
                if (Stores.TryGetValue(owner, out Dictionary<string, object> store) && store.TryGetValue(key, out object value) && value is T typed)
                {
                    return typed;
                }
                return default(T);
            }
        }
    }
}
