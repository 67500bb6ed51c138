/*
 * Points the HwordWorkspaceViewActor base at the workspace id IDC_WORKSPACE_ObjectPropertyDlg and
 * adds nothing else.
 */
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class ObjectPropertyDlgActor : HwordWorkspaceViewActor
    {
        public ObjectPropertyDlgActor()
        {
            WorkspaceId = "IDC_WORKSPACE_ObjectPropertyDlg";
        }
    }
}
