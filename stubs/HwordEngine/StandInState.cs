// Stand-in helper: the in-memory store behind the engine stand-ins' Set…/Get…/Is… members, so what is set can be read back.
using System;
using System.Collections;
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

        /// <summary>
        /// The value kept under <paramref name="key"/>; when none is kept, a string, array, list or
        /// dictionary is an empty one (the program loops over or reads these without a check), any
        /// other type its default.
        /// </summary>
        public static T Get<T>(object owner, string key)
        {
            lock (Stores)
            {
                if (Stores.TryGetValue(owner, out Dictionary<string, object> store) && store.TryGetValue(key, out object value) && value is T typed)
                {
                    return typed;
                }
            }
            return (T)Empty(typeof(T));
        }

        private static object Empty(Type type)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (!typeof(IEnumerable).IsAssignableFrom(type))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInterface)
            {
                type = type.IsGenericType ? typeof(List<>).MakeGenericType(type.GetGenericArguments()) : typeof(ArrayList);
            }
            return Activator.CreateInstance(type);
        }
    }
}
