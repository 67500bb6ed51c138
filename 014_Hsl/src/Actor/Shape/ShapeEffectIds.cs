namespace Hsl.Actor.Shape
{
  // Ids of the shape position/size and picture parameter sets, and the preset numbers of the
  // shadow, bevel, glow, reflection, 3-D rotation and soft edge galleries.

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
    public const int Type1 = 1;
    public const int Type2 = 2;
    public const int Type3 = 3;
    public const int Type4 = 4;
    public const int Type5 = 5;
  }

  public static class ShadowType
  {
    public const int Outer = 1;
  }

  public static class ShapeBevelBasic
  {
    public const int RoundType = 1;
    public const int SlopeType = 2;
    public const int RibType = 3;
    public const int DownType = 4;
    public const int CompetitionType = 5;
  }

  public static class ShapeBevelType
  {
    public const int Basic = 1;
  }

  public static class ShapeGlowBasic
  {
    public const int Type1 = 1;
    public const int Type2 = 2;
    public const int Type3 = 3;
    public const int Type4 = 4;
    public const int Type5 = 5;
  }

  public static class ShapeGlowType
  {
    public const int Basic = 1;
  }

  public static class ShapeReflectionBasic
  {
    public const int TouchType = 1;
    public const int ClosetouchType = 2;
    public const int CloseType = 3;
    public const int SoftType = 4;
    public const int HalfType = 5;
  }

  public static class ShapeReflectionType
  {
    public const int Basic = 1;
  }

  public static class ShapeRotation3DParallel
  {
    public const int ZType = 1;
    public const int ChoiceXType = 2;
    public const int ChoiceYType = 3;
    public const int ChoiceZType = 4;
    public const int FluidType = 5;
  }

  public static class ShapeRotation3DType
  {
    public const int ParallelType = 1;
  }

  public static class ShapeSoftEdgeBasic
  {
    public const int Type1 = 1;
    public const int Type2 = 2;
    public const int Type3 = 3;
    public const int Type4 = 4;
    public const int Type5 = 5;
  }

  public static class ShapeSoftEdgeType
  {
    public const int Basic = 1;
  }
}

