// Stand-in for the engine's cursors of the slide lists and the show (HslAppModule.HslThumbnailViewCursor):
// each kind maps to the nearest system cursor (the engine's own cursor images are not part of the stand-in).
using System.Windows.Input;

namespace HslAppModule
{
  public partial class HslThumbnailViewCursor
  {
    public enum CursorType
    {
      None = 0,
      Arrow = 1,
      HandFinger = 2,
      Finger = 3,
      Cat = 4,
      LaserSpot = 5,
    }

    /// <summary>The cursor of a kind: hand cursors for the drag and pointing kinds, none for the laser spot (the show draws it).</summary>
    public static Cursor GetCursor(CursorType type)
    {
      switch (type)
      {
        case CursorType.Arrow: return Cursors.Arrow;
        case CursorType.HandFinger:
        case CursorType.Finger: return Cursors.Hand;
        case CursorType.Cat: return Cursors.SizeAll;
        case CursorType.LaserSpot:
        case CursorType.None: return Cursors.None;
      }
      return Cursors.Arrow;
    }
  }
}
