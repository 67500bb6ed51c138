// Stand-in for the presentation engine's managed face (HslAppModule): PresetGradientIndex.
namespace HslAppModule
{
  public enum PresetGradientIndex
  {
    PGI_Preset = 0,
    PGI_Customize = 1,
  }
}
