// Stand-in for the HslAppModule engine's native types that 013's wrappers hold as pointers.
using System.Runtime.InteropServices;

namespace HslAppModule
{
  /// <summary>A printer: name, driver, port and comment strings at offsets 4 to 16, status at 20, paper sources at 44 and 46.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 64)]
  public struct CHslPrinter
  {
    [FieldOffset(4)] public int Name;
    [FieldOffset(8)] public int Driver;
    [FieldOffset(12)] public int Port;
    [FieldOffset(16)] public int Comment;
    [FieldOffset(20)] public int Status;
    [FieldOffset(24)] public int MaxCopies;
    [FieldOffset(28)] public int IsPDF;
    [FieldOffset(32)] public int IsCollate;
    [FieldOffset(36)] public int IsVirtual;
    [FieldOffset(40)] public int VirtualIndex;
    [FieldOffset(44)] public short DefaultSource;
    [FieldOffset(46)] public short OldDefaultSource;
    [FieldOffset(48)] public short Copies;
    [FieldOffset(52)] public int IsDevModeCommitted;
  }

  /// <summary>The user's own sounds.</summary>
  public partial struct CHslUserSoundList
  {
    public uint Count;
    public int IsChanged;
  }

  /// <summary>The subject a spelling check runs on.</summary>
  public partial struct CSpellCheckSubject
  {
    public int HelpInfo;
    /// <summary>Where the check stands; below 0 when no error is left.</summary>
    public int CurState;
    public int SearchOrder;
    public int ErrorDepthType;
  }

  /// <summary>The engine's theme manager (24 bytes).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  public struct CHslThemeManager
  {
  }

  /// <summary>The engine's helper for theme shows (88 bytes).</summary>
  [StructLayout(LayoutKind.Sequential, Size = 88)]
  public partial struct CHslThemeShowHelper
  {
    public int SkinID;
    public int IsPreviewing;
    public int IsSoundPlaying;
  }

  /// <summary>The native site through which the engine scrolls a managed view.</summary>
  public struct HslViewScrollSiteProxy
  {
    /// <summary>GCHandle of the managed IHslViewScrollSiteCli the engine calls back.</summary>
    public System.IntPtr Site;
  }

  /// <summary>The native site through which the engine reports to a managed recorded show.</summary>
  public struct HslRecordShowSiteProxy
  {
  }

  /// <summary>The engine's ruler of a view.</summary>
  public partial struct IHslRuler
  {
  }

  /// <summary>The running program's engine object.</summary>
  public struct CHslApp
  {
  }

  /// <summary>The engine's sound resources: the list of built-in sounds is a vector (begin, end) at offset 24.</summary>
  [StructLayout(LayoutKind.Explicit, Size = 32)]
  public partial struct CHslSoundResource
  {
    [FieldOffset(24)] public std.gc Sounds;
  }

  /// <summary>The engine's rehearsal-timing manager.</summary>
  public partial struct IHslRehearsalManager
  {
  }

  /// <summary>An item of the engine's workspace (such as the user catalog).</summary>
  public partial struct IHslWSItem
  {
  }
}
