/*
 * A list box that picks its item container from its ListItemStyle and re-raises left clicks,
 * double clicks and right-button releases on its items as its own events. The mouse routing is
 * registered once on the ListBoxItem class, so it sees items of every list; each handler finds the
 * item's owning ItemsControl and acts only when that owner is an AppInfoListImpl. Dispose, guarded
 * so repeat calls do nothing, runs the event cleanup and drops the engine reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    public sealed class AppInfoListImpl : ListBox, IDisposable, IEventLocker
    {
        /// <summary>
        /// Item 风格
        /// </summary>
        public static readonly DependencyProperty ListItemStyleProperty = DependencyProperty.Register("ListItemStyle", typeof(AppInfoListStyle), typeof(AppInfoListImpl),
            new PropertyMetadata(AppInfoListStyle.Card));

        /// <summary>
        /// Runs once per type, so these class handlers are not added again for each list instance.
        /// </summary>
        static AppInfoListImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AppInfoListImpl), new FrameworkPropertyMetadata(typeof(AppInfoListImpl)));
            EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ListBoxItem_MouseClick));
            EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.MouseRightButtonUpEvent, new MouseButtonEventHandler(ListBoxItem_MouseRightButtonUp));
            EventManager.RegisterClassHandler(typeof(ListBoxItem), Control.MouseDoubleClickEvent, new MouseButtonEventHandler(ListBoxItem_MouseDoubleClick));
        }

        /// <summary>
        /// Passed to each AppInfoItemImpl container, which needs it to look up its captions; it
        /// stays null when the parameterless constructor is used.
        /// </summary>
        private Engine Engine { get; set; }
        public event EventHandler Commanding;
        public event MouseButtonEventHandler ItemClick;
        public event MouseButtonEventHandler ItemDoubleClick;
        public event MouseButtonEventHandler ItemRightButtonClick;

        public AppInfoListImpl()
        { }

        public AppInfoListImpl(Engine engine)
            : this()
        {
            this.Engine = engine;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private WrapperSelectorAutomationPeer automationPeer;
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes every call after the first return at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                this.Engine = null;

                if (automationPeer != null)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            Commanding.Dispose();
            ItemClick.Dispose();
            ItemDoubleClick.Dispose();
            ItemRightButtonClick.Dispose();
        }

        public bool IsEventLock { get; set; }
        public AppInfoListStyle ListItemStyle
        {
            get
            {
                return (AppInfoListStyle)GetValue(ListItemStyleProperty);
            }
            set
            {
                SetValue(ListItemStyleProperty, value);
            }
        }

        /// <summary>
        /// Read each time a container is generated: TintIcon yields a bare AppIconItemImpl, and any
        /// other style yields an AppInfoItemImpl carrying this list's engine.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            if (this.ListItemStyle == AppInfoListStyle.TintIcon)
            {
                return new AppIconItemImpl();
            }
            else
            {
                return new AppInfoItemImpl(Engine);
            }
        }

        private static void ListBoxItem_MouseClick(object sender, MouseButtonEventArgs e)
        {
            // An item owned by some other items control yields null here, so the handler returns
            // without raising anything.
            AppInfoListImpl listBox = ItemsControl.ItemsControlFromItemContainer(sender as ListBoxItem) as AppInfoListImpl;

            if (listBox == null)
            {
                return;
            }

            // ItemClick is raised only if the left button still reads as pressed when the event is
            // handled.
            if (listBox.ItemClick != null && e.LeftButton == MouseButtonState.Pressed)
            {
                listBox.ItemClick(sender, e);
            }
        }

        private static void ListBoxItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppInfoListImpl listBox = ItemsControl.ItemsControlFromItemContainer(sender as ListBoxItem) as AppInfoListImpl;

            if (listBox == null)
            {
                return;
            }

            // Unlike the two left-button handlers, no button state is checked before raising.
            if (listBox.ItemRightButtonClick != null)
            {
                listBox.ItemRightButtonClick(sender, e);
            }
        }

        private static void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem listBoxItem = sender as ListBoxItem;
            AppInfoListImpl listBox = ItemsControl.ItemsControlFromItemContainer(listBoxItem) as AppInfoListImpl;

            if (listBox == null)
            {
                return;
            }

            if (listBox.ItemDoubleClick != null && e.LeftButton == MouseButtonState.Pressed)
            {
                // The item itself, not the list, is passed as the sender.
                listBox.ItemDoubleClick(listBoxItem, e);
            }
        }
    }
}
