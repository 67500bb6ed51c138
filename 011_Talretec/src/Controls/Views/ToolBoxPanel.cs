/*
 * Keeps a set of ToolBox views keyed by Id and shows one at a time as the content of a lazily
 * created, non-focusable ContentControl. Show swaps the content, records a usability log entry and
 * raises ToolBoxChanged. Unless the frame window holds an update lock, it also loads and updates
 * the new toolbox. Update and LoadCurrent then act on that current toolbox only. The panel reports
 * itself as its single visibility object, forwards the control's visibility changes and mouse
 * wheel previews as its own events, and can suppress its context menu once one is loaded.
 */
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Views
{
    public sealed class ToolBoxPanel : View, IVisibilityObject, IVisibiliyObjectList, IDisposable
    {
        // 工具箱展开区域的View(ToolBox)
        private ContentControl impl;
        // 工具栏容器--管理宿主工具栏的容器
        private Dictionary<string, View> childViews;
        /// <summary>
        /// Id of the toolbox in the ContentControl; null until Show succeeds, and again after
        /// Dispose.
        /// </summary>
        private string currentShowingId;
        private ContextMenu contextMenu;

        private bool disposed = false;
        private Image image;
        private List<IVisibilityObject> visibilityObjects;

        public FrameWindow FrameWindow
        {
            get;
            set;
        }

        public List<View> Children
        {
            get
            {
                // Returns a new list on each call, so changes to it do not reach the dictionary.
                return this.childViews.Values.ToList();
            }
        }

        public ToolBox CurrentShowingToolBox
        {
            get
            {
                // Valid only after a successful Show: with a null or removed id, the dictionary
                // indexer throws.
                return this.childViews[currentShowingId] as ToolBox;
            }
        }
        public bool IsAutoLoad
        {
            set
            {
                // Requires every child to be a ToolBox, as the as-cast result is used without a
                // null check.
                foreach (View view in childViews.Values)
                {
                    (view as ToolBox).IsAutoLoad = value;
                }
            }
        }
        /// <summary>
        /// 工具箱切换状态变更
        /// </summary>
        public event EventHandler ToolBoxChanged;

        public event System.Windows.Input.MouseWheelEventHandler PreviewMouseWheel;


        public ToolBoxPanel(Engine engine)
            : base(engine)
        {
            this.childViews = new Dictionary<string, View>();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return; //防止重复销毁
            }

            // Handlers are detached while impl still exists. Setting Image to null goes through
            // its setter, which disposes the current image.
            if (disposing)
            {
                //移除注册事件
                this.UnregisterEvent();

                if (this.childViews != null)
                {
                    foreach (View view in this.childViews.Values)
                    {
                        view.Dispose();
                    }
                    this.childViews.Clear();
                    this.childViews = null;
                }

                this.currentShowingId = null;
                this.Caption = null;
                this.Image = null;

                if (this.impl != null)
                {
                    this.impl.ContextMenu = null;
                    this.impl.Content = null;
                    this.impl = null;
                }


                if (this.contextMenu != null)
                {
                    this.contextMenu.Dispose();
                    this.contextMenu = null;
                }

                this.FrameWindow = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.impl != null)
            {
                this.impl.IsVisibleChanged -= this.impl_IsVisibleChanged;
                this.impl.PreviewMouseWheel -= impl_PreviewMouseWheel;
                this.impl.ContextMenuOpening -= this.impl_ContextMenuOpening;

            }
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.ToolBoxChanged);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.PreviewMouseWheel);
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            if (this.childViews == null || this.childViews.Values == null)
            {
                return null;
            }
            foreach (View view in this.childViews.Values)
            {
                if (view.Id == id)
                {
                    return view;
                }

                if (descendant)
                {
                    ITalretecView tmp = view.Find(id, descendant);
                    if (tmp != null)
                    {
                        return tmp;
                    }
                }
            }
            return null;
        }


        public override void Update(int flag)
        {
            // Skipped under the frame window's update lock, while hidden, before any Show, or when
            // the current id has left the dictionary, for example after Remove; otherwise only the
            // showing toolbox is updated.
            if (this.FrameWindow != null)
            {
                if (this.FrameWindow.IsUpdateLock)
                {
                    return;
                }
            }
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.currentShowingId))
            {
                return;
            }

            View view = null;
            if (!this.childViews.TryGetValue(this.currentShowingId, out view))
            {
                return;
            }

            view.Update(flag);
        }


        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        /// <summary>
        /// 标题声明直接用公开成员访问
        /// </summary>
        public string Caption
        {
            get;
            set;
        }

        #region ITalretecVisibility 成员

        public Talretec.Foundation.Interface.AttrType.Visibility VisibilityStatus
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                // The setter stores nothing. When the requested value differs from the current
                // Visibility, it calls ToggleToolArea on the current frame; an equal value does
                // nothing.
                if (base.Visibility != value)
                {
                    this.Engine.FrameSite.CurrentFrame.ToggleToolArea();
                }
            }
        }

        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // The panel holds one reference on its image: replacing it disposes the old one
                // and raises RefCount on the new one, while assigning the same image does neither.
                if (image != value)
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                    image = value;
                    if (image != null)
                    {
                        image.RefCount++;
                    }
                }
            }
        }

        public bool IsDisabled
        {
            get;
            set;
        }
        #endregion

        public event EventHandler VisibilityChanged;
        public bool OnBeforeShowVisibilityStatus()
        {
            return true;
        }

        #region 事件响应函数

        void impl_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (this.PreviewMouseWheel != null)
            {
                this.PreviewMouseWheel(this, e);
            }
        }
        private void impl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-raised as VisibilityChanged with this panel as sender.
            if (this.VisibilityChanged != null)
            {
                this.VisibilityChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Read by impl_ContextMenuOpening; when this is false, the opening event is marked handled
        /// so the menu does not open.
        /// </summary>
        bool isShowContextMenu = true;
        void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            e.Handled = !isShowContextMenu;
        }
        #endregion

        #region IVisibilityObjectList 成员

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

            // The list is reused between calls and always holds exactly this panel.
            this.visibilityObjects.Add((IVisibilityObject)this);
            return this.visibilityObjects;
        }

        #endregion

        public void Add(View view)
        {
            if (view == null)
            {
                return;
            }
            // Keyed by the view's Id; a duplicate or null id makes Dictionary.Add throw.
            this.childViews.Add(view.Id, view);
        }

        public void Remove(View view)
        {
            if (view == null)
            {
                return;
            }
            // Only the dictionary entry goes; the view is not disposed and stays in the
            // ContentControl if it is showing.
            this.childViews.Remove(view.Id);
        }

        public ToolBox Show(string toolBoxId)
        {
            // A null or unknown id returns null, and asking again for the toolbox already showing
            // returns it without swapping content or raising events.
            if (toolBoxId == null)
            {
                return null;
            }
            if (this.currentShowingId == toolBoxId && this.childViews.ContainsKey(toolBoxId))
            {
                return this.childViews[currentShowingId] as ToolBox;
            }

            View toolBox = null;
            if (!childViews.TryGetValue(toolBoxId, out toolBox))
            {
                return null;
            }

            //显示之前，先隐藏其他显示的，在释放内存     
            GetImpl().Content = null;
            GetImpl().Content = toolBox.GetNativeImpl();
            currentShowingId = toolBoxId;
            // The log entry records the new toolbox id together with the current frame's id.
            this.Engine.LogManager.AddUsabilityLog(Manager.LogManager.UsabilityLogType.ToolBox_Changed, currentShowingId, this.Engine.FrameSite.CurrentFrame.Id);

            if (ToolBoxChanged != null)
            {
                // ToolBoxChanged is raised with the toolbox as sender and null event args.
                ToolBoxChanged(toolBox, null);
            }

            //加载子元素，激活快捷键
            if (this.FrameWindow == null || !this.FrameWindow.IsUpdateLock)
            {
                (toolBox as ToolBox).LoadChildren(ContainerType.ToolBox);
                // Under an update lock this loading and update are skipped; LoadCurrent can load
                // the children later.
                toolBox.Update(-1);
            }


            return toolBox as ToolBox;
        }

        public void LoadCurrent(string defaultToolBoxId)
        {
            View toolBox = null;

            // When nothing is showing yet, defaultToolBoxId is shown first, and a failed Show ends
            // the call. The current toolbox's children are then loaded even under an update lock,
            // in addition to any loading Show did.
            if (string.IsNullOrEmpty(this.currentShowingId))
            {
                if (this.Show(defaultToolBoxId) == null)
                {
                    return;
                }
            }
            if (!childViews.TryGetValue(this.currentShowingId, out toolBox))
            {
                return;
            }
            (toolBox as ToolBox).LoadChildren(ContainerType.ToolBox);
        }
        public bool IsExistToolBox()
        {
            if (this.childViews != null && this.childViews.Count > 0)
            {
                return true;
            }
            return false;
        }


        private ContentControl GetImpl()
        {
            // The three handlers subscribed here are the ones UnregisterEvent removes.
            if (this.impl == null)
            {
                this.impl = new ContentControl();
                this.impl.Focusable = false;

                this.impl.IsVisibleChanged += this.impl_IsVisibleChanged;
                this.impl.PreviewMouseWheel += impl_PreviewMouseWheel;
                this.impl.ContextMenuOpening += impl_ContextMenuOpening;
            }
            return this.impl;
        }

        public void SetContextMenu()
        {
            contextMenu = this.Engine.ContextMenuManager.LazyLoad("IDC_ToolBox", false);
            if (contextMenu != null)
            {
                this.GetImpl().ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
            }
        }
        public void SetShowContextMenu(bool isShow)
        {
            // Has an effect only after SetContextMenu has loaded a menu; before that, the flag
            // stays true.
            if (contextMenu != null)
            {
                isShowContextMenu = isShow;
            }
        }

        public bool IsUsable()
        {
            return true;
        }
    }
}
