// Stand-in for the presentation engine's managed face (HslAppModule): AddINParameter.
namespace HslAppModule
{
  public static class AddINParameter
  {
    public const uint SERIES_VARY_COLORS__BY_POINTS = 1;
    public const uint COLUMN_SHAPE = 2;
    public const uint EFFECT_3D_ROTAION_SET = 3;
    public const uint X_ROTATION_3D = 4;
    public const uint Y_ROTATION_3D = 5;
    public const uint RIGHT_ANGLE_AXES = 6;
    public const uint SERIES_SMOOTHED_LINE = 7;
    public const uint CHART_TYPE = 8;
  }
}
