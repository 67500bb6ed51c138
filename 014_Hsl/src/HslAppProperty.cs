using Hsl.Define;
using System;
using System.Collections.Generic;

namespace Hsl
{
  /// <summary>
  /// Values the program keeps for the whole session and shares between frames and dialogs: the
  /// last used colours, recent addresses and lists, dialog choices and the header/footer date
  /// formats. The engine gets it as its property site.
  /// </summary>
  public sealed class HslAppProperty : IDisposable
  {
    private Dictionary<int, object> properties = new Dictionary<int, object>();
    private bool disposed;

    /// <summary>
    /// The stored value, else the property's default: false for the on/off choices, 0 for the table
    /// border style, a new empty list for the recent lists, and null for anything else.
    /// </summary>
    public object GetProperty(HslDef.HslFrameProperty id)
    {
      object value;
      if (properties.TryGetValue((int)id, out value))
        return value;

      switch (id)
      {
        case HslDef.HslFrameProperty.HSL_PROPERTY_INIT_SEARCH_KEYWORD:
        case HslDef.HslFrameProperty.HSL_PROPERTY_PREVIEW_ANIMATION:
        case HslDef.HslFrameProperty.HSL_PROPERTY_CONTINUEAPPLY_ANIMATION_ETC:
          return false;
        case HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE:
          return 0;
        case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_EMAIL_LIST:
        case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_WEB_LIST:
        case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_FILE_LIST:
        case HslDef.HslFrameProperty.HSL_PROPERTY_RECENT_PROGRAM_LIST:
          List<string> list = new List<string>();
          properties[(int)id] = list;
          return list;
      }
      return null;
    }

    /// <summary>The value stored under a numeric id (for example a date format's locale), or null.</summary>
    public object GetProperty(int id)
    {
      if (Enum.IsDefined(typeof(HslDef.HslFrameProperty), id))
        return GetProperty((HslDef.HslFrameProperty)id);
      object value;
      return properties.TryGetValue(id, out value) ? value : null;
    }

    public void SetProperty(HslDef.HslFrameProperty id, object value)
    {
      SetProperty((int)id, value);
    }

    /// <summary>Stores value; null removes the entry, so the default applies again.</summary>
    public void SetProperty(int id, object value)
    {
      if (value == null)
        properties.Remove(id);
      else
        properties[id] = value;
    }

    public void Dispose()
    {
      if (disposed)
        return;
      properties.Clear();
      disposed = true;
    }
  }
}
