// Stand-in for the presentation engine's managed face (HslAppModule): ArtType.
namespace HslAppModule
{
  public static class ArtType
  {
    public const int BACKLIT = 1;
    public const int MARKER = 2;
    public const int PAINT_BRUSH = 3;
    public const int POSTER_EDGES = 4;
    public const int PATCH_WORKING = 5;
    public const int FILM_GRAIN = 6;
    public const int GLOW = 7;
    public const int EDGE_DETAILS = 8;
    public const int PLASTIC_WRAP = 9;
    public const int CRISSCROSS_ETCHING = 10;
    public const int PENCIL_SKETCH = 11;
    public const int WATER_COLOR = 12;
    public const int COLORED_PENCIL = 13;
    public const int PASTELS = 14;
  }
}
