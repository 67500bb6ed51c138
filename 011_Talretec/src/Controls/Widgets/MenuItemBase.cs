/*
 * Wraps a native menu item as a widget that holds a submenu of child views, keeping the Children
 * list in step with the native item's Items and turning native clicks into command runs. GetImpl
 * creates the native item lazily from the subclass's GetMenuItemBaseImpl, and that first call also
 * hooks the native Commanding, DoubleClick, SubmenuOpened and SubmenuClosed handlers. Setting
 * XmlText adds a placeholder DummyMenuItemImpl so the item shows a submenu before any child
 * exists; CreateSubmenu later removes it and has LazyViewCreater build the real children,
 * converting each into a menu item. Most lookup, insert and remove methods call CreateSubmenu
 * first so they see built children. OnCommanding runs the bound actor through Engine.ActorManager,
 * then raises BindCommanding and Commanding.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Util;

namespace Talretec.Controls.Widgets {
	/// <summary>
	/// Subclasses supply the native implementation through GetMenuItemBaseImpl; the properties here
	/// forward to it, so reading any of them creates it if needed.
	/// </summary>
	public abstract class MenuItemBase : Widget, ITalretecCheckable, ITalretecCommanding, ILazyView, IMnemonicContainer {
		#region Fields
		/// <summary>
		/// Cached native item, set by Init and by GetImpl, and set back to null by Dispose.
		/// </summary>
		private MenuItemBaseImpl impl;
		private bool disposed;
		/// <summary>
		/// A non-empty value marks a submenu whose children are built lazily by CreateSubmenu.
		/// </summary>
		private string xmlText;
		/// <summary>
		/// Backing list for Children, created on first read; inserts and removals change it and the
		/// native Items at the same index.
		/// </summary>
		private List<View> children;
		/// <summary>
		/// Cached set handed out by GetMnemonicItems and disposed together with this item.
		/// </summary>
		private MnemonicItems mnemonicItems;
		#endregion
		#region Properties
		public virtual string Caption {
			get {
				return GetImpl().Caption;
			}
			set {
				GetImpl().Caption = value;
			}
		}
		public Image Image {
			get {
				return GetImpl().Image;
			}
			set {
				GetImpl().Image = value;
			}
		}
		public bool IsSubmenuOpen {
			get {
				return GetImpl().IsSubmenuOpen;
			}
			set {
				GetImpl().IsSubmenuOpen = value;
			}
		}
		public bool HasSubmenu {
			get {
				return GetImpl().HasItems;
			}
		}
		public virtual bool? IsChecked {
			get {
				return GetImpl().IsChecked;
			}
			set {
				// IsEventLock stays true while the state changes, so any OnCommanding raised
				// meanwhile neither runs the actor nor raises Commanding.
				IsEventLock = true;

				if ((value == true) && (Visibility != AttrType.Visibility.Visible)) {
					Visibility = AttrType.Visibility.Visible;
				}
				// Null is stored as false; for example IsChecked = null leaves the native item
				// unchecked.
				GetImpl().IsChecked = (value == true) ? true : false;

				IsEventLock = false;
			}
		}
		public bool IsContentEnabled {
			get {
				return GetImpl().IsContentEnabled;
			}
			set {
				GetImpl().IsContentEnabled = value;
			}
		}
		public bool IsExpanderEnabled {
			get {
				return GetImpl().IsExpanderEnabled;
			}
			set {
				GetImpl().IsExpanderEnabled = value;
			}
		}
		/// <summary>
		/// \~english True is set.
		/// </summary>
		public bool IsClearedForMeasure {
			set {
				GetImpl().IsClearedForMeasure = true;
			}
		}
		public bool IsAutoPopupClosed {
			get {
				return GetImpl().IsAutoPopupClosed;
			}
			set {
				GetImpl().IsAutoPopupClosed = value;
			}
		}
		/// <summary>
		/// \~english MenuItem(Only Double-Click)
		/// </summary>
		public bool IsDoubleClick {
			get {
				return GetImpl().IsDoubleClick;
			}
		}
		public bool IsFlip {
			get {
				if (Image == null) {
					return false;
				}

				return Image.IsFlip;
			}
			set {
				// Without an image there is nothing to flip, and an unchanged value skips the
				// refresh below.
				if (Image == null || value == Image.IsFlip) {
					return;
				}

				Image.IsFlip = value;
				// Toggling IsEnabled and restoring it refreshes the item after any flip change.
				bool isEnabled = IsEnabled;
				IsEnabled = !isEnabled;
				IsEnabled = isEnabled;
			}
		}
		public bool MoveToBottom { get; set; }
		#endregion
		#region Events
		public event EventHandler Commanding;
		/// <summary>
		/// \~english Actor during the event
		/// </summary>
		public event EventHandler BindCommanding;
		public event EventHandler SubmenuOpend;
		#endregion
		#region Constructors
		protected MenuItemBase(Engine engine)
			: base(engine) {
		}
		#endregion
		#region Methods
		protected abstract MenuItemBaseImpl GetMenuItemBaseImpl();
		/// <summary>
		/// Creates the native item at once so its event handlers are hooked before the item is
		/// used.
		/// </summary>
		protected override void Init() {
			base.Init();

			impl = GetImpl();
		}
		protected override void Dispose(bool disposing) {
			if (disposed) {
				return;
			}

			if (disposing) {
				// Handlers are detached before impl is disposed, so the native item stops calling
				// back into this object.
				UnregisterEvent();

				BindTag = null;

				xmlText = null;
				LazyViewCreater = null;
				if (children != null) {
					// The submenu owns its children: each one is disposed here.
					foreach (View item in children) {
						if (item != null) {
							item.Dispose();
						}
					}
					children.Clear();
					children = null;
				}

				Tag = null;
				if (mnemonicItems != null) {
					mnemonicItems.Dispose();
					mnemonicItems = null;
				}

				if (impl != null) {
					impl.Dispose();
					impl = null;
				}
			}

			base.Dispose(disposing);
			// The flag is set after the base call, so a second Dispose returns immediately.
			disposed = true;
		}
		/// <summary>
		/// \~english Dispose Event
		/// </summary>
		private void UnregisterEvent() {
			if (impl != null) {
				impl.Commanding -= impl_Commanding;
				impl.DoubleClick -= impl_DoubleClick;
				impl.SubmenuOpened -= impl_SubmenuOpened;
				impl.SubmenuClosed -= impl_SubmenuClosed;
			}

			Commanding.Dispose();
			BindCommanding.Dispose();
			SubmenuOpend.Dispose();
		}
		public override ITalretecView Find(string id, bool descendant) {
			// Builds any lazy children first so the search sees them.
			CreateSubmenu();

			if (string.IsNullOrEmpty(id)) {
				return null;
			}

			if (Children != null) {
				foreach (View view in Children) {
					if (view.Id == id) {
						// A hit on a wrapper returns the wrapped widget rather than the wrapper.
						if (view is WidgetMenuItem) {
							return (view as WidgetMenuItem).Widget;
						}

						return view;
					}

					// The search is depth-first, so a match under an earlier child wins over a
					// later sibling.
					if (descendant) {
						ITalretecView retView = view.Find(id, descendant);
						if (retView != null) {
							return retView;
						}
					}
				}
			}

			return null;
		}
		public override void Update(int flag) {
			OnUpdate(flag);

			// Only while the submenu is open, separators are tidied: savedSeparator holds the last
			// visible item, and a separator is hidden when nothing visible precedes it or when the
			// last visible item is itself a separator. For example [Sep, A, Sep, Sep, B, Sep]
			// hides the first Sep (nothing before), the fourth (follows a separator) and, after
			// the loop, the trailing one, leaving A | Sep | B.
			if (IsSubmenuOpen && (Children != null)) {
				View savedSeparator = null;

				foreach (View item in children) {
					item.Update(flag);

					if (item is WidgetMenuItem && ((WidgetMenuItem)item).Widget is Separator) {
						if (savedSeparator == null) {
							item.Visibility = AttrType.Visibility.Hidden;
							continue;
						} else if (savedSeparator is WidgetMenuItem && ((WidgetMenuItem)savedSeparator).Widget is Separator) {
							item.Visibility = AttrType.Visibility.Hidden;
							continue;
						}
					}

					if (item.Visibility == AttrType.Visibility.Visible) {
						savedSeparator = item;
					}
				}

				if (savedSeparator is WidgetMenuItem && ((WidgetMenuItem)savedSeparator).Widget is Separator) {
					savedSeparator.Visibility = AttrType.Visibility.Hidden;
				}
			}

			// Mnemonics for all children are reassigned through a throwaway set that is disposed
			// at once, so the cached mnemonicItems stays as it was.
			using (MnemonicItems mnemonics = new MnemonicItems(true)) {
				mnemonics.AddRange(Children);
				mnemonics.UpdateMnemonics(true);
			}
		}
		public override FrameworkElement GetNativeImpl() {
			return GetImpl();
		}
		protected void FocusFirstWidget() {
			CreateSubmenu();

			if (Children == null || Children.Count == 0) {
				return;
			}

			Children[0].Focus();
		}
		/// <summary>
		/// Opening a submenu returns this as the new mnemonic container so further keys go to its
		/// children; a leaf runs its click command and returns null.
		/// </summary>
		public override IMnemonicContainer DoMnemonic() {
			Focus();

			if (HasSubmenu) {
				IsSubmenuOpen = true;
				FocusFirstWidget();

				return this;
			} else {
				OnCommanding(CommandType.Done_Click);
			}

			return null;
		}
		/// <summary>
		/// An enabled item with a bound command counts as enabled; otherwise an enabled item counts
		/// only if some submenu child does.
		/// </summary>
		public override bool IsCommandEnabled {
			get {
				if (OnIsCommandEnabled()) {
					return true;
				}

				if (!IsEnabled) {
					return false;
				}

				return IsSubmenuCommandEnabled;
			}
		}
		protected bool IsSubmenuCommandEnabled {
			get {
				// Each child is updated with flag -1 before being asked, and the loop stops at the
				// first enabled child.
				if (HasSubmenu) {
					CreateSubmenu();

					foreach (MenuItemBase item in Children) {
						item.Update(-1);
						if (item.IsCommandEnabled) {
							return true;
						}
					}
				}

				return false;
			}
		}
		public object BindTag { get; set; }
		public virtual string XmlText {
			get {
				return xmlText;
			}
			set {
				xmlText = value;

				// One placeholder is added so the native item shows it has a submenu;
				// CreateSubmenu and impl_SubmenuOpened remove it later.
				if (!string.IsNullOrEmpty(xmlText) && !GetImpl().HasItems) {
					GetImpl().Add(new DummyMenuItemImpl());
				}
			}
		}
		public ILazyViewCreater LazyViewCreater { get; set; }
		public List<View> Children {
			get {
				// Never returns null; reading the property creates the list.
				if (children == null) {
					children = new List<View>();
				}
				return children;
			}
		}
		public object Tag { get; set; }
		/// <summary>
		/// \~english gets mnemonic items.
		/// </summary>
		public MnemonicItems GetMnemonicItems() {
			return GetMnemonicItems(true);
		}
		/// <summary>
		/// \~english gets mnemonic items.
		/// </summary>
		public MnemonicItems GetMnemonicItems(bool reset) {
			// With reset the cached set is rebuilt from the current children; without it the
			// earlier contents are returned as they are.
			if (mnemonicItems == null) {
				mnemonicItems = new MnemonicItems(true);
			}

			if (reset) {
				mnemonicItems.Clear();
				mnemonicItems.AddRange(Children);
				mnemonicItems.UpdateMnemonics(true);
			}

			return mnemonicItems;
		}
		/// <summary>
		/// WidgetMenuItem overrides this to update only its wrapped widget instead of calling the
		/// base update.
		/// </summary>
		protected virtual void OnUpdate(int flag) {
			base.Update(flag);
		}
		/// <summary>
		/// \~english True if Command ref is set.
		/// </summary>
		protected virtual bool OnIsCommandEnabled() {
			if (CommandRef != null && IsEnabled) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Called after CreateSubmenu has added the built children; isWidthFill is true when any
		/// non-separator child stretches horizontally.
		/// </summary>
		protected virtual void OnCreateSubmenuCompleted(bool isWidthFill) {
		}

		/// <summary>
		/// Called after a single Insert, with isWidthFill worked out the same way as for
		/// CreateSubmenu.
		/// </summary>
		protected virtual void OnInserted(bool isWidthFill) {
		}
		private void impl_SubmenuOpened(object sender, RoutedEventArgs e) {
			if (GetImpl().Items.Count == 0) {
				return;
			}

			// A disabled expander closes the submenu straight away.
			if (IsExpanderEnabled == false) {
				IsSubmenuOpen = false;
				return;
			}

			// On the first open of a lazy submenu the placeholder is dropped before the real
			// children are built.
			if (GetImpl().Items[0] is DummyMenuItemImpl) {
				GetImpl().Items.RemoveAt(0);
				CreateSubmenu();
			}

			// The -1 update refreshes the children and the separator pass before the menu is
			// shown; Handled stops the routed event here.
			Update(-1);
			e.Handled = true;

			// A top-level item takes focus when no element has keyboard focus.
			if (this is MainMenuItem && System.Windows.Input.Keyboard.FocusedElement == null) {
				Focus();
			}

			if (SubmenuOpend != null) {
				SubmenuOpend(this, e);
			}
		}
		private void impl_SubmenuClosed(object sender, RoutedEventArgs e) {
			// A top-level item that closes while holding keyboard focus clears focus.
			if (this is MainMenuItem && System.Windows.Input.Keyboard.FocusedElement == GetImpl()) {
				System.Windows.Input.Keyboard.Focus(null);
				return;
			}
		}
		protected virtual void impl_Commanding(object sender, EventArgs e) {
			// Holding Shift picks the shift variant of the click command.
			if (KeyUtil.IsShiftPressed) {
				OnCommanding(CommandType.Done_ShiftClick);
			} else {
				OnCommanding(CommandType.Done_Click);
			}
		}

		private void impl_DoubleClick(object sender, EventArgs e) {
			if (KeyUtil.IsShiftPressed) {
				OnCommanding(CommandType.Done_ShiftDoubleClick);
			} else {
				OnCommanding(CommandType.Done_DoubleClick);
			}
		}
		protected virtual void OnCommanding(CommandType commandType) {
			// Nothing runs while the content is disabled, not even the events below.
			if (!IsContentEnabled) {
				return;
			}

			bool isSubmenuClosed = false;

			// The actor runs only without the event lock and with a command whose Actor is
			// non-empty; an open submenu is closed first.
			if ((IsEventLock == false) && (CommandRef != null) && (string.IsNullOrEmpty(CommandRef.Actor) == false)) {
				if (GetImpl().IsSubmenuOpen) {
					GetImpl().IsSubmenuOpen = false;
				}

				RunEventArgs args = new RunEventArgs(Engine, this, commandType, null);
				// For a submenu button, the nearest ContextMenu ancestor is looked up; if one is
				// found, AddedDatas gets the item's index in its parent (-1 if the parent is
				// neither a ContextMenu nor a MenuItemBase) and then the menu's CommandTarget when
				// set.
				if (this is Button && (this as Button).ContainerType == ContainerType.Submenu) {
					View parentContext = null;
					ITalretecView currentContext = (ITalretecView)Parent;
					while (currentContext != null) {
						if (currentContext is ContextMenu) {
							parentContext = currentContext as ContextMenu;
							break;
						}
						currentContext = currentContext.Parent;
					}

					if (parentContext != null) {
						int parentIndex = -1;
						if (Parent is ContextMenu) {
							parentIndex = ((ContextMenu)Parent).Items.IndexOf(this);
						} else if (Parent is MenuItemBase) {
							parentIndex = ((MenuItemBase)Parent).Children.IndexOf((View)this);
						}
						args.AddedDatas.Add(parentIndex);
						
						if ((parentContext as ContextMenu).CommandTarget != null) {
							args.AddedDatas.Add((parentContext as ContextMenu).CommandTarget);
						}
					}
				}

				// isSubmenuClosed records that the root menu is already closed, so the Commanding
				// branch below does not close it a second time.
				if (IsAutoPopupClosed) {
					MenuItemBaseImpl.CloseRootMenu(GetImpl());
					isSubmenuClosed = true;
				}

				Engine.ActorManager.Run(args, null);
			} else {
				// Without an actor, a plain submenu button still closes the root menu; combo and
				// two-part buttons leave it open.
				if (this is Button && (this as Button).ContainerType == ContainerType.Submenu
					&& (this as Button).ButtonStyle != ButtonStyle.Combo
					&& (this as Button).ButtonStyle != ButtonStyle.TwoPart
					&& IsAutoPopupClosed
					) {
					MenuItemBaseImpl.CloseRootMenu(GetImpl());
					isSubmenuClosed = true;
				}
			}

			// BindCommanding is raised even under the event lock; Commanding is not.
			if (BindCommanding != null) {
				BindCommanding.Invoke(this, null);
			}

			if (IsEventLock == false && Commanding != null) {
				if (this is Button && (this as Button).ContainerType == ContainerType.Submenu) {
					if (isSubmenuClosed == false && IsAutoPopupClosed) {
						MenuItemBaseImpl.CloseRootMenu(GetImpl());
					}
				}

				Commanding.Invoke(this, null);
			}
		}
		/// <summary>
		/// Returns null for an index out of range or for a child that is not a MenuItemBase.
		/// </summary>
		public MenuItemBase GetAt(int index) {
			CreateSubmenu();

			if (index < 0 || Children.Count <= index) {
				return null;
			}

			return Children[index] as MenuItemBase;
		}
		/// <summary>
		/// Unlike Find, this returns the menu item itself, wrappers included, and compares ids on
		/// the menu items.
		/// </summary>
		public MenuItemBase FindMenuItem(string id, bool descendant) {
			CreateSubmenu();

			if (string.IsNullOrEmpty(id)) {
				return null;
			}

			if (Children != null) {
				foreach (MenuItemBase view in Children) {
					if (view.Id == id) {
						return view;
					}

					if (descendant) {
						MenuItemBase retView = view.FindMenuItem(id, descendant);
						if (retView != null) {
							return retView;
						}
					}
				}
			}

			return null;
		}
		/// <summary>
		/// \~english find menu item by Id
		/// </summary>
		public MenuItemBase FindById(string id, bool descendant) {
			MenuItemBase menuItem = FindMenuItem(id, descendant);
			if (menuItem != null) {
				return menuItem;
			}
			return null;
		}
		/// <summary>
		/// Searches direct children only; the first exact, case-sensitive caption match wins.
		/// </summary>
		public MenuItemBase FindByCaption(string caption) {
			CreateSubmenu();

			if (Children == null) {
				return null;
			}

			foreach (MenuItemBase item in Children) {
				if (item.Caption == caption) {
					return item;
				}
			}

			return null;
		}
		public MenuItemBase FindByCommandName(string commandName, bool descendant) {
			CreateSubmenu();

			if (string.IsNullOrEmpty(commandName)) {
				return null;
			}

			if (Children == null || Children.Count == 0) {
				return null;
			}

			foreach (MenuItemBase item in Children) {
				if (item.CommandRef != null && item.CommandRef.Name == commandName) {
					return item;
				}

				if (descendant) {
					MenuItemBase retView = item.FindByCommandName(commandName, descendant);
					if (retView != null) {
						return retView;
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Compares each child's native element by reference and does not build lazy children, so
		/// it sees only items already created.
		/// </summary>
		public MenuItemBase FindByFrameworkElement(FrameworkElement frameworkElement, bool descendant) {
			if (frameworkElement == null) {
				return null;
			}

			if (Children == null || Children.Count == 0) {
				return null;
			}

			foreach (MenuItemBase item in Children) {
				if (item.GetNativeImpl() == frameworkElement) {
					return item;
				}

				if (descendant) {
					MenuItemBase retView = item.FindByFrameworkElement(frameworkElement, descendant);
					if (retView != null) {
						return retView;
					}
				}
			}

			return null;
		}
		/// <summary>
		/// Matches either a child or the widget a WidgetMenuItem wraps; passing the original widget
		/// of the third child returns 2.
		/// </summary>
		public int FindIndex(Widget widget) {
			CreateSubmenu();

			if (widget == null) {
				return -1;
			}

			for (int i = 0; i < Children.Count; i++) {
				if (Children[i] == widget) {
					return i;
				}

				if (Children[i] is WidgetMenuItem) {
					if ((Children[i] as WidgetMenuItem).Widget == widget) {
						return i;
					}
				}
			}

			return -1;
		}
		/// <summary>
		/// Looks among direct children only and returns -1 when nothing matches.
		/// </summary>
		public int FindIndexById(string id) {
			MenuItemBase menuItem = FindMenuItem(id, false);
			if (menuItem != null) {
				return FindIndex(menuItem);
			}
			return -1;
		}
		public int FindIndexByCommandName(string commandName) {
			MenuItemBase menuItem = FindByCommandName(commandName, false);
			if (menuItem != null) {
				return FindIndex(menuItem);
			}
			return -1;
		}
		public MenuItemBase Add(string caption, string commandName) {
			return Add(caption, commandName, null, null);
		}
		public MenuItemBase Add(string caption, string commandName, Image image) {
			return Add(caption, commandName, image, null);
		}
		/// <summary>
		/// Creates a button with the caption and image and appends it; an empty mnemonic leaves the
		/// button's own.
		/// </summary>
		public MenuItemBase Add(string caption, string commandName, Image image, string mnemonic) {
			Button button = Button.Create(Engine);
			button.Caption = caption;
			button.Image = image;
			if (string.IsNullOrEmpty(mnemonic) == false) {
				button.Mnemonic = mnemonic;
			}

			return Insert(-1, button, commandName);
		}
		/// <summary>Appends the widget to the submenu with no command bound.</summary>
		public MenuItemBase Add(Widget widget) {
			return Insert(-1, widget, null);
		}
		public MenuItemBase Add(Widget widget, string commandName) {
			return Insert(-1, widget, commandName);
		}
		public View Insert(int index, string caption, string commandName) {
			Button button = Button.Create(Engine);
			button.Caption = caption;
			return Insert(index, button, commandName);
		}
		public MenuItemBase Insert(int index, Widget widget, string commandName) {
			if (widget == null) {
				return null;
			}

			CreateSubmenu();

			// A named command is resolved through FrameSite and bound before the widget is
			// converted.
			if (string.IsNullOrEmpty(commandName) == false) {
				widget.CommandRef = Engine.FrameSite.GetCommand(commandName);
			}

			MenuItemBase item = ToMenuItem(widget);
			// Any index out of range appends; for example index 5 with 3 children makes the item
			// the fourth.
			if (index < 0 || Children.Count <= index) {
				Insert(-1, item);
			} else {
				Insert(index, item);
			}

			return item;
		}
		private void Insert(int index, MenuItemBase item) {
			if (item == null) {
				return;
			}
			
			if (item is Button) {
				(item as Button).ToMenuItem();
			}

			item.Parent = this;

			bool isWidthFill = false;
			if (item.GetNativeImpl().HorizontalAlignment == HorizontalAlignment.Stretch) {
				if (!(item is WidgetMenuItem) || !((item as WidgetMenuItem).Widget is Separator)) {
					isWidthFill = true;
				}
			}

			item.Width = -2;

			// Children and the native Items change at the same position, so their indexes stay
			// aligned for RemoveAt and GetAt.
			if (index == -1) {
				Children.Add(item);
				GetImpl().Add(item.GetImpl());
			} else {
				Children.Insert(index, item);
				GetImpl().Insert(index, item.GetImpl());
			}

			OnInserted(isWidthFill);

			// A button that gains children becomes Combo when it has no actor to run and TwoPart
			// when it has one.
			if (this is Button) {
				Button me = this as Button;

				if (me.CommandRef == null) {
					me.ButtonStyle = ButtonStyle.Combo;
				} else if (string.IsNullOrEmpty(me.CommandRef.Actor)) {
					me.ButtonStyle = ButtonStyle.Combo;
				} else {
					me.ButtonStyle = ButtonStyle.TwoPart;
				}
			}
		}
		/// <summary>
		/// The child leaves both lists and is disposed; a button left with no children goes back to
		/// Normal style.
		/// </summary>
		public bool RemoveAt(int index) {
			CreateSubmenu();

			if (index < 0 || Children.Count <= index) {
				return false;
			}

			MenuItemBase item = GetAt(index);
			Children.RemoveAt(index);
			GetImpl().RemoveAt(index);
			item.Dispose();

			if (this is Button) {
				Button me = this as Button;
				if (me.Children.Count <= 0) {
					me.ButtonStyle = ButtonStyle.Normal;
				}
			}

			return true;
		}
		public bool Remove(string id) {
			int index = FindIndexById(id);
			if (index == -1) {
				return false;
			}
			return RemoveAt(index);
		}
		/// <summary>
		/// \~english Removes all child elements.
		/// </summary>
		public void Clear() {
			// Walks from the end so the remaining indexes stay valid; each child is disposed by
			// RemoveAt.
			for (int i = Children.Count - 1; 0 <= i; i--) {
				RemoveAt(i);
			}

			Children.Clear();
		}
		public void FocusFirstSubmenu() {
			CreateSubmenu();
			GetImpl().FocusFirstSubmenu();
		}
		public void UnSelect() {
			GetImpl().UnSelect();
		}
		public void SetTextColor(System.Windows.Media.Color color) {
			GetImpl().Foreground = new SolidColorBrush(color);
		}
		private void CreateSubmenu() {
			if (string.IsNullOrEmpty(XmlText)) {
				return;
			}

			// The placeholder is removed only when it is the sole native item.
			if (GetImpl().Items.Count == 1 && GetImpl().Items[0] is DummyMenuItemImpl) {
				GetImpl().RemoveAt(0);
			}

			LazyViewCreater.CreateChildViews(this, ContainerType.Submenu);

			bool isWidthFill = false;
			// Every Widget child built by the creator is replaced in place by its menu-item form,
			// parented here and added to the native item.
			for (int i = 0; i < Children.Count; i++) {
				if (Children[i] is Widget) {
					MenuItemBase item = ToMenuItem((Widget)Children[i]);
					Children[i] = item;

					item.Parent = this;
					if (item.GetImpl().HorizontalAlignment == HorizontalAlignment.Stretch) {
						if (!(item is WidgetMenuItem) || !((item as WidgetMenuItem).Widget is Separator)) {
							isWidthFill = true;
						}
					}

					item.Width = -2;
					GetImpl().Add(item.GetImpl());
				}
			}

			OnCreateSubmenuCompleted(isWidthFill);
		}
		/// <summary>
		/// \~english converts a MenuItem.
		/// </summary>
		/// <param name="widget"></param>
		public static MenuItemBase ToMenuItem(Widget widget) {
			if (widget is Button) {
				(widget as Button).ToMenuItem();
				return widget as MenuItemBase;
			}

			return WidgetMenuItem.Create(widget.Engine, widget);
		}
		/// <summary>
		/// \~english converts a Widget.
		/// </summary>
		/// <param name="menuItem"></param>
		public static Widget ToWidget(MenuItemBase menuItem) {
			if (menuItem is Button) {
				(menuItem as Button).ToButton();
				return menuItem;
			}

			if (menuItem is WidgetMenuItem) {
				return (menuItem as WidgetMenuItem).Detach();
			}

			return null;
		}
		/// <summary>
		/// Main menu items pass through, buttons get a new MainMenuItem built from them, and other
		/// widgets are wrapped.
		/// </summary>
		public static MenuItemBase CreateMenuItemForMenuBar(Widget widget, FrameWindow frameWindowRef, string toolBoxId) {
			if (widget is MainMenuItem) {
				return widget as MainMenuItem;
			}

			if (widget is Button) {
				Button button = widget as Button;
				MainMenuItem item = MainMenuItem.Create(widget.Engine);
				item.SetMenuBarInfo(button, frameWindowRef, MainMenuItemStyle.Normal, toolBoxId);

				return item;
			}

			return WidgetMenuItem.Create(widget.Engine, widget);
		}
		/// <summary>
		/// True when no Commanding handler is attached.
		/// </summary>
		protected bool IsCommandNull() {
			if (Commanding != null) {
				return false;
			}

			return true;
		}
		/// <summary>
		/// \~english return true if in mnemonic mode.
		/// </summary>
		/// <returns></returns>
		protected bool IsMnemonicMode() {
			if (Engine != null && Engine.FrameSite.CurrentFrame != null && Engine.FrameSite.CurrentFrame.IsMnemonicMode) {
				return true;
			}

			return false;
		}
		/// <summary>
		/// Turns the current frame's mnemonic mode off when it is on.
		/// </summary>
		protected void SetMnemonicMode(bool isMnemonicMode) {
			if (Engine != null && Engine.FrameSite.CurrentFrame != null && Engine.FrameSite.CurrentFrame.IsMnemonicMode) {
				Engine.FrameSite.CurrentFrame.IsMnemonicMode = false;
			}
		}
		/// <summary>
		/// \~english MenuItemBaseImpl instance.
		/// </summary>
		/// <returns></returns>
		private MenuItemBaseImpl GetImpl() {
			if (impl == null) {
				impl = GetMenuItemBaseImpl();
				impl.Commanding += new EventHandler(impl_Commanding);
				impl.DoubleClick += new EventHandler(impl_DoubleClick);
				impl.SubmenuOpened += new RoutedEventHandler(impl_SubmenuOpened);
				impl.SubmenuClosed += new RoutedEventHandler(impl_SubmenuClosed);
			}
			return impl;
		}
		#endregion
	}
}
