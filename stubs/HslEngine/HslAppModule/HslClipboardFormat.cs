// Stand-in for the presentation engine's managed face (HslAppModule): HslClipboardFormat.
namespace HslAppModule
{
  public partial class HslClipboardFormat
  {
    public static uint GetClipboardFormat(object hnsFormat) { return StandInState.Get<uint>(typeof(HslClipboardFormat), "ClipboardFormat", hnsFormat); }
  }
}
