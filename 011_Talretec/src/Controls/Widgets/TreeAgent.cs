/*
 * Links a TreeView widget to a native TreeAgentImpl that draws numbered buttons for the tree's
 * depth and raises commands. GetImpl creates the native object on first use and hooks its
 * Commanding event, and every property and method goes through it. Create runs the base Init and
 * then attaches the tree, which also links the tree's native view back to this agent. A native
 * command runs the bound actor, if there is one, and then the public Commanding event; both are
 * skipped while IsEventLock is set. OnItemChanged recomputes the depth and redraws only when the
 * depth has changed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    public class TreeAgent : Widget
    {
        #region 字段

        /// <summary>
        /// Native implementation, created on the first GetImpl call and released in Dispose.
        /// </summary>
        protected Native.TreeAgentImpl impl;
        private bool disposed;
        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置Tree树形图
        /// </summary>
        public TreeView TreeView
        {
            // Returns the widget that owns the native tree view currently attached.
            get { return this.GetImpl().TreeView.Owner; }
            set
            {
                // Stores the tree's native view and sets that view's TreeAgent to this agent, so
                // each side holds a reference to the other.
                this.GetImpl().TreeView = (Native.TreeViewImpl)value.GetNativeImpl();

                this.GetImpl().TreeView.TreeAgent = this as TreeAgent;
            }
        }

        ///<summary>
        /// 获取或设置TreeAgent代理的树形图的深度
        ///</summary>
        public int TreeViewDepth
        {
            get { return this.GetImpl().TreeViewDepth; }
            set { this.GetImpl().TreeViewDepth = value; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 发生命令执行
        /// </summary>
        public event EventHandler Commanding;

        #endregion

        #region 构造

        private TreeAgent(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="engine">主引擎</param>
        /// <param name="treeView">代理的Tree树形图</param>
        /// <returns></returns>
        public static TreeAgent Create(Engine engine, TreeView treeView)
        {
            var instance = new TreeAgent(engine);
            instance.Init(treeView);
            return instance;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected void Init(TreeView treeView)
        {
            // Base initialisation runs before the tree is attached; assigning TreeView goes
            // through GetImpl, which creates the native object if needed.
            base.Init();
            this.TreeView = treeView;
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here. Events are unhooked before the native object is
            // disposed, because UnregisterEvent needs impl to still be set.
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
            if (this.impl != null)
            {
                this.impl.Commanding -= impl_Commanding;
            }
            this.Commanding.Dispose();
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 通过属性值Id查找到此窗口，
        /// </summary>
        /// <param name="id">窗口ID</param>
        /// <returns>找到返回此窗口，找不到返回null</returns>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            // Matches only this widget's own Id, whatever descendant says; a null or empty id
            // returns null.
            if (string.IsNullOrEmpty(id))
                return null;
            //找到它自己
            if (this.Id == id)
                return this;
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion

        #region 事件触发
        private void impl_Commanding(object sender, EventArgs e)
        {
            OnCommanding(e);
        }

        /// <summary>
        /// 执行命令时响应
        /// </summary>
        private void OnCommanding(EventArgs e)
        {
            // While IsEventLock is set, neither the actor nor the subscribers are run.
            if (IsEventLock)
                return;
            if (this.CommandRef != null)
            {
                this.Engine.ActorManager.Run(this);
            }
            this.Commanding?.Invoke(this, e);

        }
        #endregion
        /// <summary>
        /// 获取实现类
        /// </summary>
        public virtual Native.TreeAgentImpl GetImpl()
        {
            // Subscribing only when the native object is created keeps one handler per native
            // instance.
            if (this.impl == null)
            {
                this.impl = new Native.TreeAgentImpl();
                this.impl.Commanding += this.impl_Commanding;
            }
            return this.impl;
        }
        /// <summary>
        /// 获取选中项索引
        /// </summary>
        /// <returns></returns>
        public int GetSelectedIndex()
        {
            return this.GetImpl().SelectedIndex;
        }
        /// <summary>
        /// 设置当前选中索引项
        /// </summary>
        /// <param name="index">索引</param>
        public void SetSelectedIndex(int index)
        {
            this.GetImpl().SetSelectButton(index);
        }
        /// <summary>
        /// 项改变时相应
        /// </summary>
        public void OnItemChanged()
        {
            // Counts the depth from level 0 over the attached native tree. For example, growing
            // from depth 2 to 3 stores 3 and redraws the number buttons, while an unchanged depth
            // does nothing.
            int depth = this.GetImpl().CountDepth(0, this.GetImpl().TreeView);
            if (depth != TreeViewDepth)
            {
                TreeViewDepth = depth;
                this.GetImpl().DrawNumberButton();
            }
        }
    }
}
