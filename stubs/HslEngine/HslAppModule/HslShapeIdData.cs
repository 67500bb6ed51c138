// Stand-in for the presentation engine's managed face (HslAppModule): HslShapeIdData.
namespace HslAppModule
{
  public partial class HslShapeIdData
  {
    public bool IsInk { get; set; }
    public bool IsSelected { get; set; }
    public System.Collections.Generic.List<HslShapeIdData> child { get; set; }
    public uint shapeID { get; set; }
  }
}
