/*
 * Opens the object property workspace and puts the diagram text tree's selected node into edit
 * mode. OnRun finds the IDC_ObjectProperty workspace in the frame window and makes it visible.
 * OnSelectTab then switches its IDC_ShapeProperty tab to index 14 and shows the editor of the
 * selected tree node.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using Hsl.Define;
using Hsl.Actor.Shape;

namespace Hsl.Actor.Diagram
{ 
    // 다이어그램 텍스트 편집 액터
    class DiagramTextEditActor : HslWorkspaceViewActor
    {
        // 생성자
        public DiagramTextEditActor()
        {
            this.WorkspaceId = "IDC_ObjectProperty";
        }

        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            var FrameWindow = frame.FrameWindow;
            if (FrameWindow == null || FrameWindow.WorkspaceManager == null)
                return false;

            var workspace = FrameWindow.WorkspaceManager.Find(this.WorkspaceId) as WorkspaceItem;
            if (workspace == null)
                return false;

            OnVisibleWorkSpaceItem(workspace);
            OnSelectTab(workspace);

            // Returns true once the workspace is found, even when the tab, the tree or a selected
            // item is missing.
            return true;
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            var view = workspaceitem.Find("IDC_ShapeProperty");
            Tab tab = null;
            if (view is Tab)
                tab = view as Tab;

            if (tab == null)
                return;


            // The tab is switched to index 14 before the tree is searched for inside it.
            tab.SelectedIndex = 14;

            var treeView = tab.Find("IDC_DiagramTextTree") as TreeView;
            if (treeView == null)
                return;


            // 트리뷰에서 선택된 항목의 편집기 표시
            TreeViewItem item = treeView.SelectedItem;
            if (item == null)
                return;

            item.ShowEditor();
        }
    }
}
