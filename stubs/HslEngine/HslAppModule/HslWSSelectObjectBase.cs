// Stand-in for the presentation engine's managed face (HslAppModule): HslWSSelectObjectBase, the
// selection pane's view of the frame's objects (HslWorkspaceManager.GetSelectObjectBase): the
// working slide's objects, each with its name, hidden and locked flags, and the selected one.
using System.Collections.Generic;

namespace HslAppModule
{
  public partial class HslWSSelectObjectBase
  {
    private readonly HslFrameProxy m_Frame;
    public HslWSSelectObjectBase(object frame) { m_Frame = frame as HslFrameProxy; }
    public void ChangeShapeName(object shapeID, object isInk, string caption) { if (Exists(shapeID)) StandInState.Set(m_Frame, "ShapeName", Slide, shapeID, caption); }

    /// <summary>The working slide's objects in the order they were inserted (the pane shows the last on top), the selected one marked; there are no groups or ink.</summary>
    public List<HslShapeIdData> GetAllShapeId()
    {
      List<HslShapeIdData> shapes = new List<HslShapeIdData>();
      for (uint shapeID = 1; m_Frame != null && shapeID <= m_Frame.GetWorkingObjects().Count; shapeID++)
        shapes.Add(new HslShapeIdData { shapeID = shapeID, IsSelected = shapeID == m_Frame.GetSelectedShape().Value });
      return shapes;
    }

    /// <summary>An object's name (its kind and shape id until renamed), whether it is hidden (isCheck) and whether locked; false for an id the working slide lacks.</summary>
    public bool GetShapeDataByID(object shapeID, object isInk, ref string strCaption, ref bool isCheck, ref bool isLock)
    {
      if (!Exists(shapeID))
        return false;
      int type = m_Frame.GetWorkingObjects()[System.Convert.ToInt32(shapeID) - 1];
      string kind = type == HslActionManager.ObjectPicture ? "Picture" : type == HslActionManager.ObjectTextBox ? "TextBox" : "Shape";
      strCaption = StandInState.GetOr(m_Frame, "ShapeName", kind + " " + shapeID, Slide, shapeID);
      isCheck = IsHidden(shapeID);
      isLock = StandInState.Get<bool>(m_Frame, "ShapeLocked", Slide, shapeID);
      return true;
    }

    public bool IsAllShapeHidden()
    {
      List<HslShapeIdData> shapes = GetAllShapeId();
      return shapes.Count > 0 && shapes.TrueForAll(shape => IsHidden(shape.shapeID));
    }

    /// <summary>The pane's pick: the first picked object becomes the selection (the stand-in selects one object), none for an empty pick.</summary>
    public void SetShapeSelect(List<KeyValuePair<uint, bool>> shapeID, bool p1) { if (m_Frame != null) m_Frame.SelectShape(shapeID != null && shapeID.Count > 0 ? shapeID[0].Key : 0); }

    /// <summary>The pane's header check (checked while no object is hidden): every object shown when it is checked, hidden when not.</summary>
    public void ToggleAllShapeHidden(bool @value)
    {
      foreach (HslShapeIdData shape in GetAllShapeId())
        StandInState.Set(m_Frame, "ShapeHidden", Slide, shape.shapeID, !@value);
    }

    public void ToggleSelectLock(object shapeID, object isInk) { if (Exists(shapeID)) StandInState.Set(m_Frame, "ShapeLocked", Slide, shapeID, !StandInState.Get<bool>(m_Frame, "ShapeLocked", Slide, shapeID)); }
    public void ToggleVisible(object shapeID, object isInk) { if (Exists(shapeID)) StandInState.Set(m_Frame, "ShapeHidden", Slide, shapeID, !IsHidden(shapeID)); }

    /// <summary>The working slide's GUID, which with the shape id keys an object's name and flags.</summary>
    private string Slide { get { return m_Frame.GetSelectedShape().Key; } }
    private bool Exists(object shapeID) { return m_Frame != null && System.Convert.ToInt64(shapeID) >= 1 && System.Convert.ToInt64(shapeID) <= m_Frame.GetWorkingObjects().Count; }
    private bool IsHidden(object shapeID) { return StandInState.Get<bool>(m_Frame, "ShapeHidden", Slide, shapeID); }
  }
}
