/*
 * Connects a thumbnail list control to a slide view proxy and keeps the two in step. The proxy
 * calls back through the update, zoom, scroll and property interfaces implemented here. The
 * control raises events that are forwarded to the proxy, to frame actions or to commands.
 * UpdateResetPage does one full rebuild and sets isInitView. Page and section notifications only
 * change the control after that rebuild. Redraw, scroll and size work is queued on the control's
 * dispatcher, and each queued kind aborts its own still-pending request. Thumbnail rendering goes
 * to an HslUpdateThumbnail, and a bounded FIFO cache lets items be reused by page GUID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Views;
using Hsl.Controls;
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;
using HslThumbnailViewCtrl = Lannelia.Controls.Widget.LanneliaThumbnailViewCtrl;
using HslActionEventArgs = Lannelia.Controls.Widget.LanneliaActionEventArgs;
using HslAddSelectPageEventArgs = Lannelia.Controls.Widget.LanneliaAddSelectPageEventArgs;
using HslContextMenuEventArgs = Lannelia.Controls.Widget.LanneliaContextMenuEventArgs;
using HslInsertCursorEventArgs = Lannelia.Controls.Widget.LanneliaInsertCursorEventArgs;
using HslMoveItemEventArgs = Lannelia.Controls.Widget.LanneliaMoveItemEventArgs;
using HslPreviewAnimationEventArgs = Lannelia.Controls.Widget.LanneliaPreviewAnimationEventArgs;
using HslSectionExpandedEventArgs = Lannelia.Controls.Widget.LanneliaSectionExpandedEventArgs;
using HslSelectSlideSectionEventArgs = Lannelia.Controls.Widget.LanneliaSelectSlideSectionEventArgs;
using HslSectionItem = Lannelia.Controls.ViewModel.LanneliaSectionItem;

namespace Hsl.View
{
	/// <summary>
	/// One instance pairs one control with one HslViewProxy built for the given view style. It is
	/// registered with the proxy as every callback site, so proxy notifications land in the public
	/// methods below.
	/// </summary>
	public class HslThumbnailView : IHslViewSiteCli, IHslViewUpdateCli, IHslViewZoomSiteCli, IHslViewScrollSiteCli, IHslThumbnailViewCtrlSite, IHslSmartTagView, IHslNotifyPropertyChangedCli, IDisposable
	{
		public HslThumbnailViewCtrl View { get; private set; }

		public int ViewStyle { get; private set; }

		public bool IsFocused
		{
			get
			{
				if (View == null)
				{
					return false;
				}
				return View.IsFocused;
			}
		}

		public bool IsUpdateThumbnail { get; set; }

		protected HslUpdateThumbnail UpdateThumbnail { get; set; }

		private HslFrameProxy frameProxy;
		/// <summary>
		/// Holds recently used items keyed by page GUID, oldest at the head. It is capped at
		/// HslThumbnailViewItemCache.MaxCacheItemCount by AddCacheItem, and GetCacheItem searches
		/// it with a linear scan.
		/// </summary>
		private Queue<HslThumbnailViewItemCache> m_CacheItem;
		/// <summary>
		/// Stays false until UpdateResetPage finishes and is set back to false by ResetView. While
		/// it is false, page, section and property notifications are ignored. UpdateResetPage adds
		/// items to the control only while it is false.
		/// </summary>
		private bool isInitView;
		/// <summary>
		/// Each of these fields keeps the last operation queued for its kind of work. A new request
		/// can then abort one that has not run yet, so a burst of calls ends in a single execution.
		/// </summary>
		private DispatcherOperation updateVisibleOperation;
		private DispatcherOperation invalidateOperation;
		private DispatcherOperation resetScrollPosOperation;
		private DispatcherOperation updateSizeOperation;
		private DispatcherOperation pageSelectChangedOperation;
		private HslViewProxy ViewProxy { get; set; }

		private IHslThumbnailViewSite NotifyView { get; set; }

        private bool disposed = false;

		/// <summary>
		/// The control is created and given this object as its site before the proxy exists,
		/// because HslUpdateThumbnail needs both. Events are hooked last, so no handler can run on
		/// a half-built object. The drag permission is read once here, so a later change to it does
		/// not reach this instance.
		/// </summary>
		public HslThumbnailView(HslFrameProxy frame, int viewStyle, IHslThumbnailViewSite notifyView)
		{
			NotifyView = notifyView;
			frameProxy = frame;
			m_CacheItem = new Queue<HslThumbnailViewItemCache>();
			View = new HslThumbnailViewCtrl();
			View.ViewSite = this;
			View.IsEnableDrag = HslDRMManagerProxy.GetInstance().CheckActionExecute(34170, IntPtr.Zero);
			ViewProxy = new HslViewProxy(frame.GetMarker(), viewStyle, this);
			ViewStyle = viewStyle;
			ViewProxy.SetViewUpdate(this);
			ViewProxy.SetViewZoomSite(this);
			ViewProxy.SetViewScroll(this);
			ViewProxy.SetNotifyPropertyChanged(this);
			UpdateThumbnail = new HslUpdateThumbnail(View, ViewProxy);
			RegisterEvent();
		}

		/// <summary>
		/// UpdateResetPage returns at once while the control is not loaded. This handler therefore
		/// gives a view that was built before it was shown its first full rebuild.
		/// </summary>
		private void View_ViewLoadedEvent(object sender, RoutedEventArgs e)
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			UpdateResetPage(false, false);
		}

		private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs args)
		{
			if (ViewProxy == null)
			{
				return;
			}
			ViewProxy.AddSelectPage((int) args.Type, args.PageGuid);
		}

		/// <summary>
		/// Key handling goes through three stages in order: the subclass hook, then the frame's
		/// shortcuts, then the proxy. Any non-null shortcut result counts as handled. Alt
		/// combinations arrive as Key.System and IME input as Key.ImeProcessed, so the real key is
		/// taken from SystemKey or ImeProcessedKey. The modifiers are compared with ==, so the
		/// shift and control flags are true only when that key is held alone. For example,
		/// Ctrl+Shift passes false for both.
		/// </summary>
		private void View_ExecuteKeyEvent(object sender, KeyEventArgs e)
		{
			if (PreExecuteKeyEvent(e))
			{
				return;
			}
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			bool? retVal = frame.FrameWindow.ProcessShortCut(e, ShortCutMode.Default, true);
			if (retVal.HasValue)
			{
				e.Handled = true;
				return;
			}
			ModifierKeys modifierState = e.KeyboardDevice.Modifiers;
			Key key = e.Key;
			if (key == Key.System)
			{
				key = e.SystemKey;
			}
			else if (key == Key.ImeProcessed)
			{
				key = e.ImeProcessedKey;
			}
			e.Handled = ViewProxy.OnKeyEvent(KeyInterop.VirtualKeyFromKey(key), modifierState == ModifierKeys.Shift, modifierState == ModifierKeys.Control);
		}

		/// <summary>
		/// Unlike key down, there is no shortcut lookup here, and e.Key is converted as it is, with
		/// no System or ImeProcessed translation.
		/// </summary>
		private void View_ExecuteKeyUpEvent(object sender, KeyEventArgs e)
		{
			if (PreExecuteKeyEvent(e))
			{
				return;
			}
			ModifierKeys modifierState = e.KeyboardDevice.Modifiers;
			e.Handled = ViewProxy.OnKeyUpEvent(KeyInterop.VirtualKeyFromKey(e.Key));
		}

		private void View_SetFocusEvent(object sender, RoutedEventArgs e)
		{
			if (ViewProxy == null)
			{
				return;
			}
			ViewProxy.SetFocus();
		}

		private void View_ExecuteSelectSlideSection(object sender, HslSelectSlideSectionEventArgs args)
		{
			if (ViewProxy == null)
			{
				return;
			}
			ViewProxy.SelectSlideSection(args.SectionIndex);
		}

		/// <summary>
		/// The menu id depends on what was clicked. Slide thumbnails get a different menu in sorter
		/// mode. Any item type not listed leaves subId null, and no menu opens.
		/// </summary>
		private void View_ExecuteContextMenu(object sender, HslContextMenuEventArgs args)
		{
			string subId = null;
			switch (args.ItemType)
			{
				case SelectItemType.None:
					subId = "IDC_SlidePageThumnailDefaultMenu";
					break;
				case SelectItemType.SlideThumbnail:
					if (IsSorter())
					{
						subId = "IDC_SlidePageSorterViewThumnailMenu";
					}
					else
					{
						subId = "IDC_SlidePageThumnailMenu";
					}
					break;
				case SelectItemType.Section:
					subId = "IDC_SlidePageThumnailSlideZoneMenu";
					break;
			}
			if (string.IsNullOrEmpty(subId))
			{
				return;
			}
			HslApp.ContextMenuManager.Open(subId);
		}

		private void View_ExecuteSectionExpandedEvent(object sender, HslSectionExpandedEventArgs args)
		{
			if (ViewProxy == null)
			{
				return;
			}
			ViewProxy.SetSlideSectionExpanded(args.SectionIndex, args.IsExpanded);
		}

		private void View_ExecuteInsertCursor(object sender, HslInsertCursorEventArgs args)
		{
			if (ViewProxy == null)
			{
				return;
			}
			ViewProxy.SetInsertCursor(args.SectionIndex, args.ThumbnailIndex, args.IsValid);
		}

		/// <summary>
		/// The drop index and the section index go into a new parameter set, which is disposed
		/// after ExecuteSetAction returns. Nothing happens if no frame is registered for the proxy.
		/// </summary>
		private void View_ExecuteMoveItem(object sender, HslMoveItemEventArgs args)
		{
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			TalretecParameterSet ps = new TalretecParameterSet(586);
			ps.SetUInt(16384, 8, args.MoveIndex);
			ps.SetUInt(16388, 8, args.SectionIndex);
			ps.SetUInt(16387, 6, 1);
			frame.ExecuteSetAction(HslAID.HSLAID_MOVE_SLIDE_PAGE, ps);
			ps.Dispose();
		}

		/// <summary>
		/// The move index is written before GetDefault is called. The action runs only when
		/// GetDefault returns true, and both the set and the action are disposed either way. If
		/// CreateAction returns null, no parameter set is made.
		/// </summary>
		private void View_ExecuteCopyMoveItem(object sender, HslMoveItemEventArgs args)
		{
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			TalretecAction act = frame.CreateAction(HslAID.HSLAID_COPY_SELECTED_SLIDE);
			if (act == null)
			{
				return;
			}
			TalretecParameterSet ps = new TalretecParameterSet(590);
			ps.SetUInt(16384, 8, args.MoveIndex);
			if (act.GetDefault(ps))
			{
				act.Execute(ps);
			}
			ps.Dispose();
			act.Dispose();
		}

		/// <summary>
		/// Unlike a page move, the section index comes first here, followed by the target index.
		/// </summary>
		private void View_ExecuteMoveSectionItem(object sender, HslMoveItemEventArgs args)
		{
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			TalretecParameterSet ps = new TalretecParameterSet(599);
			ps.SetUInt(16384, 8, args.SectionIndex);
			ps.SetUInt(16385, 8, args.MoveIndex);
			frame.ExecuteSetAction(HslAID.HNCAID_SLIDE_SECTION_MOVE, ps);
			ps.Dispose();
		}

		/// <summary>
		/// An empty name or a command the manager does not know is ignored silently.
		/// </summary>
		private void View_ExecuteAction(object sender, HslActionEventArgs args)
		{
			if (string.IsNullOrEmpty(args.Command))
			{
				return;
			}
			Command command = HslApp.CommandManager.GetCommand(args.Command);
			if (command != null)
			{
				HslApp.ActorManager.Run(command, null);
			}
		}

		private void View_ExecutePreviewAnimation(object sender, HslPreviewAnimationEventArgs e)
		{
			if (ViewProxy != null)
			{
				ViewProxy.ExecuteAnimationIcon(e.PageIndex);
			}
		}

		/// <summary>
		/// A double click has an effect only in sorter mode, where it runs the frame's normal-view
		/// action.
		/// </summary>
		private void View_ExecuteMouseDblClick(object sender, RoutedEventArgs e)
		{
			if (IsSorter())
			{
				if (frameProxy == null)
				{
					return;
				}
				HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
				if (frame == null)
				{
					return;
				}
				frame.ExecuteAction(HslAID.HSLAID_NORMAL_VIEW);
			}
		}

		/// <summary>
		/// Focus() is called only when the control holds neither logical nor keyboard focus. This
		/// avoids a needless focus change and the events that come with it.
		/// </summary>
		public void SetFocusView()
		{
			if (View == null)
			{
				return;
			}
			if (!View.IsFocused && !View.IsKeyboardFocused)
			{
				View.Focus();
			}
		}

		/// <summary>
		/// The result is boxed as ValueType to fit the site interface. Without a control, a default
		/// Size is returned.
		/// </summary>
		public ValueType GetItemSize(int pageIndex)
		{
			if (View == null)
			{
				return default(Size);
			}
			return View.GetItemSize(pageIndex);
		}

		/// <summary>
		/// The argument must be a boxed Point, or the cast throws InvalidCastException. Without a
		/// control, a boxed default Rect is returned.
		/// </summary>
		public ValueType ClientToScreen(ValueType point)
		{
			if (View == null)
			{
				return default(Rect);
			}
			return View.ClientToScreen((Point)point);
		}

		public void UpdateAnimationDlg()
		{
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			frame.UpdateAnimationDlg();
		}

		public void CloseLastWorkingPopup()
		{
			if (frameProxy == null)
			{
				return;
			}
			HslFrame frame = HslApp.Instance.GetFrame(frameProxy);
			if (frame == null)
			{
				return;
			}
			frame.CloseLastWorkingPopup();
		}

		public IntPtr GetFrameSite()
		{
			if (frameProxy == null)
			{
				return IntPtr.Zero;
			}
			return frameProxy.GetFrameSite();
		}

		public IntPtr GetTalretecOleView()
		{
			return IntPtr.Zero;
		}

		public void ResetTranslateData()
		{
		}

		/// <summary>
		/// Only Invalidate and PageSelectChanged are handled, and all other states, as well as the
		/// rectangle arguments, are ignored. Invalidate reloads the page data as well as the
		/// selection, while PageSelectChanged refreshes without reloading it. Both use Send
		/// priority, so they run ahead of the Background work they queue themselves. This method
		/// needs View, so it must not be called after Dispose.
		/// </summary>
		public void Update(ViewUpdateState state, int left, int top, int width, int height, bool isErase)
		{
			switch (state)
			{
				case ViewUpdateState.Invalidate:
					if (invalidateOperation != null && invalidateOperation.Status != DispatcherOperationStatus.Completed)
					{
						invalidateOperation.Abort();
					}
					invalidateOperation = View.Dispatcher.BeginInvoke(new Action(() =>
					{
						UpdateView(true);
					}), DispatcherPriority.Send);
					break;
				case ViewUpdateState.PageSelectChanged:
					if (pageSelectChangedOperation != null && pageSelectChangedOperation.Status != DispatcherOperationStatus.Completed)
					{
						pageSelectChangedOperation.Abort();
					}
					pageSelectChangedOperation = View.Dispatcher.BeginInvoke(new Action(() =>
					{
						UpdateView(false);
					}), DispatcherPriority.Send);
					break;
			}
		}

		/// <summary>
		/// Does a full rebuild: base size, sections, then one item per proxy page. The event lock
		/// keeps the control from raising events while it is repopulated. Items are reused from the
		/// cache first, then from the control by GUID, and created only when neither has one.
		/// </summary>
		public void UpdateResetPage(bool isAsync, bool isNotInvalidate)
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!View.IsLoaded)
			{
				return;
			}
			View.IsEventLock = true;
			View.SetBaseSize(ViewProxy.GetRenderThumbnailSize());
			View.ClearSection(false);
			int sectionCount = ViewProxy.GetSlideSectionCount();
			// Slots for sections the proxy returns as null stay 0, so GetSectionIndex treats them
			// as starting at page 0.
			int[] sectionStartIndex = new int[sectionCount];
			for (int i = 0; i < sectionCount; i++)
			{
				HslSlideSection section = ViewProxy.GetSlideSection(i);
				if (section != null)
				{
					View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
					sectionStartIndex[i] = section.GetStartIndex();
				}
			}
			double pageSizeRatio = ViewProxy.GetPageSizeRatio();
			int startIndex = ViewProxy.GetStartPageIndex();
			int pageCount = ViewProxy.GetPageCount();
			if (UpdateThumbnail != null)
			{
				UpdateThumbnail.StartPageIndex = startIndex;
			}
			// Page numbers are offset by the proxy's start index. With startIndex 1 and pageCount
			// 5, the items are numbered 1 to 5 and the total is 5.
			for (int ix = 0; ix < pageCount; ix++)
			{
				string pageGuid = ViewProxy.GetPageGUID(ix);
				HslThumbnailViewCtrlItem item = GetCacheItem(pageGuid);
				if (item == null)
				{
					item = View.GetItemAt(pageGuid);
					if (item == null)
					{
						item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, pageGuid, 0, IsSorter(), false, GetThumbnailItemStyle());
					}
					AddCacheItem(item);
				}
				item.PageAspectRatio = pageSizeRatio;
				item.ViewZoom = View.ZoomModel.Zoom;
				item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
				item.IsUseZoom = IsUseZoom();
				item.IsDirty = true;
				item.PageNumber = startIndex + ix;
				item.TotalPageNumber = startIndex + (pageCount - 1);
				item.IsMouseHover = false;
				int sectionIndex = GetSectionIndex(sectionStartIndex, ix);
				if (sectionIndex > -1)
				{
					item.Section = View.GetSectionItemAt(sectionIndex);
				}
				else
				{
					item.Section = null;
				}
				UpdateThumbnail.UpdateData(item);
				// After the first rebuild the control already holds the items, so later rebuilds
				// only refresh the objects reached through the cache or the control.
				if (!isInitView)
				{
					View.AddItem(item);
				}
			}
			// The total uses the same formula as the items. With pageCount 0 it becomes startIndex
			// - 1.
			View.TotalPageNumber = (startIndex + (pageCount - 1));
			View.InitPanel();
			View.UpdateGroupDescription();
			View.MoveDummyItem.PageAspectRatio = pageSizeRatio;
			if (View.IsExistNewItem)
			{
				View.NewItem.PageAspectRatio = pageSizeRatio;
			}
			View.IsEventLock = false;
			// The redraw and scroll reset are queued only after the event lock is released.
			// isInitView is set last, so notifications that arrive during the rebuild are still
			// ignored.
			Update(ViewUpdateState.Invalidate, 0, 0, 0, 0, false);
			ResetScrollPos();
			isInitView = true;
		}

		/// <summary>
		/// Refreshes only the selection and the scroll position. The page data is not reloaded.
		/// </summary>
		public void UpdateChangePage(bool isReDraw)
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!View.IsLoaded)
			{
				return;
			}
			Update(ViewUpdateState.PageSelectChanged, 0, 0, 0, 0, false);
			ResetScrollPos();
		}

		public void UpdateLivePreview()
		{
		}

		/// <summary>
		/// The index is a position in the control, not a GUID. The item is marked dirty before it
		/// is passed to the updater's InsertItem.
		/// </summary>
		public void UpdateThumbnailPage(int index)
		{
			if (View == null)
			{
				return;
			}
			if (!View.IsLoaded)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = View.GetItemAt(index);
			if (item != null)
			{
				item.IsDirty = true;
				UpdateThumbnail.InsertItem(item);
			}
		}

		public float GetZoom()
		{
			if (View == null)
			{
				return 1f;
			}
			return (float)View.ZoomModel.Zoom;
		}

		public float GetFitZoom()
		{
			if (View == null)
			{
				return 1f;
			}
			return (float)View.ZoomModel.Zoom;
		}

		/// <summary>
		/// Nothing happens when the zoom is unchanged. Otherwise the new zoom is applied and the
		/// resulting item size is reported to the notify site.
		/// </summary>
		public void SetRatioZoom(float zoom)
		{
			if ((View != null) && (View.ZoomModel.Zoom != zoom))
			{
				View.ZoomModel.Zoom = zoom;
				if (NotifyView != null)
				{
					Size size = GetZoomSize(zoom);
					NotifyView.SetThumbnailSize(size);
				}
			}
		}

		public Size GetZoomSize(float zoom)
		{
			if (View == null)
			{
				return new Size(0.0, 0.0);
			}
			return View.GetZoomSize(zoom);
		}

		public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
		{
		}

		public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
		{
		}

		/// <summary>
		/// When a section is selected, the view scrolls to that section's first item. Otherwise it
		/// scrolls to the proxy's working page. After the scroll, the visible thumbnails are queued
		/// for rendering. Because this runs at Send priority, the Background render request sees
		/// the new scroll position.
		/// </summary>
		public void ResetScrollPos()
		{
			if (resetScrollPosOperation != null && resetScrollPosOperation.Status != DispatcherOperationStatus.Completed)
			{
				resetScrollPosOperation.Abort();
			}
			resetScrollPosOperation = View.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (View == null || ViewProxy == null)
				{
					return;
				}
				int ssIndex = GetSelectSlideSectionIndex();
				if (ssIndex != -1)
				{
					View.ResetScrollPos(View.GetSectionStartIndex(ssIndex), true, true);
				}
				else
				{
					View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), false, true);
				}
				UpdateVisibleThumbnail();
			}), DispatcherPriority.Send);
		}

		/// <summary>
		/// The operation for this overload is not stored. Its calls are therefore not merged with
		/// each other or with the overload above.
		/// </summary>
		public void ResetScrollPos(int index)
		{
			View.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (View == null || ViewProxy == null)
				{
					return;
				}
				int ssIndex = GetSelectSlideSectionIndex();
				if (ssIndex != -1)
				{
					View.ResetScrollPos(View.GetSectionStartIndex(ssIndex), true, true);
				}
				else
				{
					View.ResetScrollPos(index, false, true);
				}
				UpdateVisibleThumbnail();
			}), DispatcherPriority.Send);
		}

		public int GetScrollLimit(int bar)
		{
			return 0;
		}

		public int GetScrollMin(int bar)
		{
			return 0;
		}

		public int GetViewportSize(int bar)
		{
			return 0;
		}

		public bool IsEnableScrollbar(int bar)
		{
			return false;
		}

		public void SetScrollPos(int bar, int pos)
		{
		}

		public int GetScrollPos(int bar)
		{
			return 0;
		}

		public bool IsVisibleScrollbar(int bar)
		{
			return false;
		}

		public Size GetScrollSize(int bar)
		{
			return default(Size);
		}

		public bool IsAlwaysShowScrollBar(int bar)
		{
			return false;
		}

		public int GetTrackPos(int bar)
		{
			return 0;
		}

		/// <summary>
		/// An empty string is returned when there is no proxy or the page is still delay-loaded. In
		/// the delay-loaded case the proxy is not asked for a tooltip.
		/// </summary>
		public string GetTooltip(string pageGUID)
		{
			if (ViewProxy == null)
			{
				return "";
			}
			int pageIndex = ViewProxy.GetPageIndex(pageGUID);
			if (ViewProxy.IsDelayLoad(pageIndex))
			{
				return "";
			}
			return ViewProxy.GetThumbnailTooltip(pageIndex);
		}

		public void NotifyStartDrag()
		{
			if (NotifyView != null)
			{
				NotifyView.NotifyStartDrag();
			}
		}

		public void NotifyEndDrag()
		{
			if (NotifyView != null)
			{
				NotifyView.NotifyEndDrag();
			}
		}

		/// <summary>
		/// The integer from the caller is cast straight to the cursor enum.
		/// </summary>
		public Cursor GetCursor(int type)
		{
			return HslThumbnailViewCursor.GetCursor((HslThumbnailViewCursor.CursorType)type);
		}

		/// <summary>
		/// The widths at zoom 1.5 and 0.1 are reported as the largest and smallest thumbnail sizes,
		/// in that order.
		/// </summary>
		public void NotifyUpdateViewLayout()
		{
			if (NotifyView != null)
			{
				NotifyView.SetThumbnailMaxMinSize(GetZoomSize(1.5f).Width, GetZoomSize(0.1f).Width);
			}
		}

		/// <summary>
		/// Returns -1 when there is no proxy, which is also the value meaning no section in
		/// GetSelectSlideSectionIndex.
		/// </summary>
		public int GetWorkingPageIndex()
		{
			if (ViewProxy == null)
			{
				return -1;
			}
			return ViewProxy.GetWorkingPageIndex();
		}

		public int GetSelectSlideSectionIndex()
		{
			if (ViewProxy == null)
			{
				return -1;
			}
			return ViewProxy.GetSelectSlideSectionIndex();
		}

		public void NotifyUpdateThumbnail()
		{
			UpdateVisibleThumbnail();
		}

		public void Show(int pageIndex)
		{
			if (View == null)
			{
				return;
			}
			View.ShowSmartTag(pageIndex);
		}

		public void Show(Rect rect)
		{
		}

		/// <summary>
		/// Does the same as Show(int): both show the smart tag at the given page.
		/// </summary>
		public void Update(int pageIndex)
		{
			if (View == null)
			{
				return;
			}
			View.ShowSmartTag(pageIndex);
		}

		public void Update(Rect rect)
		{
		}

		public void Hide()
		{
			if (View == null)
			{
				return;
			}
			View.HideSmartTag();
		}

		public void SetSmartTagData(int pasteOption, bool isContainText, bool isSupportImage)
		{
			if (View == null)
			{
				return;
			}
			View.SetSmartTagData(pasteOption, isContainText, isSupportImage);
		}

		public int GetPasteOption()
		{
			if (View == null)
			{
				return 1;
			}
			return View.GetPasteOption();
		}

		/// <summary>
		/// Only property type 2 is acted on. For it, every item is renumbered from the proxy's
		/// current start index and count, and the control is re-measured.
		/// </summary>
		public void NotifyChangeProperty(int type)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			if (type == 2)
			{
				int startIndex = ViewProxy.GetStartPageIndex();
				int pageCount = ViewProxy.GetPageCount();
				if (UpdateThumbnail != null)
				{
					UpdateThumbnail.StartPageIndex = startIndex;
				}
				UpdateItems(startIndex, pageCount);
				View.InvalidateMeasure();
			}
		}

		/// <summary>
		/// A cached item is found without scanning the control. Otherwise, type 13 refreshes the
		/// data of every item in the control without comparing GUIDs or marking any item dirty. Any
		/// other type stops at the first item whose GUID matches, marks it dirty, and then
		/// refreshes and queues it.
		/// </summary>
		public void NotifyChangePageProperty(string id, int type)
		{
			if (View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = GetCacheItem(id);
			if (item != null)
			{
				item.IsDirty = true;
				UpdateThumbnailItem(item);
				return;
			}
			int count = View.GetCount();
			for (int i = 0; i < count; i++)
			{
				HslThumbnailViewCtrlItem ni = View.GetItemAt(i);
				if (ni != null)
				{
					if (type == 13)
					{
						if (UpdateThumbnail != null)
						{
							UpdateThumbnail.UpdateData(ni);
						}
					}
					else
					{
						if (ni.PageGUID == id)
						{
							ni.IsDirty = true;
							UpdateThumbnailItem(ni);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// The first page number is the control's count before the item is added. For example,
		/// startIndex 1 with 4 items gives 5. UpdateItems then renumbers every item by position,
		/// and UpdateSection attaches the new item's section and refreshes the grouping.
		/// </summary>
		public void AddSlidePage(string id)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = GetCacheItem(id);
			if (item == null)
			{
				item = View.GetItemAt(id);
				if (item == null)
				{
					item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0, IsSorter(), false, GetThumbnailItemStyle());
				}
				AddCacheItem(item);
			}
			double pageSizeRatio = ViewProxy.GetPageSizeRatio();
			int startIndex = ViewProxy.GetStartPageIndex();
			int pageCount = ViewProxy.GetPageCount();
			int groupCount = View.GetCount();
			item.PageAspectRatio = pageSizeRatio;
			item.ViewZoom = View.ZoomModel.Zoom;
			item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
			item.IsUseZoom = IsUseZoom();
			item.IsDirty = true;
			item.PageNumber = startIndex + groupCount;
			item.TotalPageNumber = startIndex + (pageCount - 1);
			item.IsMouseHover = false;
			item.IsAnimationEffect = true;
			View.AddItem(item);
			UpdateItems(startIndex, pageCount);
			UpdateSection(item, false);
		}

		/// <summary>
		/// The index is the control position the item is inserted at. The renumbering afterwards
		/// shifts the page numbers of every item after it.
		/// </summary>
		public void InsertSlidePage(string id, int index)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = GetCacheItem(id);
			if (item == null)
			{
				item = View.GetItemAt(id);
				if (item == null)
				{
					item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0, IsSorter(), false, GetThumbnailItemStyle());
				}
				AddCacheItem(item);
			}
			double pageSizeRatio = ViewProxy.GetPageSizeRatio();
			int startIndex = ViewProxy.GetStartPageIndex();
			int pageCount = ViewProxy.GetPageCount();
			item.PageAspectRatio = pageSizeRatio;
			item.ViewZoom = View.ZoomModel.Zoom;
			item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
			item.IsUseZoom = IsUseZoom();
			item.IsDirty = true;
			item.PageNumber = startIndex + index;
			item.TotalPageNumber = startIndex + (pageCount - 1);
			item.IsMouseHover = false;
			item.IsAnimationEffect = true;
			View.InsertItem(item, index);
			UpdateItems(startIndex, pageCount);
			UpdateSection(item, false);
		}

		/// <summary>
		/// SetItem puts the item at the given position in place of the one there, and then all
		/// items are renumbered.
		/// </summary>
		public void SwapSlidePage(string id, int index)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = GetCacheItem(id);
			if (item == null)
			{
				item = View.GetItemAt(id);
				if (item == null)
				{
					item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0, IsSorter(), false, GetThumbnailItemStyle());
				}
				AddCacheItem(item);
			}
			double pageSizeRatio = ViewProxy.GetPageSizeRatio();
			int startIndex = ViewProxy.GetStartPageIndex();
			int pageCount = ViewProxy.GetPageCount();
			item.PageAspectRatio = pageSizeRatio;
			item.ViewZoom = View.ZoomModel.Zoom;
			item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
			item.IsUseZoom = IsUseZoom();
			item.IsDirty = true;
			item.PageNumber = startIndex + index;
			item.TotalPageNumber = startIndex + (pageCount - 1);
			item.IsMouseHover = false;
			item.IsAnimationEffect = true;
			View.SetItem(item, index);
			UpdateItems(startIndex, pageCount);
			UpdateSection(item, false);
		}

		/// <summary>
		/// The item is looked up in the cache or the control, and nothing happens if neither has
		/// it. When it is found in the control, it is also added to the cache before removal, so
		/// re-adding the same GUID can reuse the object.
		/// </summary>
		public void RemoveSlidePage(string id)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslThumbnailViewCtrlItem item = GetCacheItem(id);
			if (item == null)
			{
				item = View.GetItemAt(id);
				if (item == null)
				{
					return;
				}
				AddCacheItem(item);
			}
			item.IsAnimationEffect = true;
			View.RemoveItem(item);
			int startIndex = ViewProxy.GetStartPageIndex();
			int pageCount = ViewProxy.GetPageCount();
			UpdateItems(startIndex, pageCount);
			UpdateSection(item, false);
		}

		public void AddSlideMaster(string id)
		{
		}

		public void InsertSlideMaster(string id, int index)
		{
		}

		public void SwapSlideMaster(string id, int index)
		{
		}

		public void RemoveSlideMaster(string id)
		{
		}

		public void AddSlideLayout(string id, string masterId)
		{
		}

		public void InsertSlideLayout(string id, int index, string masterId)
		{
		}

		public void RemoveSlideLayout(string id, string masterId)
		{
		}

		/// <summary>
		/// Rebuilds the section list and reassigns every item's section, regroups, and reapplies
		/// titles and expanded states. AddSlideSection, InsertSlideSection and RemoveSlideSection
		/// run the same steps.
		/// </summary>
		public void SetSlideSections()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			UpdateSection(true);
			View.UpdateGroupDescription();
			SetSection();
		}

		public void AddSlideSection()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			UpdateSection(true);
			View.UpdateGroupDescription();
			SetSection();
		}

		public void InsertSlideSection()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			UpdateSection(true);
			View.UpdateGroupDescription();
			SetSection();
		}

		public void RemoveSlideSection()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			UpdateSection(true);
			View.UpdateGroupDescription();
			SetSection();
		}

		/// <summary>
		/// Updates one section by GUID under the event lock, as the class does wherever it pushes
		/// proxy state into the control. An unknown id is ignored.
		/// </summary>
		public void NotifySectionProperty(string id)
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!isInitView)
			{
				return;
			}
			HslSlideSection section = ViewProxy.GetSlideSection(id);
			if (section == null)
			{
				return;
			}
			View.IsEventLock = true;
			View.SetSectionProperty(id, section.GetTitle(), section.IsExpand());
			View.IsEventLock = false;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// A second call does nothing. Events are unhooked first, so no control handler runs during
		/// teardown. The cache entries, updater, control and proxy are then disposed in that order
		/// and their references cleared. Methods that check View or ViewProxy for null return early
		/// after this.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				UnregisterEvent();
				if (m_CacheItem != null)
				{
					foreach (HslThumbnailViewItemCache item in m_CacheItem)
					{
						item.Dispose();
					}
					m_CacheItem.Clear();
					m_CacheItem = null;
				}
				UpdateThumbnail.Dispose();
				UpdateThumbnail = null;
				View.Dispose();
				View = null;
				ViewProxy.Dispose();
				ViewProxy = null;
				frameProxy = null;
				NotifyView = null;
			}
			disposed = true;
		}

		/// <summary>
		/// These hooks all return false here. Subclasses override them to turn on zoom-aware items,
		/// sorter behaviour, or their own key handling ahead of the default path.
		/// </summary>
		protected virtual bool IsUseZoom()
		{
			return false;
		}

		protected virtual bool IsSorter()
		{
			return false;
		}

		protected virtual bool PreExecuteKeyEvent(KeyEventArgs e)
		{
			return false;
		}

		/// <summary>
		/// The proxy's focus is set before the control takes keyboard focus.
		/// </summary>
		public void SetFocus()
		{
			if (ViewProxy != null)
			{
				ViewProxy.SetFocus();
			}
			if (View != null)
			{
				View.Focus();
			}
		}

		public void Serialize(bool isSave)
		{
			if (ViewProxy != null)
			{
				ViewProxy.Serialize(isSave);
			}
		}

		/// <summary>
		/// Virtual panel measuring is paused while a splitter is dragged and resumed when the drag
		/// completes. All other states are ignored.
		/// </summary>
		public void SetSplitterState(HslDef.SplitterDragState state)
		{
			if (View == null)
			{
				return;
			}
			switch (state)
			{
				case HslDef.SplitterDragState.Start:
					View.IsStopMeasureVirtualPanel = true;
					return;
				case HslDef.SplitterDragState.Complete:
					View.IsStopMeasureVirtualPanel = false;
					return;
				default:
					return;
			}
		}

		/// <summary>
		/// Clearing isInitView means the next UpdateResetPage adds items to the control again, and
		/// incremental notifications are ignored until that rebuild happens.
		/// </summary>
		public void ResetView()
		{
			if (View == null)
			{
				return;
			}
			if (m_CacheItem != null)
			{
				foreach (HslThumbnailViewItemCache item in m_CacheItem)
				{
					item.Dispose();
				}
				m_CacheItem.Clear();
			}
			View.ResetScroll();
			View.ClearSection(true);
			View.Clear(true);
			isInitView = false;
		}

		/// <summary>
		/// Scrolls right away, without the dispatcher, and with flags different from those
		/// ResetScrollPos uses for the working page.
		/// </summary>
		public void ResetScrollPosWorkPage()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), true, false);
		}

		/// <summary>
		/// IsUpdateThumbnail works as a pending flag. A call made while a resize is queued returns
		/// immediately, and the queued action clears the flag when it finishes. Background priority
		/// lets layout and input run first.
		/// </summary>
		public void UpdateViewSize()
		{
			if (IsUpdateThumbnail)
			{
				return;
			}
			IsUpdateThumbnail = true;
			if (updateSizeOperation != null && updateSizeOperation.Status != DispatcherOperationStatus.Completed)
			{
				updateSizeOperation.Abort();
			}
			updateSizeOperation = View.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (ViewProxy != null && View.IsLoaded)
				{
					ViewProxy.UpdateViewSize();
				}
				IsUpdateThumbnail = false;
			}), DispatcherPriority.Background);
		}

		/// <summary>
		/// Prefetches dirty thumbnails just outside the visible range. It checks up to two items
		/// after it and then up to two before it, and queues at most one from each side. For
		/// example, a visible range of 10 to 15 with 20 items checks 16, 17, then 9, 8. Nothing is
		/// queued when either end of the range is -1.
		/// </summary>
		public void OnIdle()
		{
			if (UpdateThumbnail == null || View == null)
			{
				return;
			}
			KeyValuePair<int, int> range = View.GetVisibleThumbnailIndex(true);
			if (range.Key == -1 || range.Value == -1)
			{
				return;
			}
			int itemCount = View.GetCount();
			for (int i = range.Value + 1; i < range.Value + 3; i++)
			{
				if (i >= itemCount)
				{
					break;
				}
				HslThumbnailViewCtrlItem item = View.GetItemAt(i);
				if (item != null && item.IsDirty)
				{
					UpdateThumbnail.AddItem(item);
					break;
				}
			}
			for (int i = range.Key - 1; i > range.Key - 3; i--)
			{
				if (i < 0)
				{
					break;
				}
				HslThumbnailViewCtrlItem item = View.GetItemAt(i);
				if (item != null && item.IsDirty)
				{
					UpdateThumbnail.AddItem(item);
					return;
				}
			}
		}

		/// <summary>
		/// This list must match UnregisterEvent handler for handler. Any handler missed there stays
		/// attached to the control after Dispose.
		/// </summary>
		private void RegisterEvent()
		{
			if (View != null)
			{
				View.ViewLoadedEvent += View_ViewLoadedEvent;
				View.ExecuteAddSelectPage += View_ExecuteAddSelectPage;
				View.ExecuteKeyEvent += View_ExecuteKeyEvent;
				View.ExecuteKeyUpEvent += View_ExecuteKeyUpEvent;
				View.SetFocusEvent += View_SetFocusEvent;
				View.ExecuteSelectSlideSection += View_ExecuteSelectSlideSection;
				View.ExecuteContextMenu += View_ExecuteContextMenu;
				View.ExecuteSectionExpandedEvent += View_ExecuteSectionExpandedEvent;
				View.ExecuteInsertCursor += View_ExecuteInsertCursor;
				View.ExecuteMoveItem += View_ExecuteMoveItem;
				View.ExecuteCopyMoveItem += View_ExecuteCopyMoveItem;
				View.ExecuteMoveSectionItem += View_ExecuteMoveSectionItem;
				View.ExecuteAction += View_ExecuteAction;
				View.ExecutePreviewAnimation += View_ExecutePreviewAnimation;
				View.ExecuteMouseDblClick += View_ExecuteMouseDblClick;
			}
		}

		private void UnregisterEvent()
		{
			if (View != null)
			{
				View.ViewLoadedEvent -= View_ViewLoadedEvent;
				View.ExecuteAddSelectPage -= View_ExecuteAddSelectPage;
				View.ExecuteKeyEvent -= View_ExecuteKeyEvent;
				View.ExecuteKeyUpEvent -= View_ExecuteKeyUpEvent;
				View.SetFocusEvent -= View_SetFocusEvent;
				View.ExecuteSelectSlideSection -= View_ExecuteSelectSlideSection;
				View.ExecuteContextMenu -= View_ExecuteContextMenu;
				View.ExecuteSectionExpandedEvent -= View_ExecuteSectionExpandedEvent;
				View.ExecuteInsertCursor -= View_ExecuteInsertCursor;
				View.ExecuteMoveItem -= View_ExecuteMoveItem;
				View.ExecuteCopyMoveItem -= View_ExecuteCopyMoveItem;
				View.ExecuteMoveSectionItem -= View_ExecuteMoveSectionItem;
				View.ExecuteAction -= View_ExecuteAction;
				View.ExecutePreviewAnimation -= View_ExecutePreviewAnimation;
				View.ExecuteMouseDblClick -= View_ExecuteMouseDblClick;
			}
		}

		/// <summary>
		/// Returns null for a null or empty GUID, for a GUID that is not cached, and for a cached
		/// entry whose item is not an HslThumbnailViewCtrlItem.
		/// </summary>
		private HslThumbnailViewCtrlItem GetCacheItem(string pageGUID)
		{
			if (string.IsNullOrEmpty(pageGUID))
			{
				return null;
			}
			foreach (HslThumbnailViewItemCache item in m_CacheItem)
			{
				if (item.PageGUID == pageGUID)
				{
					return item.Item as HslThumbnailViewCtrlItem;
				}
			}
			return null;
		}

		/// <summary>
		/// When the queue is full, the oldest entry is dropped before the new one is added.
		/// Duplicates are not checked, so the same GUID can be queued twice. Queue enumeration runs
		/// from the oldest entry, so GetCacheItem returns the older of the two.
		/// </summary>
		public void AddCacheItem(HslThumbnailViewCtrlItem item)
		{
			if (m_CacheItem.Count == HslThumbnailViewItemCache.MaxCacheItemCount)
			{
				m_CacheItem.Dequeue();
			}
			m_CacheItem.Enqueue(new HslThumbnailViewItemCache(item.PageGUID, item));
		}

		/// <summary>
		/// The selection is rebuilt from scratch. The section state becomes all selected, none
		/// selected (index -1) or one section, and then the proxy's page indexes are applied.
		/// </summary>
		private void SetSelectPage()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
            View.IsEventLock = true;
			View.SelectedItems.Clear();
			if (ViewProxy.IsAllSelectSlideSection())
			{
				View.SelectAllSection(true);
			}
			else
			{
				int index = ViewProxy.GetSelectSlideSectionIndex();
				if (index == -1)
				{
					View.SelectAllSection(false);
				}
				else
				{
					View.SelectSection(index);
				}
			}
			List<int> pageIndexs = ViewProxy.GetSelectPageIndexs();
			View.SetSelectedItemsIndex(pageIndexs);
            View.IsEventLock = false;
        }

		/// <summary>
		/// Titles and expanded states are applied by position, so the control's sections must
		/// already be in the proxy's order.
		/// </summary>
		private void SetSection()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			View.IsEventLock = true;
			int sectionCount = ViewProxy.GetSlideSectionCount();
			for (int i = 0; i < sectionCount; i++)
			{
				HslSlideSection section = ViewProxy.GetSlideSection(i);
				if (section != null)
				{
					View.SetSectionProperty(i, section.GetTitle(), section.IsExpand());
				}
			}
			View.IsEventLock = false;
		}

		/// <summary>
		/// Numbers follow control positions, with the total taken from the proxy's count. With
		/// start 1 and count 6, the item at position 2 becomes page 3, with a total of 6.
		/// </summary>
		private void UpdateItems(int startPageIndex, int pageCount)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			int count = View.GetCount();
			for (int i = 0; i < count; i++)
			{
				HslThumbnailViewCtrlItem item = View.GetItemAt(i);
				if (item != null)
				{
					item.ViewZoom = View.ZoomModel.Zoom;
					item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
					item.PageNumber = startPageIndex + i;
					item.TotalPageNumber = startPageIndex + (pageCount - 1);
				}
			}
		}

		/// <summary>
		/// Finds the item's position in the control and attaches the section that covers it. With
		/// no sections, it returns before touching the item, which keeps its current Section.
		/// Without isClear, the collection view is refreshed so the grouping picks up the change.
		/// </summary>
		private void UpdateSection(HslThumbnailViewCtrlItem item, bool isClear)
		{
			if (item == null)
			{
				return;
			}
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (isClear)
			{
				View.ClearSection(false);
			}
			int sectionCount = ViewProxy.GetSlideSectionCount();
			if (sectionCount == 0)
			{
				return;
			}
			int[] sectionStartIndex = new int[sectionCount];
			for (int i = 0; i < sectionCount; i++)
			{
				HslSlideSection section = ViewProxy.GetSlideSection(i);
				if (section != null)
				{
					if (isClear)
					{
						View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
					}
					sectionStartIndex[i] = section.GetStartIndex();
				}
			}
			int index = View.IndexOf(item);
			int sectionIndex = GetSectionIndex(sectionStartIndex, index);
			if (sectionIndex > -1)
			{
				item.Section = View.GetSectionItemAt(sectionIndex);
			}
			else
			{
				item.Section = null;
			}
			if (!isClear)
			{
				View.CollectionView.Refresh();
			}
		}

		/// <summary>
		/// Unlike the single-item overload, zero sections do not cause an early return here: an
		/// empty start array gives -1, so every item's Section is set to null. When isClear is set,
		/// the collection view is not refreshed here, and callers regroup through
		/// UpdateGroupDescription.
		/// </summary>
		private void UpdateSection(bool isClear)
		{
			if (ViewProxy == null || View == null)
			{
				return;
			}
			if (isClear)
			{
				View.ClearSection(false);
			}
			int sectionCount = ViewProxy.GetSlideSectionCount();
			int[] sectionStartIndex = new int[sectionCount];
			for (int i = 0; i < sectionCount; i++)
			{
				HslSlideSection section = ViewProxy.GetSlideSection(i);
				if (section != null)
				{
					if (isClear)
					{
						View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
					}
					sectionStartIndex[i] = section.GetStartIndex();
				}
			}
			int count = View.GetCount();
			for (int ix = 0; ix < count; ix++)
			{
				HslThumbnailViewCtrlItem item = View.GetItemAt(ix);
				if (item != null)
				{
					int index = GetSectionIndex(sectionStartIndex, ix);
					if (index > -1)
					{
						item.Section = View.GetSectionItemAt(index);
					}
					else
					{
						item.Section = null;
					}
				}
			}
			if (!isClear)
			{
				View.CollectionView.Refresh();
			}
		}

		/// <summary>
		/// The proxy's insert cursor is copied into the control under the event lock and then
		/// disposed. The adorner is redrawn later at Background priority, after the current layout
		/// work.
		/// </summary>
		private void SetInsertCursor()
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			HslThumbnailInsertCursor insertCursor = ViewProxy.GetInsertCursor();
			if (insertCursor == null)
			{
				return;
			}
			View.IsEventLock = true;
			View.InsertData = new HslThumbnailInsertData(insertCursor.GetGroupIndex(), insertCursor.GetItemIndex(), insertCursor.IsValid());
			View.IsEventLock = false;
			View.Dispatcher.BeginInvoke(new Action(delegate()
			{
				if (View == null)
				{
					return;
				}
				View.UpdateAdorner();
			}), DispatcherPriority.Background);
			insertCursor.Dispose();
			insertCursor = null;
		}

		/// <summary>
		/// Steps run in this order: panel layout, optional data reload, selection, then the working
		/// page rendered directly ahead of the queued visible items, sections, insert cursor, and
		/// finally the shared updater. IsLoaded is checked again after InitPanel.
		/// </summary>
		private void UpdateView(bool isUpdatePageData)
		{
			if (View == null || ViewProxy == null)
			{
				return;
			}
			if (!View.IsLoaded)
			{
				return;
			}
			if (View.ThumbnailItemStyle == HslThumbnailViewCtrl.ItemStyle.Default)
			{
				View.InitPanel();
			}
			if (!View.IsLoaded)
			{
				return;
			}
			if (isUpdatePageData)
			{
				int count = View.GetCount();
				for (int i = 0; i < count; i++)
				{
					HslThumbnailViewCtrlItem item = View.GetItemAt(i);
					if (item != null)
					{
						item.ViewZoom = View.ZoomModel.Zoom;
					}
				}
				int pageCount = ViewProxy.GetPageCount();
				for (int ix = 0; ix < pageCount; ix++)
				{
					string pageGUID = ViewProxy.GetPageGUID(ix);
					HslThumbnailViewCtrlItem pageItem = GetCacheItem(pageGUID);
					if (pageItem == null)
					{
						pageItem = View.GetItemAt(pageGUID);
						if (pageItem == null)
						{
							continue;
						}
						AddCacheItem(pageItem);
					}
					if (pageItem != null)
					{
						UpdateThumbnail.UpdateData(pageItem);
					}
				}
			}
			SetSelectPage();
			UpdateThumbnail.UpdateDirect(View.GetItemAt(ViewProxy.GetWorkingPageIndex()));
			UpdateVisibleThumbnail();
			SetSection();
			SetInsertCursor();
			HslApp.ControlEngine.UpdaterManager.Update(0, FrameWindow.UpdatePriority.Loaded);
		}

		/// <summary>
		/// Assumes the starts are ascending, and skips slots holding -1 while still counting them.
		/// With starts [0, 3, -1, 7], page 5 gives 1 and page 8 gives 3. A page before the first
		/// start, or an empty array, gives -1.
		/// </summary>
		private int GetSectionIndex(int[] sectionStartIndex, int pageIndex)
		{
			int returnValue = -1;
			int i = 0;
			foreach (int startIndex in sectionStartIndex)
			{
				if (startIndex == -1)
				{
					i++;
					continue;
				}
				if (pageIndex >= startIndex)
				{
					returnValue = i;
				}
				if (pageIndex < startIndex)
				{
					break;
				}
				i++;
			}
			return returnValue;
		}

		private void UpdateThumbnailItem(HslThumbnailViewCtrlItem item)
		{
			if (View == null || ViewProxy == null || UpdateThumbnail == null)
			{
				return;
			}
			UpdateThumbnail.UpdateData(item);
			UpdateThumbnail.AddItem(item);
		}

		/// <summary>
		/// Background priority makes the visible range be read after the Send-priority redraws and
		/// scroll resets queued earlier have run. Repeated requests are reduced to the latest one.
		/// </summary>
		private void UpdateVisibleThumbnail()
		{
			if (updateVisibleOperation != null && updateVisibleOperation.Status != DispatcherOperationStatus.Completed)
			{
				updateVisibleOperation.Abort();
			}
			updateVisibleOperation = View.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (View == null || ViewProxy == null || UpdateThumbnail == null)
				{
					return;
				}
				UpdateThumbnail.AddItems(View.GetVisibleItems());
			}), DispatcherPriority.Background);
		}

		/// <summary>
		/// The control's Default style maps to the item's Default style. Every other style, and a
		/// missing control, maps to Wrap.
		/// </summary>
		private HslThumbnailViewCtrlItem.ItemStyle GetThumbnailItemStyle()
		{
			if (View == null)
			{
				return HslThumbnailViewCtrlItem.ItemStyle.Wrap;
			}
			if (View.ThumbnailItemStyle == HslThumbnailViewCtrl.ItemStyle.Default)
			{
				return HslThumbnailViewCtrlItem.ItemStyle.Default;
			}
			return HslThumbnailViewCtrlItem.ItemStyle.Wrap;
		}

		/// <summary>
		/// The explicit interface members forward to the public methods of the same name.
		/// </summary>
		ValueType IHslViewSiteCli.GetItemSize(int pageIndex)
		{
			return GetItemSize(pageIndex);
		}

		ValueType IHslViewSiteCli.ClientToScreen(ValueType point)
		{
			return ClientToScreen(point);
		}
	}
}
