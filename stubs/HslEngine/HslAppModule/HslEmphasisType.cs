// Stand-in for the presentation engine's managed face (HslAppModule): HslEmphasisType.
namespace HslAppModule
{
  public static class HslEmphasisType
  {
    public const uint eEmphasisType_Complementary2Color2 = 1;
    public const uint eEmphasisType_Transparency = 2;
    public const uint eEmphasisType_Grow = 3;
    public const uint eEmphasisType_HorizontalLine = 4;
    public const uint eEmphasisType_VerticalLine = 5;
    public const uint eEmphasisType_Rotation = 6;
    public const uint eEmphasisType_Rainbow = 7;
    public const uint eEmphasisType_RainbowLine = 8;
    public const uint eEmphasisType_TransparencyLine = 9;
    public const uint eEmphasisType_GrowLine = 10;
    public const uint eEmphasisType_HorizentalFillLine = 11;
    public const uint eEmphasisType_VerticalFillLine = 12;
    public const uint eEmphasisType_RotationLine = 13;
  }
}
