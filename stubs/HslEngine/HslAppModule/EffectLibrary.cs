// Stand-in for the presentation engine's managed face (HslAppModule): EffectLibrary.
namespace HslAppModule
{
  public static class EffectLibrary
  {
    public const int Library_None = 1;
    public const int Library_Marker = 2;
    public const int Library_ChalkSketch = 3;
    public const int Library_GlowDiffused = 4;
    public const int Library_PencilSketch = 5;
  }
}
