/*
 * Base class for widgets that wrap a WPF FrameworkElement returned by GetNativeImpl, forwarding
 * size, alignment, margin, font, tab order, context menu and lock state to that element. Width and
 * Height accept -1 for auto size aligned left or top and -2 for stretch; Init applies -1 to both.
 * CommandRef names the widget's command, and Update runs either an add-in updater or an IUpdater
 * resolved once from the engine's UpdaterManager. Setting CompatItems hooks the element's Loaded
 * event, which registers the widget with the engine's CompatManager and keeps it refreshed on
 * option and enabled-state changes. Dispose removes those subscriptions and releases owned compat
 * items and context menus.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System.Collections.Generic;

namespace Talretec.Controls.Widgets
{
    public abstract class Widget : Views.View, ITalretecWidget, IEventLocker
    {
        /// <summary>
        /// Does no setup itself; a factory such as WebBrowserCtrl.Create calls Init after
        /// construction, so Init and the virtual properties it sets run on a fully built object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected Widget(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Every setter here calls GetNativeImpl, so the native element must be available by the
        /// time Init runs. Width and Height of -1 become NaN with left and top alignment.
        /// </summary>
        protected virtual void Init()
        {
            Width = -1;
            Height = -1;
            IsEnabled = true;
            VertAlign = VertAlign.Top;
            HorizAlign = HorizAlign.Left;
            Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            IsEventLock = false;
        }

        #region IFrameWidget プロパティ
        /// <summary>
        /// Its Updater name drives both the IUpdater lookup and the add-in updater in Update.
        /// </summary>
        private Command commandRef;
        /// <summary>
        /// Records that the UpdaterManager lookup has been tried, so a failed lookup is not
        /// repeated on every read.
        /// </summary>
        private bool isInitUpdater = false;
        private IUpdater cachedUpdater;

        public virtual double Width
        {
            get
            {
                return GetNativeImpl().Width;
            }
            set
            {
                // Example: -2 clears the fixed width to NaN and stretches; -1 clears it and aligns
                // left; 150 sets 150 and leaves alignment alone. Afterwards the getter returns
                // NaN, not -1 or -2.
                if (value == -2)
                {
                    GetNativeImpl().Width = Double.NaN;
                    GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Stretch;
                }
                else if (value == -1)
                {
                    GetNativeImpl().Width = Double.NaN;
                    GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Left;
                }
                else
                {
                    GetNativeImpl().Width = value;
                }
            }
        }
        public virtual double Height
        {
            get { return GetNativeImpl().Height; }
            set
            {
                // Same codes as Width, except that -1 aligns to the top.
                if (value == -2)
                {
                    GetNativeImpl().Height = Double.NaN;
                    GetNativeImpl().VerticalAlignment = VerticalAlignment.Stretch;
                }
                else if (value == -1)
                {
                    GetNativeImpl().Height = Double.NaN;
                    GetNativeImpl().VerticalAlignment = VerticalAlignment.Top;
                }
                else
                {
                    GetNativeImpl().Height = value;
                }
            }
        }
        public virtual double MinWidth
        {
            get { return GetNativeImpl().MinWidth; }
            set { GetNativeImpl().MinWidth = value; }
        }
        public virtual double MinHeight
        {
            get { return GetNativeImpl().MinHeight; }
            set { GetNativeImpl().MinHeight = value; }
        }
        public virtual double MaxWidth
        {
            get { return GetNativeImpl().MaxWidth; }
            set { GetNativeImpl().MaxWidth = value; }
        }
        public virtual double MaxHeight
        {
            get { return GetNativeImpl().MaxHeight; }
            set { GetNativeImpl().MaxHeight = value; }
        }
        public double ActualWidth
        {
            get { return GetNativeImpl().ActualWidth; }
        }
        public double ActualHeight
        {
            get { return GetNativeImpl().ActualHeight; }
        }
        public virtual Command CommandRef
        {
            get { return commandRef; }
            set { commandRef = value; }
        }
        public IUpdater Updater
        {
            get
            {
                // A value from the setter or an earlier lookup is returned without looking
                // anything up.
                if (cachedUpdater != null)
                {
                    return cachedUpdater;
                }

                // The lookup runs at most once. If CommandRef is null or has no Updater name at
                // that moment, later reads return null even after SetCommand changes CommandRef,
                // unless the setter assigns an updater.
                if (!isInitUpdater)
                {
                    if (commandRef != null && !String.IsNullOrEmpty(commandRef.Updater))
                    {
                        cachedUpdater = this.Engine.UpdaterManager.GetAt(commandRef.Updater);
                    }
                    isInitUpdater = true;
                }

                return cachedUpdater;
            }
            set
            {
                cachedUpdater = value;
            }
        }

        public virtual VertAlign VertAlign
        {
            get { return AttrConverterUtil.Convert(GetNativeImpl().VerticalAlignment); }
            set
            {
                var height = this.Height; // Gridでz-fightingが起きる対策
                GetNativeImpl().VerticalAlignment = AttrConverterUtil.Convert(value);
            }
        }
        public virtual HorizAlign HorizAlign
        {
            get { return AttrConverterUtil.Convert(GetNativeImpl().HorizontalAlignment); }
            set
            {
                var width = this.Width; // Gridでz-fightingが起きる対策
                GetNativeImpl().HorizontalAlignment = AttrConverterUtil.Convert(value);
            }
        }
        public virtual System.Windows.Thickness Margin
        {
            get
            {
                return GetNativeImpl().Margin;
            }
            set
            {
                GetNativeImpl().Margin = value;
            }
        }

        #endregion //IFrameWidget プロパティ

        public string StringId { get; set; }
        public string Desc { get; set; }
        public virtual double FontSize
        {
            // Returns the last value set (12.0 until then), not the native element's font size.
            get { return fontSize; }
            set
            {
                // Only Control-derived elements have FontSize; for any other element the value is
                // only stored.
                if (GetNativeImpl() is System.Windows.Controls.Control)
                {
                    (GetNativeImpl() as System.Windows.Controls.Control).FontSize = value;
                }
                fontSize = value;
            }
        }

        private double fontSize = 12.0;
        private List<CompatItem> compatItems;
        public List<CompatItem> CompatItems
        {
            get { return compatItems; }
            set
            {
                // The Loaded hook is added only when the field is null, so replacing one list with
                // another does not subscribe a second time.
                if (compatItems == null)
                {
                    GetNativeImpl().Loaded += Widget_Loaded;
                }
                compatItems = value;
            }
        }
        public bool VisibleCompatToolTip { get; set; }
        public virtual bool IsCommandEnabled
        {
            get
            {
                // True only when a command is bound and the widget itself is enabled.
                if (this.CommandRef != null && this.IsEnabled)
                {
                    return true;
                }
                return false;
            }
        }
        public virtual int TabIndex
        {
            set
            {
                // Set-only: a Control takes its own TabIndex, any other element gets the
                // KeyboardNavigation.TabIndex attached property, and a null element is ignored.
                var ctrl = this.GetNativeImpl();
                if (ctrl != null && ctrl is System.Windows.Controls.Control)
                {
                    (ctrl as System.Windows.Controls.Control).TabIndex = value;
                }
                else if (ctrl != null && ctrl != null)
                {
                    System.Windows.Input.KeyboardNavigation.SetTabIndex(ctrl, value);
                }
            }
        }
        /// <summary>
        /// 特別な互換対象の場合true
        /// </summary>
        public bool IsCompat { get; set; }
        public bool IsVisible
        {
            get
            {
                return GetNativeImpl().IsVisible;
            }
        }
        private ContextMenu contextMenu;
        protected ContextMenu ContextMenu
        {
            get { return contextMenu; }
            set
            {
                // The widget owns an unmanaged menu, so replacing or clearing it disposes the old
                // one; menus marked IsManaged are not disposed here.
                if (contextMenu != null)
                {
                    if (!contextMenu.IsManaged)
                    {
                        contextMenu.Dispose();
                    }
                }
                contextMenu = value;
            }
        }

        /// <summary>
        /// Returns this widget when the screen point falls on its native element, otherwise null.
        /// </summary>
        public virtual ITalretecWidget HitTest(System.Windows.Point screen)
        {
            if (HitTest(this.GetNativeImpl(), screen) == false) 
            {
                return null;
            }
            return this;
        }


        public void SetContextMenu(ITalretecContextMenu contextMenu)
        {
            // Only the concrete Views.ContextMenu is accepted; any other implementation, or null,
            // is ignored and the current menu stays.
            Talretec.Controls.Views.ContextMenu cptContextMenu = contextMenu as Talretec.Controls.Views.ContextMenu;
            if (cptContextMenu != null)
            {
                this.SetContextMenu(cptContextMenu);
            }
        }

        // Talretec.Foundation.Interface と依存関係ができないので パブリックメソッドを作る

        public virtual void SetContextMenu(Talretec.Controls.Views.ContextMenu contextMenu)
        {
            // Assigning through the property first disposes a previous unmanaged menu; the native
            // element is then given the new menu's WPF implementation, or cleared.
            ContextMenu = contextMenu;

            if (contextMenu != null)
            {
                GetNativeImpl().ContextMenu = (System.Windows.Controls.ContextMenu)contextMenu.GetImpl();
            }
            else
            {
                GetNativeImpl().ContextMenu = null;
            }
        }

        public void SetCommand(string commandName)
        {
            // A null or empty name leaves CommandRef unchanged. An Updater already cached is not
            // resolved again for the new command.
            if (!String.IsNullOrEmpty(commandName))
            {
                this.CommandRef = this.Engine.FrameSite.GetCommand(commandName);
            }
        }

        #region IEventLocker
        private bool isEventLcok;
        public bool IsEventLock
        {
            get
            {
                // An element that implements IEventLocker holds the lock state itself; the type
                // list below applies only to other elements.
                var ctrl = this.GetNativeImpl();
                if (ctrl != null && ctrl is IEventLocker)
                {
                    return (ctrl as IEventLocker).IsEventLock;
                }
                else if (this is ToolBar || this is Workspace || this is Panel || this is Separator ||
                    this is Label || this is Zone || this is VisibilityList || this is WindowList || this is RecentFileList)
                {//独自の配置方法・状態更新を行うウィジェットがIsEventLockできると、rowToCol等の変換により互換状態に不具合が出る可能性がある
                    return false;
                }
                return isEventLcok;
            }
            // For the excluded widget types whose element is not an IEventLocker, setting the lock
            // does nothing and the getter keeps returning false.
            set
            {
                var ctrl = this.GetNativeImpl();
                if (ctrl != null && ctrl is IEventLocker)
                {
                    (ctrl as IEventLocker).IsEventLock = value;
                }
                else if (!(this is ToolBar) && !(this is Workspace) && !(this is Panel) && !(this is Separator) &&
                    !(this is Label) && !(this is Zone) && !(this is VisibilityList) && !(this is WindowList) && !(this is RecentFileList))  
                {//独自の配置方法・状態更新を行うウィジェットがIsEventLockできると、rowToCol等の変換により互換状態に不具合が出る可能性がある
                    isEventLcok = value;
                }
            }
        }
        #endregion

        private void Widget_Loaded(object sender, RoutedEventArgs e)
        {
            if (CompatItems != null && this.Engine.CompatManager != null)
            {
                // Loaded can fire more than once, so removing before adding keeps a single
                // PropertyChanged subscription; IsEnabledChanged below follows the same pattern.
                this.Engine.CompatManager.PropertyChanged -= CompatManager_PropertyChanged;
                this.Engine.CompatManager.PropertyChanged += CompatManager_PropertyChanged;

                // The setup is queued on the dispatcher at Send priority rather than done inside
                // the Loaded handler. The Engine check skips it if Engine has become null by the
                // time it runs.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    if (this.Engine == null)
                    {
                        return;
                    }

                    // The tooltip opens only when VisibleCompatToolTip is set and the
                    // CompatManager reports this widget as focused.
                    this.IsCompat = true;
                    this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);
                    this.Engine.CompatManager.SetDataCompatibility(this, this.CompatItems, false);
                    if (this.Engine.FrameSite.CurrentFrame != null)
                    {
                        this.Engine.CompatManager.AddCompatWidget(this.Engine.FrameSite.CurrentFrame, this);
                    }
                    if (this.VisibleCompatToolTip && this.Engine.CompatManager.IsFocused(this))
                    {
                        this.Engine.CompatManager.OpenToolTip(this, this.CompatItems, true);
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);

                // The element that raised Loaded is kept so UnregisterEvent can detach
                // IsEnabledChanged from that same object.
                disposingTarget = sender as FrameworkElement;
                disposingTarget.IsEnabledChanged -= Widget_IsEnabledChanged;
                disposingTarget.IsEnabledChanged += Widget_IsEnabledChanged;
            }
        }
        private void Widget_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A change in enabled state applies the compatibility state again.
            if (CompatItems != null && this.Engine.CompatManager != null)
            {
                this.Engine.CompatManager.SetCompatibility(this, this.CompatItems);
            }
        }
        void CompatManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the CompatManager, whatever its name, passes this widget's
            // items to OptionChanged.
            if (this.Engine.CompatManager != null)
            {
                this.Engine.CompatManager.OptionChanged(this, this.CompatItems);
            }
        }

        public override void Update(int flag)
        {
            // The add-in path wins whenever an adapter exists and the command names an updater. If
            // the adapter has no updater under that name nothing runs, and the IUpdater branch is
            // not tried. The flag is not passed on this path.
            if (AddinAdapter != null && CommandRef != null && !String.IsNullOrEmpty(CommandRef.Updater))
            {
                var addinUpdateWrapper = AddinAdapter.GetAddinUpdater(CommandRef.Updater);
                if (addinUpdateWrapper != null)
                {
                    addinUpdateWrapper.Update(this, AddinAdapter.TalretecFrameEngine, AddinAdapter.AddinMain);
                }
            }
            else if (Updater != null)
            {
                // Reading Updater here may perform the one-time lookup.
                Updater.Update(this, flag);
            }
        }

        #region IDisposable
        /// <summary>
        /// Separate from any subclass's disposed flag, so each level runs its own cleanup once.
        /// </summary>
        private bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
            {
                // Must run before compatItems is cleared, because UnregisterEvent removes the
                // Loaded hook only while compatItems is still non-null.
                UnregisterEvent();
                this.CommandRef = null;
                this.cachedUpdater = null;
                this.Desc = null;
                if (compatItems != null)
                {
                    // The widget owns its compat items and disposes each of them with itself.
                    foreach (var item in compatItems)
                    {
                        item.Dispose();
                    }
                    compatItems.Clear();
                    compatItems = null;
                }

                // Registration used the frame that was current during the deferred setup; removal
                // uses the frame that is current now.
                if (this.Engine.CompatManager != null && this.Engine.FrameSite.CurrentFrame != null)
                {
                    this.Engine.CompatManager.RemoveCompatWidget(this.Engine.FrameSite.CurrentFrame, this);
                }
                // Going through the setter disposes an unmanaged menu.
                this.ContextMenu = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Clearing disposingTarget makes a repeated call skip this step.
            if (disposingTarget != null)
            {
                disposingTarget.IsEnabledChanged -= Widget_IsEnabledChanged;
                disposingTarget = null;
            }
            if (this.Engine != null && this.Engine.CompatManager != null)
            {
                this.Engine.CompatManager.PropertyChanged -= CompatManager_PropertyChanged;
            }
            // Matches the CompatItems setter, which hooked Loaded when compatItems became
            // non-null.
            if (compatItems != null)
            {
                GetNativeImpl().Loaded -= Widget_Loaded;
            }
        }
        #endregion //IDisposable

        #region static method

        /// <summary>
        /// The null, visibility and IsLoaded checks come before PointFromScreen, which works only
        /// on an element connected to a presentation source.
        /// </summary>
        public static bool HitTest(System.Windows.FrameworkElement element, System.Windows.Point screen)
        {
            if (element == null)
            {
                return false;
            }
            if (element.Visibility != System.Windows.Visibility.Visible)
            {
                return false;
            }
            if (!element.IsLoaded)
            {
                return false;
            }
            // VisualTreeHelper.HitTest returns the topmost visual at the element-local point, or
            // null when the point misses the element and its descendants.
            if (System.Windows.Media.VisualTreeHelper.HitTest(element, element.PointFromScreen(screen)) != null)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
