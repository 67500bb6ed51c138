/*
 * Presents the items of every List widget nested under a combo-style down button as one flat
 * gallery. Reset collects those lists depth-first and joins their item sources into one merged
 * source for the native list. Update rebuilds only when item counts or item identities change,
 * then copies the origin lists' selection into the gallery. When the first collected list has the
 * Id "IDC_Recent", its entries duplicate items of the other lists, so the gallery switches to
 * multiple selection and translates indices between gallery positions and (group, item) pairs that
 * leave the recent list out. Clicks, double-clicks and context menus are mapped back to the origin
 * list they belong to.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
	public sealed class ToolBoxGallery : Widget
	{
		/// <summary>
		/// Created lazily by GetImpl; every property and handler reaches the native control through
		/// that method rather than this field.
		/// </summary>
		private ToolBoxGalleryImpl impl;
		private MergedDataSource mergedItemsSource;
		private List<List> listCollection;
		private bool disposed = false;

		/// <summary>
		/// Needs at least two lists and the first must be the recent list; a null collection makes
		/// the lifted comparison false.
		/// </summary>
		private bool HasRecent
		{
			get
			{
				return 2 <= listCollection?.Count
					&& listCollection[0].Id == "IDC_Recent";
			}
		}

		public new string Caption { get; set; }
		public int ColCount { set => GetImpl().ListImpl.ColCount = Math.Max(1, value); }
		public int RowCount { set => GetImpl().ListImpl.RowCount = Math.Max(1, value); }
		/// <summary>
		/// With a recent list the native list is in Multiple mode, so the gallery index is taken
		/// from the first selected item; a RecentData entry is mapped back to its original item's
		/// merged position.
		/// </summary>
		private int SelectedIndex
		{
			get
			{
				if (HasRecent == true)
				{
					var items = GetImpl().ListImpl.SelectedItems;
					if (items == null || items.Count == 0)
						return -1;

					if (items[0] is RecentData)
						return GetMergedIndex(listCollection, (items[0] as RecentData).GroupIndex, (items[0] as RecentData).ItemIndex);

					return GetImpl().ListImpl.Items.IndexOf(items[0]);
				}

				return GetImpl().ListImpl.SelectedIndex;
			}
			set
			{
				GetImpl().ListImpl.IsEventLock = true;
				if (HasRecent == true)
				{
					// A value inside the recent block is ignored, because only positions of
					// original items are mirrored here.
					if (-1 != value && value < listCollection[0].Count)
					{
						GetImpl().ListImpl.IsEventLock = false;
						return;
					}

					// The saved lock is restored before the merged item is added below.
					var prevValue = GetImpl().ListImpl.IsEventLock;
					GetImpl().ListImpl.IsEventLock = true;
					GetImpl().ListImpl.SelectedItems.Clear();
					// The recent entry pointing at the same original item is selected alongside
					// it, so both copies appear highlighted.
					if (-1 != value)
					{
						Data item = GetRecentData(listCollection, value);
						if (item != null)
							GetImpl().ListImpl.SelectedItems.Add(item);
					}
					GetImpl().ListImpl.IsEventLock = prevValue;

					if (-1 != value)
						GetImpl().ListImpl.SelectedItems.Add(GetImpl().ListImpl.Items[value]);
				}
				else
					GetImpl().ListImpl.SelectedIndex = value;
				GetImpl().ListImpl.IsEventLock = false;
			}
		}
		/// <summary>
		/// In Multiple mode the native list's ExecuteIndex marks the item acted on, since the
		/// selection can hold two entries.
		/// </summary>
		private int ExecuteIndex
		{
			get
			{
				if (HasRecent == true)
					return GetImpl().ListImpl.ExecuteIndex;

				return GetImpl().ListImpl.SelectedIndex;
			}
		}
		public ListItemStyle Style { set => GetImpl().ListImpl.ListItemStyle = value; }
		public ItemSizeStyle ItemSizeStyle { set => GetImpl().ListImpl.ItemSizeStyle = value; }
		public List<Talretec.Controls.Views.View> Children => DownButton?.Children;
		public Size ItemSize
		{
			get { return GetImpl().ItemSize.HasValue ? GetImpl().ItemSize.Value : new Size(0, 0); }
			set
			{
				// Skipped only when both dimensions are zero or negative; one positive dimension
				// is enough to store the size.
				if (0 >= value.Width && 0 >= value.Height)
					return;
				GetImpl().ItemSize = value;
			}
		}
		private Button DownButton { get; set; }
		public ItemsAlignType ItemsAlign { set { GetImpl().ListImpl.ItemsAlign = value; } }
		public System.Windows.Media.Color ItemBackground { set { GetImpl().ListImpl.ItemBackground = new System.Windows.Media.SolidColorBrush(value); } }

		public event EventHandler ExecuteContextMenu;

		private ToolBoxGallery(Engine engine)
			: base(engine)
		{
		}

		/// <summary>
		/// Init is virtual, so the factory runs it only once the private constructor has finished.
		/// </summary>
		public static ToolBoxGallery Create(Engine engine)
		{
			ToolBoxGallery ret = new ToolBoxGallery(engine);
			ret.Init();
			return ret;
		}

		protected override void Init()
		{
			base.Init();

			this.mergedItemsSource = new MergedDataSource();
			this.listCollection = new List<List>();

			// These setters go through GetImpl and so create the native control and hook its
			// events.
			ColCount = 1;
			RowCount = 1;

			DownButton = ToolBoxGalleryDownButton.Create(Engine, this);
			DownButton.ButtonStyle = ButtonStyle.Combo;
			DownButton.ContainerType = ContainerType.ToolBox;
			DownButton.Height = -2;
			DownButton.ToolTip = Engine.StringManager.GetString("IDS_MoreView", false);
			DownButton.ToButton();

			// The gallery's native control drives the down button's native button for its
			// expander.
			GetImpl().DownButtonImpl = DownButton.GetNativeImpl() as ButtonMenuImpl;
		}

		protected override void Dispose(bool disposing)
		{
			if (this.disposed == true)
				return;

			if (disposing == true)
			{
				// Runs before listCollection is cleared, because unregistering walks that
				// collection to detach each origin list's handler.
				UnregisterEvent();
				this.Caption = null;

				// Item-source events are detached before the native control is disposed later in
				// this method.
				if (null != this.impl)
					this.impl.ListImpl.ResetItemsSourceEvent();

				if (this.DownButton != null)
				{
					this.DownButton.Dispose();
					this.DownButton = null;
				}

				if (this.listCollection != null)
				{
					this.listCollection.Clear();
					this.listCollection = null;
				}

				if (null != this.impl)
				{
					this.impl.Dispose();
					this.impl = null;
				}

				if (this.mergedItemsSource != null)
				{
					this.mergedItemsSource.Dispose();
					this.mergedItemsSource = null;

				}
			}
			base.Dispose(disposing);

			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			if (null != this.impl)
			{
				this.impl.ListImpl.Commanding -= ListImpl_Commanding;
				this.impl.ListImpl.ExecuteContextMenu -= ListImpl_ExecuteContextMenu;
				this.impl.DoubleClick -= impl_DoubleClick;

				if (this.impl.ContextMenu != null)
				{
					this.impl.ContextMenu.Opened -= ContextMenu_Opened;
					this.impl.ContextMenu.Closed -= ContextMenu_Closed;
				}

				foreach (var item in this.listCollection)
				{
					item.ExecuteContextMenu -= OriginList_ExecuteContextMenu;
				}
			}

			ExecuteContextMenu.Dispose();
		}

		/// <summary>
		/// Ids are resolved through the down button, which owns the widgets that hold the lists.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (string.IsNullOrEmpty(id) == true)
				return null;

			return this.DownButton.Find(id, descendant);
		}

		public override void Update(int flag)
		{
			// A disposed first list means the stored collection is stale; clearing it makes the
			// count comparison fail and forces a Reset.
			if (0 < this.listCollection.Count && this.listCollection[0].IsDisposed)
				this.listCollection.Clear();

			// Counts of the stored lists are taken before the children update, which may change
			// their contents.
			List<int> countsBefore = new List<int>();
			foreach (var item in this.listCollection)
			{
				countsBefore.Add(item.Count);
			}

			if (this.Children != null)
			{
				foreach (MenuItemBase item in this.Children)
				{
					item.Update(flag);
				}
			}

			if (0 < this.listCollection.Count && this.listCollection[0].IsDisposed)
			{
				countsBefore.Clear();
				this.listCollection.Clear();
			}

			var collectedLists = new List<List>();
			CollectList(collectedLists);
			var countsAfter = new List<int>();
			foreach (var item in collectedLists)
			{
				countsAfter.Add(item.Count);
			}
			// Example: stored counts [3,5] and collected counts [3,6] differ, so Reset rebuilds
			// the merged source; equal counts still rebuild if any item reference differs.
			if (EqualsList(countsBefore, countsAfter, collectedLists, this.listCollection) == false)
				Reset();

			IsEnabled = IsEnableList(this, this.listCollection);

			// The gallery's lock stays on while the selection is mirrored from the origin lists,
			// so SelectOriginList sends no double-click action.
			IsEventLock = true;
			SelectedIndex = GetMergedSelectedIndex(this.listCollection);
			IsEventLock = false;

			if (-1 != SelectedIndex)
				GetImpl().ScrollToSelectedItem();
		}

		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		/// <summary>
		/// When the down button is disabled, focus goes straight to the list and no mnemonic
		/// container is returned.
		/// </summary>
		public override IMnemonicContainer DoMnemonic()
		{
			if (GetImpl().DownButtonImpl.IsEnabled == false)
			{
				GetImpl().ListImpl.Focus();
				return null;
			}

			return this.DownButton.DoMnemonic();
		}

		void impl_DoubleClick(object sender, RoutedEventArgs e)
		{
			SelectOriginList(this.ExecuteIndex, false);
		}

		/// <summary>
		/// Keyboard focus is released if it is inside the list, then the action is logged and the
		/// origin list's selection is set as a click.
		/// </summary>
		void ListImpl_Commanding(object sender, EventArgs e)
		{
			var listBox = sender as ListImpl;
			if (listBox != null && true == listBox.IsKeyboardFocusWithin)
				Keyboard.Focus(null);

			this.Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.ToolBoxGallery_Executed, this.Id, this.Engine.FrameSite.CurrentFrame.Id, this.ExecuteIndex.ToString());
			SelectOriginList(this.ExecuteIndex, true);
		}

		void ListImpl_ExecuteContextMenu(object sender, EventArgs e)
		{
			if (this.ExecuteContextMenu != null)
			{
				var listBox = sender as ListImpl;
				// The gallery index becomes a (group, item) pair; with a recent list the group is
				// moved up by one to index listCollection.
				KeyValuePair<int, int> pair = GetOriginIndex(this.listCollection, listBox.ExecuteIndex);
				if (true == HasRecent)
					pair = new KeyValuePair<int, int>(pair.Key + 1, pair.Value);

				// The origin list records which item was acted on before the event is raised with
				// that list as its data.
				this.listCollection[pair.Key].ExecuteIndex = pair.Value;

				ViewEventArgs eventArgs = new ViewEventArgs();

				eventArgs.AddedDatas.Add(this.listCollection[pair.Key]);
				ExecuteContextMenu(this, eventArgs);

				if (this.GetImpl().ContextMenu != null)
				{
					// The tag keeps the gallery index so the Opened and Closed handlers can find
					// the item container.
					this.GetImpl().ContextMenu.Tag = listBox.ExecuteIndex;
					this.GetImpl().ContextMenu.Opened += ContextMenu_Opened;
					this.GetImpl().ContextMenu.Closed += ContextMenu_Closed;
				}
			}
		}

		void ContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			// A null tag or -1 means no item was stored; the container may also be missing, and
			// then nothing is changed.
			var tag = (sender as System.Windows.Controls.ContextMenu).Tag;
			if (null != tag && -1 != (int)tag)
			{
				var item = GetImpl().ListImpl.ItemContainerGenerator.ContainerFromIndex((int)tag) as ListBoxItemImpl;
				if (null != item)
					item.IsContextOpened = false;
			}
		}

		void ContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			var tag = (sender as System.Windows.Controls.ContextMenu).Tag;
			if (null != tag && -1 != (int)tag)
			{
				var item = GetImpl().ListImpl.ItemContainerGenerator.ContainerFromIndex((int)tag) as ListBoxItemImpl;
				item.IsContextOpened = true;
			}
		}

		/// <summary>
		/// Forwards context-menu requests raised by an origin list itself, passing that list as
		/// both sender and data.
		/// </summary>
		void OriginList_ExecuteContextMenu(object sender, EventArgs e)
		{
			if (this.ExecuteContextMenu != null)
			{
				ViewEventArgs eventArgs = new ViewEventArgs();
				eventArgs.AddedDatas.Add(sender);

				ExecuteContextMenu(sender, eventArgs);
			}
		}

		public void Add(Widget widget)
		{
			((MenuItemBase)DownButton).Add(widget, null);
		}

		/// <summary>
		/// Handlers are detached before the collection is cleared, so lists that are no longer
		/// found keep no link to this gallery.
		/// </summary>
		public void Reset()
		{
			foreach (var item in this.listCollection)
			{
				item.ExecuteContextMenu -= OriginList_ExecuteContextMenu;
			}
			this.listCollection.Clear();

			CollectList(this.listCollection);
			// Multiple mode lets a recent entry and its original item be selected together.
			GetImpl().ListImpl.SelectionMode = true == HasRecent ? SelectionMode.Multiple : SelectionMode.Single;

			// 갤러리 리스트는 Static인 Win32쪽 리스트와는 달리, 실시간 변경이 가능한 정책이므로, 항상 ItemsSource기반으로 리셋하도록 한다.
			MergedDataSource mergedItemsSource = new MergedDataSource();
			foreach (var item in this.listCollection)
			{
				mergedItemsSource.Add(item.ItemsSource);
			}

			// The old source is detached under the event lock so swapping sources raises no
			// selection events.
			GetImpl().ListImpl.IsEventLock = true;
			if (GetImpl().ListImpl.ItemsSource != null)
			{
				GetImpl().ListImpl.ResetItemsSourceEvent();
				GetImpl().ListImpl.ItemsSource = null;
			}

			this.mergedItemsSource.Dispose();
			GetImpl().ListImpl.ItemsSource = mergedItemsSource;
			this.mergedItemsSource = mergedItemsSource;

			GetImpl().EnableExpanderButton();
			GetImpl().ListImpl.IsEventLock = false;

			// Mnemonics are recalculated over the down button's children after each rebuild.
			using (var mnemonicList = new Talretec.Controls.Manager.MnemonicItems(true))
			{
				mnemonicList.AddRange(this.DownButton.Children);
				mnemonicList.UpdateMnemonics(false);
			}
		}

		/// <summary>
		/// The order of traversal fixes the order of lists, and so the order of merged indices.
		/// </summary>
		private void CollectList(List<List> collection)
		{
			foreach (MenuItemBase item in this.Children)
			{
				AddList(collection, item);
			}

			foreach (var item in collection)
			{
				// Removing before adding keeps each list subscribed exactly once, even if it was
				// already in the collection.
				item.ExecuteContextMenu -= OriginList_ExecuteContextMenu;
				item.ExecuteContextMenu += OriginList_ExecuteContextMenu;
			}
		}

		/// <summary>
		/// Descends through menu-item wrappers, panels and expanders; any other widget type adds
		/// nothing.
		/// </summary>
		private static void AddList(List<List> collection, Widget widget)
		{
			if (widget == null)
				return;

			if (widget is List)
			{
				collection.Add(widget as List);
				return;
			}

			if (widget is WidgetMenuItem)
			{
				AddList(collection, (widget as WidgetMenuItem).Widget);
				return;
			}

			if (widget is Talretec.Controls.Panels.Panel)
			{
				foreach (Widget child in (widget as Talretec.Controls.Panels.Panel).Children)
				{
					AddList(collection, child);
				}
				return;
			}

			if (widget is Expander)
			{
				AddList(collection, (widget as Expander).Child as Widget);
				return;
			}
		}

		/// <summary>
		/// Counts are compared first, then each item by reference, so replacing an item with an
		/// equal but different object still triggers a rebuild.
		/// </summary>
		private static bool EqualsList(List<int> countsBefore, List<int> countsAfter, List<List> collectedLists, List<List> storedLists)
		{
			if (countsBefore.Count != countsAfter.Count)
				return false;

			for (int iCount = 0; iCount < countsBefore.Count; ++iCount)
			{
				if (countsBefore[iCount] != countsAfter[iCount])
					return false;
			}

			if (collectedLists.Count != storedLists.Count)
				return false;

			for (int iList = 0; iList < collectedLists.Count; ++iList)
			{
				if (collectedLists[iList].Count != storedLists[iList].Count)
					return false;

				for (int iItem = 0; iItem < collectedLists[iList].Count; ++iItem)
				{
					if ((object)collectedLists[iList].GetItemAt(iItem) != (object)storedLists[iList].GetItemAt(iItem))
						return false;
				}
			}

			return true;
		}
		/// <summary>
		/// The gallery is enabled if any enabled list has no disabled ancestor below the gallery or
		/// the down button.
		/// </summary>
		private static bool IsEnableList(Talretec.Controls.Views.View gallery, List<List> list)
		{
			foreach (var item in list)
			{
				if (item.IsEnabled == true)
				{
					bool bEnable = true;
					ITalretecView parent = item.Parent;
					while (true)
					{
						if (parent == null || parent == gallery || parent is ToolBoxGalleryDownButton)
							break;
						if (parent.IsEnabled == false)
						{
							bEnable = false;
							break;
						}
						parent = parent.Parent;
					}
					if (bEnable == true)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Example: lists A(5) and B(4) with B's SelectedIndex 1 give 5 + 1 = 6; the first list
		/// with a selection wins.
		/// </summary>
		private static int GetMergedSelectedIndex(List<List> list)
		{
			int index = 0;
			foreach (var item in list)
			{
				if (item.SelectedIndex != -1)
				{
					return index + item.SelectedIndex;
				}
				index += item.Count;
			}
			return -1;
		}

		/// <summary>
		/// The recent list's count is added and groupIndex is raised by one, because group numbers
		/// leave it out. Example: Recent(3), A(5), B(4) with group 1 and item 2: index 3, group 2,
		/// then 8, then 10.
		/// </summary>
		private static int GetMergedIndex(List<List> list, int groupIndex, int itemIndex)
		{
			int index = 0;
			for (int iList = 0; iList < list.Count; ++iList)
			{
				if (list[iList].Id == "IDC_Recent")
				{
					index += list[iList].Count;
					++groupIndex;
					continue;
				}

				if (iList < groupIndex)
				{
					index += list[iList].Count;
					continue;
				}

				if (iList == groupIndex)
				{
					index += itemIndex;
					return index;
				}
			}

			return -1;
		}

		/// <summary>
		/// The inverse of GetMergedIndex. Example: Recent(3), A(5), B(4) and index 10: 10 - 3 = 7,
		/// 7 - 5 = 2, giving (1, 2); an index inside the recent block returns the RecentData's
		/// stored pair.
		/// </summary>
		private static KeyValuePair<int, int> GetOriginIndex(List<List> list, int index)
		{
			KeyValuePair<int, int> ret = new KeyValuePair<int, int>(-1, -1);
			if (index == -1)
				return ret;

			if (list == null || list.Count == 0)
				return ret;

			int iSt = 0;
			if (0 < list.Count && list[0].Id == "IDC_Recent")
			{
				if (index < list[0].Count)
				{
					var data = list[0].ItemsSource.GetAt(index) as RecentData;

					return new KeyValuePair<int, int>(data.GroupIndex, data.ItemIndex);
				}
				index -= list[0].Count;
				iSt = 1;
			}

			for (int iList = iSt; iList < list.Count; ++iList)
			{
				if (index < list[iList].Count)
				{
					// The key does not count the recent list; callers add one when HasRecent is
					// true.
					ret = new KeyValuePair<int, int>(iList - iSt, index);
					return ret;
				}
				index -= list[iList].Count;
			}

			return ret;
		}

		/// <summary>
		/// Finds the recent entry that refers to the same original item as the gallery index, or
		/// null if there is none.
		/// </summary>
		private static Data GetRecentData(List<List> list, int index)
		{
			if (index == -1)
				return null;

			KeyValuePair<int, int> originIndex = GetOriginIndex(list, index);
			if (originIndex.Key == -1 || originIndex.Value == -1)
				return null;

			foreach (RecentData data in list[0].ItemsSource)
			{
				if (data.GroupIndex == originIndex.Key && data.ItemIndex == originIndex.Value)
					return data;
			}
			return null;
		}

		private void SelectOriginList(int selectedIndex, bool isClick)
		{
			KeyValuePair<int, int> pair = GetOriginIndex(this.listCollection, selectedIndex);
			// An index that maps to no list clears every origin list's selection; each list is
			// locked only while the gallery itself is locked.
			if (pair.Key == -1 || pair.Value == -1)
			{
				foreach (var item in listCollection)
				{
					if (true == this.IsEventLock)
						item.IsEventLock = true;
					item.SelectedIndex = -1;
					if (true == this.IsEventLock)
						item.IsEventLock = false;
				}
				return;
			}

			if (true == HasRecent)
				pair = new KeyValuePair<int, int>(pair.Key + 1, pair.Value);

			// A click clears all lists silently, then selects the target; when the target is
			// unlocked, the selection goes through its native list so that list's own selection
			// handling runs.
			if (true == isClick)
			{
				foreach (var item in listCollection)
				{
					item.IsEventLock = true;
					item.SelectedIndex = -1;
					item.IsEventLock = false;
				}

				if (true == this.IsEventLock)
					this.listCollection[pair.Key].IsEventLock = true;

				if (false == this.listCollection[pair.Key].IsEventLock)
					(this.listCollection[pair.Key].GetNativeImpl() as ListImpl).SelectedIndex = pair.Value;
				else
					this.listCollection[pair.Key].SelectedIndex = pair.Value;

				if (true == this.IsEventLock)
					this.listCollection[pair.Key].IsEventLock = false;
			}
			else
			{
				// A double-click is acted on only when the gallery is unlocked, and it ends by
				// running the Done_DoubleClick command for the origin list.
				if (false == this.IsEventLock)
				{
					foreach (var item in listCollection)
					{
						item.IsEventLock = true;
						item.SelectedIndex = -1;
						item.IsEventLock = false;
					}
					this.listCollection[pair.Key].IsEventLock = true;

					if (false == this.listCollection[pair.Key].IsEventLock)
						(this.listCollection[pair.Key].GetNativeImpl() as ListImpl).SelectedIndex = pair.Value;
					else
						this.listCollection[pair.Key].SelectedIndex = pair.Value;
					this.listCollection[pair.Key].IsEventLock = false;

					Engine.ActorManager.Run(new RunEventArgs(Engine, this.listCollection[pair.Key], CommandType.Done_DoubleClick, null), null);
				}
			}
		}

		/// <summary>
		/// Handlers are attached only when the native control is created, so each is subscribed
		/// once.
		/// </summary>
		private ToolBoxGalleryImpl GetImpl()
		{
			if (this.impl == null)
			{
				impl = new ToolBoxGalleryImpl(this.Engine);
				impl.ListImpl.Commanding += ListImpl_Commanding;
				impl.ListImpl.ExecuteContextMenu += ListImpl_ExecuteContextMenu;
				impl.DoubleClick += impl_DoubleClick;
			}
			return impl;
		}
	}
}
