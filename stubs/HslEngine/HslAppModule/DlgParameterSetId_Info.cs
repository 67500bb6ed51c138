// Stand-in for the presentation engine's managed face (HslAppModule): DlgParameterSetId_Info.
namespace HslAppModule
{
  public static class DlgParameterSetId_Info
  {
    public const int SlideShowIDCount = 1;
    public const int SlideShowName = 2;
    public const int SlideShowIDs = 3;
  }
}
