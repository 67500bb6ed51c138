/*
 * Implements a tabbed workspace pane as an ItemsControl whose items are WorkspaceItemImpl tabs,
 * plus a caption, a context menu button and a close button taken from the template. GetCursor
 * classifies the pointer as over the caption, over an item or on the resize strip. The Cursor it
 * returns then serves as the drag state that the button-down, move and button-up handlers branch
 * on to raise CaptionDrag, ItemDrag, ItemReorder and the EdgeDrag events. OnApplyTemplate must run
 * before any mouse input, since GetCursor and the handlers use the template parts. Setting
 * SelectedIndex copies Caption, SelectedContent and IsStretched from the chosen item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Interop;
using Talretec.Controls.Views;
using System.Windows.Media.Effects;
using Talretec.Controls.Native;
using System.Runtime.CompilerServices;

namespace Talretec.Controls.Native
{
    using Image = System.Windows.Controls.Image;
	/// <summary>
	/// Workspace의 구현 클래스
	/// </summary>	
	[TemplatePart(Name = "PART_Tab", Type = typeof(StackPanel))]
	[TemplatePart(Name = "PART_Caption", Type = typeof(FrameworkElement))]
	[TemplatePart(Name = "PART_ContextMenu", Type = typeof(ContextMenuButtonImpl))]
	[TemplatePart(Name = "PART_Close", Type = typeof(Button))]
	public sealed class WorkspaceImpl : ItemsControl, IDisposable
	{
		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(WorkspaceImpl), new PropertyMetadata());
		/// <summary>
		/// The default of -1 means no selection. Only the CLR setter below syncs item state, so a
		/// binding or SetValue call that bypasses it leaves IsSelected, Caption and SelectedContent
		/// unchanged.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(WorkspaceImpl), new PropertyMetadata(-1));
		public static readonly DependencyProperty SelectedContentProperty = DependencyProperty.Register("SelectedContent", typeof(object), typeof(WorkspaceImpl), new PropertyMetadata());
		public static readonly DependencyProperty DockProperty = DependencyProperty.Register("Dock", typeof(Dock), typeof(WorkspaceImpl), new PropertyMetadata(Dock.Right));
		public static readonly DependencyProperty FloatingProperty = DependencyProperty.Register("Floating", typeof(bool), typeof(WorkspaceImpl), new PropertyMetadata(false));
		public static readonly DependencyProperty WorkspaceStateProperty = DependencyProperty.Register("WorkspaceState", typeof(WorkspaceState), typeof(WorkspaceImpl), new PropertyMetadata(WorkspaceState.None));
		public static readonly DependencyProperty WorkspaceModeProperty = DependencyProperty.Register("WorkspaceMode", typeof(WorkspaceMode), typeof(WorkspaceImpl), new PropertyMetadata(WorkspaceMode.Normal));
		public static readonly DependencyProperty IsStretchedProperty = DependencyProperty.Register("IsStretched", typeof(bool), typeof(WorkspaceImpl), new PropertyMetadata(false));
		
		/// <summary>
		/// Added to the border thickness on the docked side to give the width of the strip where
		/// GetCursor reports SizeWE.
		/// </summary>
		private const int s_EdgetSize = 5;
		private FrameworkElement captionLabel;
		private ContextMenuButtonImpl contextMenuButton;
		private FrameworkElement effectBorder;
		/// <summary>
		/// Screen point in DIPs of the previous mouse event in a drag; drag events receive it as
		/// their point, and _EdgeDrag subtracts it from the current point to get delta.
		/// </summary>
		private Point lastMousePoint;
		private Button closeButton;
		private ContextMenuImpl contextMenuImpl;
		/// <summary>
		/// Set by _EdgeDragStart and cleared by _EdgeDragEnd; OnMouseMove forwards edge moves only
		/// while it is true.
		/// </summary>
		private bool isEdgeDragStarted;
		private Grid mainGrid;
		private ArrangePanel partTab;
		private Engine Engine;
		/// <summary>
		/// While true, losing mouse capture makes WorkspaceImpl_IsMouseCapturedChanged capture
		/// again at once.
		/// </summary>
		private bool forcedCapturing;
		/// <summary>
		/// True only during the CaptureMouse call in SetCaptureMouse; any OnMouseMove that runs
		/// meanwhile only sets the SizeAll cursor and lastMousePoint and drives no drag.
		/// </summary>
		private bool ignoreEvent;
		/// <summary>
		/// Horizontal edge-drag step in DIPs, computed and clamped by _EdgeDrag just before
		/// EdgeDrag is raised, so subscribers read it from here; it is positive when the pointer
		/// moves right.
		/// </summary>
		public double delta;
		/// <summary>
		/// Limit that _EdgeDrag puts on a step that widens the pane. It is reset to 0 after every
		/// edge drag, and while it stays 0 every widening step is clamped to 0.
		/// </summary>
		public double capacityDelta;
		public static readonly DependencyProperty IsAutoHorizScrollBarProperty = DependencyProperty.Register("IsAutoHorizScrollBar", typeof(bool), typeof(WorkspaceImpl), new PropertyMetadata(true));
		private AutomationPeer automationPeer;
		private bool disposed;
		private Image overlayImage;
		/// <summary>
		/// Screen rectangle of this control, recorded when a caption, item or edge press begins.
		/// </summary>
		public Rect startCtrlRect;

		protected override Size MeasureOverride(Size constraint)
		{		



			Size s =  base.MeasureOverride(constraint);

			return s;
		}

		public string Caption
		{
			get
			{
				return (string)this.GetValue(WorkspaceImpl.CaptionProperty);
			}
			set
			{
				this.SetValue(WorkspaceImpl.CaptionProperty, value);
			}
		}

		public int SelectedIndex
		{
			get
			{
				return (int)this.GetValue(WorkspaceImpl.SelectedIndexProperty);
			}
			set
			{
				// The old index is read before SetValue so that SelectedIndexChanged can clear the
				// previous item's IsSelected; the sync also runs when the value is unchanged.
				int oldValue = this.SelectedIndex;
				this.SetValue(WorkspaceImpl.SelectedIndexProperty, value);
				this.SelectedIndexChanged(oldValue, this.SelectedIndex);
			}
		}

		public object SelectedContent
		{
			get
			{
				return this.GetValue(WorkspaceImpl.SelectedContentProperty);
			}

			set
			{
				this.SetValue(WorkspaceImpl.SelectedContentProperty, value);
			}
		}

		public Dock Dock
		{
			get
			{
				return (Dock)this.GetValue(WorkspaceImpl.DockProperty);
			}
			set
			{

				this.SetValue(WorkspaceImpl.DockProperty, value);
			}
		}

		public bool Floating
		{
			get
			{
				return (bool)this.GetValue(WorkspaceImpl.FloatingProperty);
			}
			set
			{
				this.SetValue(WorkspaceImpl.FloatingProperty, value);
			}
		}

		public WorkspaceState WorkspaceState
		{
			get
			{
				return (WorkspaceState)this.GetValue(WorkspaceImpl.WorkspaceStateProperty);
			}
			set
			{
				this.SetValue(WorkspaceImpl.WorkspaceStateProperty, value);
			}
		}

		public WorkspaceMode WorkspaceMode
		{
			get
			{
				return (WorkspaceMode)this.GetValue(WorkspaceImpl.WorkspaceModeProperty);
			}
			set
			{
				this.SetValue(WorkspaceImpl.WorkspaceModeProperty, value);
			}
		}

		public bool IsStretched
		{
			get
			{
				return (bool)this.GetValue(WorkspaceImpl.IsStretchedProperty);
			}
			set
			{
				this.SetValue(WorkspaceImpl.IsStretchedProperty, value);
			}
		}
		
		public ContextMenuImpl ContextMenuImpl
		{
			get { return contextMenuImpl; }
			set { contextMenuImpl = value; }
		}
		
		/// <summary>
		/// 가로 스크롤바를 자동으로 표시할지 여부를 설정하거나 가져온다.
		/// </summary>
		public bool IsAutoHorizScrollBar
		{
			get
			{
				return (bool)this.GetValue(WorkspaceImpl.IsAutoHorizScrollBarProperty);
			}

			set
			{
				this.SetValue(WorkspaceImpl.IsAutoHorizScrollBarProperty, value);
			}
		}
		
		public bool IsContextMenuEnabled { get; set; }

		public event EventHandler CaptionDoubleClick;
		public event EventHandler ItemDoubleClick;
		public event MouseEventHandler EdgeDrag;
		public event EventHandler<WindowMoveEventArgs> CaptionDrag;
		public event EventHandler<WindowMoveEventArgs> ItemDrag;
		public event MouseEventHandler ItemReorder;
		public event MouseButtonEventHandler CaptionUp;
		public event EventHandler Close;
		public event EventHandler Focused;
		public event MouseEventHandler EdgeDragStart;
		public event EventHandler<WindowMoveEventArgs> EdgeDragEnd;

		static WorkspaceImpl()
		{
			// Makes the control use the style keyed by WorkspaceImpl; that style's template must
			// supply the parts OnApplyTemplate looks up.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkspaceImpl), new FrameworkPropertyMetadata(typeof(WorkspaceImpl)));
		}

		public WorkspaceImpl(Engine engine)
		{
			this.Engine = engine;						
			this.SizeChanged += new SizeChangedEventHandler(WorkspaceImpl_SizeChanged);
			this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(WorkspaceImpl_IsVisibleChanged);
			this.IsContextMenuEnabled = true;
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The disposed flag turns repeated calls into no-ops. Only the disposing path detaches
		/// handlers and drops references; the other path just sets the flag.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				// Handlers are detached first, while the template part fields still hold the
				// elements to detach from.
				UnregisterEvent();
				this.captionLabel     = null;
				this.contextMenuButton = null;
				this.effectBorder     = null;
				this.Caption          = null;
				this.SelectedContent  = null;
				this.Items.Clear();
				this.ContextMenuImpl = null;
				this.automationPeer = null;
				this.overlayImage = null;
				this.Engine = null;
			}

			disposed = true;
		}
		#endregion

		/// <summary>
		/// 등록한 이벤트를 해제한다.
		/// </summary>
		private void UnregisterEvent()
		{
			if (this.captionLabel != null)
			{
				// Removing a newly built delegate works because delegate equality compares target
				// and method, so it matches the one added in OnApplyTemplate.
				this.captionLabel.MouseRightButtonUp -= new MouseButtonEventHandler(captionLabel_MouseRightButtonUp);
			}

			if (this.closeButton != null)
			{
				this.closeButton.Click -= new RoutedEventHandler(closeButton_Commanding);
			}
			
			if (this.effectBorder != null)
			{
				this.effectBorder.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(effectBorder_IsVisibleChanged);
			}
						
			this.SizeChanged -= new SizeChangedEventHandler(WorkspaceImpl_SizeChanged);
			this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(WorkspaceImpl_IsVisibleChanged);
			this.IsMouseCapturedChanged -= new DependencyPropertyChangedEventHandler(WorkspaceImpl_IsMouseCapturedChanged);

			// The events are released with the Dispose idiom, which also takes an event that has no
			// subscriber.
			this.CaptionDoubleClick.Dispose();
			this.ItemDoubleClick.Dispose();
			this.EdgeDrag.Dispose();
			this.CaptionDrag.Dispose();
			this.ItemDrag.Dispose();
			this.ItemReorder.Dispose();
			this.CaptionUp.Dispose();
			this.Close.Dispose();
			this.Focused.Dispose();
		}
		
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// The peer is created once and reused, so automation clients always get the same
			// instance.
			if (this.automationPeer == null)
			{
				this.automationPeer = new WorkspaceImplAutomationPeer(this);
			}

			return this.automationPeer;
		}
		#region overrides
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Each part is cast with as and used at once, so the template must provide
			// PART_Caption, PART_ContextMenu, PART_Close, Part_EffectBorder, PART_WorkspaceGrid
			// and PART_Tab of these types.
			this.captionLabel = this.GetTemplateChild("PART_Caption") as FrameworkElement;
			this.captionLabel.MouseRightButtonUp += new MouseButtonEventHandler(captionLabel_MouseRightButtonUp);

			this.contextMenuButton = this.GetTemplateChild("PART_ContextMenu") as ContextMenuButtonImpl;
			this.contextMenuButton.ToolTip = this.Engine.StringManager.GetString("IDS_TaskPaneMenu", false);
			// By default the menu opens under the context menu button; the right-click paths
			// switch it to open at the mouse.
			this.SetContextMenu(true);

			this.closeButton = this.GetTemplateChild("PART_Close") as Button;
			this.closeButton.ToolTip = this.Engine.StringManager.GetString("IDS_CloseTaskPane", false);
			this.closeButton.Click += new RoutedEventHandler(closeButton_Commanding);

			this.effectBorder = this.GetTemplateChild("Part_EffectBorder") as FrameworkElement;
			this.effectBorder.IsVisibleChanged += new DependencyPropertyChangedEventHandler(effectBorder_IsVisibleChanged);
			
			this.IsMouseCapturedChanged += new DependencyPropertyChangedEventHandler(WorkspaceImpl_IsMouseCapturedChanged);

			this.mainGrid = this.GetTemplateChild("PART_WorkspaceGrid") as Grid;

			// The overlay is built in code, collapsed and not hit-testable, and added to the grid;
			// EnableNativeViews fills it with a snapshot of the grid.
			this.overlayImage = new Image();
			this.overlayImage.Visibility = Visibility.Collapsed;
			this.overlayImage.IsHitTestVisible = false;
			this.mainGrid.Children.Add(this.overlayImage);

			this.partTab = this.GetTemplateChild("PART_Tab") as ArrangePanel;
			this.partTab.ParentControl = this;
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonDown(e);

			// Raised in the preview phase, so it fires for any left press inside the workspace,
			// even one a child handles.
			if (this.Focused != null)
			{
				this.Focused(this, e);
			}
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			if (e.LeftButton != MouseButtonState.Pressed)
			{
				this.Cursor = null;
				return;
			}		

			// Focus is taken when it lies outside; when a TextBox inside holds it, it is pulled
			// back to the workspace as well.
			if (this.IsKeyboardFocusWithin == false)
			{
				this.Focus();
			}
			else if (System.Windows.Input.Keyboard.FocusedElement is TextBox)
			{
				this.Focus();
			}

			// Converted to screen DIPs so it can be compared with the CoordinateUtil screen
			// rectangles used by GetCursor.
			Point   dipPoint   = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
			this.Cursor = GetCursor(dipPoint);

			// Only presses on the caption, an item or the resize strip go on; the chosen cursor
			// then tells the move and up handlers which drag is running.
			if (this.Cursor != Cursors.SizeWE && this.Cursor != Cursors.SizeAll)
			{
				return;
			}

			this.lastMousePoint = dipPoint;
			this.startCtrlRect = CoordinateUtil.GetScreenRect(this);

			if (e.ClickCount == 1)
			{
				if (this.hoverItemIndex != -1 && this.SelectedIndex != this.hoverItemIndex)
				{
					// The hovered tab becomes selected on the first click of a press, before
					// reordering starts.
					this.SelectedIndex = this.hoverItemIndex;
				}

				this.partTab.StartReordering(e);
				this.CaptureMouse();
				if (this.Cursor == Cursors.SizeWE)
				{
					this._EdgeDragStart(e);
				}
				// Set only after CaptureMouse, so the capture change itself does not trigger a
				// recapture.
				this.forcedCapturing = true;
			}
			else if (e.ClickCount == 2 &&  this.Cursor == Cursors.SizeAll)
			{
				// Because the first click has already selected the hovered item, a double-click on
				// an item reaches ItemDoubleClick; with no item hovered it goes to
				// CaptionDoubleClick.
				if (this.hoverItemIndex == -1 && this.CaptionDoubleClick != null)
				{
					this.CaptionDoubleClick(this, null);
				}
				else if (this.SelectedIndex == this.hoverItemIndex && this.ItemDoubleClick != null)
				{
					this.ItemDoubleClick(this, null);
				}

				this.forcedCapturing = false;
				this.ReleaseMouseCapture();
			}
		}

		protected override void OnPreviewMouseMove(
		  MouseEventArgs e)
		{
			base.OnPreviewMouseMove(e);
			Point
			  dipPoint =
				CoordinateUtil.GetScreenPoint(
					this,
				  e.GetPosition(this));

			// The cursor is recomputed only while idle, so a running drag keeps its cursor; the
			// effect border then shows whenever that cursor is SizeAll, and IsSelected reads that
			// state.
			if (this.IsMouseCaptured == false
			  && e.LeftButton != MouseButtonState.Pressed)
			{
				this.Cursor = this.GetCursor(dipPoint);
			}

			if ((this.effectBorder) != null)
			{
				if (this.Cursor == Cursors.SizeAll)
				{
					this.effectBorder.Visibility = Visibility.Visible;
				}
				else
				{
					this.effectBorder.Visibility = Visibility.Collapsed;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			Point dipPoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));

			// Without capture this is plain hovering; the captured branches below are chosen by
			// the cursor set on button-down.
			if (this.IsMouseCaptured == false)
			{
				if (e.LeftButton != MouseButtonState.Pressed)
				{
					this.Cursor = this.GetCursor(dipPoint);
				}
				return;
			}
			else if(this.ignoreEvent)
			{
				this.Cursor = Cursors.SizeAll;
				this.lastMousePoint = dipPoint;
				return;
			}
			else if (this.Cursor == Cursors.SizeWE && this.EdgeDrag != null)
			{
				if (this.isEdgeDragStarted)
				{
					this._EdgeDrag(dipPoint, e);
				}
			}
			else if (this.Cursor == Cursors.SizeAll)
			{
				// With a single tab, dragging it is treated as dragging the caption, so the whole
				// workspace moves.
				if (hoverItemIndex != -1 && Items.Count == 1)
				{
					hoverItemIndex = -1;
				}

				if (this.hoverItemIndex == -1 && this.CaptionDrag != null)
				{
					this.partTab.StopReordering();
					this.CaptionDrag(this, new WindowMoveEventArgs(this.lastMousePoint, e));
				}
				else if (this.hoverItemIndex != -1 && this.ItemDrag != null)
				{
					Point mousePosition = e.GetPosition(this); 
					// Leaving the control's bounds turns a reorder into ItemDrag. Clearing
					// hoverItemIndex afterwards sends later moves of the same drag to the
					// CaptionDrag branch.
					if (mousePosition.X < 0 || mousePosition.X > this.ActualWidth ||
						mousePosition.Y < 0 || mousePosition.Y > this.ActualHeight)
					{
						this.partTab.StopReordering();
						this.ItemDrag(this, new WindowMoveEventArgs(this.lastMousePoint, e));
						this.hoverItemIndex = -1;
					}
					else
					{
						int orderdValue = -1;
						if (e.LeftButton == MouseButtonState.Released)
						{
							this.partTab.StopReordering();
						}
						else
						{
							// DoReordering returns the new index or -1. ItemReorder is raised with
							// that index as its sender, and only when it differs from
							// SelectedIndex.
							orderdValue = this.partTab.DoReordering(e);
							if (orderdValue != -1 && this.SelectedIndex != orderdValue)
							{
								if (this.ItemReorder != null)
								{
									this.ItemReorder(orderdValue, e);
								}
							}
						}
					}
				}

				this.CheckToolTipClosed();
				// Updated after the events are raised, so each event gets the previous point as
				// its point.
				this.lastMousePoint = dipPoint;
			}
		}

		protected override void OnMouseLeftButtonUp(
		  MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			if (this.partTab != null)
			{
				this.partTab.StopReordering();
			}
			if (this.Cursor == Cursors.SizeAll && this.CaptionUp != null)
			{
				this.CaptionUp(this, e);
			}
			if (this.IsMouseCaptured)
			{
				// forcedCapturing is cleared before ReleaseMouseCapture below, or the
				// capture-changed handler would take capture back.
				this.forcedCapturing = false;
			}
			if (this.Cursor == Cursors.SizeWE && EdgeDrag != null)
			{
				// Receives the last recorded point, not the release position.
				this._EdgeDragEnd(this, this.lastMousePoint, e);
			}
			this.ReleaseMouseCapture();
		}

		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);

			if (this.Cursor == Cursors.SizeAll && this.hoverItemIndex != -1)
			{
				// A right-click on an item opens the menu at the mouse instead of under the
				// button.
				this.SetContextMenu(false);
				if (this.IsContextMenuEnabled)
				{
					this.contextMenuImpl.IsOpen = true;
				}
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			// Hover state is reset only when no drag holds capture.
			if (this.IsMouseCaptured == false && this.Cursor == Cursors.SizeAll)
			{
				this.partTab.StopReordering();
				this.Cursor = null;
				if (this.effectBorder != null)
				{
					this.effectBorder.Visibility = Visibility.Collapsed;
				}
			}
		}
		#endregion
		#region event handles

		/// <summary>
		/// Workspace의 Size가 변경될때 발생되는 이벤트 핸들러다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WorkspaceImpl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.CheckToolTipClosed();			
		}

		/// <summary>
		/// Workspace의 IsVisible이 변경될때 발생 되는 이벤트 핸들러다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WorkspaceImpl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			this.CheckToolTipClosed();
		}
		private void WorkspaceImpl_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// If capture is lost while forcedCapturing is true, it is taken back at once so the
			// drag keeps getting moves; the paths that end a drag clear the flag before they
			// release.
			if (Convert.ToBoolean(e.NewValue) == false)
			{
				if (this.forcedCapturing == true)
				{ 
					this.CaptureMouse();
				}
			}
		}

		/// <summary>
		/// 캡션 영역에서 MouseRightButton Up 이벤트 발생 시 발생될 이벤트 핸들러이다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void captionLabel_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.SetContextMenu(false);
			if (this.IsContextMenuEnabled)
			{
				this.contextMenuImpl.IsOpen = true;
			}
		}

		/// <summary>
		/// 닫기 버튼을 눌렀을때 발생하는 이벤트 핸들러다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void closeButton_Commanding(object sender, EventArgs e)
		{
			if (this.Close != null)
			{
				// Raised with the close button as sender and null arguments.
				this.Close(sender, null);
			}
		}

		/// <summary>
		/// 효과 보더가 표시될 때 발생하는 이벤트 핸들러다.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void effectBorder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.Floating == true)
			{
				return;
			}

			var panelImpl = this.Parent as WorkspacePanelImpl;
		}

		/// <summary>
		/// SelectedIndex Changed 이벤트 핸들러
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		private void SelectedIndexChanged(int oldValue, int newValue)
		{
			// Out-of-range indices are ignored for the old item. For the new one, an index outside
			// the items clears the caption, content and stretch: with 3 items, index 5 or -1 both
			// give an empty caption.
			if (oldValue > -1 && oldValue < this.Items.Count)
			{
				(this.Items[oldValue] as WorkspaceItemImpl).IsSelected = false;
			}

			if (newValue > -1 && newValue < this.Items.Count)
			{
				WorkspaceItemImpl item = this.Items[newValue] as WorkspaceItemImpl;
				item.IsSelected = true;
				this.Caption = item.Caption;
				this.SelectedContent = item.Content;
				this.IsStretched = item.IsStretched;
			}
			else
			{
				this.Caption = string.Empty;
				this.SelectedContent = null;
				this.IsStretched = false;
			}
		}
		#endregion

		/// <summary>
		/// KeyboardFocus가 편집하고 있는 WorkspaceItem의 TextBox에 있는 상태에서 다시 Workspace를 클릭하면
		/// Errortooltip이 표시가 될 수 있어서 추가 함.
		/// </summary>
		private void CheckToolTipClosed()
		{
			// Closes any open error tooltip of the SpinImpl or SpinComboImpl around the focused
			// editor; it runs on size, visibility and drag changes.
			if (System.Windows.Input.Keyboard.FocusedElement is EditImplBase)
			{
				SpinImpl spinImpl = Util.FindParent<SpinImpl>(System.Windows.Input.Keyboard.FocusedElement as DependencyObject);
				if (spinImpl != null && spinImpl.ErrorToolTip != null)
				{
					spinImpl.ErrorToolTip.IsOpen = false;
				}

				SpinComboImpl spinCombo = Util.FindParent<SpinComboImpl>(System.Windows.Input.Keyboard.FocusedElement as DependencyObject);
				if (spinCombo != null && spinCombo.ErrorToolTip != null)
				{
					spinCombo.ErrorToolTip.IsOpen = false;
				}
			}
		}

		private void _EdgeDrag(Point point, MouseEventArgs e)
		{
			// The first clamp keeps the resulting width within MinWidth and MaxWidth. When
			// left-docked, width 200, MaxWidth 300 and a move of +150 give 350, so delta becomes
			// 100. When docked to the right the edge is on the left, so a negative delta widens
			// the pane.
			this.delta = point.X - this.lastMousePoint.X;
			if (this.IsLeftDocking() == true)
			{
				if (this.ActualWidth + this.delta >= this.MaxWidth)
				{
					this.delta = this.MaxWidth - this.ActualWidth;
				}
				else if (this.ActualWidth + this.delta <= MinWidth)
				{
					this.delta = this.MinWidth - this.ActualWidth;
				}
			}
			else if (this.ActualWidth - this.delta >= this.MaxWidth)
			{
				this.delta = this.ActualWidth - this.MaxWidth;
			}
			else if (this.ActualWidth - this.delta <= MinWidth)
			{
				this.delta = this.ActualWidth - this.MinWidth;
			}
			
			if (this.IsLeftDocking() == true)
			{
				// Only the widening direction is capped: docked right with capacityDelta 30, a
				// delta of -40 becomes -30.
				if (this.delta > 0 && delta > this.capacityDelta)
				{
					this.delta = (double)this.capacityDelta;
				}
			}
			else if (this.delta < 0 && this.delta < -this.capacityDelta)
			{
				this.delta = -(double)this.capacityDelta;
			}

			// Invoked without a null check; its only caller in OnMouseMove has already checked
			// EdgeDrag.
			this.EdgeDrag(this, e);
		}

		private void _EdgeDragStart(MouseEventArgs e)
		{
			this.isEdgeDragStarted = true;
			this.delta = 0;
			this.EdgeDragStart(this, e);
		}

		private void _EdgeDragEnd(object sender, Point point, MouseEventArgs e)
		{
			// Raised before the reset, so subscribers still see this drag's delta and
			// capacityDelta.
			EdgeDragEnd(sender, new WindowMoveEventArgs(point, e));
			this.delta = 0;
			this.capacityDelta = 0;
			this.isEdgeDragStarted = false;
		}

		/// <summary>
		/// Index of the tab under the pointer as found by the last GetCursor call; -1 for the
		/// caption, the edge or nothing.
		/// </summary>
		private int hoverItemIndex = -1;
		/// <summary>
		/// 마우스 커서 모양을 반환한다.
		/// </summary>
		/// <param name="dipPoint">dip point 타입</param>
		/// <returns>Cursor 뷰 마우스 포인터 타입</returns>
		private Cursor GetCursor(Point dipPoint)
		{
			// Reset first, so every result other than an item hit leaves -1.
			this.hoverItemIndex = -1;

			// Any mode other than Normal turns off all drag and resize cursors.
			if (this.WorkspaceMode != WorkspaceMode.Normal)
			{
				return null;
			}

			if (this.captionLabel.IsMouseOver == true)
			{
				return Cursors.SizeAll;
			}

			for (int i = 0; i < this.Items.Count; i++)
			{
				WorkspaceItemImpl item = this.Items[i] as WorkspaceItemImpl;
				Point _itemPoint = CoordinateUtil.GetScreenPoint(item);
				// Bounds are half-open, so a point on the shared edge of two adjacent tabs counts
				// for the right-hand one only.
				if (_itemPoint.X <= dipPoint.X && dipPoint.X < _itemPoint.X + item.ActualWidth
				    && _itemPoint.Y <= dipPoint.Y && dipPoint.Y < _itemPoint.Y + item.ActualHeight)
				{
					this.hoverItemIndex = i;
					return Cursors.SizeAll;
				}
			}

			if (this.Floating == false)
			{
				var screenRect = CoordinateUtil.GetScreenRect(this);

				// The resize strip lies on the side away from the dock. Left-docked with Right 400
				// and a border of 1, X from 394 to 400 gives SizeWE.
				if (this.IsLeftDocking() == true)
				{
					if (screenRect.Right >= dipPoint.X
					   && screenRect.Right - BorderThickness.Right - s_EdgetSize <= dipPoint.X)
					{
						return Cursors.SizeWE;
					}
				}
				else
				{
					if (screenRect.Left <= dipPoint.X && screenRect.Left + this.BorderThickness.Left + s_EdgetSize >= dipPoint.X)
					{
						return Cursors.SizeWE;
					}
				}
			}
			return null;
		}

		public bool IsLeftDocking()
		{
			// Left docking means docked on the visual left: Dock.Left in left-to-right layout or
			// Dock.Right mirrored by right-to-left. Every other combination, Top and Bottom
			// included, gives false.
			if (this.Dock == Dock.Left && FlowDirection == FlowDirection.LeftToRight
				|| this.Dock == Dock.Right && FlowDirection == FlowDirection.RightToLeft)
			{
				return true;
			}
			else if (this.Dock == Dock.Left && this.FlowDirection == FlowDirection.RightToLeft
					|| this.Dock == Dock.Right && this.FlowDirection == FlowDirection.LeftToRight)
			{
				return false;
			}
			return false;
		}

		public void SetCaptureMouse(bool isMouseCaptured)
		{
			// ignoreEvent wraps only the CaptureMouse call. forcedCapturing is set afterwards, and
			// it is cleared before release so the capture-changed handler does not take capture
			// back.
			if (isMouseCaptured)
			{
				this.ignoreEvent = true;
				this.CaptureMouse();
				this.ignoreEvent = false;
				this.forcedCapturing = true;
			}
			else
			{
				this.forcedCapturing = false;
				this.ReleaseMouseCapture();
			}
		}

		/// <summary>
		/// 마우스 커서의 위치를 변경하는 함수이다.
		/// </summary>
		/// <param name="isMoveCursor"></param>
		public void MoveCursorPos(bool isMoveCursor)
		{
			Point dipPoint = new Point();
			// The target is the caption centre, or else a point on the pane's frame: for a
			// floating pane, a bottom corner chosen by flow direction; for a docked pane, 2 DIPs
			// inside the docked-side border and 32 DIPs above the vertical middle.
			if (isMoveCursor == true)
			{
				var rectCaption = CoordinateUtil.GetScreenRect(this.captionLabel);
				dipPoint.Offset(rectCaption.Left + rectCaption.Width / 2, rectCaption.Top + rectCaption.Height / 2);
			}
			else
			{
				var rect = CoordinateUtil.GetScreenRect(this);
				if (this.Floating == true)
				{
					if (this.FlowDirection == FlowDirection.LeftToRight)
					{
						dipPoint.Offset(rect.Right, rect.Bottom);
					}
					else if (this.FlowDirection == FlowDirection.RightToLeft)
					{
						dipPoint.Offset(rect.Left, rect.Bottom);
					}
				}
				else
				{
					if (IsLeftDocking() == true)
					{
						dipPoint.Offset(rect.Right - this.BorderThickness.Right - 2, rect.Top + (rect.Height / 2) - 32);
					}
					else
					{
						dipPoint.Offset(rect.Left + this.BorderThickness.Left + 2, rect.Top + (rect.Height / 2) - 32);
					}
				}
			}
			
			// SetCursorPos takes physical pixels, so the DIP point is converted and then truncated
			// to integers.
			Point pixelPoint = CoordinateUtil.DipPointToPixelPoint(dipPoint);
			NativeMethods.SetCursorPos((int)pixelPoint.X, (int)pixelPoint.Y);
		}

		/// <summary>
		/// ContextMenu의 표시 위치를 버튼 아래 또는 마우스 위치로 설정하는 함수다.
		/// </summary>
		public void SetContextMenu(bool isButtonPopup)
		{
			// Without a menu, nothing changes.
			if (this.contextMenuImpl == null)
			{
				return;
			}
			
			if (isButtonPopup)
			{
				this.contextMenuButton.ContextMenuImpl = this.contextMenuImpl;
				this.contextMenuImpl.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				this.contextMenuImpl.PlacementTarget = this.contextMenuButton;
			}
			else
			{
				this.contextMenuButton.ContextMenuImpl = null;
				this.contextMenuImpl.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
				this.contextMenuImpl.PlacementTarget = null;
			}
		}

		/// <summary>
		/// Workspace 선택되었는지 여부를 반환한다.
		/// </summary>
		/// <returns></returns>
		public bool IsSelected()
		{						
			// Selection here means the effect border is visible, which OnPreviewMouseMove turns on
			// while the cursor is SizeAll.
			if (this.effectBorder != null && effectBorder.Visibility == Visibility.Visible)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// WorkspaceItem을 추가한다.
		/// </summary>
		/// <param name="item"></param>
		public void Add(FrameworkElement item)
		{
			this.Items.Add(item);
		}

		/// <summary>
		/// WorkspaceItem을 특정 index에 추가한다.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		public void Insert(int index, FrameworkElement item)
		{
			this.Items.Insert(index, item);
		}

		/// <summary>
		/// WorkspaceItem을 제거한다.
		/// </summary>
		/// <param name="item"></param>
		public void Remove(FrameworkElement item)
		{
			this.Items.Remove(item);
		}

		/// <summary>
		/// Enable native view not visible => visible
		/// </summary>
		public void EnableNativeViews(bool enable)
		{
			if (this.mainGrid == null)
				return;

			if (!enable)
			{
				foreach (FrameworkElement element in this.mainGrid.Children)
				{
					// The overlay is itself a grid child and gets collapsed too, which is why it
					// is shown again after the snapshot is taken.
					element.Visibility = Visibility.Collapsed;
				}
				this.overlayImage.Source = Util.CaptureMainGrid(this.mainGrid);
				this.overlayImage.Visibility = Visibility.Visible;
			}
			else
			{
				foreach (FrameworkElement element in this.mainGrid.Children)
				{
					// The effect border stays hidden when re-enabling; the overlay is made visible
					// by the loop and collapsed again just after it.
					if (element == (this.GetTemplateChild("Part_EffectBorder") as FrameworkElement))
						element.Visibility = Visibility.Collapsed;
					else
						element.Visibility = Visibility.Visible;
				}

				this.overlayImage.Visibility = Visibility.Collapsed;

			}
		}

		public void SetButtonsVisibility(Visibility visibility)
		{
			if (this.contextMenuButton != null)
			{
				this.contextMenuButton.Visibility = visibility;
			}
			if (this.closeButton != null)
			{
				this.closeButton.Visibility = visibility;
			}
		}

		public void SetSelectedItem(WorkspaceItemImpl item)
		{
			// IndexOf returns -1 for an item that is not present, which clears the selection.
			this.SelectedIndex = this.Items.IndexOf(item);
		}
	}
}
