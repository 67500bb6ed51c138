/*
 * Stores one workspace panel's layout, keyed by an Id fixed at construction: dock side, floating
 * state, floating bounds, docking width and start visibility.
 */
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
    public sealed class WorkspaceInfo
    {
        public string Id { get; private set; }
        public AttrType.Dock Dock { get; set; }
        public bool Floating { get; set; }
        public double FloatingX { get; set; }
        public double FloatingY { get; set; }
        public double FloatingWidth { get; set; }
        public double FloatingHeight { get; set; }
        public double DockingWidth { get; set; }
        public bool NeedToShowOnStart { get; set; }

        public int WorkspaceIndex { get; set; }             // 작업공간 인덱스

        /// <summary>
        /// New panels dock left and are not floating; sizes and positions start as NaN and
        /// WorkspaceIndex as -1 until assigned.
        /// </summary>
        public WorkspaceInfo(string id)
        {
            this.Id = id;
            this.Dock = AttrType.Dock.Left;
            this.Floating = false;
            this.FloatingX = double.NaN;
            this.FloatingY = double.NaN;
            this.FloatingWidth = double.NaN;
            this.FloatingHeight = double.NaN;
            this.DockingWidth = double.NaN;
            NeedToShowOnStart = false;
            this.WorkspaceIndex = -1;
        }

        /// <summary>
        /// Copies every layout field from info but keeps this Id, so one panel can take another's
        /// layout; a null info throws NullReferenceException.
        /// </summary>
        public void Copy(WorkspaceInfo info)
        {
            this.Dock = info.Dock;
            this.Floating = info.Floating;
            this.FloatingX = info.FloatingX;
            this.FloatingY = info.FloatingY;
            this.FloatingWidth = info.FloatingWidth;
            this.FloatingHeight = info.FloatingHeight;
            this.DockingWidth = info.DockingWidth;
            this.NeedToShowOnStart = info.NeedToShowOnStart;
            this.WorkspaceIndex = info.WorkspaceIndex;
        }
    }
}
