// Stand-in for the presentation engine's managed face (HslAppModule): ART.
namespace HslAppModule
{
  public static class ART
  {
    public const uint Type = 1;
    public const uint Transparency_Percent = 2;
    public const uint Marker_Size = 3;
    public const uint Paint_BrushSize = 4;
    public const uint Intensity = 5;
    public const uint Poster_Frequency = 6;
    public const uint Backlit_Blur = 7;
    public const uint PaintPatch_GridSize = 8;
    public const uint PaintPatch_Blur = 9;
    public const uint FilmGrain_Size = 10;
    public const uint Glow_Scaling = 11;
    public const uint EdgeDetails_Detail = 12;
    public const uint PlasticWrap_Smoothness = 13;
    public const uint CrissCrossetching_Distance = 14;
    public const uint CrissCrossetching_Angle = 15;
    public const uint PencilSketch_PrintFrequency = 16;
    public const uint WaterColor_Radius = 17;
    public const uint WaterColor_BrushSize = 18;
    public const uint PenciSketch_BrushSize = 19;
    public const uint Pastels_Softness = 20;
    public const uint Pastels_Warmth = 21;
  }
}
