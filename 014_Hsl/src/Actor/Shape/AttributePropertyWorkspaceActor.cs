/*
 * Its constructor binds the workspace-view actor to the IDC_AttributeProperty workspace id.
 */
using Talretec.Controls;

namespace Hsl.Actor.Shape {
  class AttributePropertyWorkspaceActor : HslWorkspaceViewActor {
    public AttributePropertyWorkspaceActor() : base() {
      WorkspaceId = "IDC_AttributeProperty";
    }
  }
}
