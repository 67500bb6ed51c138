/*
 * Hosts a pinnable list of recent files for a menu and announces which file the user picked. Items
 * live in one observable collection that two filtered views split into pinned and unpinned groups,
 * and a composite collection joins them as the items source, pinned first. Mouse-up, the Return
 * key and number mnemonics all resolve an item the same way: store its path, set SelectedData,
 * then call OnCommanding. OnCommanding closes the root menu, checks that a local file exists, and
 * raises Commanding. Clicking the pin area flips IsFixed, refreshes both views and renumbers the
 * mnemonics.
 */
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.IO;
using System.Windows.Automation;
using Talretec.Controls.Manager;
using System.Windows.Documents;
using System.Windows.Automation.Peers;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
	/// <summary>
	/// Engine must be set before Init runs, because Init reads the empty-list caption from its
	/// string manager.
	/// </summary>
	public sealed class RecentFileListImpl : ListBox, IEventLocker, IDisposable
	{
		private CollectionViewSource fixedItemsView;
		private CollectionContainer fixedItemsContainer;
		private CollectionViewSource unfixedItemsView;
		private CollectionContainer unfixedItemsContainer;
		private CompositeCollection mergedCollecion;
		/// <summary>
		/// Holds every item; the pinned and unpinned views both filter this same collection.
		/// </summary>
		private ObservableCollection<RecentFileData> datas;

		private Engine Engine
		{
			get;
			set;
		}

		public bool IsEventLock
		{
			get;
			set;
		}

		public FileInfo CurrentFileInfo
		{
			get;
			set;
		}

		public RecentFileData SelectedData
		{
			get;
			set;
		}

		public bool IsCurrentFileInWebServer
		{
			get;
			set;
		}

		public bool IsNetffice
		{
			get;
			set;
		}

		public string CurrentWebFilePath
		{
			get;
			set;
		}

		public event EventHandler Commanding;

		public event EventHandler PinOnEvent;

		public event EventHandler PinOffEvent;

		public bool IsEmpty
		{
			get
			{
				return (bool)GetValue(IsEmptyProperty);
			}
			set
			{
				SetValue(IsEmptyProperty, (bool)value);
			}
		}

		public TextBlock emptyText
		{
			get;
			private set;
		}

		/// <summary>
		/// Defaults to true so that a new list, which has no items yet, starts out marked empty.
		/// </summary>
		public static readonly DependencyProperty IsEmptyProperty;

		public string Caption
		{
			get
			{
				return (string)GetValue(CaptionProperty);
			}
			set
			{
				SetValue(CaptionProperty, value);
			}
		}

		public ContainerType ContainerType
		{
			get
			{
				return (ContainerType)base.GetValue(ContainerTypeProperty);
			}
			set
			{
				SetValue(ContainerTypeProperty, value);
			}
		}

		public static readonly DependencyProperty CaptionProperty;

		public static readonly DependencyProperty ContainerTypeProperty;

		public string EmptyString { get; set; }

		public string NetfficeServerUrl { get; set; }

		/// <summary>
		/// Overriding the default style key makes the control use its own theme style rather than
		/// the ListBox style. Setting keyboard navigation to Continue lets focus move past the
		/// list's edges into the surrounding menu.
		/// </summary>
		static RecentFileListImpl()
		{
			IsEmptyProperty = DependencyProperty.Register(
			"IsEmpty",
			typeof(bool),
			typeof(RecentFileListImpl),
			new PropertyMetadata(true));
			CaptionProperty = DependencyProperty.Register(
			"Caption",
			typeof(string),
			typeof(RecentFileListImpl),
			new PropertyMetadata(string.Empty));
			ContainerTypeProperty = DependencyProperty.Register(
			"ContainerType",
			typeof(ContainerType),
			typeof(RecentFileListImpl),
			new PropertyMetadata(ContainerType.None));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RecentFileListImpl), new FrameworkPropertyMetadata(typeof(RecentFileListImpl)));
			// This handler is registered on ListBox, so it runs for every list box and ignores
			// senders that are not this type.
			EventManager.RegisterClassHandler(typeof(ListBox), UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(impl_MouseLeftUpEvent));
			EventManager.RegisterClassHandler(typeof(ListBoxItem), UIElement.MouseEnterEvent, new RoutedEventHandler(impl_ItemMouseEnterEvent));
			EventManager.RegisterClassHandler(typeof(ListBoxItem), UIElement.MouseLeftButtonDownEvent, new RoutedEventHandler(impl_ItemMouseLeftButtonDownEvent));
			KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(RecentFileListImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(RecentFileListImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
			KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(RecentFileListImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
		}

		public RecentFileListImpl(Engine engine)
			: base()
		{
			Engine = engine;
			Init();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		bool disposed = false;
		/// <summary>
		/// Clears bindings, disposes each item and drops all references; the disposed flag makes a
		/// second call do nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				UnregisterEvent();

				Engine = null;
				CurrentFileInfo = null;
				SelectedData = null;
				CurrentWebFilePath = null;

				emptyText = null;
				fixedItemsView = null;
				if (fixedItemsContainer != null)
				{
					BindingOperations.ClearAllBindings(fixedItemsContainer);
					fixedItemsContainer = null;
				}
				unfixedItemsView = null;
				if (unfixedItemsContainer != null)
				{
					BindingOperations.ClearAllBindings(unfixedItemsContainer);
					unfixedItemsContainer = null;
				}

				if (mergedCollecion != null)
				{
					mergedCollecion.Clear();
					mergedCollecion = null;
				}
				if (datas != null)
				{
					foreach (var data in datas)
					{
						data.Dispose();
					}
					datas.Clear();
					datas = null;
				}
				if (automationPeer != null)
				{
					automationPeer.Dispose();
					automationPeer = null;
				}

				Caption = null;
				EmptyString = null;
				NetfficeServerUrl = null;
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			if (datas != null)
				datas.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(datas_CollectionChanged);
			if (fixedItemsView != null)
				this.fixedItemsView.Filter -= new FilterEventHandler(fixedItemsView_Filter);
			if (unfixedItemsView != null)
				this.unfixedItemsView.Filter -= new FilterEventHandler(unfixedItemsView_Filter);
			if (Parent is WidgetMenuItemImpl)
				(Parent as WidgetMenuItemImpl).AccessKey -= new ItemEventHandler<string>(RecentFileListImpl_AccessKey);
			Commanding.Dispose();
			PinOnEvent.Dispose();
			PinOffEvent.Dispose();
		}

		/// <summary>
		/// Builds the item chain: datas goes to two filtered views, each bound into a
		/// CollectionContainer, and both are merged into a CompositeCollection. Because the fixed
		/// container is added first, pinned items always display ahead of unpinned ones.
		/// </summary>
		private void Init()
		{
			datas = new ObservableCollection<RecentFileData>();
			datas.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(datas_CollectionChanged);

			fixedItemsView = new CollectionViewSource();
			fixedItemsView.Source = datas;
			fixedItemsView.Filter += new FilterEventHandler(fixedItemsView_Filter);

			unfixedItemsView = new CollectionViewSource();
			unfixedItemsView.Source = datas;
			unfixedItemsView.Filter += new FilterEventHandler(unfixedItemsView_Filter);

			fixedItemsContainer = new CollectionContainer();
			Binding fixedBinding = new Binding();
			fixedBinding.Source = fixedItemsView;
			BindingOperations.SetBinding(fixedItemsContainer, CollectionContainer.CollectionProperty, fixedBinding);

			unfixedItemsContainer = new CollectionContainer();
			Binding unfixedBinding = new Binding();
			unfixedBinding.Source = unfixedItemsView;
			BindingOperations.SetBinding(unfixedItemsContainer, CollectionContainer.CollectionProperty, unfixedBinding);

			mergedCollecion = new CompositeCollection();
			mergedCollecion.Add(fixedItemsContainer);
			mergedCollecion.Add(unfixedItemsContainer);

			Binding bind = new Binding();
			bind.Source = mergedCollecion;
			SetBinding(ItemsControl.ItemsSourceProperty, bind);

			EmptyString = Engine.StringManager.GetString("IDS_RecentFileNone", false);
		}

		/// <summary>
		/// Keeps IsEmpty in step with the item count on every add, insert or clear.
		/// </summary>
		void datas_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (datas == null || datas.Count == 0)
				IsEmpty = true;
			else
				IsEmpty = false;
		}

		private WrapperItemsControlAutomationPeer automationPeer;
		/// <summary>
		/// Creates the peer once and returns the same instance on later calls; Dispose releases it.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			if (automationPeer == null)
				automationPeer = new RecentFileListImplAutomationPeer(this);
			return automationPeer;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template must contain a TextBlock named PART_EmptyText, which shows EmptyString.
			emptyText = Template.FindName("PART_EmptyText", this) as TextBlock;
			emptyText.Text = EmptyString;

			if (this.Parent is WidgetMenuItemImpl)
				(this.Parent as WidgetMenuItemImpl).AccessKey += new ItemEventHandler<string>(RecentFileListImpl_AccessKey);
		}

		/// <summary>
		/// Looks up the item whose mnemonic is "_" plus the key, searching in display order. For
		/// example, key "3" matches the third displayed item after ResetMnemonic has run. Returns
		/// false when nothing matches, which leaves the key unhandled.
		/// </summary>
		bool ProcessKey(string key)
		{
			RecentFileData findData = null;
			string mnemonic = string.Format("_{0}", key);
			foreach (RecentFileData data in this.Items)
			{
				if (data.Mnemonic == mnemonic)
				{
					findData = data;
					break;
				}
			}

			if (findData == null)
				return false;

			// A web path is kept as a string, while a local path becomes a FileInfo, which
			// OnCommanding later checks for existence.
			if (PathUtil.IsWebPath(findData.PathName))
			{
				CurrentWebFilePath = findData.PathName;
			}
			else
			{
				CurrentFileInfo = new System.IO.FileInfo(findData.PathName);
			}

			SelectedData = findData;

			OnCommanding(null);

			return true;
		}

		private void RecentFileListImpl_AccessKey(object sender, ItemEventArgs<string> value)
		{
			ProcessKey(value.EventData);
		}

		/// <summary>
		/// Return on an item activates it and then continues into the menu handling below. Inside a
		/// menu, Left and Right either send focus to the parent menu or are swallowed. Down on the
		/// last item or Up on the first moves focus out of the list into the menu. Home and End
		/// return without reaching the base handler. Any other key is tried as a mnemonic.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			MenuItemBaseImpl root = this.Parent as MenuItemBaseImpl;
			if (e.OriginalSource is ListBoxItem && e.Key == Key.Return)
			{
				ListBoxItem item = e.OriginalSource as ListBoxItem;
				if (item == null || item.Content == null)
					return;

				RecentFileData data = item.Content as RecentFileData;

				if (PathUtil.IsWebPath(data.PathName))
				{
					CurrentWebFilePath = data.PathName;
				}
				else
				{
					CurrentFileInfo = new System.IO.FileInfo(data.PathName);
				}

				SelectedData = data;

				OnCommanding(e);
			}

			if (root != null)
			{

				if (e.Key == Key.Left || e.Key == Key.Right)
				{
					if (root.Parent is MenuItemBaseImpl)
					{
						root.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
					}
					else
					{
						e.Handled = true;
					}
				}
				else if (e.Key == Key.Down)
				{
					// Only the last container is checked, so pressing Down from any other item
					// stays inside the list.
					FrameworkElement container = ItemContainerGenerator.ContainerFromIndex(Items.Count - 1) as FrameworkElement;
					if (container != null && container.IsFocused)
					{
						root.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
						e.Handled = true;
						return;
					}
				}
				else if (e.Key == Key.Up)
				{
					FrameworkElement container = ItemContainerGenerator.ContainerFromIndex(0) as FrameworkElement;
					if (container != null && container.IsFocused)
					{
						root.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
						e.Handled = true;
						return;
					}
				}
				else
				{
					if (e.Key == Key.Home || e.Key == Key.End)
					{
						return;
					}

					string key = MnemonicManager.ToMnemonicChar(e.GetRealKey());
					if (key != null)
					{
						bool ret = ProcessKey(key);
						e.Handled = ret;
					}
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// The selection is cleared right after every change, so the list never holds a selection.
		/// The chosen item is kept in SelectedData instead.
		/// </summary>
		protected override void OnSelectionChanged(SelectionChangedEventArgs e)
		{
			base.OnSelectionChanged(e);

			SelectedIndex = -1;
		}

		/// <summary>
		/// The view calls this once per item during filtering. Each item it accepts raises
		/// PinOnEvent and each item it rejects raises PinOffEvent, with null sender and arguments.
		/// A non-RecentFileData item keeps the default Accepted value of true and so raises
		/// PinOnEvent.
		/// </summary>
		void fixedItemsView_Filter(object sender, FilterEventArgs e)
		{
			var data = e.Item as RecentFileData;
			if (data != null)
			{
				e.Accepted = data.IsFixed ? true : false;
			}

			if (PinOnEvent != null && e.Accepted == true)
			{
				PinOnEvent.Invoke(null, null);
			}
			else if (PinOffEvent != null && e.Accepted == false)
			{
				PinOffEvent.Invoke(null, null);
			}
		}

		void unfixedItemsView_Filter(object sender, FilterEventArgs e)
		{
			var data = e.Item as RecentFileData;
			if (data != null)
			{
				e.Accepted = data.IsFixed ? false : true;
			}
		}

		/// <summary>
		/// Where the click lands decides the action. A click on PART_Content_Background opens the
		/// file, and a click on PART_Fixed_Background toggles pinning. A click anywhere else on the
		/// item does nothing.
		/// </summary>
		static public void impl_MouseLeftUpEvent(object sender, MouseButtonEventArgs e)
		{
			var impl = sender as RecentFileListImpl;
			if (impl == null || impl.IsVisible == false)
			{
				return;
			}

			var rraw = e.OriginalSource as DependencyObject;
			if (rraw != null)
			{
				ListBoxItem item = impl.ContainerFromElement(rraw) as ListBoxItem;
				if (item == null || item.Content == null)
					return;

				RecentFileData data = item.Content as RecentFileData;
				FrameworkElement element = item.InputHitTest(e.GetPosition(item)) as FrameworkElement;
				if (element == null)
					return;
				if (element.Name == "PART_Content_Background")
				{
					if (PathUtil.IsWebPath(data.PathName))
					{
						impl.CurrentWebFilePath = data.PathName;
					}
					else
					{
						impl.CurrentFileInfo = new System.IO.FileInfo(data.PathName);
					}

					impl.SelectedData = data;

					impl.OnCommanding(e);
				}
				else if (element.Name == "PART_Fixed_Background")
				{
					data.IsFixed = !data.IsFixed;

					// The new pinned state is passed to the engine's recent manager.
					impl.Engine.RecentManager.ModifyRecentFileFixedIcon(data);

					// Removing and re-adding the Filter handler makes each CollectionViewSource
					// re-run its filter. This moves the toggled item into the other group without
					// rebuilding the collections.
					impl.fixedItemsView.Filter -= new FilterEventHandler(impl.fixedItemsView_Filter);
					impl.fixedItemsView.Filter += new FilterEventHandler(impl.fixedItemsView_Filter);

					impl.unfixedItemsView.Filter -= new FilterEventHandler(impl.unfixedItemsView_Filter);
					impl.unfixedItemsView.Filter += new FilterEventHandler(impl.unfixedItemsView_Filter);

					// Renumbering is needed because the item's display position has just changed.
					impl.ResetMnemonic();

					e.Handled = true;
				}


			}
		}

		static public void impl_ItemMouseEnterEvent(object sender, RoutedEventArgs e)
		{
			var item = sender as ListBoxItem;
			var impl = ItemsControlFromItemContainer(item) as RecentFileListImpl;
			if (impl == null)
				return;

			if (impl.ContainerType == ContainerType.Submenu)
			{
				// In a submenu, hovering an item also focuses it, so keyboard navigation continues
				// from the hovered item.
				item.Focus();
			}
		}

		static public void impl_ItemMouseLeftButtonDownEvent(object sender, RoutedEventArgs e)
		{
			var impl = ItemsControlFromItemContainer(sender as ListBoxItem) as RecentFileListImpl;
			if (impl == null)
				return;

			// Marking the press handled stops the ListBox from selecting on mouse-down; the item
			// is activated on mouse-up instead.
			e.Handled = true;
		}

		/// <summary>
		/// Closes the root menu before any checks, so it closes even when the file is missing. When
		/// IsCurrentFileInWebServer is false, a missing or absent FileInfo stops the call. A
		/// missing file also shows a warning, built from the IDS_FileNotExist format string or from
		/// the bare full name when that string is null.
		/// </summary>
		private void OnCommanding(EventArgs e)
		{
			MenuItemBaseImpl.CloseRootMenu(this);

			if (IsCurrentFileInWebServer == false)
			{
				if (CurrentFileInfo == null)
					return;

				if (CurrentFileInfo.Exists == false)
				{
					string errstr = Engine.StringManager.GetFormatString("IDS_FileNotExist", ContainerType.None);
					string realstr = null;

					if (errstr != null)
						realstr = string.Format(errstr, CurrentFileInfo.FullName);
					else
						realstr = CurrentFileInfo.FullName;

					Engine.Framework.WarningMessage(realstr);

					return;
				}
			}

			var handler = Commanding;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Appends the item to the end of datas, so within its group it displays after existing
		/// items.
		/// </summary>
		public void Add(RecentFileData data)
		{
			Init(data);
			datas.Add(data);
		}

		public void Clear()
		{
			foreach(var data in datas)
			{
				data.Dispose();
			}

			datas.Clear();
		}

		/// <summary>
		/// Inserts the item at index 0, so it displays first within its pinned or unpinned group.
		/// </summary>
		public void Insert(RecentFileData data)
		{
			Init(data);
			datas.Insert(0, data);
		}

		public void FocusFirstItem()
		{
			if (Items != null && Items.Count > 0)
			{
				UIElement container = ItemContainerGenerator.ContainerFromIndex(0) as UIElement;
				if (container != null)
				{
					container.Focus();
				}
			}
		}

		/// <summary>
		/// An empty path leaves both flags unchanged. Any web path sets IsCurrentFileInWebServer to
		/// true, and nothing here sets it back to false. That flag then makes OnCommanding skip the
		/// local existence check for every later activation.
		/// </summary>
		private void Init(RecentFileData data)
		{
			if (string.IsNullOrEmpty(data.PathName) == true)
				return;

			if (PathUtil.IsWebPath(data.PathName))
			{
				IsCurrentFileInWebServer = true;

				if (data.PathName.Contains(Engine.PathManager.NetfficeServerUrl))
				{
					data.IsNetffice = true;
					return;
				}
			}
		}

		/// <summary>
		/// Numbers items by display position starting at 1. For example, with two pinned and three
		/// unpinned items, the pinned ones get _1 and _2 and the unpinned ones get _3 to _5.
		/// </summary>
		public void ResetMnemonic()
		{
			if (this.Items == null || this.Items.Count < 1)
				return;

			for (int i = 0; i < this.Items.Count; ++i)
			{
				if (this.Items[i] is RecentFileData)
				{
					(this.Items[i] as RecentFileData).Mnemonic = "_" + (i + 1).ToString();
				}
			}
		}

		/// <summary>
		/// Returns a new list in datas order, which is insertion order and can differ from the
		/// display order, where pinned items come first.
		/// </summary>
		public List<RecentFileData> GetRecentFileList()
		{
			List<RecentFileData> list = new List<RecentFileData>();
			foreach (var data in datas)
			{
				list.Add(data);
			}
			return list;
		}
	}
}
