/*
 * Holds several StatusBar views keyed by Id and shows only the current one inside a lazily created
 * Grid. The grid can also hold at most one temporary view, which can be shown, hidden or removed.
 * The first bar added becomes current, and setting CurrentStatusBarId swaps which bar's native
 * element sits in the grid. Update and LoadCurrent act on the current bar alone, while Find,
 * IsAutoLoad and Dispose cover every bar.
 */
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Views
{
    public sealed class StatusBarPanel : View
    {
        //临时控件，总是留在StatusBarPanel中
        private View tempView;

        public string CurrentStatusBarId
        {
            set
            {
                // Setting the same id returns at once. For a known new id, the old bar's element
                // is taken out of the grid and the new one added; GetImpl creates the grid first
                // if needed, already holding the old current bar.
                if (this.currentStatusBarId == value)
                {
                    return;
                }
                if (this.statusBars.ContainsKey(this.currentStatusBarId))
                {
                    this.GetImpl().Children.Remove(this.statusBars[this.currentStatusBarId].GetNativeImpl());
                }
                if (this.statusBars.ContainsKey(value))
                {
                    this.GetImpl().Children.Add(this.statusBars[value].GetNativeImpl());
                    this.currentStatusBarId = value;
                }
            }

        }

        /// <summary>
        /// 获取是否插入临时对象
        /// </summary>
        public bool IsAttachTempView
        {
            get
            {
                if (this.tempView == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 获取临时对象
        /// </summary>
        public View TempView
        {
            get
            {
                return this.tempView;
            }
        }

        public bool IsAutoLoad
        {
            set
            {
                foreach (StatusBar item in this.statusBars.Values)
                {
                    item.IsAutoLoad = value;
                }
            }
        }

        /// <summary>
        /// Created by GetImpl with the current bar already in it; Add inserts only into a grid that
        /// already exists.
        /// </summary>
        private Grid impl;
        private string currentStatusBarId = String.Empty;

        /// <summary>
        /// Bars keyed by their Id; Dictionary.Add in Add throws on a duplicate or null id.
        /// </summary>
        private Dictionary<string, StatusBar> statusBars = new Dictionary<string, StatusBar>();
        public StatusBarPanel(Engine engine)
            : base(engine)
        {


        }

        private bool disposed = false;

        /// <summary>
        /// Every bar is disposed and the dictionary dropped; the flag set after base.Dispose makes
        /// repeated calls return early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;  //防止重复释放
            }
            if (disposing)
            {
                // 移除注册事件
                this.UnregisterEvent();

                if (this.statusBars != null)
                {
                    foreach (KeyValuePair<string, StatusBar> item in this.statusBars)
                    {
                        item.Value.Dispose();
                    }
                    this.statusBars.Clear();
                    this.statusBars = null;
                }

                if (this.impl != null)
                {
                    this.impl = null;
                }

            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {

        }

        /// <summary>
        /// Checks this panel's own id, then asks each bar in dictionary order, returning the first
        /// hit.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.Id == id)
            {
                return this;
            }
            if (this.statusBars == null)
            {
                return null;
            }

            foreach (StatusBar item in this.statusBars.Values)
            {
                ITalretecView view = item.Find(id, descendant);
                if (view != null)
                {
                    return view;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the current bar is updated, and only while the panel is visible.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            if (this.statusBars == null)
            {
                return;
            }

            if (this.statusBars.ContainsKey(this.currentStatusBarId))
            {
                this.statusBars[this.currentStatusBarId].Update(flag);
            }
        }


        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }


        /// <summary>
        /// The first bar becomes current. If the grid exists, that bar is inserted at index 0,
        /// ahead of any temporary view; otherwise GetImpl adds it when the grid is created. Later
        /// bars are only stored until CurrentStatusBarId selects them.
        /// </summary>
        public void Add(StatusBar statusBar)
        {
            if (statusBar == null)
            {
                return;
            }
            if (statusBars == null)
            {
                statusBars = new Dictionary<string, StatusBar>();
            }
            if (statusBars.Count == 0)
            {
                currentStatusBarId = statusBar.Id;
                if (this.impl != null)
                {
                    this.impl.Children.Insert(0, statusBar.GetNativeImpl());
                }
            }
            statusBars.Add(statusBar.Id, statusBar);
        }

        /// <summary>
        /// 增加一个临时控件
        /// </summary>
        /// <param name="view"></param>
        public void AddTempView(View view)
        {
            // At most one temporary view is kept: a null view, or any call while one is attached,
            // is ignored. The view is parented to this panel and its element added to the grid,
            // creating the grid if needed.
            if (view == null)
            {
                return;
            }
            if (this.tempView != null)
            {
                return;
            }
            this.tempView = view;
            view.Parent = this;
            this.GetImpl().Children.Add(tempView.GetNativeImpl());
        }

        /// <summary>
        /// 显示临时控件
        /// </summary>
        public void ShowTempView()
        {
            if (this.tempView == null)
            {
                return;
            }
            this.tempView.Visibility = AttrType.Visibility.Visible;
        }

        /// <summary>
        /// 隐藏临时控件
        /// </summary>
        public void HideTempView()
        {
            if (this.tempView == null)
            {
                return;
            }
            this.tempView.Visibility = AttrType.Visibility.Hidden;
        }

        /// <summary>
        /// 移除临时控件
        /// </summary>
        public void RemoveTempView()
        {
            // Takes the element out of the grid, disposes the view and clears the field, so
            // AddTempView can attach a new one.
            if (this.tempView == null)
            {
                return;
            }
            this.GetImpl().Children.Remove(tempView.GetNativeImpl());

            if (tempView != null)
            {
                tempView.Dispose();
            }

            this.tempView = null;
        }

        public void SetContextMenu(ContextMenu contextMenu)
        {
            if (contextMenu != null)
            {
                // Creates the native grid first if it does not exist yet.
                this.GetImpl().ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
            }
        }

        private Grid GetImpl()
        {
            // The current bar is added only if its id is already in the dictionary; with no bars
            // yet the grid starts empty.
            if (this.impl == null)
            {
                this.impl = new Grid();
                if (this.statusBars.ContainsKey(this.currentStatusBarId))
                {
                    this.impl.Children.Add(this.statusBars[this.currentStatusBarId].GetNativeImpl());
                }
            }

            return this.impl;
        }

        public void LoadCurrent()
        {
            // Loads the children of the current bar only; other bars are not loaded here.
            if (statusBars.ContainsKey(this.currentStatusBarId))
            {
                statusBars[this.currentStatusBarId].LoadChildren();
            }
        }
    }
}
