using System;
using System.IO;
using System.Linq;

namespace Hsl.Util
{
  /// <summary>
  /// Tells file kinds apart by their names: the presentation formats the program opens and saves,
  /// the older ones it warns about, show files, themes, the media it inserts, and the temporary,
  /// auto-saved and backup copies it makes itself.
  /// </summary>
  public static class HslPathUtil
  {
    private static readonly string[] PresentationExtensions = { "show", "hsdt", "hpt", "pptx", "pptm", "ppt", "ppsx", "ppsm", "pps", "potx", "potm", "pot", "odp" };
    private static readonly string[] OldExtensions = { "hpt", "ppt", "pps", "pot", "odp" };
    private static readonly string[] FontEmbeddingExtensions = { "show", "hsdt", "pptx", "pptm", "ppsx", "ppsm", "potx", "potm" };
    private static readonly string[] ImageExtensions = { "bmp", "dib", "jpg", "jpeg", "jpe", "jfif", "png", "gif", "tif", "tiff", "wmf", "emf", "ico" };
    private static readonly string[] MovieExtensions = { "mp4", "m4v", "avi", "wmv", "asf", "mpg", "mpeg", "mov", "mkv" };
    private static readonly string[] SoundExtensions = { "wav", "mp3", "wma", "mid", "midi", "aac", "m4a", "ogg", "aif", "aiff" };

    /// <summary>Prefix of the temporary copies the program makes (HslBasePath.HslMakePathTemp("~X", …)).</summary>
    private const string TempPrefix = "~X";

    /// <summary>The extension without its dot, lower case; empty for none or a null path.</summary>
    private static string Extension(string filePath)
    {
      if (string.IsNullOrEmpty(filePath))
        return string.Empty;
      string ext = Path.GetExtension(filePath);
      return string.IsNullOrEmpty(ext) ? string.Empty : ext.Substring(1).ToLowerInvariant();
    }

    private static bool Is(string filePath, params string[] extensions)
    {
      return extensions.Contains(Extension(filePath));
    }

    public static bool IsSupportPresentationFileType(string filePath) { return Is(filePath, PresentationExtensions); }
    public static bool IsDocumentFileFormat(string filePath) { return Is(filePath, PresentationExtensions); }
    public static bool IsOldFileType(string filePath) { return Is(filePath, OldExtensions); }
    public static bool IsHptFile(string filePath) { return Is(filePath, "hpt"); }
    public static bool IsPowerPoint2003File(string filePath) { return Is(filePath, "ppt", "pps", "pot"); }
    public static bool IsOdpFile(string filePath) { return Is(filePath, "odp"); }
    public static bool IsPowerPointShowFile(string filePath) { return Is(filePath, "ppsx", "ppsm"); }
    public static bool IsOldPowerPointShowFile(string filePath) { return Is(filePath, "pps"); }
    public static bool IsThemeFile(string filePath) { return Is(filePath, "thmx"); }
    public static bool IsEnableFontEmbeddingFile(string filePath) { return Is(filePath, FontEmbeddingExtensions); }
    public static bool IsImageFileType(string filePath) { return Is(filePath, ImageExtensions); }
    public static bool IsMovieFileType(string filePath) { return Is(filePath, MovieExtensions); }
    public static bool IsSoundFileType(string filePath) { return Is(filePath, SoundExtensions); }

    /// <summary>A temporary copy the program made to preview or show a file (its name starts with ~X).</summary>
    public static bool IsSlideFilePrev(string filePath)
    {
      return !string.IsNullOrEmpty(filePath) && Path.GetFileName(filePath).StartsWith(TempPrefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>An auto-saved copy (.asv), and one of the 7.x versions (.as$).</summary>
    public static bool IsAutoSaveFile(string filePath) { return Is(filePath, "asv"); }
    public static bool IsAutoSaveFile7x(string filePath) { return Is(filePath, "as$"); }

    /// <summary>A backup copy (.bak), and one of the 7.x versions (.bk$).</summary>
    public static bool IsBackupFile(string filePath) { return Is(filePath, "bak"); }
    public static bool IsBackupFile7x(string filePath) { return Is(filePath, "bk$"); }
  }
}
