/*
 * Binds HslWorkspaceViewActor to the IDC_ObjectProperty workspace. Its OnSelectTab override puts
 * the IDC_ShapeProperty view, when that view is a Tab, back on index 0. The workspace actor below
 * inherits this unchanged.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;
using Hsl.Updater.Shape;
using HslAppModule;
using System.Windows;

namespace Hsl.Actor.Shape
{
    class ObjectPropertyDlgActor : HslWorkspaceViewActor
    {
        public ObjectPropertyDlgActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            var view = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab _tab = null;
            if (view is Tab)
                _tab = view as Tab;
            // A missing view, or one that is not a Tab, is ignored.
            if (_tab == null)
                return;

            _tab.SelectedIndex = 0;
        }
    }

    // ObjectProperty
    class ObjectPropertyWorkspaceActor : ObjectPropertyDlgActor
    {
    }
}
