// Stand-in helper: the in-memory store behind the presentation engine stand-ins' Set…/Get…/Is… members, so what is set can be read back.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace HslAppModule
{
  public static class StandInState
  {
    private static readonly ConditionalWeakTable<object, Dictionary<string, object>> Stores = new ConditionalWeakTable<object, Dictionary<string, object>>();

    /// <summary>Stores value under name and the key arguments (for example a slide index) for owner.</summary>
    public static void Set(object owner, string name, params object[] keyAndValue)
    {
      object value = keyAndValue.Length > 0 ? keyAndValue[keyAndValue.Length - 1] : null;
      string key = Key(name, keyAndValue, keyAndValue.Length - 1);
      lock (Stores)
        Stores.GetOrCreateValue(owner)[key] = value;
    }

    /// <summary>
    /// The value last stored under name and the same key arguments, else default(T); for a string,
    /// array, list or dictionary an empty one, since the program's code reads such answers without
    /// a check (GetOr with a null fallback keeps null where a caller takes it as "none").
    /// </summary>
    public static T Get<T>(object owner, string name, params object[] keys)
    {
      string key = Key(name, keys, keys.Length);
      lock (Stores)
      {
        if (Stores.TryGetValue(owner, out Dictionary<string, object> store) && store.TryGetValue(key, out object value) && value is T typed)
          return typed;
        return Empty<T>();
      }
    }

    /// <summary>An empty string, array, List (also for IList, ICollection, IEnumerable) or Dictionary (also for IDictionary); default(T) for any other type.</summary>
    private static T Empty<T>()
    {
      Type type = typeof(T);
      if (type == typeof(string))
        return (T)(object)string.Empty;
      if (type.IsArray)
        return (T)(object)Array.CreateInstance(type.GetElementType(), 0);
      Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
      if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(ICollection<>) || definition == typeof(IEnumerable<>))
        return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
      if (definition == typeof(Dictionary<,>) || definition == typeof(IDictionary<,>))
        return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(type.GetGenericArguments()));
      return default(T);
    }

    /// <summary>Like Get, but gives fallback when nothing has been stored.</summary>
    public static T GetOr<T>(object owner, string name, T fallback, params object[] keys)
    {
      string key = Key(name, keys, keys.Length);
      lock (Stores)
      {
        if (Stores.TryGetValue(owner, out Dictionary<string, object> store) && store.TryGetValue(key, out object value) && value is T typed)
          return typed;
        return fallback;
      }
    }

    private static string Key(string name, object[] args, int count)
    {
      if (count <= 0)
        return name;
      StringBuilder sb = new StringBuilder(name);
      for (int i = 0; i < count; i++)
        sb.Append('|').Append(args[i]);
      return sb.ToString();
    }
  }
}
