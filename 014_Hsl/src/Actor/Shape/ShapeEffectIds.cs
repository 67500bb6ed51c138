namespace Hsl.Actor.Shape
{
  // Ids of the shape position/size and picture parameter sets, and the preset numbers of the
  // shadow, bevel, glow, reflection, 3-D rotation and soft edge galleries: the group and places
  // of the zone headers' five presets in their galleries' lists (the lists' first group, as their
  // actors number it by id, and its first five items, which the header updaters check as
  // IDC_Effect1 to 5).

  public static class ObjectPropertyParam
  {
    public enum Id
    {
      PositionX = 0,
      PositionXInverted = 1,
      PositionY = 2,
      PositionYInverted = 3,
      WidthRatio = 4,
      HeightRatio = 5,
      IsRelativeOriginalSize = 6,
    }
    public enum Level
    {
      Position = 0,
    }
  }

  public static class PictureParam
  {
    public enum Id
    {
      PublicImagePathList = 0,
      IsInclude = 1,
    }
    public enum Level
    {
      Picture = 0,
    }
  }

  public static class ShadowOuter
  {
    public const int Type1 = 0;
    public const int Type2 = 1;
    public const int Type3 = 2;
    public const int Type4 = 3;
    public const int Type5 = 4;
  }

  public static class ShadowType
  {
    public const int Outer = 0;
  }

  public static class ShapeBevelBasic
  {
    public const int RoundType = 0;
    public const int SlopeType = 1;
    public const int RibType = 2;
    public const int DownType = 3;
    public const int CompetitionType = 4;
  }

  public static class ShapeBevelType
  {
    public const int Basic = 0;
  }

  public static class ShapeGlowBasic
  {
    public const int Type1 = 0;
    public const int Type2 = 1;
    public const int Type3 = 2;
    public const int Type4 = 3;
    public const int Type5 = 4;
  }

  public static class ShapeGlowType
  {
    public const int Basic = 0;
  }

  public static class ShapeReflectionBasic
  {
    public const int TouchType = 0;
    public const int ClosetouchType = 1;
    public const int CloseType = 2;
    public const int SoftType = 3;
    public const int HalfType = 4;
  }

  public static class ShapeReflectionType
  {
    public const int Basic = 0;
  }

  public static class ShapeRotation3DParallel
  {
    public const int ZType = 0;
    public const int ChoiceXType = 1;
    public const int ChoiceYType = 2;
    public const int ChoiceZType = 3;
    public const int FluidType = 4;
  }

  public static class ShapeRotation3DType
  {
    public const int ParallelType = 0;
  }

  public static class ShapeSoftEdgeBasic
  {
    public const int Type1 = 0;
    public const int Type2 = 1;
    public const int Type3 = 2;
    public const int Type4 = 3;
    public const int Type5 = 4;
  }

  public static class ShapeSoftEdgeType
  {
    public const int Basic = 0;
  }
}

