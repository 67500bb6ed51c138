/*
 * Stacks ToolBar widgets in a vertical Linear panel, wrapped in a non-focusable ContentControl
 * that serves as the native element. Each added toolbar starts with the visibility RecentManager
 * remembers for it and is watched through its VisibilityChanged event. The panel is visible while
 * any toolbar's VisibilityStatus is Visible and collapsed otherwise, and each recomputation is
 * re-raised as the panel's own VisibilityChanged. Lookups by id or caption and the visibility list
 * all walk the main panel's children, and several members cast every child to ToolBar.
 */
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Views
{
    public sealed class ToolBarPanel : View, IVisibiliyObjectList
    {
        private ContentControl impl;
        private Linear mainPanel;
        private ContextMenu contextMenu;
        private bool disposed = false;
        /// <summary>
        /// Reused by GetIVisibilityObjects, so a returned list is cleared and refilled by the next
        /// call.
        /// </summary>
        private List<IVisibilityObject> visibilityObjects;

        public List<Widgets.Widget> Children
        {
            get
            {
                // Returns the main panel's own list, not a copy.
                return this.GetMainPanel().Children;
            }
        }

        public bool IsAutoLoad
        {
            set
            {
                // Requires every child to be a ToolBar, because the as-cast result is used without
                // a null check.
                foreach (Widgets.Widget widget in this.GetMainPanel().Children)
                {
                    (widget as ToolBar).IsAutoLoad = value;
                }
            }
        }

        public ToolBarPanel(Engine engine)
            : base(engine)
        {

        }
        public event EventHandler VisibilityChanged;
        /// <summary>
        /// Toolbar handlers are removed first because UnregisterEvent walks mainPanel, which is
        /// disposed and nulled right after. The native context menu is detached before the
        /// ContentControl is dropped, and then the loaded menu is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (this.disposed)
            {
                return; //防止重复销毁
            }

            if (disposing)
            {
                // 移除注册事件
                this.UnregisterEvent();

                if (this.mainPanel != null)
                {
                    this.mainPanel.Dispose();
                    this.mainPanel = null;
                }
                if (this.impl != null)
                {
                    this.impl.ContextMenu = null;
                    this.impl = null;
                }

                if (this.contextMenu != null)
                {
                    this.contextMenu.Dispose();
                    this.contextMenu = null;
                }

            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.mainPanel != null && this.mainPanel.Children != null)
            {
                foreach (Widgets.Widget widget in this.mainPanel.Children)
                {
                    if (widget is ToolBar)
                    {
                        (widget as ToolBar).VisibilityChanged -= this.toolBar_VisibilityChanged;
                    }
                }
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // Checks its own id first; otherwise the search is delegated to the main panel,
            // creating it if needed.
            if (this.Id == id)
            {
                return this;
            }

            return this.GetMainPanel().Find(id, descendant);
        }


        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            this.GetMainPanel().Update(flag);
        }


        public override FrameworkElement GetNativeImpl()
        {
            return this.GetToolBarPanelImpl();
        }


        public void Add(ToolBar toolBar)
        {
            if (toolBar == null)
            {
                return;
            }

            // Setting Visibility raises no VisibilityChanged, so the panel is recomputed once the
            // toolbar is a child; later changes come through the event.
            toolBar.VisibilityChanged += this.toolBar_VisibilityChanged;

            // A toolbar without an id forces the panel visible; one with an id gets the visibility
            // RecentManager stored for that id, Collapsed when it reports false.
            if (string.IsNullOrEmpty(toolBar.Id))
            {
                this.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                bool visible = this.Engine.RecentManager.GetToolBarVisibility(toolBar.Id);
                toolBar.Visibility = visible ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
            }
            this.GetMainPanel().Add(toolBar);
            // Example: with one visible toolbar already present, adding a collapsed one keeps the
            // panel Visible; adding it to an empty panel makes the panel Collapsed.
            this.toolBar_VisibilityChanged(toolBar, EventArgs.Empty);
        }

        private void toolBar_VisibilityChanged(object sender, EventArgs e)
        {
            // With no toolbars, the panel's visibility is left as it is. Otherwise it is Visible
            // as soon as one toolbar reports Visible in VisibilityStatus; the loop casts each
            // child to ToolBar.
            if (this.GetMainPanel().Children.Count <= 0)
            {
                return;
            }

            bool display = false;
            foreach (ToolBar widget in this.GetMainPanel().Children)
            {
                if (widget.VisibilityStatus == AttrType.Visibility.Visible)
                {
                    display = true;
                    break;
                }
            }

            //所有工具栏都不可见时，整个工具栏面板的资源才释放。
            this.Visibility = display ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;

            // The panel's own event fires on every recomputation, even when the visibility did not
            // change.
            if (this.VisibilityChanged != null)
            {
                this.VisibilityChanged(this, EventArgs.Empty);
            }
        }

        public void SetAllVisibility(AttrType.Visibility val)
        {
            // Each toolbar gets the value, and the panel is set to the same value directly rather
            // than through toolBar_VisibilityChanged.
            foreach (ToolBar widget in this.GetMainPanel().Children)
            {
                widget.VisibilityStatus = val;
            }
            this.Visibility = val;
        }

        public void Remove(ToolBar toolBar)
        {
            if (toolBar == null)
            {
                return;
            }
            // Removes the toolbar from the main panel only; its VisibilityChanged handler stays
            // attached and the panel's visibility is not recomputed here.
            this.GetMainPanel().Remove(toolBar);
        }


        public void Add(string toolBarId, Widgets.Widget widget)
        {
            // Only direct children are searched; an unknown id or a match that is not a toolbar
            // drops the widget without notice.
            ITalretecView view = this.Find(toolBarId, false);
            if (view == null || !(view is ToolBar))
            {
                return;
            }
            (view as ToolBar).Add(widget);
        }

        private Linear GetMainPanel()
        {
            // Created vertical on first use and never null afterwards, which IsExistToolBar and
            // the other walkers rely on.
            if (this.mainPanel == null)
            {
                this.mainPanel = Linear.Create(this.Engine);
                this.mainPanel.Vert = true;
                this.mainPanel.Width = -2;
            }

            return this.mainPanel;
        }
        private ContentControl GetToolBarPanelImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ContentControl();
                this.impl.Content = this.GetMainPanel().GetNativeImpl();

                this.impl.Focusable = false;
            }

            return this.impl;
        }

        public List<IVisibilityObject> GetIVisibilityObjects()
        {
            if (this.visibilityObjects == null)
            {
                this.visibilityObjects = new List<IVisibilityObject>();
            }
            else
            {
                this.visibilityObjects.Clear();
            }

            foreach (Widgets.Widget widget in this.GetMainPanel().Children)
            {
                // A child that does not implement IVisibilityObject is added as a null entry,
                // keeping positions aligned with Children.
                IVisibilityObject visibilityObject = widget as IVisibilityObject;
                this.visibilityObjects.Add(visibilityObject);
            }
            return this.visibilityObjects;
        }

        public bool IsExistToolBar()
        {
            if (this.GetMainPanel() != null && this.GetMainPanel().Children.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 根据Caption查找ToolBar,需要遍历,Id查找采用Find方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ToolBar FindByCaption(string name)
        {
            // The stored caption is compared first, then the text Framework.GetString returns for
            // it. The first toolbar matching either way wins, and an empty resolved text never
            // matches.
            foreach (Widgets.Widget widget in this.GetMainPanel().Children)
            {
                if (widget == null)
                {
                    continue;
                }
                ToolBar toolBar = widget as ToolBar;
                if (toolBar == null)
                {
                    continue;
                }
                if (toolBar.Caption == name)
                {
                    return toolBar;
                }
                string caption = this.Engine.Framework.GetString(toolBar.Caption);
                if (!string.IsNullOrEmpty(caption) && caption == name)
                {
                    return toolBar;
                }
            }
            return null;
        }

        public void SetContextMenu()
        {
            // Attaches the loaded menu through the impl field directly, so GetNativeImpl must
            // already have created the ContentControl.
            contextMenu = this.Engine.ContextMenuManager.LazyLoad("IDC_ToolBox", false);
            if (contextMenu != null)
            {
                this.impl.ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
            }
        }

        public void LoadCurrent()
        {
            // Loads the children of every toolbar; like IsAutoLoad, this requires all children to
            // be ToolBar.
            foreach (Widgets.Widget widget in this.GetMainPanel().Children)
            {
                (widget as ToolBar).LoadChildren();
            }
        }

        public ToolBar getToolBar(string id)
        {
            // Finds a direct child by Id; unlike Find, it does not match this panel itself or
            // descend into toolbars.
            foreach (ToolBar widget in this.GetMainPanel().Children)
            {
                if (widget.Id == id)
                {
                    return widget;
                }
            }
            return null;
        }
    }
}
