// Stand-in for the presentation engine's managed face (HslAppModule): HslThumbnailViewCursor.
namespace HslAppModule
{
  public partial class HslThumbnailViewCursor
  {
    public static System.Windows.Input.Cursor GetCursor(object p0) { return StandInState.Get<System.Windows.Input.Cursor>(typeof(HslThumbnailViewCursor), "Cursor", p0); }
    public enum CursorType
    {
      HandFinger = 0,
    }
  }
}
