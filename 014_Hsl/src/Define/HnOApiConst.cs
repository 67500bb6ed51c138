namespace Hsl.Define
{
  /// <summary>
  /// Bounds of the action set and item ids that the program defines for itself (HslActSetID).
  /// The app-only set ids run from 16384 to 20479, with the general document sets the 4096 below
  /// (12288 to 16383); action item ids run from 28672 to 32767.
  /// </summary>
  public static class HnOApiConst
  {
    public const int HW_ACTION_SETID_BEGIN = 16384;
    public const int HW_ACTION_SETID_END = 20479;
    public const int HW_ACTION_ITEMID_BEGIN = 28672;
    public const int HW_ACTION_ITEMID_END = 32767;
  }
}
