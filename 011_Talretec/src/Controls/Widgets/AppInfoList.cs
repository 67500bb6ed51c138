using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// List of applications (AppData items) shown as cards or tinted icons, such as the launcher's
    /// app lists; built by the frame's AppInfoListLoader from an AppInfoList element. Clicking an
    /// item selects it and runs the bound command with the item's index in AddedDatas.
    /// </summary>
    public sealed class AppInfoList : Widget
    {
        private AppInfoListImpl impl;
        private bool disposed;

        private AppInfoList(Engine engine)
            : base(engine)
        {
        }

        public static AppInfoList Create(Engine engine)
        {
            AppInfoList view = new AppInfoList(engine);
            view.Init();
            return view;
        }

        /// <summary>
        /// Raised after an item was clicked (and its command, if any, was run); not raised while
        /// IsEventLock is set.
        /// </summary>
        public event EventHandler Commanding;

        /// <summary>
        /// Raised on a double click of an item; the sender is the item container.
        /// </summary>
        public event MouseButtonEventHandler ItemDoubleClick;

        /// <summary>
        /// Raised when the right button is released over an item; the sender is the item container.
        /// </summary>
        public event MouseButtonEventHandler ItemRightButtonClick;

        /// <summary>
        /// The AppData items (for example LauncherManager.GetOfficeDataSource()).
        /// </summary>
        public DataSource ItemsSource
        {
            get { return GetImpl().ItemsSource as DataSource; }
            set { GetImpl().ItemsSource = value; }
        }

        /// <summary>
        /// Card or TintIcon; read when item containers are made, so it is set before ItemsSource.
        /// </summary>
        public AppInfoListStyle ListItemStyle
        {
            get { return GetImpl().ListItemStyle; }
            set { GetImpl().ListItemStyle = value; }
        }

        public int SelectedIndex
        {
            get { return GetImpl().SelectedIndex; }
            set { GetImpl().SelectedIndex = value; }
        }

        public AppData SelectedItem
        {
            get { return GetImpl().SelectedItem as AppData; }
        }

        public override bool IsSupportMnemonic
        {
            get { return false; }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return this.Id == id ? this : null;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private AppInfoListImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new AppInfoListImpl(this.Engine);
                this.impl.ItemClick += impl_ItemClick;
                this.impl.ItemDoubleClick += impl_ItemDoubleClick;
                this.impl.ItemRightButtonClick += impl_ItemRightButtonClick;
            }

            return this.impl;
        }

        private void impl_ItemClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem container = sender as ListBoxItem;
            if (container == null)
                return;

            int index = GetImpl().ItemContainerGenerator.IndexFromContainer(container);
            if (index < 0)
                return;

            GetImpl().SelectedIndex = index;

            if (this.IsEventLock)
                return;

            if (this.CommandRef != null)
            {
                RunEventArgs args = new RunEventArgs(this.Engine, this, CommandType.Done_Click);
                args.AddedDatas.Add(index);
                this.Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Launcher);
                this.Engine.ActorManager.Run(args);
            }

            EventHandler handler = this.Commanding;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void impl_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler handler = this.ItemDoubleClick;
            if (handler != null && !this.IsEventLock)
                handler(sender, e);
        }

        private void impl_ItemRightButtonClick(object sender, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler handler = this.ItemRightButtonClick;
            if (handler != null && !this.IsEventLock)
                handler(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.Commanding = null;
                this.ItemDoubleClick = null;
                this.ItemRightButtonClick = null;

                if (this.impl != null)
                {
                    this.impl.ItemClick -= impl_ItemClick;
                    this.impl.ItemDoubleClick -= impl_ItemDoubleClick;
                    this.impl.ItemRightButtonClick -= impl_ItemRightButtonClick;
                    this.impl.ItemsSource = null;
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
