/*
 * Manages the tool-window workspaces of a FrameWindow: a lazily built list of WorkspaceItem views,
 * the docked Workspaces held by the frame's left and right WorkspacePanels, and floating
 * Workspaces, each hosted by a FloatingWorkspace stored in a dictionary keyed by that Workspace.
 * The item list is created on first access, filled through LazyViewCreater from XmlText, and then
 * has queued disable requests applied. AttachWorkspaceItem places an item using a WorkspaceInfo
 * kept by the engine's RecentManager, and SaveWorkspaceInfo writes the current dock side, floating
 * rectangle and width back after most moves. Mouse events from Workspaces created here drive
 * dragging: caption drags dock, float, merge, separate or reorder workspaces, and a caption
 * release resets every workspace state and saves all placements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{

	/// <summary>
	/// Implements ILazyView so its children are built on demand from XmlText, and
	/// IVisibiliyObjectList through GetIVisibilityObjects.
	/// </summary>
	public sealed class WorkspaceManager : ILazyView, IVisibiliyObjectList, IDisposable
	{
        public FrameWindow frameWindow { get; set; }

		/// <summary>
		/// Keyed by the ModifiedControl enum declared at the end of this class; the constructor
		/// creates it empty and Dispose sets it to null.
		/// </summary>
		public Dictionary<ModifiedControl, double> ModifiedControlDic;
		public bool ShadowZoneModified;
		/// <summary>
		/// Starts at -1 from the constructor, together with an empty ShadowStyleName.
		/// </summary>
		public int ShadowType;
		public string ShadowStyleName;
		public bool ReflectionZoneModified;

		public bool UnsupportedType;
		public bool GlowEffectZoneModified;

		/// <summary>
		/// Cap on the share of the frame width that visible docked workspaces may take together;
		/// ResizeWorkspace scales down to it and workspace_EdgeDragStart derives the remaining room
		/// from it.
		/// </summary>
		public static readonly double s_WorkspaceWidthRatio = 0.8;

		private FrameWindowImpl frameWindowImpl;
		 
		private List<WorkspaceItem> workspaceItems;

        /// <summary>
        /// Accessing this property loads the items on first use. The field is assigned before
        /// LoadChildren runs, so code reached during loading sees the new list instead of starting
        /// a second load. InitWorkspaceItems then disables the IDs queued before loading.
        /// </summary>
        private List<WorkspaceItem> WorkspaceItems
		{
			get
			{
				if (workspaceItems == null)
				{
					workspaceItems = new List<WorkspaceItem>();
					LoadChildren();
					InitWorkspaceItems();
				}
				return workspaceItems;
			}
		}

        /// <summary>
        /// Returns the raw field without loading, so it is null until the first WorkspaceItems
        /// access and after DisposeWorkspaceItems.
        /// </summary>
        private List<WorkspaceItem> WorkspaceItemsInternal
        {
            get
            {
                return workspaceItems;
            }
        }

		/// <summary>
		/// True once the item list has been created and until it is dropped again by
		/// DisposeWorkspaceItems or Dispose.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (workspaceItems != null)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// When set, CreateWorkspace makes single-mode workspaces without drag or double-click
		/// handlers, and SaveWorkspaceInfo copies one item's placement to every other item.
		/// </summary>
		public bool IsSingle
		{
			get;
			set;
		}

		/// <summary>
		/// IDs passed to IsDisableWorkspace before the items were loaded; InitWorkspaceItems
		/// applies them and empties the list.
		/// </summary>
		private List<string> disabledIDs;
		private Dictionary<Workspace, FloatingWorkspace> floatingWorkspaces;
		/// <summary>
		/// Number of items moved into a target by the merge in the current caption drag, so that
		/// SeparateWorkspaces can take back exactly that many; reset to 0 by a separation and by
		/// the caption mouse-up.
		/// </summary>
		private int preMergingCount;
		/// <summary>
		/// A new floating window is placed so its top edge sits this many units above the cursor.
		/// </summary>
		private const int s_CursorSize = 15;
		/// <summary>
		/// Scratch list reused by DockWorkspaces and FloatWorkspaces; it is cleared at the start of
		/// each call and every item in it is told its new parent window handle at the end.
		/// </summary>
		private List<WorkspaceItem> changedItems;
		private List<string> openingWorkspaceItemIds;
		private bool disposed;

		public event EventHandler LoadChildrenCompleted;

		public event MouseEventHandler EdgeDrag;

		public event MouseEventHandler EdgeDragStart;

		public event MouseEventHandler EdgeDragEnd;

		/// <summary>
		/// The native implementation is cast with as, so frameWindowImpl is null when the frame's
		/// native object is another type. Items are not loaded here; that waits for the first
		/// WorkspaceItems access.
		/// </summary>
		public WorkspaceManager(FrameWindow frame)
		{
			frameWindow = frame;
			frameWindowImpl = frameWindow.GetNativeImpl() as FrameWindowImpl;
			floatingWorkspaces = new Dictionary<Workspace, FloatingWorkspace>();
			changedItems = new List<WorkspaceItem>();
			openingWorkspaceItemIds = new List<string>();

			frameWindow.SetWorkspaceManager(this);
			ModifiedControlDic = new Dictionary<ModifiedControl, double>();
			ShadowZoneModified = false;
			ShadowType = -1;
			ShadowStyleName = "";
			ReflectionZoneModified = false;
			UnsupportedType = false;
			IsSingle = false;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Work is done only on the first call. DisposeWorkspaceItems runs while frameWindow and
		/// the other references are still set, and because it tests the field first it does not
		/// start a load on a manager that never loaded items.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				XmlText = null;
				LazyViewCreater = null;

				DisposeWorkspaceItems();
				workspaceItems = null;

				if (disabledIDs != null)
				{
					disabledIDs.Clear();
					disabledIDs = null;
				}
				floatingWorkspaces = null;
				changedItems = null;
				frameWindow = null;
				frameWindowImpl = null;
				ModifiedControlDic = null;

				LoadChildrenCompleted.Dispose();
				EdgeDrag.Dispose();
				EdgeDragStart.Dispose();
				EdgeDragEnd.Dispose();

			}
			disposed = true;
		}

		public View Find(string id)
		{
			return Find(id, true);
		}

		/// <summary>
		/// Reading WorkspaceItems loads the items if needed. For each item in list order, its own
		/// Id is compared first and then, when descendant is true, its subtree is searched; the
		/// first hit wins and null means no match.
		/// </summary>
		public View Find(string id, bool descendant)
		{
			foreach (WorkspaceItem wsi in WorkspaceItems)
			{
				if (wsi.Id == id)
				{
					return wsi;
				}
				else if (descendant)
				{
					View find = (View)wsi.Find(id, descendant);
					if (find != null)
					{
						return find;
					}
				}
			}

			return null;
		}

        /// <summary>
        /// Does nothing when items were never loaded, so an update cannot force a load. Visible
        /// items get a full Update with the flag; all others only refresh their caption.
        /// </summary>
        public void Update(int flag)
        {
            if (workspaceItems != null)
            {
                foreach (WorkspaceItem item in WorkspaceItems)
                {
                    if (item.VisibilityStatus == AttrType.Visibility.Visible)
                    {
                        item.Update(flag);
                    }
                    else
                    {
                        item.UpdateCaption();
                    }

                }
            }
        }
        #region ILazyView

        public string XmlText
		{
			get;
			set;
		}

		public ILazyViewCreater LazyViewCreater
		{
			get;
			set;
		}

		/// <summary>
		/// The children are not exposed through ILazyView; they live in workspaceItems instead.
		/// </summary>
		List<View> ILazyView.Children
		{
			get { return null; }
		}

		#endregion ILazyView

		/// <summary>
		/// Floating windows follow frame activation: they are shown here and hidden again in
		/// Deactivated.
		/// </summary>
		public void Activated()
		{
			foreach (FloatingWorkspace table in floatingWorkspaces.Values)
			{
				table.Show();
			}
		}

		 
		public void Deactivated()
		{
			foreach (FloatingWorkspace table in floatingWorkspaces.Values)
			{
				table.Hide();
			}
		}

		/// <summary>
		/// Applies the layout direction to both docking panels and then to every floating window.
		/// </summary>
		public void UseRtlLayout(bool useRtl)
		{
			frameWindow.LeftPanel.UseRtlLayout(useRtl);
			frameWindow.RightPanel.UseRtlLayout(useRtl);
			foreach (FloatingWorkspace table in floatingWorkspaces.Values)
			{
				table.UseRtlLayout(useRtl);
			}
		}

		/// <summary>
		/// Items not attached to a Workspace are skipped; this call loads the items if they are not
		/// loaded yet.
		/// </summary>
		public void SetFontFamily(FontFamily fontFamily)
		{
			foreach (WorkspaceItem wsi in WorkspaceItems)
			{
				Workspace ws = wsi.Workspace;
				if (ws != null)
				{
					ws.FontFamily = fontFamily;
				}
			}
		}

		private List<IVisibilityObject> visibilityObjects;
		/// <summary>
		/// The same list instance is cleared and refilled on every call, so a list returned earlier
		/// changes as well. The cast throws if an item does not implement IVisibilityObject.
		/// </summary>
		public List<IVisibilityObject> GetIVisibilityObjects()
		{
			if (this.visibilityObjects == null)
				this.visibilityObjects = new List<IVisibilityObject>();
			else
				this.visibilityObjects.Clear();
			foreach ( WorkspaceItem item in WorkspaceItems)
			{
				this.visibilityObjects.Add((IVisibilityObject)item);
			}
			return visibilityObjects;
		}

		/// <summary>
		/// Sums the widths of visible, non-floating docked workspaces and, when that sum exceeds 80
		/// percent of the new frame width, scales every docked workspace by its share of the sum.
		/// Example: new width 1000 gives a cap of 800; widths 500 and 400 sum to 900, so they
		/// become 800*500/900, about 444.4, and 800*400/900, about 355.6.
		/// </summary>
		public void ResizeWorkspace(SizeChangedEventArgs e)
		{
			double oldWidth = 0;

			foreach (Workspace ws in GetDockingWorkspaces(AttrType.Dock.All))
			{
				if (ws.Visibility == AttrType.Visibility.Visible && !ws.Floating)
				{
					oldWidth += ws.ActualWidth;
				}
			}

			foreach (Workspace ws in GetDockingWorkspaces(AttrType.Dock.All))
			{
				// When oldWidth is 0 this test is false for any non-negative width, so the
				// division below never divides by zero. The scaling applies to every workspace in
				// both panels, not only to the visible ones counted above.
				if (e.NewSize.Width * s_WorkspaceWidthRatio < oldWidth)
				{
					double ratio = ws.ActualWidth / oldWidth;
					ws.Width = e.NewSize.Width * s_WorkspaceWidthRatio * ratio;
				}
			}

			// Docked items are told their location changed after the resize; floating ones keep
			// their own windows.
			foreach (WorkspaceItem item in WorkspaceItems)
			{
				Workspace ws = item.Workspace;
				if (ws != null && !ws.Floating)
				{
					item.NotifyLocationChanged();
				}
			}
		}

		/// <summary>
		/// Rebuilds the list of open item IDs: first items of visible docked workspaces in the left
		/// panel, then the right panel, then every item of each floating workspace. Each docked
		/// item's WorkspaceIndex is set to its workspace's position in the panel, so a later attach
		/// can return it to the same slot.
		/// </summary>
		public void SaveOpeningWorkspacesId()
		{
			ClearWorkspaceId();

			WorkspacePanel lp = GetWorkspacePanel(AttrType.Dock.Left);
			WorkspacePanel rp = GetWorkspacePanel(AttrType.Dock.Right);
			for (int i = 0; i < lp.GetCount(); i++)
			{
				Workspace ws = lp.GetAt(i);
				if (ws != null && ws.Visibility == AttrType.Visibility.Visible)
				{
					for (int j = 0; j < ws.Children.Count; j++)
					{
						WorkspaceItem wsi = ws.Children[j] as WorkspaceItem;
						wsi.WorkspaceIndex = i;
						openingWorkspaceItemIds.Add(wsi.Id);
					}
				}
			}
			for (int i = 0; i < rp.GetCount(); i++)
			{
				Workspace ws = rp.GetAt(i);
				if (ws != null && ws.Visibility == AttrType.Visibility.Visible)
				{
					for (int j = 0; j < ws.Children.Count; j++)
					{
						WorkspaceItem wsi = ws.Children[j] as WorkspaceItem;
						wsi.WorkspaceIndex = i;
						openingWorkspaceItemIds.Add(wsi.Id);
					}
				}
			}
			foreach (FloatingWorkspace fw in floatingWorkspaces.Values)
			{
				for (int i = 0; i < fw.Workspace.Children.Count; i++)
				{
					openingWorkspaceItemIds.Add(fw.Workspace.Children[i].Id);
				}
			}
		}

		/// <summary>
		/// Reopens the recorded items in recorded order, skips IDs that no longer match an item,
		/// and then clears the list.
		/// </summary>
		public void OpenSavedWorkspace()
		{
			if (openingWorkspaceItemIds != null)
			{
				for (int i = 0; i < openingWorkspaceItemIds.Count; i++)
				{
					WorkspaceItem item = FindWorkspaceItem(openingWorkspaceItemIds[i]);
					if (item != null)
					{
						OpenWorkspaceItem(item);
					}
				}
				ClearWorkspaceId();
			}
		}

		public void ClearWorkspaceId()
		{
			if (openingWorkspaceItemIds != null)
			{
				openingWorkspaceItemIds.Clear();
			}
		}

		/// <summary>
		/// Skipped while the frame is gone or while the UXML is being changed. The stored infos are
		/// cleared first so that closed items drop out, and then every open serializable item is
		/// flagged to show on start and its placement saved.
		/// </summary>
		public void SaveSerializableWorkspaceInfo()
		{
			if (frameWindow == null || frameWindow.disposed)
			{
				return;
			}
			//改变UXML时，保存信息直接return
			if (frameWindow.IsChangingUxXml)
			{
				return;
			}
			//保存之前需要先清空之前存储的信息。
			frameWindow.Engine.RecentManager.ClearWorkspaceSerialInfo();

			SaveOpeningWorkspacesId();
			if (openingWorkspaceItemIds != null)
			{
				foreach (var workspaceItemId in openingWorkspaceItemIds)
				{
					var workspaceItem = FindWorkspaceItem(workspaceItemId);

					if (workspaceItem != null && workspaceItem.IsSerializable == true)
					{
						workspaceItem.NeedToShowOnStart = true;
						SaveWorkspaceInfo(workspaceItem);
					}
				}
			}
		}

		/// <summary>
		/// Reopens each serializable item found in the saved infos, in the order RecentManager
		/// returns them; IDs that match no item are skipped.
		/// </summary>
		public void LoadSerializedWorkspace()
		{
			if (frameWindow == null || frameWindow.Engine == null)
			{
				return;
			}
			//改变UXML时，保存信息直接return
			if (frameWindow.IsChangingUxXml)
			{
				return;
			}
			var workspaceInfos = frameWindow.Engine.RecentManager.GetSerializedWorkspaceInfos();
			if (workspaceInfos != null)
			{
				foreach (var workspaceInfo in workspaceInfos)
				{
					var workspaceItem = FindWorkspaceItem(workspaceInfo.Id);

					if (workspaceItem != null && workspaceItem.IsSerializable == true)
					{
						OpenWorkspaceItem(workspaceItem);
					}
				}
			}
			//所有需要打开的工作空间打开后，没有急需工作窗口，就不需要弹出窗口
			if (frameWindow.Launcher != null && frameWindow.Launcher.IsShow())
			{
				frameWindow.DeactivatePopupView();
			}

		}

		/// <summary>
		/// A null widget is ignored. The widget goes only to the first item whose Id matches; an
		/// unknown ID adds nothing.
		/// </summary>
		public void AddWidget(string workspaceItemId, Widget widget)
		{
			if (widget == null)
			{
				return;
			}

			foreach (WorkspaceItem workspaceItem in WorkspaceItems)
			{
				if (workspaceItem.Id == workspaceItemId)
				{
					workspaceItem.Add(widget);
					return;
				}
			}

			return;
		}

        /// <summary>
        /// 判断workspaceItem,是否其已经存在了。
        /// </summary>
        /// <param name="workspaceItem"></param>
        /// <returns></returns>
        public bool IsExistWorkspaceItem(WorkspaceItem workspaceItem)
        {
            return WorkspaceItems.Contains(workspaceItem);
        }

        /// <summary>
        /// 添加子视图
        /// </summary>
        /// <param name="workspaceItem"></param>
        public void AddWorkspaceItem(WorkspaceItem workspaceItem)
		{
			if (workspaceItem == null || String.IsNullOrEmpty(workspaceItem.Id))
			{
				return;
			}
            //判断是否存在
            if (WorkspaceItems.Contains(workspaceItem))
                return;

            workspaceItem.WorkspaceManager = this;
            workspaceItem.RequestOpened += new EventHandler(workspaceItem_RequestOpened);
            workspaceItem.VisibilityChanged += new EventHandler(workspaceItem_VisibilityChanged);

            WorkspaceItems.Add(workspaceItem);
        }

		/// <summary>
		/// The order matters: every item is told it is disposing, then all workspaces are closed,
		/// then each item is disposed. Setting the field to null means the next WorkspaceItems
		/// access loads the items again from XmlText.
		/// </summary>
		public void DisposeWorkspaceItems()
		{
			if (workspaceItems != null)
			{
				foreach (WorkspaceItem wsi in WorkspaceItems)
				{
					wsi.OnItemDisposing();
				}
			}

			CloseAllWorkspaces();
			if(changedItems != null)
			{
				changedItems.Clear();
			}
			if (workspaceItems != null)
			{
				foreach (WorkspaceItem wsi in WorkspaceItems)
				{
					wsi.Dispose();
				}
				WorkspaceItems.Clear();
			}
			workspaceItems = null;
		}

		/// <summary>
		/// Acts only when the menu item belongs to a ContextMenu opened on a Workspace. Focus is
		/// queued at ApplicationIdle priority on the current dispatcher, so it runs after pending
		/// higher-priority work, while IsMoveing is set at once.
		/// </summary>
		public void MoveContextMenuItem(MenuItemBase menuItem)
		{
			ContextMenu contextMenu = menuItem.Parent as ContextMenu;
			if (contextMenu != null)
			{
				Workspace ws = contextMenu.Parent as Workspace;
				if (ws != null)
				{
					ws.MoveCursorPos(true);
					Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(delegate()
						{
							Focus(ws);
						}));
					ws.IsMoveing = true;
				}
			}
		}

		/// <summary>
		/// Sets both the workspace's own focus and WPF keyboard focus on its native element.
		/// </summary>
		public void Focus(Workspace workspace)
		{
			workspace.Focus();
			Keyboard.Focus(workspace.GetNativeImpl());
		}

        /// <summary>
        /// Same lookup as MoveContextMenuItem, but MoveCursorPos is called with false and no focus
        /// or moving flag is set.
        /// </summary>
        public void SizeContextMenuItem(MenuItemBase menuItem)
		{
			ContextMenu contextMenu = menuItem.Parent as ContextMenu;
			if (contextMenu != null)
			{
				Workspace ws = contextMenu.Parent as Workspace;
				if (ws != null)
				{
					ws.MoveCursorPos(false);
				}
			}
		}

		public void CloseContextMenuItem(MenuItemBase menuItem)
		{
			ContextMenu contextMenu = menuItem.Parent as ContextMenu;
			if (contextMenu != null)
			{
				Workspace ws = contextMenu.Parent as Workspace;
				if (ws != null)
				{
					ws.Close();
				}
			}
		}

		/// <summary>
		/// Tests the field so that closing never starts a load; items without a Workspace are
		/// skipped.
		/// </summary>
		public void CloseAllWorkspaces()
		{
			if (workspaceItems != null)
			{
				foreach (WorkspaceItem item in WorkspaceItems)
				{
					Workspace ws = item.Workspace;
					if (ws != null)
					{
						ws.CloseAll();
					}
				}
			}
		}

		/// <summary>
		/// True as soon as any loaded item is attached to a Workspace; false when items were never
		/// loaded.
		/// </summary>
		public bool IsOpenWorkspaceItem()
		{
			if (workspaceItems != null)
			{
				foreach (WorkspaceItem item in WorkspaceItems)
				{
					Workspace ws = item.Workspace;
					if (ws != null)
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The point must be in the same coordinate space as FloatingWorkspace.GetRect, since
		/// CheckFloatingWorkspace compares them directly.
		/// </summary>
		public bool IsFloatingWorkspace(Point point)
		{
			FloatingWorkspace flTable = CheckFloatingWorkspace(point);
			if (flTable == null)
				return false;

			return true;
		}

		/// <summary>
		/// Finds the native window under the cursor and returns true when it is the HwndHost inside
		/// the selected item's panel of a floating workspace, a child of that host, or a child of
		/// the floating window itself.
		/// </summary>
		public bool IsActiveFloatingWorkspace()
		{
			POINT point;
			NativeMethods.GetCursorPos(out point);

			IntPtr handle = NativeMethods.WindowFromPhysicalPoint(point);
			if (IntPtr.Zero == handle)
				return false;

			foreach (FloatingWorkspace flsp in floatingWorkspaces.Values)
			{
				Workspace workspace = flsp.Workspace;
				HwndHost host = Util.FindChildByType<HwndHost>(workspace.GetWorkspaceItem(workspace.SelectedIndex).Panel.GetNativeImpl()) as HwndHost;
				if (host != null)
				{
					if (host.Handle == handle || NativeMethods.IsChild(host.Handle, handle))
					{
						return true;
					}
				}

				if (NativeMethods.IsChild(flsp.Hwnd, handle))
				{
					return true;
				}

			}
			return false;
		}

		public bool IsFocusedWorkspace()
		{
			if (workspaceItems != null)
			{
				foreach (WorkspaceItem item in WorkspaceItems)
				{
					Workspace ws = item.Workspace;
					if (ws != null)
					{
						if (ws.GetNativeImpl().IsKeyboardFocusWithin)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// If items are loaded, the first item with that ID is disabled and an unknown ID is
		/// ignored. Before loading, the ID is queued once, without duplicates, for
		/// InitWorkspaceItems.
		/// </summary>
		public void IsDisableWorkspace(string id)
		{
			if (WorkspaceItemsInternal != null)
			{
				for (int i = 0; i < WorkspaceItemsInternal.Count; i++)
				{
					if (id == WorkspaceItemsInternal[i].Id)
					{
						WorkspaceItemsInternal[i].IsEnabled = false;
						return;
					}
				}
			}
			else
			{
				if (disabledIDs == null)
					disabledIDs = new List<string>();
				if (!disabledIDs.Contains(id))
					disabledIDs.Add(id);
			}
		}

		/// <summary>
		/// Returns IntPtr.Zero when the item is not attached to a workspace or its workspace is
		/// docked; otherwise the handle of the window hosting it.
		/// </summary>
		public IntPtr GetFloatingWorkspaceHandle(WorkspaceItem workspaceItem)
		{
			Workspace workspace = workspaceItem.Workspace;
			if (workspace == null)
				return IntPtr.Zero;

			if (workspace.Floating)
			{
				FloatingWorkspace flTable = null;
				floatingWorkspaces.TryGetValue(workspace, out flTable);
				return flTable.Hwnd;
			}

			return IntPtr.Zero;
		}

		/// <summary>
		/// Returns null instead of an empty list when there are no floating windows; hosts without
		/// a native element are left out.
		/// </summary>
		public List<FrameworkElement> GetFloatingWorkspaces()
		{
			if (floatingWorkspaces == null || floatingWorkspaces.Count < 1)
			{
				return null;
			}

			List<FrameworkElement> table = new List<FrameworkElement>();

			foreach (KeyValuePair<Workspace, FloatingWorkspace> kvp in floatingWorkspaces)
			{
				FrameworkElement element = kvp.Value.GetNativeImpl();
				if (element != null)
				{
					table.Add(element);
				}
			}

			return table;
		}

		/// <summary>
		/// The item opens itself as Visible; a null workspace leaves the choice of place to the
		/// item.
		/// </summary>
		public void OpenWorkspaceItem(WorkspaceItem workspaceItem, Workspace workspace = null)
		{
			workspaceItem.OpenWorkspaceItem(workspace, AttrType.Visibility.Visible);
		}

		/// <summary>
		/// Places an item from its saved info. In an OLE in-place server the info is first forced
		/// to floating. A floating item joins the floating window that contains its saved top-left
		/// corner, or gets a new window sized from the info; a docked item joins the panel's
		/// workspace at the saved index, or a new workspace appended to the panel.
		/// </summary>
		private void AttachWorkspaceItem(WorkspaceItem workspaceItem, WorkspaceInfo info)
		{
			if (frameWindow.IsOleInPlaceServer)
			{
				SetInplaceWorkspaceInfo(info);
			}
			if (info.Floating)
			{
				Point point;
				point = new Point(info.FloatingX, info.FloatingY);

				FloatingWorkspace flTable = CheckFloatingWorkspace(point);
				if (flTable != null)
				{
					Workspace ws = flTable.Workspace;
					// An item already in that window is only selected, and nothing is saved.
					if (ws.IndexOf(workspaceItem) != -1)
					{
						ws.SelectedIndex = ws.IndexOf(workspaceItem);

						return;
					}
					ws.Add(workspaceItem);
                    ws.SelectedIndex = ws.GetWorkspaceItemCount() - 1;
					SaveWorkspaceInfo(workspaceItem);
				}
				else
				{
					Workspace ws = CreateWorkspace(info.Dock, info.Floating);
					ws.Add(workspaceItem);
					ws.SelectedIndex = 0;
					flTable = CreateFloatingWorkspace(ws);

					Rect rect = new Rect(info.FloatingX, info.FloatingY, info.FloatingWidth, info.FloatingHeight);

					flTable.Resize(rect);
					flTable.IsOpen = true;
					flTable.Move(rect.Left, rect.Top);

					// The host is registered only after it is sized, opened and moved.
					floatingWorkspaces.Add(ws, flTable);
				}
			}
			else
			{
				WorkspacePanel panel = null;
				if (info.Dock == AttrType.Dock.Left)
				{
					panel = frameWindow.LeftPanel;
				}
				else
				{
					panel = frameWindow.RightPanel;
				}

				// The saved index is used only when the panel has workspaces and the index is
				// below their count; -1 passes and is then moved to 0. Example: with 2 workspaces,
				// index -1 sets the item's WorkspaceIndex to -1 and joins workspace 0, while index
				// 2 creates a new workspace.
				if (info.WorkspaceIndex < panel.GetCount() && 0 < panel.GetCount())
                {
                    workspaceItem.WorkspaceIndex = info.WorkspaceIndex;

                    if (info.WorkspaceIndex == -1)
                        info.WorkspaceIndex = 0;

                    Workspace ws = panel.GetAt(info.WorkspaceIndex);
					ws.Add(workspaceItem);
					ws.SelectedIndex = ws.GetWorkspaceItemCount() - 1;
				}
				else
				{
					Workspace ws = CreateWorkspace(info.Dock, info.Floating);
					ws.Add(workspaceItem);
					ws.SelectedIndex = 0;

					if (workspaceItem.DockingWorkspaceMinWidth != null)
					{
						ws.MinWidth = workspaceItem.DockingWorkspaceMinWidth.Value;
					}
					panel = GetWorkspacePanel(ws.Dock);
					panel.Add(ws);
					// NaN means no docking width was ever saved, so the skin's default docked
					// width is used.
					if (double.IsNaN(info.DockingWidth))
					{
						ws.Width = (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
					}
					else
					{
						ws.Width = info.DockingWidth;
					}
					ws.SelectedIndex = ws.IndexOf(workspaceItem);
				}

				// Lets the panel update its expand control now that it has another workspace.
				if (panel != null)
					panel.SetExpandVisibility();
			}
		}

		/// <summary>
		/// Fetches or creates the item's info, which also registers a new info with RecentManager.
		/// With no target workspace, placement follows the saved info; otherwise the item becomes
		/// the last, selected tab of the given workspace and its placement is saved.
		/// </summary>
		public void AttachWorkspaceItem(WorkspaceItem workspaceItem, Workspace workspace)
		{
			WorkspaceInfo info = GetWorkspaceInfo(workspaceItem);
			if (frameWindow.IsOleInPlaceServer)
			{
				SetInplaceWorkspaceInfo(info);
			}
			if (workspace == null)
			{
				AttachWorkspaceItem(workspaceItem, info);
				return;
			}

			workspace.Add(workspaceItem);
			workspace.SelectedIndex = workspace.GetWorkspaceItemCount() - 1;

			SaveWorkspaceInfo(workspaceItem);
		}

		public void CloseWorkspaceItem(WorkspaceItem workspaceItem)
		{
			workspaceItem.CloseWorkspaceItem();
		}

		/// <summary>
		/// The placement is saved before the item is removed, so a later attach restores it. A
		/// floating workspace with no registered host is left untouched. A workspace left empty
		/// loses its host, for floating, or is removed from its panel and disposed, for docked.
		/// </summary>
		public void DetatchWorkspaceItem(WorkspaceItem workspaceItem)
		{
			Workspace ws = workspaceItem.Workspace;
			if (ws == null)
			{
				return;
			}

			SaveWorkspaceInfo(workspaceItem);

			if (ws.Floating)
			{
				FloatingWorkspace flTable = null;
				floatingWorkspaces.TryGetValue(ws, out flTable);
				if (flTable == null)
				{
					return;
				}

				ws.Remove(workspaceItem);
				if (ws.GetWorkspaceItemCount() == 0)
				{
					floatingWorkspaces.Remove(ws);
					flTable.Dispose();
					flTable = null;
				}
			}
			else
			{
				ws.Remove(workspaceItem);
				if (ws.GetWorkspaceItemCount() == 0)
				{
					GetWorkspacePanel(ws.Dock).Remove(ws);
					ws.Dispose();
					ws = null;
				}
			}
		}

        /// <summary>
        /// 找出相匹配的Id 不同项目名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		private WorkspaceItem FindWorkspaceItem(string id)
		{
			if (WorkspaceItems != null)
			{
				for (int i = 0; i < WorkspaceItems.Count; i++)
				{
					if (id == WorkspaceItems[i].Id)
					{
						return WorkspaceItems[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A new info takes the item's Dock unless it is None, and is added to RecentManager before
		/// it is returned.
		/// </summary>
		private WorkspaceInfo GetWorkspaceInfo(WorkspaceItem workspaceItem)
		{
			WorkspaceInfo info = frameWindow.Engine.RecentManager.GetWorkspaceInfo(workspaceItem.Id);
			if (info == null)
			{
				info = new WorkspaceInfo(workspaceItem.Id);
				if (workspaceItem.Dock != AttrType.Dock.None)
				{
					info.Dock = workspaceItem.Dock;
				}
				frameWindow.Engine.RecentManager.AddWorkspaceInfo(info);
			}
			return info;
		}

		/// <summary>
		/// Skipped while the frame is gone, disposed or closing. The item must be attached to a
		/// Workspace. Floating size and docked width are only written when positive, so a collapsed
		/// or not yet measured element does not replace a stored size.
		/// </summary>
		private void SaveWorkspaceInfo(WorkspaceItem workspaceItem)
		{
			if (frameWindow == null || frameWindow.disposed || frameWindow.IsClosing)
			{
				return;
			}
			Workspace workspace = workspaceItem.Workspace;

			WorkspaceInfo info = GetWorkspaceInfo(workspaceItem);
			info.Floating = workspace.Floating;
			info.NeedToShowOnStart = workspaceItem.NeedToShowOnStart;
			info.WorkspaceIndex = workspaceItem.WorkspaceIndex;

			if (workspace.Floating)
			{
				FloatingWorkspace flTable = null;
				floatingWorkspaces.TryGetValue(workspace, out flTable);
				if (flTable == null)
				{
					return;
				}

				var rect = flTable.GetRect();
				info.FloatingX = rect.X;
				info.FloatingY = rect.Y;
				if (rect.Width > 0)
					info.FloatingWidth = rect.Width;
				if (rect.Height > 0)
					info.FloatingHeight = rect.Height;
			}
			else
			{
				info.Dock = workspace.Dock;
				
				if (workspace.ActualWidth > 0)
					info.DockingWidth = workspace.ActualWidth;
			}

			frameWindow.Engine.RecentManager.AddWorkspaceInfo(info);

			// In single mode every other item gets a copy of this placement, so all items share
			// one position.
			if (IsSingle && workspaceItems != null)
			{
				foreach (WorkspaceItem item in WorkspaceItems)
				{
					if (item != workspaceItem)
					{
						WorkspaceInfo otherInfo = GetWorkspaceInfo(item);
						otherInfo.Copy(info);

						frameWindow.Engine.RecentManager.AddWorkspaceInfo(otherInfo);
					}
				}
			}
		}

		/// <summary>
		/// Saves the placement of every item in the workspace, in tab order.
		/// </summary>
		private void SaveWorkspaceInfo(Workspace workspace)
		{
			for (int i = 0, count = workspace.GetWorkspaceItemCount(); i < count; i++)
			{
				WorkspaceItem workspaceItem = workspace.GetWorkspaceItem(i);
				SaveWorkspaceInfo(workspaceItem);
			}
		}

		/// <summary>
		/// Only Left maps to the left panel; every other value, None and All included, maps to the
		/// right panel.
		/// </summary>
		private WorkspacePanel GetWorkspacePanel(AttrType.Dock dock)
		{
			WorkspacePanel panel = null;
			if (dock == AttrType.Dock.Left)
			{
				panel = frameWindow.LeftPanel;
			}
			else
			{
				panel = frameWindow.RightPanel;
			}
			return panel;
		}

		/// <summary>
		/// Left gives only the left panel's workspaces and Right only the right panel's; any other
		/// value, such as All, gives the left ones followed by the right ones.
		/// </summary>
		private List<Workspace> GetDockingWorkspaces(AttrType.Dock dock)
		{
			List<Workspace> table = new List<Workspace>();

			WorkspacePanel panel = null;
			if (dock != AttrType.Dock.Right)
			{
				panel = frameWindow.LeftPanel;
				for (int i = 0; i < panel.GetCount(); i++)
				{
					table.Add(panel.GetAt(i));
				}
			}
			if (dock != AttrType.Dock.Left)
			{
				panel = frameWindow.RightPanel;
				for (int i = 0; i < panel.GetCount(); i++)
				{
					table.Add(panel.GetAt(i));
				}
			}

			return table;
		}

		/// <summary>
		/// In single mode the workspace gets MultiSingle when more than one item exists and Single
		/// otherwise, and no drag or double-click handlers are attached. The Focused handler is
		/// attached in both modes.
		/// </summary>
		private Workspace CreateWorkspace(AttrType.Dock dock, bool floating)
		{
			Workspace ws = Workspace.Create(frameWindow.Engine);
			ws.Dock = dock;
			ws.Floating = floating;

			if (IsSingle)
			{
				if (WorkspaceItems.Count > 1)
				{
					ws.WorkspaceMode = WorkspaceMode.MultiSingle;
				}
				else
				{
					ws.WorkspaceMode = WorkspaceMode.Single;
				}
			}
			else
			{
				ws.CaptionDoubleClick += new EventHandler(workspace_CaptionDoubleClick);
				ws.ItemDoubleClick += new EventHandler(workspace_ItemDoubleClick);
				ws.EdgeDrag += new MouseEventHandler(workspace_EdgeDrag);
				ws.EdgeDragStart += new MouseEventHandler(workspace_EdgeDragStart);
				ws.EdgeDragEnd += new MouseEventHandler(workspace_EdgeDragEnd);

				ws.CaptionDrag += new MouseEventHandler(workspace_CaptionDrag);
				ws.ItemDrag += new MouseEventHandler(workspace_ItemDrag);
				ws.CaptionUp += new MouseButtonEventHandler(workspace_CaptionUp);

			}
			ws.Focused += new EventHandler(workspace_Focused);

			return ws;
		}

		/// <summary>
		/// The new host is not added to floatingWorkspaces here; callers add it after sizing, or
		/// discard it.
		/// </summary>
		private FloatingWorkspace CreateFloatingWorkspace(Workspace workspace)
		{
			FloatingWorkspace flTable = new FloatingWorkspace(workspace.Engine);
			flTable.Workspace = workspace;
			flTable.RectChanged += new EventHandler(floatingWorkspace_RectChanged);

			return flTable;
		}

		/// <summary>
		/// When a docked item asks to open, its side panel is expanded; the item is expected to
		/// have a Workspace.
		/// </summary>
		private void workspaceItem_RequestOpened(object sender, EventArgs e)
		{
		    WorkspaceItem workspaceItem = sender as WorkspaceItem;

			if (!workspaceItem.Workspace.Floating)
			{
				GetWorkspacePanel(workspaceItem.Workspace.Dock).Expand = true;
			}
		}

		/// <summary>
		/// Any visibility change closes the context menus of all attached workspaces.
		/// </summary>
		private void workspaceItem_VisibilityChanged(object sender, EventArgs e)
		{
			foreach (WorkspaceItem item in WorkspaceItems)
			{
                Workspace ws = item.Workspace;
                if (ws != null)
                {
                    ws.CloseContextMenu();
                }
            }
		}

		/// <summary>
		/// Bounds are inclusive on all four edges; the first floating window in dictionary order
		/// that contains the point is returned.
		/// </summary>
		private FloatingWorkspace CheckFloatingWorkspace(Point point)
		{
			foreach (FloatingWorkspace flTable in floatingWorkspaces.Values)
			{
				Rect rect = flTable.GetRect();
				if (rect.Left <= point.X && rect.Right >= point.X && rect.Top <= point.Y && point.Y <= rect.Bottom)
				{
					return flTable;
				}
			}
			return null;
		}

		/// <summary>
		/// Skipped in an OLE in-place server. With bOnlySelectedItem false, the floating host is
		/// disposed and the workspace itself becomes docked; otherwise only the selected tab moves,
		/// into a new docked workspace that inherits the source's state unless it is the only tab.
		/// The width comes from the selected item's saved docking width or the skin default.
		/// </summary>
		private void DockWorkspaces(Workspace fromWorkspace, AttrType.Dock dock, int index, bool bOnlySelectedItem)
		{
			if (frameWindow.IsOleInPlaceServer)
			{
				return;
			}

			fromWorkspace.SetCaptureMouse(false);

			FloatingWorkspace flTable = null;
			floatingWorkspaces.TryGetValue(fromWorkspace, out flTable);

			WorkspacePanel tableContainer = GetWorkspacePanel(dock);
			WorkspaceInfo info = null;
			// A workspace with a single tab is always docked whole.
			if (fromWorkspace.GetWorkspaceItemCount() == 1)
				bOnlySelectedItem = false;
			Workspace workspace = null;
			WorkspaceItem wsi = null;
			changedItems.Clear();
			if (!bOnlySelectedItem)
			{
				floatingWorkspaces.Remove(fromWorkspace);
				flTable.Workspace = null;
				flTable.Dispose();

				wsi = fromWorkspace.GetWorkspaceItem(fromWorkspace.SelectedIndex);
				workspace = fromWorkspace;
				workspace.Dock = dock;
				workspace.Floating = false;
				for (int i = 0, count = fromWorkspace.GetWorkspaceItemCount(); i < count; i++)
				{
					changedItems.Add(fromWorkspace.GetWorkspaceItem(i));
				}
			}
			else
			{
				int selectedIndex = fromWorkspace.SelectedIndex;
				wsi = fromWorkspace.GetWorkspaceItem(selectedIndex);
				info = GetWorkspaceInfo(wsi);

				changedItems.Add(wsi);

				if (fromWorkspace.GetWorkspaceItemCount() == 1)
				{
					workspace = fromWorkspace;
				}
				else
				{
					fromWorkspace.Remove(wsi);

					workspace = CreateWorkspace(dock, false);
					workspace.Add(wsi);
					workspace.SelectedIndex = 0;
					workspace.WorkspaceState = fromWorkspace.WorkspaceState;
				}
				if (wsi.DockingWorkspaceMinWidth != null)
				{
					workspace.MinWidth = wsi.DockingWorkspaceMinWidth.Value;
				}
			}

			info = GetWorkspaceInfo(wsi);
			if (double.IsNaN(info.DockingWidth))
			{
				workspace.Width = (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
			}
			else
			{
				workspace.Width = info.DockingWidth;
			}
            workspace.Height = -2;

			// An index of -1 appends to the panel; any other value inserts at that position.
			if (index == -1)
			{
				tableContainer.Add(workspace);
			}
			else
			{
				tableContainer.Insert(index, workspace);
				index++;
			}

			// When the whole workspace was docked it takes the mouse capture back, so the drag
			// that caused the docking continues on it.
			if (!bOnlySelectedItem)
			{
				workspace.SetCaptureMouse(true);
			}

			// Every moved item is told that its parent is now the frame window's handle.
			foreach (WorkspaceItem itm in changedItems)
			{

				itm.RaiseParentChangedEvent(frameWindow.GetWindowHandle(true));
			}
		}

		/// <summary>
		/// Removes a docked workspace from its panel and turns it into a floating window. With a
		/// mouse event the window is placed around the cursor; without one it uses the saved
		/// rectangle or a default at the frame's horizontal center and may join an existing
		/// floating window there.
		/// </summary>
		private void FloatWorkspaces(Workspace fromWorkspace, MouseEventArgs e)
		{
			Workspace ws = fromWorkspace;
			WorkspacePanel wsContainer = GetWorkspacePanel(ws.Dock);
			int count = wsContainer.IndexOf(ws);
			wsContainer.Remove(ws);

			ws.Floating = true;
			WorkspaceItem wsi = ws.GetWorkspaceItem(0);
			WorkspaceInfo info = GetWorkspaceInfo(wsi);
			bool bFirstConstructor = false;
			changedItems.Clear();
			changedItems.Add(wsi);

			FloatingWorkspace flTable;
			Rect rect;
			if (e != null)
			{
				flTable = CreateFloatingWorkspace(ws);

				Point point = e.GetPosition(frameWindowImpl);
				Point newPoint = CoordinateUtil.GetScreenPoint(frameWindowImpl, point);
				if (double.IsNaN(info.FloatingX)
						|| double.IsNaN(info.FloatingY)
						|| double.IsNaN(info.FloatingWidth)
						|| double.IsNaN(info.FloatingHeight))
				{
					// Without saved bounds the width is the larger of the current width and the
					// floating default, plus the gap between floating and docked defaults, shifted
					// left by that gap. Example: cursor x 600, floating default 300, docked
					// default 250, current width 280: width becomes 300+50, left 600-150-50 = 400.
					double deltaAppendWidth = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]
							- (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
					double width = Math.Max(ws.GetNativeImpl().ActualWidth, (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]);

					rect = new Rect(newPoint.X - width / 2 - deltaAppendWidth, newPoint.Y - s_CursorSize, width + deltaAppendWidth, ws.GetNativeImpl().ActualHeight);
				}
				else
				{
					rect = new Rect(newPoint.X - info.FloatingWidth / 2, newPoint.Y - s_CursorSize, info.FloatingWidth, info.FloatingHeight);
				}

				// count is the dragged workspace's former index, so the loop visits the workspaces
				// before it from the nearest back to index 0; going downwards keeps the indices
				// still to be visited valid as PreDocking workspaces are removed. Each one gives
				// its first item to the front of the new floating workspace and is disposed.
				for (int i = count - 1; i >= 0; i--)
				{
					fromWorkspace = wsContainer.GetAt(i);
					if (fromWorkspace.WorkspaceState == WorkspaceState.PreDocking)
					{
						wsContainer.Remove(fromWorkspace);
						wsi = fromWorkspace.GetWorkspaceItem(0);
						fromWorkspace.Remove(wsi);
						ws.Insert(0, wsi);
						ws.SelectedIndex = ws.GetWorkspaceItemCount() - 1;
						fromWorkspace.Dispose();
						fromWorkspace = null;

						changedItems.Add(wsi);
					}
				}
			}
			else
			{
				if (double.IsNaN(info.FloatingX)
						|| double.IsNaN(info.FloatingY)
						|| double.IsNaN(info.FloatingWidth)
						|| double.IsNaN(info.FloatingHeight))
				{
					rect = new Rect(
							frameWindowImpl.Left + frameWindowImpl.Width / 2,
							CoordinateUtil.GetScreenPoint(frameWindow.LeftPanel.GetNativeImpl()).Y,
							(double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"],
							ws.GetNativeImpl().ActualHeight);
				}
				else
				{
					rect = new Rect(info.FloatingX, info.FloatingY, info.FloatingWidth, info.FloatingHeight);
				}

				Point point = new Point(rect.X, rect.Y);
				// The saved top-left corner is tested against existing floating windows; on a hit
				// the first item joins that window and this workspace is disposed.
				flTable = CheckFloatingWorkspace(point);

				if (flTable != null)
				{
					Workspace floatingWorkspace = flTable.Workspace;
					ws.Remove(wsi);
					floatingWorkspace.Add(wsi);
					floatingWorkspace.SelectedIndex = floatingWorkspace.GetWorkspaceItemCount() - 1;
					ws.Dispose();
					ws = null;
					bFirstConstructor = true;
				}
				else
				{
					flTable = CreateFloatingWorkspace(ws);
				}
			}

			flTable.Workspace.IsAutoHorizScrollBar = false;

			// bFirstConstructor is true only when the item joined an existing floating window;
			// then no new host is sized or registered.
			if (!bFirstConstructor)
			{
				flTable.Resize(rect);
				flTable.IsOpen = true;
				flTable.Move(rect.Left, rect.Top);

				floatingWorkspaces.Add(ws, flTable);
			}

			foreach (WorkspaceItem item in changedItems)
			{
				// Moved items are told that their parent is now the floating window's handle.
				item.RaiseParentChangedEvent(flTable.Hwnd);
			}
		}

		/// <summary>
		/// On the first merge of a drag, preMergingCount takes the source's item count, so the loop
		/// takes index 0 each time and moves every item in order. Later merges move the last
		/// preMergingCount items: a source of 5 with a count of 3 moves the items at 2, 3 and 4.
		/// </summary>
		private void MergeWorkspaces(Workspace fromWorkspace, Workspace toWorkspace)
		{
			fromWorkspace.SetCaptureMouse(false);
			fromWorkspace.ClearCursor();
			int count = fromWorkspace.GetWorkspaceItemCount();
			if (preMergingCount <= 0)
			{
				preMergingCount = count;
			}

			for (int i = 0; i < preMergingCount; i++)
			{
				WorkspaceItem item = fromWorkspace.GetWorkspaceItem(count - preMergingCount);
				fromWorkspace.Remove(item);
				toWorkspace.Add(item);
			}

			toWorkspace.SelectedIndex = toWorkspace.GetWorkspaceItemCount() - 1;

			// A floating source loses its host whatever it still holds; a docked source is removed
			// and disposed only once it is empty.
			FloatingWorkspace flTable = null;
			floatingWorkspaces.TryGetValue(fromWorkspace, out flTable);
			if (flTable != null)
			{
				floatingWorkspaces.Remove(fromWorkspace);
				flTable.Dispose();
				flTable = null;
			}
			else if (fromWorkspace.GetWorkspaceItemCount() <= 0)
			{
				GetWorkspacePanel(fromWorkspace.Dock).Remove(fromWorkspace);
				fromWorkspace.Dispose();
				fromWorkspace = null;
			}

			// The target takes the mouse capture so the same drag goes on with the merged
			// workspace.
			toWorkspace.SetCaptureMouse(true);
		}
		/// <summary>
		/// 分离Workspaces
		/// </summary>
		/// <param name="fromWorkspace">需要分离的工作空间</param>
		/// <param name="e"></param>
		private void SeparateWorkspaces(Workspace fromWorkspace, MouseEventArgs e)
		{
			fromWorkspace.SetCaptureMouse(false);
			fromWorkspace.ClearCursor();
			Workspace ws = CreateWorkspace(fromWorkspace.Dock, fromWorkspace.Floating);

			// After a merge the last preMergingCount items are taken from the end and each is
			// inserted at the front, which keeps their order: A,B,C,D with a count of 2 gives C,D.
			// Without a merge only the selected tab is moved.
			if (preMergingCount > 0)
			{
				for (int i = 0; i < preMergingCount; i++)
				{
					WorkspaceItem wsi = fromWorkspace.GetWorkspaceItem(fromWorkspace.GetWorkspaceItemCount() - 1);
					fromWorkspace.Remove(wsi);
					ws.Insert(0, wsi);
				}

				preMergingCount = 0;
			}
			else
			{
				WorkspaceItem wsi = fromWorkspace.GetWorkspaceItem(fromWorkspace.SelectedIndex);
				fromWorkspace.Remove(wsi);
				ws.Add(wsi);
			}
			ws.SelectedIndex = ws.GetWorkspaceItemCount() - 1;
			ws.Floating = true;

			bool bFirstConstructor = false;
			WorkspaceInfo info = GetWorkspaceInfo(ws.GetWorkspaceItem(0));
			WorkspaceItem workspaceItem = ws.GetWorkspaceItem(0);
			FloatingWorkspace flTable;
			Rect rect;
			if (e != null)
			{
				flTable = CreateFloatingWorkspace(ws);

				Point point = e.GetPosition(frameWindowImpl);
				Point newPoint = CoordinateUtil.GetScreenPoint(frameWindowImpl, point);
				if (double.IsNaN(info.FloatingX)
						|| double.IsNaN(info.FloatingY)
						|| double.IsNaN(info.FloatingWidth)
						|| double.IsNaN(info.FloatingHeight))
				{
					double deltaAppendWidth = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]
							- (double)frameWindow.Engine.SkinManager.Dic["_DockingWorkspace.DefaultWidth"];
					double width = Math.Max(ws.GetNativeImpl().ActualWidth, (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"]);
					// The height here comes from the source workspace, because the new workspace
					// has not been laid out yet.
					rect = new Rect(newPoint.X - width / 2 - deltaAppendWidth, newPoint.Y - s_CursorSize, width + deltaAppendWidth, fromWorkspace.GetNativeImpl().ActualHeight);
				}
				else
				{
					rect = new Rect(newPoint.X - info.FloatingWidth / 2, newPoint.Y - s_CursorSize, info.FloatingWidth, info.FloatingHeight);
				}
			}
			else
			{
				if (double.IsNaN(info.FloatingX)
						|| double.IsNaN(info.FloatingY)
						|| double.IsNaN(info.FloatingWidth)
						|| double.IsNaN(info.FloatingHeight))
				{
					rect = new Rect(
							frameWindowImpl.Left + frameWindowImpl.Width / 2,
							CoordinateUtil.GetScreenPoint(frameWindow.LeftPanel.GetNativeImpl()).Y,
							(double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.DefaultWidth"],
							fromWorkspace.GetNativeImpl().ActualHeight);
				}
				else
				{
					rect = new Rect(info.FloatingX, info.FloatingY, info.FloatingWidth, info.FloatingHeight);
				}

				Point point = new Point(rect.X, rect.Y);
				flTable = CheckFloatingWorkspace(point);

				// As in FloatWorkspaces, a saved top-left corner inside an existing floating
				// window sends the item there, and that window also takes the mouse capture.
				if (flTable != null)
				{
					Workspace floatingWorkspace = flTable.Workspace;
                    ws.Remove(workspaceItem);
                    floatingWorkspace.Add(workspaceItem);
                    floatingWorkspace.SelectedIndex = floatingWorkspace.GetWorkspaceItemCount() - 1;
                    ws.Dispose();
                    ws = null;
                    floatingWorkspace.SetCaptureMouse(true);
                    bFirstConstructor = true;
				}
				else
				{
					flTable = CreateFloatingWorkspace(ws);
				}
			}

			// A new floating window takes the mouse capture so dragging goes on with it.
			if (!bFirstConstructor)
			{
				flTable.Resize(rect);
				flTable.IsOpen = true;
				flTable.Move(rect.Left, rect.Top);

				floatingWorkspaces.Add(ws, flTable);
				ws.SetCaptureMouse(true);
			}
        }

		/// <summary>
		/// end is the dragged workspace's index, and start is the first PreDocking workspace at or
		/// before it, or end if none. The workspace at index moves to start when it lies after
		/// start and to end when it lies before. Example: [W0,W1,W2] dragging W1: index 2 gives
		/// [W0,W2,W1], and index 0 gives [W1,W0,W2].
		/// </summary>
		private void SwitchWorkspaces(Workspace fromWorkspace, int index)
		{
			WorkspacePanel tableContainer = GetWorkspacePanel(fromWorkspace.Dock);

			int start = tableContainer.IndexOf(fromWorkspace);
			int end = start;
			for (int i = 0; i <= end; i++)
			{
				if (tableContainer.GetAt(i).WorkspaceState == WorkspaceState.PreDocking)
				{
					start = i;
					break;
				}
			}

			Workspace temp = tableContainer.GetAt(index);
			if (index > start)
			{
				tableContainer.Remove(temp);
				tableContainer.Insert(start, temp);
			}
			else if (index < start)
			{
				tableContainer.Remove(temp);
				tableContainer.Insert(end, temp);
			}
		}

		/// <summary>
		/// The current placement is saved first, so the toggle uses fresh values. A floating
		/// workspace docks whole on the side saved for its selected item; a docked one floats at
		/// its saved rectangle.
		/// </summary>
		private void workspace_CaptionDoubleClick(object sender, EventArgs e)
		{
			Workspace wkspace = sender as Workspace;
			SaveWorkspaceInfo(wkspace);
			wkspace.ClearCursor();
			if (wkspace.Floating)
			{
				WorkspaceItem wsi = wkspace.GetWorkspaceItem(wkspace.SelectedIndex);
				WorkspaceInfo info = GetWorkspaceInfo(wsi);
				DockWorkspaces(wkspace, info.Dock, -1, false);
			}
			else
			{
				FloatWorkspaces(wkspace, null);
			}
		}

		/// <summary>
		/// A floating workspace docks only its selected tab. A docked workspace with one tab
		/// floats; with more tabs the selected one is separated into its own floating window.
		/// </summary>
		private void workspace_ItemDoubleClick(object sender, EventArgs e)
		{
			Workspace workspace = sender as Workspace;
			SaveWorkspaceInfo(workspace);
			workspace.ClearCursor();

			WorkspaceItem wsi = workspace.GetWorkspaceItem(workspace.SelectedIndex);
			WorkspaceInfo info = GetWorkspaceInfo(wsi);

			if (workspace.Floating)
			{
				DockWorkspaces(workspace, info.Dock, -1, true);
			}
			else
			{
				if (workspace.Children.Count == 1)
				{
					FloatWorkspaces(workspace, null);
				}
				else
				{
					SeparateWorkspaces(workspace, null);
				}
			}
		}

		/// <summary>
		/// Saves the placement on every edge-drag move and then forwards the event.
		/// </summary>
		private void workspace_EdgeDrag(object sender, MouseEventArgs e)
		{
			Workspace ws = sender as Workspace;
			SaveWorkspaceInfo(ws);

			if (EdgeDrag != null)
			{
				EdgeDrag(ws, e);
			}
		}

		/// <summary>
		/// All of this runs only when someone handles EdgeDragStart. Native views of visible docked
		/// workspaces are turned off during the resize, and the room still left within the 80
		/// percent cap is passed on. Example: main window 1000 with docked widths summing to 600
		/// gives 1000-600-200 = 200; a sum of 900 gives -100, which becomes 0.
		/// </summary>
		private void workspace_EdgeDragStart(object sender, MouseEventArgs e)
		{
			Workspace ws = sender as Workspace;

			if (EdgeDragStart != null)
			{
				if (workspaceItems != null)
				{
					double oldWidth = 0;
					foreach (Workspace item in GetDockingWorkspaces(AttrType.Dock.All))
					{
						if (item.Visibility == AttrType.Visibility.Visible && !item.Floating)
						{
							item.EnableNativeViews(false);
							oldWidth += item.ActualWidth;
						}
					}

					double delta = 0;
					if (Application.Current.MainWindow != null)
					{
						delta = Application.Current.MainWindow.ActualWidth - oldWidth - Application.Current.MainWindow.ActualWidth * (1 - s_WorkspaceWidthRatio);
					}
					if (delta < 0)
					{
						ws.SetCapacityDelta(0);
					}
					else
					{
						ws.SetCapacityDelta(delta);
					}
				}

				EdgeDragStart(ws, e);
			}
		}

		/// <summary>
		/// Runs only when someone handles EdgeDragEnd; the placement is saved either way. Visible
		/// items get their native views back, and their location update is queued at Render
		/// priority instead of being run at once.
		/// </summary>
		private void workspace_EdgeDragEnd(object sender, MouseEventArgs e)
		{
			Workspace ws = sender as Workspace;
			SaveWorkspaceInfo(ws);

			if (EdgeDragEnd != null)
			{
				if (workspaceItems != null)
				{
					foreach (WorkspaceItem workspaceItem in WorkspaceItems)
					{
						if (workspaceItem.VisibilityStatus == AttrType.Visibility.Visible)
						{
							workspaceItem.Workspace.EnableNativeViews(true);
							Application.Current.Dispatcher.BeginInvoke((Action)(() =>
							{
								// 来回发消息，确保消息队列中消息处理完毕。
								workspaceItem.NotifyLocationChanged();
							}), DispatcherPriority.Render, null);
						}
					}
				}

				EdgeDragEnd(ws, e);
			}
		}

		/// <summary>
		/// Called on each caption drag move; the docking position markers of both panels are
		/// cleared first. A floating workspace may separate after a merge, merge into or overlap
		/// another workspace, or dock to a panel; a docked one may float, separate, merge or switch
		/// places in its panel.
		/// </summary>
		private void workspace_CaptionDrag(object sender, MouseEventArgs e)
		{
			Workspace fromWorkspace = sender as Workspace;
			frameWindow.LeftPanel.DockingPosition = DockingPosition.None;
			frameWindow.RightPanel.DockingPosition = DockingPosition.None;

			//工作区dragdrop事件
			Workspace targetWorkspace;

			if (fromWorkspace.Floating)
			{
				if (fromWorkspace.WorkspaceState == WorkspaceState.PreMerging)
				{
					if (fromWorkspace.CheckSeparating(e))
					{
						fromWorkspace.WorkspaceState = WorkspaceState.None;
						SeparateWorkspaces(fromWorkspace, e);
					}

				}
				else
				{
					targetWorkspace = null;
					bool bOverlapping = false;
					foreach (WorkspaceItem item in WorkspaceItems)
					{
						Workspace itemWorkspace = item.Workspace;
						if (itemWorkspace != null && itemWorkspace != fromWorkspace)
						{
							// Once a target is found CheckMerging is no longer called, so
							// bOverlapping keeps the value from the matching call. Every other
							// workspace has its state reset, the target included, before the
							// target gets its new state.
							if (targetWorkspace == null && itemWorkspace.CheckMerging(e, out bOverlapping))
							{
								targetWorkspace = itemWorkspace;
							}
							itemWorkspace.WorkspaceState = WorkspaceState.None;
						}
					}
					if (targetWorkspace != null)
					{
						if (bOverlapping)
						{
							targetWorkspace.WorkspaceState = WorkspaceState.Overlapping;
						}
						else
						{
							targetWorkspace.WorkspaceState = WorkspaceState.PreMerging;
							MergeWorkspaces(fromWorkspace, targetWorkspace);
						}
						return;
					}

					int index = -1;
					// The left panel is tested before the right one; index receives the insertion
					// position passed to DockWorkspaces.
					if (frameWindow.LeftPanel.CheckDocking(e, out index))
					{
						fromWorkspace.WorkspaceState = WorkspaceState.PreDocking;
						DockWorkspaces(fromWorkspace, AttrType.Dock.Left, index, false);
					}
					else if (frameWindow.RightPanel.CheckDocking(e, out index))
					{
						fromWorkspace.WorkspaceState = WorkspaceState.PreDocking;
						DockWorkspaces(fromWorkspace, AttrType.Dock.Right, index, false);
					}
					else
					{
						// When no docking is possible, the panels only update their docking
						// position markers.
						if (frameWindow.LeftPanel.CheckDockingPosition(e))
						{
							return;
						}

						if (frameWindow.RightPanel.CheckDockingPosition(e))
						{
							return;
						}
					}
				}
			}
			else
			{
				WorkspacePanel wsContainer = GetWorkspacePanel(fromWorkspace.Dock);
				if (wsContainer.CheckFloating(fromWorkspace, e))
				{
					if (fromWorkspace.WorkspaceState == WorkspaceState.PreMerging)
					{
						foreach (WorkspaceItem item in WorkspaceItems)
						{
							if (item.Workspace != null)
							{
								item.Workspace.WorkspaceState = WorkspaceState.None;
							}
						}
						SeparateWorkspaces(fromWorkspace, e);
					}
					else
					{
						FloatWorkspaces(fromWorkspace, e);
						foreach (WorkspaceItem item in WorkspaceItems)
						{
							if (item.Workspace != null)
							{
								item.Workspace.WorkspaceState = WorkspaceState.None;
							}
						}
					}
				}
				else
				{
					targetWorkspace = null;
					bool bOverlapping = false;
					foreach (WorkspaceItem item in WorkspaceItems)
					{
						Workspace itemWorkspace = item.Workspace;
						if (itemWorkspace != null && itemWorkspace != fromWorkspace)
						{
							if (targetWorkspace == null && itemWorkspace.CheckMerging(e, out bOverlapping))
							{
								targetWorkspace = itemWorkspace;
							}
							itemWorkspace.WorkspaceState = WorkspaceState.None;
						}
					}
					if (targetWorkspace != null)
					{
						if (bOverlapping)
						{
							targetWorkspace.WorkspaceState = WorkspaceState.Overlapping;
						}
						else
						{
							targetWorkspace.WorkspaceState = WorkspaceState.PreMerging;
							MergeWorkspaces(fromWorkspace, targetWorkspace);
						}
						return;
					}

					int index = -1;
					if (wsContainer.CheckSwitching(fromWorkspace, e, out index))
					{
						SwitchWorkspaces(fromWorkspace, index);
					}
				}
			}
		}

		/// <summary>
		/// 工作区Item拖拽事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void workspace_ItemDrag(object sender, MouseEventArgs e)
		{
			Workspace fromWorkspace = sender as Workspace;
			if (fromWorkspace.GetWorkspaceItemCount() == 1)
			{
				return;
			}

			SeparateWorkspaces(fromWorkspace, e);
		}
		/// <summary>
		/// 工作空间 title栏鼠标弹起事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void workspace_CaptionUp(object sender, MouseButtonEventArgs e)
		{
			// 每当工作区标题上方按下弹起鼠标清空MARGIN指示
			frameWindow.LeftPanel.DockingPosition = DockingPosition.None;
			frameWindow.RightPanel.DockingPosition = DockingPosition.None;
			foreach (WorkspaceItem item in WorkspaceItems)
			{
				if (item.Workspace != null)
				{
					item.Workspace.WorkspaceState = WorkspaceState.None;
					SaveWorkspaceInfo(item);
				}
			}
			// 每当工作区标题上方按下弹起鼠标清空预合并数
			preMergingCount = 0;
		}

		/// <summary>
		/// A focused floating workspace brings its host window to the top; it is expected to be
		/// registered in floatingWorkspaces.
		/// </summary>
		private void workspace_Focused(object sender, EventArgs e)
		{
			Workspace ws = sender as Workspace;

			if (ws.Floating)
			{
				FloatingWorkspace flTable = null;
				floatingWorkspaces.TryGetValue(ws, out flTable);
				flTable.SetTopMost();
			}
		}

		/// <summary>
		/// Moving or resizing a floating window saves the placement of every item in it.
		/// </summary>
		private void floatingWorkspace_RectChanged(object sender, EventArgs e)
		{
			FloatingWorkspace flTable = sender as FloatingWorkspace;
			if (flTable.Workspace != null)
			{
				SaveWorkspaceInfo(flTable.Workspace);
			}
		}

		/// <summary>
		/// Each queued ID is looked up with descendants included, so items nested in other items
		/// are disabled too; IDs that match nothing are dropped with the queue.
		/// </summary>
		public void InitWorkspaceItems()
		{
			if (disabledIDs != null)
			{
				foreach (string id in disabledIDs)
				{
					WorkspaceItem workspaceItem = frameWindow.WorkspaceManager.Find(id, true) as WorkspaceItem;
					if (workspaceItem != null)
					{
						workspaceItem.IsEnabled = false;
					}
				}

				disabledIDs.Clear();
			}
		}

		/// <summary>
		/// Forces floating and fills only missing values. The top window is the grandparent of the
		/// frame's window. The height is the top window's height minus the toolbar height minus the
		/// menu bar's distance from the top; the default position is right-aligned below them.
		/// Example: top window at 100,50 sized 1200x800, menu offset 30, toolbar 40, width 250:
		/// height 730, X 1050, Y 120.
		/// </summary>
		private void SetInplaceWorkspaceInfo(WorkspaceInfo workspaceInfo)
		{
			workspaceInfo.Floating = true;
			IntPtr topHwnd = NativeMethods.GetParent(NativeMethods.GetParent(frameWindow.GetWindowHandle(true)));
			RECT topRect = new RECT();
			NativeMethods.GetWindowRect(topHwnd, out topRect);

			if (double.IsNaN(workspaceInfo.FloatingWidth))
			{
				workspaceInfo.FloatingWidth = (double)frameWindow.Engine.SkinManager.Dic["_FloatingWorkspace.MinWidth"];
			}
			Point menuStrip = new Point();
			menuStrip = frameWindow.MenuBar.Impl.PointToScreen(menuStrip);
			if (double.IsNaN(workspaceInfo.FloatingHeight))
			{
				workspaceInfo.FloatingHeight = topRect.Height - frameWindow.GetOleInPlaceToolbarHeight() - Math.Abs(menuStrip.Y - topRect.top);
			}
			if (double.IsNaN(workspaceInfo.FloatingX)
					|| double.IsNaN(workspaceInfo.FloatingY)
					|| workspaceInfo.FloatingX < 0
					|| workspaceInfo.FloatingY < 0)
			{
				workspaceInfo.FloatingX = topRect.left + topRect.Width - workspaceInfo.FloatingWidth;
				workspaceInfo.FloatingY = topRect.top + frameWindow.GetOleInPlaceToolbarHeight() + Math.Abs(menuStrip.Y - topRect.top);
			}
		}

		/// <summary>
		/// Nothing is loaded and no event is raised when XmlText is empty. Otherwise the creator
		/// builds the child views for this workspace container, and LoadChildrenCompleted is raised
		/// with null sender and arguments.
		/// </summary>
		public void LoadChildren()
		{
			if (!String.IsNullOrEmpty(XmlText))
			{
				LazyViewCreater.CreateChildViews(this, ContainerType.Workspace);
				EventHandler handler = LoadChildrenCompleted;
				if (handler != null)
					handler(null, null);
			}
		}

		/// <summary>
		/// Keys of ModifiedControlDic.
		/// </summary>
		public enum ModifiedControl
		{
			SetWidth,
			SetHeight,
			SetRotation,
			SetWidthRatio,
			SetHeightRatio,
			LockAspectRatio,
		}
	}
}
