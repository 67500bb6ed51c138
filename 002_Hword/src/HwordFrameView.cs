using System.Collections.Generic;
using System.IO;
using Talretec.Controls.Views;
using HwordAppModule;

namespace Hword
{
    /// <summary>
    /// The document area of a frame: its document tabs and the splitting of the editing view into
    /// columns and rows.
    /// </summary>
    public class HwordFrameView
    {
        /// <summary>
        /// A document tab: the caption shown and the file behind it.
        /// </summary>
        public sealed class Tab
        {
            public string Caption { get; set; }
            public string PathName { get; set; }
            public HwordDocProxy Document { get; set; }
        }

        private readonly HwordFrame frame;
        private readonly List<Tab> tabs = new List<Tab>();
        private int selectedIndex = -1;

        public HwordFrameView(HwordFrame frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// The document shown; setting it replaces the frame's tab with one for the document.
        /// </summary>
        public HwordDocProxy DocProxy
        {
            get { return selectedIndex < 0 ? null : tabs[selectedIndex].Document; }
            set
            {
                tabs.Clear();
                selectedIndex = -1;
                if (value != null)
                {
                    string path = value.GetFilePath();
                    tabs.Add(new Tab { Document = value, PathName = path, Caption = string.IsNullOrEmpty(path) ? value.GetTitle() : Path.GetFileName(path) });
                    selectedIndex = 0;
                }
                IsColumnSplitted = false;
                IsRowSplitted = false;
            }
        }

        public int TabCount
        {
            get { return tabs.Count; }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value >= 0 && value < tabs.Count)
                {
                    selectedIndex = value;
                }
            }
        }

        public Tab GetAt(int index)
        {
            return (index < 0 || index >= tabs.Count) ? null : tabs[index];
        }

        public string GetTabPathName(int index)
        {
            Tab tab = GetAt(index);
            return tab == null ? string.Empty : tab.PathName;
        }

        /// <summary>
        /// The editing view at a split position; a view that is not split has only its first
        /// (left-top) part.
        /// </summary>
        public HwordAppView GetView(DocumentTabItem.ViewPos viewPos)
        {
            if (viewPos != DocumentTabItem.ViewPos.LeftTop && !IsColumnSplitted && !IsRowSplitted)
            {
                return null;
            }
            return frame.ActiveView;
        }

        public bool IsColumnSplitted { get; private set; }
        public bool IsRowSplitted { get; private set; }

        public void SplitColumn(double ratio)
        {
            if (frame.FrameProxy != null)
            {
                frame.FrameProxy.SplitView(true, ratio);
            }
            IsColumnSplitted = true;
        }

        public void SplitRow(double ratio)
        {
            if (frame.FrameProxy != null)
            {
                frame.FrameProxy.SplitView(false, ratio);
            }
            IsRowSplitted = true;
        }

        public void MergeColumn()
        {
            if (frame.FrameProxy != null)
            {
                frame.FrameProxy.MergeView(true);
            }
            IsColumnSplitted = false;
        }

        public void MergeRow()
        {
            if (frame.FrameProxy != null)
            {
                frame.FrameProxy.MergeView(false);
            }
            IsRowSplitted = false;
        }

        public void OnSkinChange()
        {
            if (frame.ActiveView != null)
            {
                frame.ActiveView.GetViewProxy().OnSkinChange();
            }
        }
    }

    /// <summary>
    /// The editing view of one document in a frame: the site the engine's view calls back, and the
    /// way the program reaches that view.
    /// </summary>
    public class HwordAppView : System.Windows.Controls.Grid, IHwordAppViewSiteProxy
    {
        private readonly HwordFrame frame;
        private readonly HwordDocProxy document;
        private readonly HwordViewProxy viewProxy;

        public HwordAppView(HwordFrame frame, HwordDocProxy document)
        {
            this.frame = frame;
            this.document = document;
            viewProxy = document.CreateView(this);
            ViewHost = new HwordViewHost(viewProxy);
        }

        /// <summary>
        /// The host of the engine's editing window inside this view.
        /// </summary>
        public HwordViewHost ViewHost { get; private set; }

        public HwordFrame Frame
        {
            get { return frame; }
        }

        public HwordViewProxy GetViewProxy()
        {
            return viewProxy;
        }

        public HwordMarkerProxy GetMarkerProxy()
        {
            return document.GetMarker();
        }

        public void FocusViewHost()
        {
            viewProxy.SetFocus();
        }
    }

    /// <summary>
    /// Holds the engine view shown in an HwordAppView.
    /// </summary>
    public sealed class HwordViewHost
    {
        public HwordViewHost(HwordViewProxy viewProxy)
        {
            ViewProxy = viewProxy;
        }

        public HwordViewProxy ViewProxy { get; private set; }
    }
}
