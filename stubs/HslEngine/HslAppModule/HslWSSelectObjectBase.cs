// Stand-in for the presentation engine's managed face (HslAppModule): HslWSSelectObjectBase.
namespace HslAppModule
{
  public partial class HslWSSelectObjectBase
  {
    public HslWSSelectObjectBase(object p0) { }
    public void ChangeShapeName(object shapeID, object isInk, string caption) { }
    public System.Collections.Generic.List<HslShapeIdData> GetAllShapeId() { return StandInState.Get<System.Collections.Generic.List<HslShapeIdData>>(this, "AllShapeId"); }
    public bool GetShapeDataByID(object shapeID, object isInk, ref string strCaption, ref bool isCheck, ref bool isLock) { return StandInState.Get<bool>(this, "ShapeDataByID", shapeID, isInk); }
    public bool IsAllShapeHidden() { return StandInState.Get<bool>(this, "AllShapeHidden"); }
    public void SetShapeSelect(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<uint, bool>> shapeID, bool p1) { StandInState.Set(this, "ShapeSelect", shapeID, p1); }
    public void ToggleAllShapeHidden(bool @value) { }
    public void ToggleSelectLock(object shapeID, object isInk) { }
    public void ToggleVisible(object shapeID, object isInk) { }
  }
}
