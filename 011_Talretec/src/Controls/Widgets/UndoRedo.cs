/*
 * Wraps a native UndoRedoImpl list of undo/redo entries as a widget. GetImpl creates the native
 * object on demand and subscribes to its Commanding event. A native command runs the bound actor
 * and then raises the public Commanding event, both only when IsEventLock is clear. Changes made
 * from code (setting SelectedIndex, AddItem and Clear) set IsEventLock around the native call, so
 * commands raised by those changes reach neither the actor nor the subscribers.
 */
using System;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// 撤消/恢复区
    /// </summary>
    public sealed class UndoRedo : Widget, IDisposable
    {
        #region 字段

        /// <summary>
        /// Native implementation, created on demand with the engine and released in Dispose.
        /// </summary>
        private Native.UndoRedoImpl impl;
        private bool disposed;

        #endregion

        #region 属性

        /// <summary>
        /// 获取或设置当前项索引号
        /// </summary>
        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            set
            {
                // The lock suppresses the Commanding path while the selection is changed from
                // code.
                this.IsEventLock = true;
                GetImpl().SetSelectedIndex(value);
                this.IsEventLock = false;
            }
        }

        /// <summary>
        /// 是不是预览
        /// </summary>
        public bool IsPreview
        {
            get { return GetImpl().IsPreview; }
            set { GetImpl().IsPreview = value; }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 发生命令
        /// </summary>
        public event EventHandler Commanding;
        #endregion

        #region 构造

        private UndoRedo(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// 创建实例
        /// </summary>
        /// <param name="engine">主引擎</param>
        /// <returns></returns>
        public static UndoRedo Create(Engine engine)
        {
            var instance = new UndoRedo(engine);
            instance.Init();
            return instance;
        }

        protected override void Dispose(bool disposing)
        {
            // Second and later Dispose calls stop here. Events are unhooked while impl is still
            // set, then the native object is disposed and cleared.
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
        /// 通过属性值Id查找到此窗口
        /// </summary>
        /// <param name="id">窗口ID</param>
        /// <returns>找到返回此窗口，找不到返回null</returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // Only this widget's own Id matches; descendant is not consulted, and a null or empty
            // id gives null.
            if (string.IsNullOrEmpty(id)) return null;
            //找到它自己
            if (this.Id == id) return this;
            return null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override bool IsSupportMnemonic
        {
            get
            {
                // Mnemonics are always reported as unsupported, but the setter still passes the
                // value to the base.
                return false;
            }
            set
            {
                base.IsSupportMnemonic = value;
            }
        }

        public override void Focus()
        {
            // Selects the first entry only when the list has any. The assignment goes through
            // SelectedIndex, so no Commanding is raised.
            if (GetImpl().ItemCount > 0)
                SelectedIndex = 0;
        }

        #endregion

        #region 事件触发
        private void impl_Commanding(object sender, EventArgs e)
        {
            if (!IsEventLock)
            {
                if (this.CommandRef != null)
                {
                    this.Engine.ActorManager.Run(this);
                }
            }

            // Called whether or not the lock is set, but OnCommanding checks IsEventLock again and
            // returns without raising the event.
            OnCommanding();
        }
        /// <summary>
        /// 获取实现类
        /// </summary>
        /// <returns></returns>
        public Native.UndoRedoImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Native.UndoRedoImpl(this.Engine);
                this.impl.Commanding += this.impl_Commanding;
            }
            return this.impl;
        }
        /// <summary>
        /// 执行命令时响应
        /// </summary>
        private void OnCommanding()
        {
            if (IsEventLock)
                return;
            // Raised with null event args.
            this.Commanding?.Invoke(this, null);
        }
        /// <summary>
        /// 添加菜单项
        /// </summary>
        /// <param name="item">菜单项</param>
        public void AddItem(string item)
        {
            // The lock keeps the native Commanding from running the actor or raising Commanding
            // while the entry is added.
            this.IsEventLock = true;
            GetImpl().AddItem(item);
            this.IsEventLock = false;
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            this.IsEventLock = true;
            GetImpl().Clear();
            this.IsEventLock = false;
        }
        #endregion
    }
}
