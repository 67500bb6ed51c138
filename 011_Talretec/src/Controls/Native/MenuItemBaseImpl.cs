/*
 * Provides a MenuItem base whose template is split into a content part and an expander part,
 * tracks left-button presses on each, and raises its own Commanding, DoubleClick and AccessKey
 * notifications. OnApplyTemplate has to run before any part handler exists: it looks up
 * PART_Content, PART_Expander, PART_PopupBorder and CheckMark and hooks their events, and Dispose
 * unhooks them again. Return/Space, mnemonics and a valid content mouse-up all end in
 * OnCommanding. The keyboard and mnemonic paths then call CloseRootMenu when IsAutoPopupClosed is
 * true, which closes every open ancestor submenu and any hosting context menu. Children added
 * through Add or Insert are watched for visibility changes, so a wrapping popup border gets
 * IsClearedForMeasure set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// メニューアイテムの基底クラス
    /// </summary>
    [TemplatePart(Name = "PART_Content", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_Expander", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_PopupBorder", Type = typeof(PopupBorder))]
    public class MenuItemBaseImpl : MenuItem, IDisposable, Talretec.Controls.Widgets.IEventLocker
    {
        #region Define

        /// <summary>
        /// The Caption CLR setter also copies the value into RenderCaption. Values that arrive
        /// through SetValue or a binding skip that setter and leave RenderCaption unchanged.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(MenuItemBaseImpl),
            new PropertyMetadata(null));

        /// <summary>
        /// Separate display text. Caption's setter overwrites it, so a custom RenderCaption must be
        /// assigned after Caption to survive.
        /// </summary>
        public static readonly DependencyProperty RenderCaptionProperty = DependencyProperty.Register(
            "RenderCaption",
            typeof(string),
            typeof(MenuItemBaseImpl),
            new PropertyMetadata(null));

        /// <summary>
        /// Not the WPF Image control, which CheckMark names in full. This type carries RefCount and
        /// Dispose, and the Image setter relies on both.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
            "Image",
            typeof(Image),
            typeof(MenuItemBaseImpl),
            new PropertyMetadata(null));

        #endregion


        #region fields

        /// <summary>
        /// Template parts resolved in OnApplyTemplate. They are null before the template is applied
        /// or when the template lacks them, and each hook-up and unhook checks for null.
        /// </summary>
        private FrameworkElement partExpander;

        protected FrameworkElement partContent;
        /// <summary>
        /// Holds the flag while no PopupBorder exists. OnApplyTemplate copies it into the border
        /// once one is found.
        /// </summary>
        private bool isClearedForMeasure;

        /// <summary>
        /// True between a left press on either part and its release. Leaving a part, releasing it,
        /// or a move with all buttons up clears it. Content mouse-up uses it to decide whether the
        /// release counts as a click.
        /// </summary>
        protected bool isMouseButtonDown;

        // AutomationPeer
        private AutomationPeer automationPeer;

        /// <summary>
        /// Public delegate fields rather than events, so any holder can assign or invoke them. Each
        /// OnCommanding call invokes at most one of the two, chosen by IsDoubleClick.
        /// </summary>
        public EventHandler Commanding;
        public EventHandler DoubleClick;

        /// <summary>
        /// Makes Dispose idempotent: a second call returns before touching anything.
        /// </summary>
        private bool disposed;

        #endregion

        #region public parts

        // ポップアップボーダー
        public PopupBorder PartPopupBorder
        {
            get;
            set;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets/Sets the caption text.
        /// </summary>
        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
                // Keeps the displayed text in step with Caption. Dispose relies on this path when
                // it clears both.
                RenderCaption = value;
            }
        }

        /// <summary>
        /// Gets/Sets the render caption text.
        /// </summary>
        public string RenderCaption
        {
            get
            {
                return (string)this.GetValue(RenderCaptionProperty);
            }
            set
            {
                this.SetValue(RenderCaptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the image that is displayed on the menu item.
        /// </summary>
        public Image Image
        {
            get
            {
                return (Image)GetValue(ImageProperty);
            }
            set
            {
                // Only a different instance is processed, so re-assigning the current image
                // neither disposes it nor raises its count.
                if (this.Image != value)
                {
                    if (this.Image != null)
                    {
                        // The outgoing image is disposed before the new one is stored, and the
                        // incoming one gets RefCount incremented. Each assignment therefore pairs
                        // one increment with one later Dispose, including the Image = null in
                        // Dispose.
                        this.Image.Dispose();
                    }

                    SetValue(ImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// コンテント部を操作可能かどうかを取得、設定します
        /// </summary>
        public virtual bool IsContentEnabled
        {
            // The base class ties both the content part and the expander part to IsEnabled.
            // Overrides can split them, and every part handler checks the matching property before
            // doing anything.
            get
            {
                return IsEnabled;
            }

            set
            {
                IsEnabled = value;
            }
        }

        /// <summary>
        /// 開閉部を操作可能かどうかを取得、設定します
        /// </summary>
        public virtual bool IsExpanderEnabled
        {
            get
            {
                return IsEnabled;
            }

            set
            {
                IsEnabled = value;
            }
        }

        public bool IsClearedForMeasure
        {
            // set は一回のみのため、get 不用だが警告が出るので getter を定義する
            private get
            {
                // Prefers the border's own flag once the template supplies a border. The setter
                // writes both the field and the border so they stay equal.
                if (this.PartPopupBorder != null)
                {
                    return this.PartPopupBorder.IsClearedForMeasure;
                }

                return this.isClearedForMeasure;
            }

            set
            {
                this.isClearedForMeasure = value;

                if (this.PartPopupBorder != null)
                {
                    this.PartPopupBorder.IsClearedForMeasure = value;
                }
            }
        }

        /// <summary>
        /// Set by the PreviewMouseDoubleClick handler and cleared at the end of every OnCommanding,
        /// so it affects only the next command raised.
        /// </summary>
        public bool IsDoubleClick
        {
            get;
            private set;
        }

        /// <summary>
        /// タイムスタンプを取得します.
        /// </summary>
        public double MouseDownTimestamp
        {
            // Input timestamp of the last left press on either part that passed its enabled check.
            get;
            private set;
        }

        /// <summary>
        /// ポップアップの自動クローズ動作を含むかどうか、を取得/設定します。
        /// 初期値は true です。
        /// すべて手動で IsSubmenuOpen を制御する場合は false に設定してください。
        /// </summary>
        public bool IsAutoPopupClosed
        {
            // Checked after Return/Space, OnAccessKey and OccurOnAccessKey to decide on
            // CloseRootMenu. On content mouse-up, false instead marks the event handled so it
            // stops bubbling.
            get;
            set;
        }

        public System.Windows.Controls.Image CheckMark
        {
            // Found by the name CheckMark in OnApplyTemplate. It is null when the template has no
            // Image of that name, and Dispose clears it.
            get;
            private set;
        }

        #endregion

        #region events

        /// <summary>
        /// Raised after OnCommanding on the mnemonic paths, with the key string converted to
        /// ItemEventArgs&lt;string&gt;. It is not raised when a combo or two-part item opens its
        /// submenu instead.
        /// </summary>
        public event ItemEventHandler<string> AccessKey;

        #endregion

        #region constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MenuItemBaseImpl()
            : base()
        {
            this.IsAutoPopupClosed = true;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// リソースを解放します
        /// </summary>
        public void Dispose()
        {
            // All cleanup lives in the virtual Dispose(bool), so subclasses add their own and
            // chain to this one.
            this.Dispose(true);
        }

        /// <summary>
        /// リソースを解放します
        /// </summary>
        /// <param name="disposing">
        /// <paramref name="disposing"/>
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed first, while partContent and partExpander still reference
                // the template parts. Clearing those fields earlier would leave the handlers
                // attached.
                this.UnregisterEvent();

                this.partExpander = null;
                this.partContent = null;

                // After the border is dropped, the IsClearedForMeasure getter falls back to the
                // local field.
                if (this.PartPopupBorder != null)
                {
                    this.PartPopupBorder.Dispose();
                    this.PartPopupBorder = null;
                }

                // Clearing the text, header, image and child items drops references held in
                // dependency properties and the item collection. Image = null runs the setter,
                // which disposes the current image.
                this.Caption = null;
                this.RenderCaption = null;
                this.CheckMark = null;

                this.Header = null;
                this.Image = null;

                if(this.Items != null)
                {
                    this.Items.Clear();
                }

                // Removes every binding set on this item, so bound sources no longer update it.
                BindingOperations.ClearAllBindings(this);

                // Clear AutomationPeer object
                this.automationPeer = null;
            }

            // The flag is set even when disposing is false, so a later Dispose(true) does nothing.
            this.disposed = true;
        }

        /// <summary>
        /// Undoes the subscriptions made by OnApplyTemplate, Add and Insert. It walks the current
        /// items, not a record of which items were subscribed.
        /// </summary>
        private void UnregisterEvent()
        {
            this.PreviewMouseDoubleClick -= this_PreviewMouseDoubleClick;

            if (this.partContent != null)
            {
                this.partContent.MouseLeftButtonDown -= partContent_MouseLeftButtonDown;
                this.partContent.MouseLeftButtonUp -= partContent_MouseLeftButtonUp;
                this.partContent.MouseLeave -= partContent_MouseLeave;
            }

            if (this.partExpander != null)
            {
                this.partExpander.MouseLeftButtonDown -= partExpander_MouseLeftButtonDown;
                this.partExpander.MouseLeftButtonUp -= partExpander_MouseLeftButtonUp;
                this.partExpander.MouseLeave -= partExpander_MouseLeave;
            }

            if (this.Items != null)
            {
                foreach (var item in this.Items)
                {
                    (item as FrameworkElement).IsVisibleChanged -= item_IsVisibleChanged;
                }
            }

            this.Commanding.Dispose();
            this.DoubleClick.Dispose();
            this.AccessKey.Dispose();
        }

        #endregion

        #region IEventLocker members

        public bool IsEventLock
        {
            get;
            set;
        }

        #endregion

        #region IEventLockable members

        /// <summary>
        /// サービスの自動化が可能な専用のサービス クラスを返します。
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and reused on later requests. Dispose drops the cached
            // peer.
            if (this.automationPeer == null)
            {
                this.automationPeer = new MenuItemBaseImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        #endregion

        #region methods

        /// <summary>
        /// 開閉部とコンテント部が連動したメニュータイプか
        /// </summary>
        protected virtual bool OnIsTwoPart()
        {
            // When a subclass returns true, a content press sets IsPressed and marks the mouse
            // event handled.
            return false;
        }

        /// <summary>
        /// Subclass hooks run after the enabled checks. The content-down hook runs after the
        /// timestamp and press flag are set, and the content-up hook runs before OnCommanding.
        /// </summary>
        protected virtual void OnContentDown()
        {
        }

        protected virtual void OnContentUp()
        {
        }

        /// <summary>
        /// The expander-up hook runs before isMouseButtonDown is cleared, so an override still sees
        /// the press flag.
        /// </summary>
        protected virtual void OnExpanderDown()
        {
        }

        protected virtual void OnExpanderUp()
        {
        }

        #endregion

        #region MenuItem member

        public override void OnApplyTemplate()
        {
            // The base template is applied first so GetTemplateChild can find the named parts.
            // Every part is optional.
            base.OnApplyTemplate();

            // キーボードガイドの調整用のパーツを取得する
            this.partContent = this.GetTemplateChild("PART_Content") as FrameworkElement;

            if (this.partContent != null)
            {
                this.partContent.MouseLeftButtonDown += new MouseButtonEventHandler(partContent_MouseLeftButtonDown);
                this.partContent.MouseLeftButtonUp += new MouseButtonEventHandler(partContent_MouseLeftButtonUp);
                this.partContent.MouseLeave += new MouseEventHandler(partContent_MouseLeave);
            }

            this.partExpander = this.GetTemplateChild("PART_Expander") as FrameworkElement;

            if (this.partExpander != null)
            {
                this.partExpander.MouseLeftButtonDown += new MouseButtonEventHandler(partExpander_MouseLeftButtonDown);
                this.partExpander.MouseLeftButtonUp += new MouseButtonEventHandler(partExpander_MouseLeftButtonUp);
                this.partExpander.MouseLeave += new MouseEventHandler(partExpander_MouseLeave);
            }

            this.PartPopupBorder = this.GetTemplateChild("PART_PopupBorder") as PopupBorder;

            if (this.PartPopupBorder != null)
            {
                this.PartPopupBorder.IsClearedForMeasure = this.isClearedForMeasure;
            }

            this.CheckMark = this.GetTemplateChild("CheckMark") as System.Windows.Controls.Image;

            // Double-click is caught in the tunnelling phase on the second press. IsDoubleClick is
            // therefore already true when that press's release reaches the content handler and
            // calls OnCommanding.
            this.PreviewMouseDoubleClick += new MouseButtonEventHandler(this_PreviewMouseDoubleClick);
        }

        /// <summary>
        /// Return and Space act as a click on the content part. Home and End move focus within an
        /// open submenu, and a Windows key with an open submenu hands off to the frame window's
        /// hook and skips MenuItem. Every other case, including Return on disabled content, falls
        /// through to MenuItem.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                if (this.IsContentEnabled)
                {
                    OnCommanding();

                    // A combo-style ButtonImpl with children and a closed submenu opens it instead
                    // of closing the menu. The command is still raised first.
                    if (this is ButtonImpl &&
                        (this as ButtonImpl).ButtonStyle == ButtonStyle.Combo &&
                        this.HasItems && !this.IsSubmenuOpen)
                    {
                        this.IsSubmenuOpen = true;
                    }
                    else if (this.IsAutoPopupClosed)
                    {
                        CloseRootMenu(this);
                    }

                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Home)
            {
                if (this.IsSubmenuOpen)
                {
                    this.FocusFirstSubmenu();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.End)
            {
                if (this.IsSubmenuOpen)
                {
                    this.FocusLastSubmenu();
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.LWin || e.Key == Key.RWin)
            {
                if (this.IsSubmenuOpen)
                {
                    // When no FrameWindowImpl ancestor is found, the key falls through to MenuItem
                    // as usual.
                    FrameWindowImpl frameWindow = this.FindParent<FrameWindowImpl>();

                    if (frameWindow != null)
                    {
                        frameWindow.SetWinKeyHook();
                        return;
                    }
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// While the submenu is open, a context-menu request from a source element with no
        /// ContextMenu of its own is swallowed.
        /// </summary>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            if (this.IsSubmenuOpen && (e.Source as FrameworkElement).ContextMenu == null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// ニーモニック押下時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            // Disabled content ignores mnemonics entirely.
            if (!this.IsContentEnabled)
            {
                return;
            }

            // A mnemonic shared by several elements is left to the base handling. Only a unique
            // key reaches the command logic below.
            if (e.IsMultiple)
            {
                base.OnAccessKey(e);
                return;
            }

            if (this is ButtonImpl && this.HasItems)
            {
                ButtonStyle style = (this as ButtonImpl).ButtonStyle;

                // Combo items always open on the mnemonic. Two-part items open only when no
                // MainMenuImpl is their logical root, so inside the main menu they run the command
                // instead.
                if (style == ButtonStyle.Combo ||
                    (style == ButtonStyle.TwoPart && Util.FindLogicalRoot<MainMenuImpl>(this) == null))
                {
                    this.IsSubmenuOpen = true;
                    this.FocusFirstSubmenu();
                    return;
                }
            }

            // MenuItem.OnAccessKey() is not called. (empty method)
            OnCommanding();

            // The event is raised after the command, and only when the item did not open a submenu
            // above.
            if (this.AccessKey != null)
            {
                this.AccessKey(this, (ItemEventArgs<string>)e.Key);
            }

            if (this.IsAutoPopupClosed)
            {
                CloseRootMenu(this);
            }
        }

        /// <summary>
        /// A move with every button up clears the press flag, so a release the part handlers never
        /// saw does not leave it set.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Released &&
                e.MiddleButton == MouseButtonState.Released &&
                e.RightButton == MouseButtonState.Released)
            {
                this.isMouseButtonDown = false;
            }
        }

        #endregion

        #region handlebar members

        /// <summary>
        /// Records the press for the mouse-up check. For two-part items it also shows the pressed
        /// state and handles the event so it stops bubbling.
        /// </summary>
        protected void partContent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsContentEnabled)
            {
                return;
            }

            this.MouseDownTimestamp = e.Timestamp;
            this.isMouseButtonDown = true;

            if (this.OnIsTwoPart())
            {
                this.IsPressed = true;
                e.Handled = true;
            }

            OnContentDown();
        }

        protected void partContent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsContentEnabled)
            {
                return;
            }

            // A release counts as a click when the press started on the content, or when
            // Util.IsValidMouseUp accepts it. For example, press, leave (the flag clears), come
            // back and release: only IsValidMouseUp decides. With IsAutoPopupClosed true, the
            // event is left unhandled and keeps bubbling.
            if (this.isMouseButtonDown || Util.IsValidMouseUp(e, this))
            {
                this.isMouseButtonDown = false;
                OnContentUp();
                OnCommanding();

                if (!this.IsAutoPopupClosed)
                {
                    e.Handled = true;
                }
            }
            else
            {
                // A release not accepted as a click is swallowed, so nothing further handles it.
                this.isMouseButtonDown = false;
                e.Handled = true;
            }
        }

        private void partContent_MouseLeave(object sender, MouseEventArgs e)
        {
            this.isMouseButtonDown = false;
        }

        /// <summary>
        /// Same bookkeeping as the content press, but the event is never marked handled.
        /// </summary>
        private void partExpander_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsExpanderEnabled)
            {
                return;
            }

            this.MouseDownTimestamp = e.Timestamp;
            this.isMouseButtonDown = true;

            OnExpanderDown();
        }

        private void partExpander_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.IsExpanderEnabled)
            {
                return;
            }

            OnExpanderUp();
            this.isMouseButtonDown = false;
        }

        private void partExpander_MouseLeave(object sender, MouseEventArgs e)
        {
            this.isMouseButtonDown = false;
        }

        private void this_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.IsDoubleClick = true;
        }

        #endregion

        #region library members

        /// <summary>
        /// Command方式でメッセージ受け渡し
        /// </summary>
        protected void OnCommanding()
        {
            // イベント発生
            if (this.IsDoubleClick)
            {
                // Both delegates are copied to a local before the null check. DoubleClick receives
                // this item as sender, while Commanding receives a null sender and null args, so
                // its handlers cannot identify the item from the arguments.
                EventHandler d = this.DoubleClick;

                if (d != null)
                {
                    d(this, null);
                }
            }
            else
            {
                EventHandler h = this.Commanding;

                if (h != null)
                {
                    h(null, null);
                }
            }

            // Reset after every call, so one double click raises DoubleClick once and later
            // presses go back to Commanding.
            this.IsDoubleClick = false;
        }

        #endregion

        #region private library members

        private void item_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A child's visibility change matters only to a border whose ResizeType is Wrap. The
            // flag is set through the property so both the field and the border receive it.
            if (this.PartPopupBorder != null && this.PartPopupBorder.ResizeType == ResizeType.Wrap)
            {
                this.IsClearedForMeasure = true;
            }
        }

        #endregion

        #region public members

        /// <summary>
        /// Invoke this occured on accesskey.
        /// This method is used when the target ButtonImpl on which Mnemonic key
        ///  was hit is invisble or disabled.
        /// </summary>
        /// <param name="key">
        /// Mnemonic key world.
        /// </param>
        public void OccurOnAccessKey(string key)
        {
            // Mirrors OnAccessKey for calls made from code. It also checks visibility and
            // IsEnabled, has no IsMultiple branch, and only combo items open their submenu, so
            // two-part items always run the command.
            if (!this.IsVisible || !this.IsEnabled || !this.IsContentEnabled)
            {
                return;
            }

            if (this is ButtonImpl && (this as ButtonImpl).ButtonStyle == ButtonStyle.Combo && this.HasItems)
            {
                this.IsSubmenuOpen = true;
                this.FocusFirstSubmenu();
                return;
            }

            OnCommanding();

            if (this.AccessKey != null)
            {
                this.AccessKey(this, (ItemEventArgs<string>)key);
            }

            if (this.IsAutoPopupClosed)
            {
                CloseRootMenu(this);
            }
        }

        /// <summary>
        /// Add<see cref="MenuItem"/>
        /// </summary>
        /// <param name="item">
        /// <see cref="MenuItem"/>
        /// </param>
        public void Add(MenuItem item)
        {
            // Add, Insert, RemoveAt and Detach keep the visibility handler attached and removed
            // together with the item. Items added straight to Items are never watched.
            this.Items.Add(item);
            item.IsVisibleChanged += item_IsVisibleChanged;
        }

        /// <summary>
        /// Insert<see cref="MenuItem"/>
        /// </summary>
        /// <param name="index">
        /// 挿入位置
        /// </param>
        /// <param name="item">
        /// <see cref="MenuItem"/>
        /// </param>
        public void Insert(int index, MenuItem item)
        {
            this.Items.Insert(index, item);
            item.IsVisibleChanged += item_IsVisibleChanged;
        }

        /// <summary>
        /// Deletes menu item at specified index
        /// </summary>
        /// <param name="index">
        /// 削除位置
        /// </param>
        public void RemoveAt(int index)
        {
            (Items[index] as FrameworkElement).IsVisibleChanged -= item_IsVisibleChanged;
            // The handler is removed first because the index must still refer to the item being
            // removed.
            this.Items.RemoveAt(index);
        }

        /// <summary>
        /// Removes an item from menu item
        /// </summary>
        /// <param name="item">
        /// <see cref="FrameworkElement"/>
        /// </param>
        public void Detach(FrameworkElement item)
        {
            this.Items.Remove(item);
            item.IsVisibleChanged -= item_IsVisibleChanged;
        }

        /// <summary>
        /// 子要素へフォーカスを合わせる
        /// </summary>
        public void FocusFirstSubmenu()
        {
            // The first child that is focusable, enabled and Visible gets focus and the scan
            // stops. If no child qualifies, focus stays where it was.
            foreach (MenuItem item in this.Items)
            {
                if (item.Focusable && item.IsEnabled && item.Visibility == Visibility.Visible)
                {
                    item.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Focuses the last submenu.
        /// </summary>
        public void FocusLastSubmenu()
        {
            // Same test as FocusFirstSubmenu, scanning from the last item back to the first.
            for (int i = this.Items.Count - 1; i >= 0; i--)
            {
                MenuItem item = this.Items[i] as MenuItem;

                if (item.Focusable && item.IsEnabled && item.Visibility == Visibility.Visible)
                {
                    item.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Closes all ancestor submenus.
        /// </summary>
        /// <param name="frameworkElement">
        /// <see cref="FrameworkElement"/>
        /// </param>
        public static void CloseRootMenu(FrameworkElement frameworkElement)
        {
            // A ContextMenuImpl passed in directly is simply closed, and nothing else runs.
            if (frameworkElement is ContextMenuImpl)
            {
                (frameworkElement as ContextMenuImpl).IsOpen = false;
                return;
            }

            // The topmost MenuItemBaseImpl above the element is used, or the element itself when
            // none is above it. With neither, nothing closes.
            MenuItemBaseImpl rootMenu = Util.FindLogicalRoot<MenuItemBaseImpl>(frameworkElement);

            if (rootMenu == null && frameworkElement is MenuItemBaseImpl)
            {
                rootMenu = frameworkElement as MenuItemBaseImpl;
            }

            if (rootMenu == null)
            {
                return;
            }

            // Closes the submenu of the element and of each MenuItemBaseImpl found by walking
            // logical parents upward.
            for (FrameworkElement element = frameworkElement; element != null; element = Util.FindLogicalParent<MenuItemBaseImpl>(element))
            {
                if (element is MenuItemBaseImpl)
                {
                    (element as MenuItemBaseImpl).IsSubmenuOpen = false;
                }
            }

            // A ContextMenuImpl hosting the root is closed too. The method then recurses from its
            // logical parent's native item, so nested context menus close outward one level per
            // call.
            ContextMenuImpl menu = Util.FindLogicalRoot<ContextMenuImpl>(rootMenu);

            if (menu != null)
            {
                menu.IsOpen = false;

                if (menu.LogicalParent != null)
                {
                    MenuItemBaseImpl.CloseRootMenu(menu.LogicalParent.GetNativeImpl());
                }

                return;
            }
        }

        /// <summary>
        /// IsSelected 解除
        /// </summary>
        public void UnSelect()
        {
            // Writes the non-public IsSelected property through reflection, looked up on the
            // runtime type with non-public instance binding.
            this.GetType().GetProperty("IsSelected", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, false, null);
        }

        #endregion
    }
}
