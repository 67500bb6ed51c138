// Stand-in for the engine's base paths: where themes and icons lie and where temporary copies are made (under the user's temp folder).
using System;
using System.IO;

namespace HslAppModule
{
  public partial class HslBasePath
  {
    /// <summary>Kinds of base folder.</summary>
    public const int TYPE_THEME = 1;

    /// <summary>The folder of the kind (TYPE_THEME: the program's theme folder), ending in a separator.</summary>
    public static string GetFilePath(int type)
    {
      string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Talretec", "HShow");
      switch (type)
      {
        case TYPE_THEME:
          return Path.Combine(root, "Theme") + Path.DirectorySeparatorChar;
        default:
          return root + Path.DirectorySeparatorChar;
      }
    }

    /// <summary>The icon file of a resource, or null when the stand-in has none.</summary>
    public static string GetIconFilePath(int resourceType, int resource)
    {
      return StandInState.Get<string>(typeof(HslBasePath), "IconFilePath", resourceType, resource);
    }

    /// <summary>
    /// A new, unused file name in the temp folder: prefix, a number (index when non-zero, else the
    /// first free one) and extension (with or without its dot). The file is not created.
    /// </summary>
    public static string HslMakePathTemp(string prefix, uint index, string extension)
    {
      string ext = string.IsNullOrEmpty(extension) ? string.Empty : (extension.StartsWith(".") ? extension : "." + extension);
      string dir = Path.GetTempPath();
      uint n = index == 0 ? 1u : index;
      string path;
      do
      {
        path = Path.Combine(dir, string.Format("{0}{1:X4}{2}", prefix, n++, ext));
      }
      while (File.Exists(path) && n != 0);
      return path;
    }

    public static string HslMakePathTemp(string prefix, int index, string extension)
    {
      return HslMakePathTemp(prefix, (uint)Math.Max(index, 0), extension);
    }
  }

  /// <summary>Base folder kinds under the names the design updaters use.</summary>
  public static class EBasePath
  {
    public const int SlideThemePath = HslBasePath.TYPE_THEME;
  }
}
