/*
 * Builds a menu of check items, one per show/hide object, and toggles those objects when items are
 * clicked. VisibilityList keeps the registered object sources. Each Update clears its native
 * items, creates a VisibilityListItem for each object from every source in registration order,
 * hooks its Commanding, and then updates the native list. Each item mirrors its object's caption,
 * enablement and visibility, and refreshes itself when the object's VisibilityChanged fires. A
 * click flips the item's check, opens or closes a workspace item or sets the object's status, then
 * sends a Done_Click run event carrying the item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 可选项列表菜单项
    /// </summary>
    public sealed class VisibilityListItem : Button, IDisposable
    {
        #region 字段
        /// <summary>
        /// The object whose visibility this item shows and toggles. It is cleared in Dispose, after
        /// which Update, VisibilityChanged and OnChecked do nothing.
        /// </summary>
        private IVisibilityObject visibilityObject;
        private bool disposed;
        #endregion
        #region 属性
        /// <summary>
        /// 显示/隐藏次窗口
        /// </summary>
        public IVisibilityObject VisibilityObject
        {
            get { return visibilityObject; }
            private set { visibilityObject = value; }
        }
        #endregion
        #region 构造
        private VisibilityListItem(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="engine">主引擎</param>
        /// <param name="visibilityObject">需要显示/隐藏的对象</param>
        /// <returns></returns>
        public static VisibilityListItem Create(Engine engine, IVisibilityObject visibilityObject)
        {
            var instance = new VisibilityListItem(engine);
            instance.Init(visibilityObject);
            return instance;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="visibilityObject">显示/隐藏次窗口</param>
        private void Init(IVisibilityObject visibilityObject)
        {
            base.Init();
            // The item starts as a visible, unchecked submenu entry with the object's caption and
            // image; the check is then set from the object's status.
            this.Caption = visibilityObject.Caption;
            this.Image = visibilityObject.Image;
            this.Visibility = AttrType.Visibility.Visible;
            this.IsChecked = false;
            this.ContainerType = ContainerType.Submenu;
            Width = -2;
            this.VisibilityObject = visibilityObject;
            // Any status other than Collapsed counts as checked.
            this.IsChecked = ConvertVisibilityToBool(visibilityObject.VisibilityStatus);
            // This subscription is removed in UnregisterEvent during Dispose.
            visibilityObject.VisibilityChanged += visibilityObject_VisibilityChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                // Unhooking happens before the reference is dropped, since UnregisterEvent needs
                // it.
                this.visibilityObject = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.visibilityObject != null)
            {
                this.visibilityObject.VisibilityChanged -= visibilityObject_VisibilityChanged;
            }
        }
        #endregion
        public override void Update(int flag)
        {
            if (this.visibilityObject == null)
                return;
            base.Update(flag);
            // 设置Enable和Visibility状态。 
            if (this.visibilityObject.IsDisabled)
            {
                this.IsEnabled = false;
                this.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                this.IsEnabled = true;
                this.Visibility = this.visibilityObject.IsEnabled
                    ? AttrType.Visibility.Visible
                    : AttrType.Visibility.Collapsed;
            }
            // The check and caption are read from the object again on every update.
            this.IsChecked = this.visibilityObject.VisibilityStatus != AttrType.Visibility.Collapsed ? true : false;
            this.Caption = this.visibilityObject.Caption;
        }
        /// <summary>
        /// 可见性对象,可见性改变瞬间触发
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件Args</param>
        private void visibilityObject_VisibilityChanged(object sender, EventArgs e)
        {
            if (this.visibilityObject == null)
                return;
            // Refreshes enablement, visibility, check and caption from the object.
            Update(-1);
        }
        /// <summary>
        /// 转换修改状态
        /// </summary>
        /// <param name="visibility">Visibility状态</param>
        /// <returns>状态值</returns> 
        private bool ConvertVisibilityToBool(AttrType.Visibility visibility)
        {
            return visibility != AttrType.Visibility.Collapsed;
        }

        public void OnChecked(Views.Workspace workspace)
        {
            if (VisibilityObject == null) return;
            // Toggles the check; a null IsChecked counts as unchecked and becomes checked.
            this.IsChecked = !(IsChecked == true);
            if (this.IsChecked == true)
            {
                // Showing needs the object's OnBeforeShowVisibilityStatus to return true; if it
                // returns false, nothing is opened or shown.
                if (VisibilityObject.OnBeforeShowVisibilityStatus())
                {
                    // Workspace items are opened in the given workspace through the current
                    // frame's WorkspaceManager; other objects get their status set directly.
                    if (this.VisibilityObject is Talretec.Controls.Views.WorkspaceItem)
                    {
                        this.Engine.FrameSite.CurrentFrame.WorkspaceManager.OpenWorkspaceItem(this.VisibilityObject as Talretec.Controls.Views.WorkspaceItem, workspace);
                    }
                    else
                    {
                        this.VisibilityObject.VisibilityStatus = AttrType.Visibility.Visible;
                    }
                }
            }
            else
            {
                // Hiding has no pre-check: workspace items are closed through the
                // WorkspaceManager, and other objects are collapsed.
                if (this.VisibilityObject is Talretec.Controls.Views.WorkspaceItem)
                {
                    this.Engine.FrameSite.CurrentFrame.WorkspaceManager.CloseWorkspaceItem(this.VisibilityObject as Talretec.Controls.Views.WorkspaceItem);
                }
                else
                {
                    this.VisibilityObject.VisibilityStatus = AttrType.Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// 设置显示属性
        /// </summary>
        /// <param name="visibility"></param>
        public void SetVisibility(Visibility visibility)
        {
            // Sets the native element's WPF Visibility directly, not the widget's AttrType
            // visibility.
            GetImpl().Visibility = visibility;
        }
    }
    /// <summary>
    /// 可选项列表
    /// </summary>
    public class VisibilityList : Widget
    {
        #region 变量
        /// <summary>
        /// Registered sources of visibility objects. The list is created on the first
        /// AddVisibiliyObjects call and holds no duplicates.
        /// </summary>
        private List<IVisibiliyObjectList> visibiliyObjectLists;
        private VisibilityListImpl impl;
        /// <summary>
        /// Workspace found through the context-menu parent chain on the first click that finds one;
        /// it is passed to each item's OnChecked.
        /// </summary>
        private Workspace workspace;
        private bool disposed;
        #endregion
        #region 属性

        public List<VisibilityListItem> Children
        {
            get { return GetImpl().Children; }
        }
        #endregion
        #region 构造
        private VisibilityList(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="engine">主引擎</param>
        /// <returns></returns>
        public static VisibilityList Create(Engine engine)
        {
            var instance = new VisibilityList(engine);
            instance.Init();
            return instance;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                UnregisterEvent();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void UnregisterEvent()
        {
            // Only the item handlers are removed; the list holds no native-event subscription of
            // its own.
            var items = GetImpl().Children;
            foreach (var item in items)
            {
                item.Commanding -= item_Commanding;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 是否显示增强功能键盘提示字符
        /// </summary>
        public override bool IsShowMnemonic
        {
            get
            {
                // True as soon as any child shows mnemonics; false when no child does or there are
                // no children.
                if (Children != null)
                {
                    foreach (VisibilityListItem item in Children)
                    {
                        if (item.IsShowMnemonic == true)
                            return true;
                    }
                }
                return false;
            }
        }

        public override void Focus()
        {
            //子项中第一个可用的（IsEnabled=true && Visibility = Visible)的项，调用Focus（）方法 
            if (Children != null)
            {
                // Focuses only the first child that is both enabled and Visible; nothing happens
                // if none qualifies.
                foreach (VisibilityListItem item in Children)
                {
                    if (item.IsEnabled && item.Visibility == AttrType.Visibility.Visible)
                    {
                        item.Focus();
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 通过属性值Id查找到此窗口，
        /// </summary>
        /// <param name="id">窗口ID</param>
        /// <returns>找到返回此窗口，找不到返回null</returns>
        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            //找到它自己
            if (this.Id == id)
                return this;
            return null;
        }
        public override void Update(int flag)
        {
            // Items are rebuilt from the registered sources first, so the native update sees the
            // new items; with no sources, the existing items are kept.
            UpdateVisibilityLists();
            GetImpl().Update(flag);

        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        /// <summary>
        /// 获取实现类
        /// </summary>
        /// <returns></returns>
        private VisibilityListImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The native list is created without the engine and without event hooks; item
                // commands are hooked per item in UpdateVisibilityLists.
                this.impl = new VisibilityListImpl();
            }
            return this.impl;
        }
        private void item_Commanding(object sender, EventArgs e)
        {
            VisibilityListItem item = sender as VisibilityListItem;
            //在此处找到workspace
            if (this.workspace == null && this.Parent is Controls.Widgets.WidgetMenuItem && this.Parent.Parent is Views.ContextMenu)
            {
                // Resolved only while the field is still null and the list sits in a
                // WidgetMenuItem inside a ContextMenu. If the ContextMenu's parent is not a
                // Workspace, the field stays null and the lookup repeats on the next click.
                workspace = this.Parent.Parent.Parent as Workspace;
            }
            //设置状态
            item.OnChecked(this.workspace);
            //在此处触发RunEvent事件将此项传递过去。

            if (this.Engine == null)
                return;
            // The Done_Click event carries the clicked item in AddedDatas. It is skipped when
            // Engine is null, though the check change above has already happened.
            var arg = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
            arg.AddedDatas.Add(item);
            this.Engine.ActorManager.Run(arg);
        }
        /// <summary>
        /// 添加可见性列表项
        /// </summary>
        /// <param name="objectList">需要显示/隐藏的对象列表</param>
        public void AddVisibiliyObjects(IVisibiliyObjectList objectList)
        {
            if (this.visibiliyObjectLists == null)
                this.visibiliyObjectLists = new List<IVisibiliyObjectList>();

            // Null sources and ones already registered (by List.Contains equality) are ignored, so
            // a source registered twice yields its items once.
            if (objectList != null && !this.visibiliyObjectLists.Contains(objectList))
            {
                this.visibiliyObjectLists.Add(objectList);
            }
        }
        private void UpdateVisibilityLists()
        {
            if (this.visibiliyObjectLists == null || this.visibiliyObjectLists.Count == 0)
                return;

            // Existing native items are cleared before rebuilding. For example, two sources with 3
            // and 2 objects produce 5 new items, the first source's items first.
            GetImpl().Clear();
            foreach (var visibiliyObjectList in this.visibiliyObjectLists)
            {
                foreach (var visibilityItem in visibiliyObjectList.GetIVisibilityObjects())
                {
                    var item = VisibilityListItem.Create(this.Engine, visibilityItem);
                    // Each new item gets this list as its Parent, and its click is routed to
                    // item_Commanding.
                    item.Parent = this;
                    item.Commanding += item_Commanding;
                    GetImpl().AddItem(item);
                }
            }
        }
        /// <summary>
        /// 设置可选式菜单按钮的显示属性
        /// </summary>
        /// <param name="id">按钮Id</param>
        /// <param name="visibility">显示属性</param>
        public void SetVisibilityItem(string id, Visibility visibility)
        {
            // Scans the native Items, skipping entries that are not VisibilityListItem, and stops
            // at the first Id match.
            foreach (var item in GetImpl().Items)
            {
                if (item is VisibilityListItem)
                {
                    if ((item as VisibilityListItem).Id == id)
                    {
                        (item as VisibilityListItem).SetVisibility(visibility);
                        return; //由于ID值的唯一性，此处略
                    }
                }
            }
        }
        #endregion
    }
}
