// Stand-in for the presentation engine's managed face (HslAppModule): ColumnShapeType.
namespace HslAppModule
{
  public static class ColumnShapeType
  {
    public const int Block = 1;
    public const int Cylinder = 2;
    public const int HorzCylinder = 3;
    public const int Pyramid = 4;
    public const int Cone = 5;
    public const int HorzCone = 6;
  }
}
