/*
 * Implements a WPF ListBox-based list whose template supplies a root border, a ScrollImpl and an
 * inner panel. That panel is either a VirtualizingWrapPanelImpl or a plain ItemsPresenter, chosen
 * once in OnApplyTemplate from IsWrap, IsFixColCount and ColCount. MeasureOverride sizes the
 * control from that panel, the item count, ColCount and RowCount under the current MeasureMode.
 * Mouse, keyboard and selection handlers shape the selection, including a SelectionModeNone mode
 * built on WPF's Multiple mode, and pass it on as Commanding, ItemClick, ItemKeyDown,
 * ItemDoubleClick and context-menu events. Items are Data objects whose PropertyChanged is hooked
 * so IsChecked changes surface as CheckStateChanged, and an optional drag-and-drop path reorders a
 * DataSource ItemsSource.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Binding = System.Windows.Data.Binding;
using Cursors = System.Windows.Input.Cursors;
using FrameworkElement = System.Windows.FrameworkElement;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Border = System.Windows.Controls.Border;
using RepeatButton = System.Windows.Controls.Primitives.RepeatButton;

namespace Talretec.Controls.Native
{
	/// <summary>
	/// These template parts are looked up in OnApplyTemplate. PART_ScrollViewer is used there
	/// without a null check. PART_InnerPanel is cast to ItemsPresenter or VirtualizingWrapPanelImpl
	/// depending on IsUseStackPanel, so the template must supply the matching type.
	/// </summary>
	[TemplatePart(Name = "PART_Root", Type = typeof(Border))]
	[TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollImpl))]
	[TemplatePart(Name = "PART_InnerPanel", Type = typeof(VirtualizingWrapPanelImpl))]
	[StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ListBoxItem))]
	public sealed class ListImpl : ListBox, IDisposable, IEventLocker, IMeasureSupportable, IAutomationPeerImpl
	{
		#region | enum |
		enum RadiusDirection
		{
			Left,
			Right,
			Top,
			Bottom,
		}
		#endregion

		#region | 멤버 변수 |
		/// <summary>
		/// These launcher parts are looked up only when ContainerType is Launcher, and only the add
		/// button gets a handler.
		/// </summary>
		private RepeatButton leftButton = null;
		private RepeatButton rightButton = null;
		private System.Windows.Controls.Button onlineTemplate = null;
		/// <summary>
		/// MeasureOverride adds this border's thickness and margin to the wrap-panel size, and
		/// dereferences it on that path without a null check.
		/// </summary>
		private Border partRoot = null;
		private ScrollImpl partScrollViewer = null;
		/// <summary>
		/// Each template application sets at most one of these two fields: the wrap panel when
		/// IsUseStackPanel is false, the presenter otherwise. Many getters and MeasureOverride
		/// branch on which one is non-null, and both null means the template gave no usable panel.
		/// </summary>
		private VirtualizingWrapPanelImpl partInnerWrapPanel = null;
		private ItemsPresenter partStackPanel = null;
		/// <summary>
		/// This is the mode that callers see through the new SelectionMode property. It may hold
		/// SelectionModeNone, which is never passed to base.SelectionMode.
		/// </summary>
		private SelectionMode internalSelectionMode;
		/// <summary>
		/// The list's own "None" mode, which WPF's SelectionMode lacks: the base ListBox runs in
		/// Multiple mode and the list trims the selection back to one item (see SelectionMode). It is
		/// kept as a value outside the WPF enum and never handed to the base class.
		/// </summary>
		public const SelectionMode SelectionModeNone = (SelectionMode)(-1);
		/// <summary>
		/// Holds IsVirtual until a wrap panel exists; OnApplyTemplate copies it to the panel.
		/// </summary>
		private bool isVirtual = false;
		/// <summary>
		/// Set on any preview mouse press and cleared on button release or on a move with no button
		/// held. OnCommanding reads it to tell mouse-driven selection changes, which raise
		/// ItemClick, from keyboard or code changes. The button-up handlers use it to ignore
		/// releases whose press they never saw.
		/// </summary>
		private bool isMouseButtonDown = false;

		/// <summary>
		/// When true, a right-click on an item selects it, but only if the press was seen and
		/// exactly one item is selected at that moment.
		/// </summary>
		public bool isAllowSelectionWithRightButton = false;
		/// <summary>
		/// Null and 0 both make CalcRowCountForMeasure derive the row count from the items and the
		/// available height.
		/// </summary>
		private int? rowCount = null;
        #endregion
        #region | 속성 |
		/// <summary>
		/// A ColCount of 0 makes the wrap-panel measure fit as many columns as the width allows;
		/// any other value is used as is. IsSupportDefaultWidth reports true only when ColCount is
		/// non-zero.
		/// </summary>
		public static readonly DependencyProperty ColCountProperty = DependencyProperty.Register("ColCount", typeof(int), typeof(ListImpl), new PropertyMetadata(0));
		public static readonly DependencyProperty IsFixColCountProperty = DependencyProperty.Register("IsFixColCount", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));

		public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(Talretec.Controls.ContainerType), typeof(ListImpl), new PropertyMetadata(Talretec.Controls.ContainerType.None));
		public static readonly DependencyProperty ListItemStyleProperty = DependencyProperty.Register("ListItemStyle", typeof(Talretec.Controls.Widgets.ListItemStyle), typeof(ListImpl), new PropertyMetadata(Talretec.Controls.Widgets.ListItemStyle.BottomText));
		public static readonly DependencyProperty ItemSizeStyleProperty = DependencyProperty.Register("ItemSizeStyle", typeof(Talretec.Controls.Widgets.ItemSizeStyle), typeof(ListImpl), new PropertyMetadata(Talretec.Controls.Widgets.ItemSizeStyle.Small));
		public static readonly DependencyProperty ItemBorderVisibilityProperty = DependencyProperty.Register("ItemBorderVisibility", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));
		/// <summary>
		/// These defaults suit wrapping lists; for a non-wrapping stack presenter, OnApplyTemplate
		/// overwrites both so the list scrolls horizontally.
		/// </summary>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ListImpl), new PropertyMetadata(ScrollBarVisibility.Auto));
		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ListImpl), new PropertyMetadata(ScrollBarVisibility.Disabled));
		public static readonly DependencyProperty ToolTipVisibilityProperty = DependencyProperty.Register("ToolTipVisibility", typeof(bool), typeof(ListImpl), new PropertyMetadata(true));
		public static readonly DependencyProperty NoListTextProperty = DependencyProperty.Register("NoListText", typeof(String), typeof(ListImpl), new PropertyMetadata((PropertyChangedCallback)null));
		public static readonly DependencyProperty IsStretchImageProperty = DependencyProperty.Register("IsStretchImage", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));
		/// <summary>
		/// Holds IsDelayRender until a wrap panel exists; OnApplyTemplate copies it to the panel.
		/// </summary>
		private bool isDelayRender = false;
		public static readonly DependencyProperty ChangeSelectAsFocusProperty = DependencyProperty.Register("ChangeSelectAsFocus", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));
		public static readonly DependencyProperty IsWrapProperty = DependencyProperty.Register("IsWrap", typeof(bool), typeof(ListImpl), new PropertyMetadata(true));
		private Border partExpander = null;
        public static readonly DependencyProperty IsForcedVirtualProperty = DependencyProperty.Register("IsForcedVirtual", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));
        public static readonly DependencyProperty ItemBackgroundProperty = DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(ListImpl), new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty HasAddButtonProperty = DependencyProperty.Register("HasAddButton", typeof(bool), typeof(ListImpl), new PropertyMetadata(false));

        private bool disposed;

        /// <summary>
        /// Raised from OnCommanding for selection changes that ListImpl_SelectionChanged lets
        /// through in SelectionModeNone, Multiple and Extended modes.
        /// </summary>
        public event EventHandler<SelectionChangedEventArgs> Commanding;
		/// <summary>
		/// Context Menu가 열리면 호출 됩니다.
		/// 이 이벤트에서 Context Menu가 어떤 ItemData에서 열린 것인지 조사해야 합니다.
		/// </summary>
		public event EventHandler<EventArgs> ExecuteContextMenu;
		/// <summary>
		/// Item의 체크여부를 리스트 컨트롤 외부에서 바꿀 경우 이 이벤트로 해야 안정적으로 뷰가 갱신할 수 있음.
		/// </summary>
		public event ItemEventHandler<int> CheckStateChanged;
		public event System.EventHandler ItemClick;
		public event MouseButtonEventHandler ItemDoubleClick;
		public event KeyEventHandler ItemKeyDown;
        public event EventHandler AddButtonClick;

        public string Caption { get; set; }
		/// <summary>
		/// Null until OnApplyTemplate runs and again after Dispose.
		/// </summary>
		public ScrollImpl ScrollViewer { get { return this.partScrollViewer; } }
		public ItemsPresenter StackPanel { get { return this.partStackPanel; } }
		/// <summary>
		/// Supplies skin values and localized strings. The scroll-bar size helpers fall back to
		/// fixed sizes when it is null, but the Launcher branch of OnApplyTemplate uses it without
		/// a check.
		/// </summary>
		private Engine Engine { get; set; }
		public bool IsIgnoreCaseFilteringText { get; set; }
		/// <summary>
		/// Write-only: each assignment replaces Items.Filter with a new predicate that captures the
		/// text. An empty or null text keeps every item. Otherwise only Data items whose Caption,
		/// after RemoveBoldBrackets, contains the text are kept; non-Data items and null captions
		/// are dropped. IsIgnoreCaseFilteringText is read each time the predicate runs, not when
		/// the text is set, so changing it alone takes effect only on the next filter refresh.
		/// </summary>
		public string FilteringText
		{
			set
			{
				this.Items.Filter = new Predicate<object>(
					obj =>
					 {
						 if (String.IsNullOrEmpty(value)) { return true; } // 필터가 비어있으면 그대로 전부 출력

						 if (obj is Talretec.Controls.Data)
						 {
							 var d = FormattedTextBlock.RemoveBoldBrackets(((Talretec.Controls.Data)obj).Caption);

							 if (d != null)
							 {
								 // Ignore-case mode lowers both strings before the substring test.
								 // For example, the text "ab" matches the caption "xABy" only in
								 // this mode.
								 return IsIgnoreCaseFilteringText ? 
											d.ToLower().Contains(value.ToLower()) : 
											d.Contains(value);
							 }
						 }

						 return false;
					 }
				);
			}
		}
		/// <summary>
		/// Hides ListBox.SelectionMode so callers can use SelectionModeNone; the getter returns the
		/// stored mode, not the base one.
		/// </summary>
		public new SelectionMode SelectionMode
		{
			get { return this.internalSelectionMode; }
			set
			{
				this.internalSelectionMode = value;
				// With SelectionModeNone the base ListBox runs in Multiple mode, and this control
				// trims SelectedItems back to one item in ListImpl_SelectionChanged. Callers only
				// ever see internalSelectionMode.
				base.SelectionMode = this.internalSelectionMode == SelectionModeNone ? SelectionMode.Multiple : internalSelectionMode;
			}
		}
		/// <summary>
		/// The getter prefers the wrap panel's own flag. With the stack presenter it reports true
		/// once there are 100 or more items; otherwise it returns the stored value. The setter
		/// stores the value and forwards it only to a wrap panel, so it has no effect on the stack
		/// presenter.
		/// </summary>
		public bool IsVirtual
		{
			get
			{
				if(this.partInnerWrapPanel != null)
				{
					return this.partInnerWrapPanel.IsVirtual;
				}
				else if(this.partStackPanel != null && this.Items != null && 100 <= this.Items.Count)
				{
                    return true;
				}

				return this.isVirtual;
			}
			set
			{
				this.isVirtual = value;
				if(this.partInnerWrapPanel != null)
				{
					this.partInnerWrapPanel.IsVirtual = value;
				}
			}
		}
		/// <summary>
		/// 컨트롤이 가질 아이템을 균일하게 표현하기 위해 기본 Size로 강제하기 위해 사용하는 프로퍼티
		/// </summary>
		public Size? ItemSize { get; set; }
		/// <summary>
		/// WrapPanel을 사용중인 경우라면 VirtualizingWrapPanel가 가진 ItemSize를 반환
		/// </summary>
		public Size ActualItemSize
		{
			get
			{
				if(this.partInnerWrapPanel != null)
				{
					return this.partInnerWrapPanel.ItemSize;
				}

				return Size.Empty;
			}
		}
		/// <summary>
		/// 컨트롤이 가질 height를 item height 단위로 보여주기 위한 base height.
		/// 0을 입력할 경우 최대치를 출력.        
		/// </summary>
		public int? RowCount
		{
			get { return this.rowCount; }
			// Layout is invalidated only when the value actually changes. InvalidateMeasure only
			// queues a later measure pass, so assigning the field afterwards still lets that pass
			// see the new value.
			set
			{
				if (rowCount != value)
				{
					if (this.partStackPanel != null)
					{
						this.partStackPanel.InvalidateMeasure();
					}

					this.InvalidateMeasure();
				}

				this.rowCount = value;

			}
		}
		public int ColCount
		{
			get { return (int)GetValue(ColCountProperty); }
			set { SetValue(ColCountProperty, value); }
		}
		/// <summary>
		/// 0 when there is no wrap panel; ScrollToSelectedItem then skips its row calculation.
		/// </summary>
		public int CurrentColCount
		{
			get
			{
				if(this.partInnerWrapPanel != null)
				{
					return this.partInnerWrapPanel.CurrentColCount;
				}

				return 0;
			}
		}
		/// <summary>
		/// 스크롤바가 가리키는 Position에 해당하는 아이템 인덱스
		/// </summary>
		public int ViewportStartIndex
		{
			// With pixel scrolling (CanContentScroll false), the vertical offset is divided by the
			// height of the selected item's container; offset 120 with 30-pixel items gives 4. If
			// nothing is selected or the container is not realized, the result is 0. With item
			// scrolling the offset already counts items and is truncated. Without the stack
			// presenter the result is 0.
			get
			{
				if(this.partStackPanel != null && this.ScrollViewer != null && ScrollViewer.CanContentScroll == false)
				{
					var item = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as ListBoxItem;
					if(item != null)
					{
						return (int)(ScrollViewer.VerticalOffset / item.ActualHeight);
					}
				}
				else if(this.partStackPanel != null && this.ScrollViewer != null)
				{
					return (int)ScrollViewer.VerticalOffset;
				}

				return 0;
			}
		}
		/// <summary>
		/// 리스트박스의 반응영역, ScrollViewer.ViewportHeight 단위를 item height를 나눈 아이템 갯수
		/// </summary>
		public int ViewportHeight
		{
			// Follows the same rules as ViewportStartIndex, applied to ViewportHeight: 150 pixels
			// with 30-pixel items gives 5. Only the stack presenter case yields non-zero.
			get
			{
				if(this.partStackPanel != null && this.ScrollViewer != null && ScrollViewer.CanContentScroll == false)
				{
					var item = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as ListBoxItem;
					if(item != null)
					{
						return (int)(ScrollViewer.ViewportHeight / item.ActualHeight);
					}
				}
				else if(this.partStackPanel != null && this.ScrollViewer != null)
				{
					return (int)ScrollViewer.ViewportHeight;
				}

				return 0;
			}
		}
		public bool IsFixColCount
		{
			get { return (bool)GetValue(IsFixColCountProperty); }
			set { SetValue(IsFixColCountProperty, value); }
		}
		/// <summary>
		/// 리스트의 아이템이 컨트롤 가로길이보다 작을 때 어디로 정렬할지 결정
		/// </summary>
		public ItemsAlignType ItemsAlign { get; set; }
		/// <summary>
		/// Index of the item an action targets. It is set from the right-click hit test, from a
		/// newly selected item in the Translation style, and from the single changed item in
		/// Multiple mode. -1 means none and blocks the context-menu paths.
		/// </summary>
		public int ExecuteIndex { get; set; }
		/// <summary>
		/// ListItemStyle이 None일 경우 자동으로 임시 변수에 -1을 대입해, IsSelected를 동기화 시켜줍니다.
		/// </summary>
		public new int SelectedIndex
		{
			get { return base.SelectedIndex; }
			// The base ListBox ignores an assignment of the index that is already selected. Here a
			// SelectionChangedEvent is raised by hand instead, listing that item as added and
			// nothing removed. This makes ListImpl_SelectionChanged and Commanding run again, as
			// when the current item is clicked again in SelectionModeNone. Any other value,
			// including -1, goes to the base property.
			set
			{
				if (value != -1 && base.SelectedIndex == value)
				{
					var removed = new List<Talretec.Controls.Data>();
					var added = new List<Talretec.Controls.Data>();
					added.Add(this.Items[value] as Talretec.Controls.Data);

					var args = new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added);
					this.RaiseEvent(args);
				}
				else
				{
					base.SelectedIndex = value;
				}
			}
		}
		public Talretec.Controls.ContainerType ContainerType
		{
			get { return (Talretec.Controls.ContainerType)GetValue(ContainerTypeProperty); }
			set { SetValue(ContainerTypeProperty, value); }
		}
		public Talretec.Controls.Widgets.ListItemStyle ListItemStyle
		{
			get { return (Talretec.Controls.Widgets.ListItemStyle)GetValue(ListItemStyleProperty); }
			set { SetValue(ListItemStyleProperty, value); }
		}
		public Talretec.Controls.Widgets.ItemSizeStyle ItemSizeStyle
		{
			get { return (Talretec.Controls.Widgets.ItemSizeStyle)GetValue(ItemSizeStyleProperty); }
			set { SetValue(ItemSizeStyleProperty, value); }
		}
		public bool ItemBorderVisibility
		{
			get { return (bool)GetValue(ItemBorderVisibilityProperty); }
			set { SetValue(ItemBorderVisibilityProperty, value); }
		}
		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
			set { SetValue(VerticalScrollBarVisibilityProperty, value); }
		}
		public ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
			set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
		}
		public bool ToolTipVisibility
		{
			get { return (bool)GetValue(ToolTipVisibilityProperty); }
			set { SetValue(ToolTipVisibilityProperty, value); }
		}
		public double DefaultWidth { get; set; }
		public double? DefaultHeight { private get; set; }
		public string NoListText
		{
			get { return (string)GetValue(NoListTextProperty); }
			set { SetValue(NoListTextProperty, value); }
		}
		public bool IsStretchImage
		{
			get { return (bool)GetValue(IsStretchImageProperty); }
			set { SetValue(IsStretchImageProperty, value); }
		}
		public bool IsDelayRender
		{
			// The wrap panel's flag wins; with the stack presenter the result is always false.
			// Before a template is applied, the stored value is returned.
			get
			{
				if(this.partInnerWrapPanel != null)
				{
					return this.partInnerWrapPanel.IsDelayRender;
				}
				else if(this.partStackPanel != null)
				{
					return false;
				}
				return this.isDelayRender;
			}
			set
			{
				this.isDelayRender = value;
				if(this.partInnerWrapPanel != null)
				{
					this.partInnerWrapPanel.IsDelayRender = value;
				}
			}
		}
		public bool ChangeSelectAsFocus
		{
			get { return (bool)GetValue(ChangeSelectAsFocusProperty); }
			set { SetValue(ChangeSelectAsFocusProperty, value); }
		}
		public HorizontalAlignment IconOnlyImageHorizAlign { get; set; }
		public bool IsWrap
		{
			get { return (bool)GetValue(IsWrapProperty); }
			set { SetValue(IsWrapProperty, value); }
		}
		/// <summary>
		/// False only when IsWrap is set and the columns are not pinned to exactly one. IsWrap true
		/// with IsFixColCount false, or with ColCount 3, uses the wrap panel. IsWrap false, or
		/// IsWrap true with IsFixColCount true and ColCount 1, uses the stack presenter. It is read
		/// only in OnApplyTemplate, so later changes take effect only when the template is applied
		/// again.
		/// </summary>
		private bool IsUseStackPanel
		{
			get
			{
				if(IsWrap && (!IsFixColCount || ColCount != 1))
				{
					return false;
				}
				
				return true;
			}
		}
		public Stretch LauncherImageStretch { private get; set; }
		public bool IsForcedVirtual
		{
			get { return (bool)GetValue(IsForcedVirtualProperty); }
			set { SetValue(IsForcedVirtualProperty, value); }
		}
		public SolidColorBrush ItemBackground
		{
			get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
			set { SetValue(ItemBackgroundProperty, value); }
		}
		public bool HasAddButton
		{
			get { return (bool)GetValue(HasAddButtonProperty); }
			set { SetValue(HasAddButtonProperty, value); }
		}
		/// <summary>
		/// Read in OnApplyTemplate to hook the drag handlers and again in UnregisterEvent to unhook
		/// them. The two only match if the value does not change in between.
		/// </summary>
		public bool UseDragDrop { get; set; }
		#endregion
		#region | 생성자 |
		/// <summary>
		/// The class handlers are registered for every ListBoxItem in the process, not only this
		/// control's items. Both handlers look up the owning ItemsControl and ignore items that do
		/// not belong to a ListImpl. Directional keyboard navigation is set to cycle within the
		/// control.
		/// </summary>
		static ListImpl()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ListImpl), new FrameworkPropertyMetadata(typeof(ListImpl)));
			EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.KeyDownEvent, new KeyEventHandler(ListBoxItem_ItemKeyDown));
			EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.MouseDoubleClickEvent, new MouseButtonEventHandler(ListBoxItem_MouseDoubleClick));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(ListImpl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Cycle));
		}
		/// <summary>
		/// Source index of the current drag in the DataSource; -1 means no drag is pending, and
		/// ListImpl_Drop then ignores the drop.
		/// </summary>
		private int indexDrag = -1;
		/// <summary>
		/// Items whose PropertyChanged is hooked. A Reset change carries no old items, so this list
		/// is what lets OnItemsChanged unhook items that are gone.
		/// </summary>
		private readonly List<Data> hookedItems = new List<Data>();
		public ListImpl(Engine engine)
		{
			this.Engine = engine;

			// Goes through the new SelectionMode property so internalSelectionMode and
			// base.SelectionMode start out consistent.
			SelectionMode = SelectionMode.Single;

			this.IconOnlyImageHorizAlign = HorizontalAlignment.Center;
			this.LauncherImageStretch = Stretch.Uniform;

			this.Loaded += new RoutedEventHandler(ListImpl_Loaded);
			this.SelectionChanged += new SelectionChangedEventHandler(ListImpl_SelectionChanged);

			// The scroll viewer is not found until OnApplyTemplate, so this call returns at once;
			// Loaded and a MeasureMode of Completed repeat it later.
			this.ScrollToSelectedItem();
			this.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;


		}
		/// <summary>
		/// Runs when the generator finishes producing containers while the list itself, not an
		/// item, has keyboard focus. Focus then moves into the selected item's container, so
		/// keyboard navigation continues from the selection after regeneration.
		/// </summary>
		void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
		{
			if (this.IsKeyboardFocused && this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				if (this.SelectedItem != null)
				{
					var item = this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as ListBoxItem;
					if (item != null)
					{
						item.Focus();
					}
				}
			}
		}
		#endregion

		public void Dispose()
		{
			// IDisposable 인터페이스의 Dispose() 메서드는 이 메서드를 명시적으로 호출하거나,
			// using 문 (Visual Basic 에서는 Using)에 의해 호출됩니다.
			// 이제 리소스를 정상적으로 관리 해제 해야하는지에 대하여
			// false 를 준 다음, 매개자 disposing 에 true를 주어 Dispose(true)를 호출합니다.
			this.Dispose(true);
		}
		/// <summary>
		/// Runs once; later calls return immediately because of the disposed flag. Event handlers
		/// are unhooked first, while the parts they are attached to are still referenced. Then the
		/// wrap panel, automation peer and scroll viewer are disposed, and the other references and
		/// nullable settings are cleared.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// 이미 리소스가 정리되어있는지 먼저 확인하여 각 리소스를 중복해서 정리 해제 하지 않도록합니다.
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				// 인스턴스가 소멸될때 이벤트 핸들러 삭제
				UnregisterEvent();
				
				// 관리할 리소스를 여기에서 정리함.
				// 예를 들어 Dispose 를 지원하는 다른 인스턴스를 사용하는 경우라면,
				// 그들을 여기에서 Dispose 시키면 될 것입니다.
				if(this.Engine != null)
				{
					this.Engine = null;
				}

				if (partRoot != null)
				{
					partRoot = null;
				}

				if(this.partInnerWrapPanel != null)
				{
					this.partInnerWrapPanel.Dispose();
					this.partInnerWrapPanel = null;
				}
				
				if (this.partStackPanel != null)
				{
					this.partStackPanel = null;
				}

				if (ItemSize != null)
				{
					ItemSize = null;
				}

				if (rowCount != null)
				{
					rowCount = null;
				}

				if (DefaultHeight != null)
				{
					DefaultHeight = null;
				}

				if (NoListText != null)
				{
					NoListText = null;
				}

				if (partExpander != null)
				{
					partExpander = null;
				}
				if (this.automationPeer != null)
				{
					this.automationPeer.Dispose();
					this.automationPeer = null;
				}
				if (this.partScrollViewer != null)
				{
					this.partScrollViewer.Dispose();
					this.partScrollViewer = null;
				}
				if(this.leftButton != null)
				{
					this.leftButton = null;
				}
				if(this.rightButton != null)
				{
					this.rightButton = null;
				}
				if(this.onlineTemplate != null)
				{
					this.onlineTemplate = null;
				}
			}

			this.disposed = true;

		}
		/// <summary>
		/// Removing a handler with a new delegate instance works because delegates compare by
		/// target and method. ContextMenu, expander and launcher handlers are removed only if those
		/// objects are still referenced. Drag handlers are removed only if UseDragDrop is still
		/// true.
		/// </summary>
		private void UnregisterEvent()
		{
			// Control UI 이벤트
			this.Loaded -= new RoutedEventHandler(ListImpl_Loaded);
			this.SelectionChanged -= new SelectionChangedEventHandler(ListImpl_SelectionChanged);
			if(this.partScrollViewer != null)
			{
				this.partScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(partScrollViewer_ScrollChanged);
			}

			// ContextMenu
			if (this.ContextMenu != null)
			{
				this.ContextMenu.Opened -= new RoutedEventHandler(ContextMenu_Opened);
				this.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
			}

			if (partExpander != null)
			{
				partExpander.MouseEnter -= new MouseEventHandler(partExpander_MouseEnter);
				partExpander.MouseLeave -= new MouseEventHandler(partExpander_MouseLeave);
				partExpander.MouseLeftButtonDown -= new MouseButtonEventHandler(partExpander_MouseLeftButtonDown);
				partExpander.MouseLeftButtonUp -= new MouseButtonEventHandler(partExpander_MouseLeftButtonUp);
			}

			// Drag & Drop Event
			if (this.UseDragDrop)
			{
				this.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(ListImpl_PreviewMouseLeftButtonDown);
				this.PreviewMouseMove -= new MouseEventHandler(ListImpl_PreviewMouseMove);
				this.Drop -= new DragEventHandler(ListImpl_Drop);
			}

			// Launcher Button Event
			if(this.onlineTemplate != null)
			{
				this.onlineTemplate.Click -= new RoutedEventHandler(OnlineTemplate_Click);
			}

			// Unhooks PropertyChanged from the items currently in Items.
			this.ResetItemsSourceEvent();

			// ViewModel.Event
			this.Commanding.Dispose();
			this.ExecuteContextMenu.Dispose();
			this.CheckStateChanged.Dispose();
			this.ItemClick.Dispose();
			this.ItemDoubleClick.Dispose();
			this.ItemKeyDown.Dispose();
			this.AddButtonClick.Dispose();
		}
		/// <summary>
		/// 리스트컨트롤의 각 아이템 항목이 갖는 이벤트 핸들러 해제
		/// </summary>
		public void ResetItemsSourceEvent()
		{
			// The loop casts each item to Data, so Items may hold only Data or null; nulls are
			// skipped. hookedItems is left unchanged here.
			foreach (Data t in this.Items)
			{
				if (t == null)
				{
					continue;
				}

				t.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
			}
		}
		#region |  IEvnetLocker 멤버  |
		/// <summary>
		/// While true, ListImpl_SelectionChanged skips its per-mode handling and commanding, and
		/// OnCheckValid raises nothing.
		/// </summary>
		public bool IsEventLock { get; set; }
		#endregion
		#region |  IMeasureSupportable 멤버  |
		private MeasureMode measureMode;
		/// <summary>
		/// Setting Completed scrolls the current selection into view. The other modes only change
		/// how MeasureOverride sizes the control.
		/// </summary>
		public MeasureMode MeasureMode
		{
			get { return this.measureMode; }
			set
			{
				this.measureMode = value;
				if (this.measureMode == MeasureMode.Completed)
				{
					this.ScrollToSelectedItem();
				}
			}
		}
		public bool IsSupportDefaultWidth
		{
			get
			{
				if (ColCount == 0)
				{
					return false;
				}

				return true;
			}
		}
		public bool IsResizeable
		{
			get
			{
				return false;
			}
		}
		#endregion
		#region |  Automation Peer  |
		/// <summary>
		/// The peer is created on the first request and reused afterwards; Dispose disposes and
		/// clears it.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			if (automationPeer == null)
			{
				automationPeer = new ListImplAutomationPeer((ListImpl)this);
			}
			return automationPeer;
		}

		WrapperSelectorAutomationPeer automationPeer;

		public String Mnemonic { get; set; }
		#endregion

        #region | 메서드 |
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			// This applies only when focus lands on the list itself. The selection is scrolled
			// into view and its container focused. If nothing is selected or the container is not
			// realized, the first item's container gets focus when it exists.
			if (e.NewFocus is ListBox)
			{
				if (this.SelectedItem != null)
				{
					// listbox의 Item에 포커스를 주지 않으면 포커스가 넘어올때 리스트 전체가 포커스 자리에 들어오는 현상이 발생한다.
					if (this.Items.Count > 0)
					{
						this.ScrollToSelectedItem();
						var item = (ListBoxItem)this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem);
						if (item != null)
						{
							item.Focus();
							return;
						}
					}
				}

				var SelectFirst = (ListBoxItem)this.ItemContainerGenerator.ContainerFromIndex(0);
				if(SelectFirst != null)
				{
					SelectFirst.Focus();
				}
			}
		}
		/// <summary>
		/// Every container is a ListBoxItemImpl; the press, context-menu and closing handlers cast
		/// containers to that type to set IsPressed and IsContextOpened.
		/// </summary>
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new ListBoxItemImpl();
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			partRoot = (Border)this.Template.FindName("PART_Root", this);
			if(IsUseStackPanel)
			{
				partStackPanel = (ItemsPresenter)this.Template.FindName("PART_InnerPanel", this);
				// A non-wrapping list is made to scroll horizontally only, overwriting any
				// scroll-bar visibility set before the template was applied.
				if(!IsWrap)
				{
					VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
					HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
				}
			}
			else
			{
				partInnerWrapPanel = (VirtualizingWrapPanelImpl)this.Template.FindName("PART_InnerPanel", this);
				if(partInnerWrapPanel != null)
				{
					// Values set before the template existed were kept in fields and are pushed to
					// the panel now.
					partInnerWrapPanel.IsVirtual = this.isVirtual;
					partInnerWrapPanel.IsDelayRender = this.isDelayRender;
				}
			}

			partScrollViewer = (ScrollImpl)this.Template.FindName("PART_ScrollViewer", this);
			partScrollViewer.ScrollChanged += new ScrollChangedEventHandler(partScrollViewer_ScrollChanged);

			if(this.partInnerWrapPanel != null)
			{
				this.partInnerWrapPanel.ScrollOwner = partScrollViewer;
			}

			if(this.ContainerType == Talretec.Controls.ContainerType.Launcher)
			{
				this.leftButton = (RepeatButton)Template.FindName("PART_PreviousButton", this);
				this.rightButton = (RepeatButton)Template.FindName("PART_NextButton", this);
				this.onlineTemplate = (System.Windows.Controls.Button)Template.FindName("PART_AddButton", this);

				if(this.onlineTemplate != null)
				{
					// Engine is used without a check here, so a Launcher list needs a non-null
					// Engine.
					this.onlineTemplate.Content = this.Engine.StringManager.GetString("IDS_OnlineContent", false);
					this.onlineTemplate.Click += new RoutedEventHandler(OnlineTemplate_Click);
				}
			}

			if(this.UseDragDrop)
			{
				// AllowDrop must be true for the Drop event to reach this control.
				this.AllowDrop = true;
				this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ListImpl_PreviewMouseLeftButtonDown);
				this.PreviewMouseMove += new MouseEventHandler(ListImpl_PreviewMouseMove);
				this.Drop += new DragEventHandler(ListImpl_Drop);
			}
		}
		/// <summary>
		/// Runs only when the viewport or extent height changed. Through reflection it sets the
		/// ScrollViewer's non-public HandlesMouseWheelScrolling to whether the content is taller
		/// than the viewport. A list with nothing to scroll then leaves wheel events for its
		/// ancestors. If the property is not found, nothing is changed.
		/// </summary>
		private void partScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (e.ViewportHeightChange != 0 || e.ExtentHeightChange != 0)
			{
				PropertyInfo mouse_capture_info = partScrollViewer.GetType().GetProperty("HandlesMouseWheelScrolling", BindingFlags.Instance | BindingFlags.NonPublic);

				if (mouse_capture_info != null)
					mouse_capture_info.SetValue(partScrollViewer, e.ExtentHeight > e.ViewportHeight, null);
			}
		}
		/// <summary>
		/// There are three routes. With no inner panel, a fixed 100×100 is reported. With the stack
		/// presenter, the base measure runs against a constraint adjusted for MeasureMode. With the
		/// wrap panel, a size is built from the largest item, the column and row counts, scroll-bar
		/// room and the root border, then reconciled with the base measure per MeasureMode.
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
		{
			// ListImpl과 부속 템플릿 파츠가 템플릿을 점유할 수 있다고 하더라도
			// 적어도 View 템플릿에서 VirtualizingWrapPanel 또는 StackPanel에 의하여
			// ItemsPanel이 점유되어 있지 않다면, 측정 작업을 무시합니다.
			if(this.partInnerWrapPanel == null && this.partStackPanel == null)
			{
				return new Size(100, 100);
			}
			
			Size itemSize = new Size(0, 0);

			if(this.partInnerWrapPanel != null)
			{
				itemSize = this.partInnerWrapPanel.GetLargestItemSize(this);
			}
			else if(this.partStackPanel != null)
			{
				if(!this.IsWrap)
				{
					if(this.MeasureMode == MeasureMode.DialogMin)
					{
						// In <ListImplItem MinWidth="44">...</ListImplItem> Xaml Code,
						// Returns value of minimum width.
						return base.MeasureOverride(new Size(this.MinWidth, double.IsNaN(this.Height) == false ? this.Height : constraint.Height));
					}
					else if(this.MeasureMode == MeasureMode.DialogDefault)
					{
						double actualDefWidth = 100d;

						// In DialogDefault a non-wrapping stack is at least 100 wide unless Width
						// is set. With Width unset and a constraint width of 80, it measures at
						// max(100, 80) = 100 and reports max(100, measured width). An unbounded
						// constraint measures at 100.
						var defWidthParam = double.IsNaN(this.Width) == false ? this.Width : (double.IsInfinity(constraint.Width) ? actualDefWidth : Math.Max(actualDefWidth, constraint.Width));
						var defHeightParam = double.IsNaN(this.Height) == false ? this.Height : constraint.Height;

						var measured = base.MeasureOverride(new Size(defWidthParam, defHeightParam));

						var decidedWidth = double.IsNaN(this.Width) == false ? this.Width : (Math.Max(actualDefWidth, measured.Width));
						var decidedHeight = double.IsNaN(this.Height) == false ? this.Height : measured.Height;

						return new Size(decidedWidth, decidedHeight);
					}

					return base.MeasureOverride(constraint);
				}
				else
				{
					if(this.MeasureMode == MeasureMode.DialogMin)
					{
						// In DialogMin a wrapping stack uses 50 by 30 for whichever of Width and
						// Height is not set.
						return base.MeasureOverride(new Size(double.IsNaN(this.Width) == false ? this.Width : 50d, double.IsNaN(this.Height) == false ? this.Height : 30d));
					}
					else if(this.MeasureMode == MeasureMode.DialogDefault)
					{
						// DefaultWidth 0 and a null DefaultHeight mean no default, so the
						// constraint is used instead. A default that is set is a floor for the
						// measuring constraint and for the reported size; DefaultHeight 200 with a
						// measured height of 120 reports 200.
						double actualDefWidth = DefaultWidth != 0 ? DefaultWidth : constraint.Width;
						double actualDefHeight = DefaultHeight != null ? (double)DefaultHeight : constraint.Height;

						var defWidthParam = double.IsNaN(this.Width) == false ? this.Width : (double.IsInfinity(constraint.Width) ? actualDefWidth : Math.Max(actualDefWidth, constraint.Width));
						var defHeightParam = double.IsNaN(this.Height) == false ? this.Height : (double.IsInfinity(constraint.Height) ? actualDefHeight : Math.Max(actualDefHeight, constraint.Height));

						var measured = base.MeasureOverride(new Size(defWidthParam, defHeightParam));

						var decidedWidth = double.IsNaN(this.Width) == false ? this.Width : (DefaultWidth != 0 ? Math.Max(DefaultWidth, measured.Width) : measured.Width);
						var decidedHeight = double.IsNaN(this.Height) == false ? this.Height : (DefaultHeight != null ? Math.Max((double)DefaultHeight, measured.Height) : measured.Height);

						return new Size(decidedWidth, decidedHeight);
					}

					return base.MeasureOverride(constraint);
				}
			}
			
			// Example: constraint 300×150, largest item 64×64, ColCount 0, RowCount null and 10
			// items. That gives floor(300/64) = 4 columns and ceil(10/4) = 3 rows, of which
			// floor(150/64) = 2 fit. The result is 2 rows and a base size of 256×128 before scroll
			// bars and borders.
			int calculatedColCount = CalcColCountForMeasure(constraint.Width, itemSize.Width);
			int calculatedRowCount = CalcRowCountForMeasure(constraint.Height, itemSize.Height, calculatedColCount);

			Size actualConstraint;

			// With an Auto horizontal bar, DialogMin uses a fixed width of 44. Other modes use
			// DefaultWidth, when it is non-zero, in place of the full column width.
			if (this.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto)
			{
				if(this.MeasureMode == MeasureMode.DialogMin)
				{
					// In <ListImplItem MinWidth="44">...</ListImplItem> Xaml Code,
					// Returns value of minimum width.
					actualConstraint = new Size(44, calculatedRowCount * itemSize.Height);
				}
				else
				{
					actualConstraint = new Size((DefaultWidth != 0 ? DefaultWidth : calculatedColCount * itemSize.Width),
																					calculatedRowCount * itemSize.Height);
				}
			}
			else
			{
				actualConstraint = new Size(calculatedColCount * itemSize.Width, calculatedRowCount * itemSize.Height);
			}

			// Room for the vertical scroll bar is added when that bar is always visible. It is
			// also added in DialogDefault with an Auto bar when the computed height is below what
			// all items need: 10 items in 4 columns of 64 need 160, more than 128.
			if (this.MeasureMode == MeasureMode.DialogDefault &&
				(this.VerticalScrollBarVisibility == ScrollBarVisibility.Auto && actualConstraint.Height < ((double)this.Items.Count / (double)calculatedColCount) * itemSize.Height) ||
				this.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
			{
				actualConstraint.Width += this.CalcVertScrollWidth();
			}

			// The horizontal bar adds height when it is always visible, or when it is Auto and the
			// width fell below the full column width, such as a DefaultWidth narrower than the
			// columns.
			if (this.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto && actualConstraint.Width < (calculatedColCount * itemSize.Width)
				|| this.HorizontalScrollBarVisibility == ScrollBarVisibility.Visible)
			{
				actualConstraint.Height += this.CalcHorizScrollHeight();
			}

			// The root border's thickness and margin are added on both axes, so partRoot must have
			// been found in the template.
			actualConstraint.Width += (this.partRoot.BorderThickness.Left + this.partRoot.BorderThickness.Right) +
																(this.partRoot.Margin.Left + this.partRoot.Margin.Right);

			actualConstraint.Height += (this.partRoot.BorderThickness.Top + this.partRoot.BorderThickness.Bottom) +
																 (this.partRoot.Margin.Top + this.partRoot.Margin.Bottom);

			// MinWidth and MinHeight act as floors, but a DefaultHeight that is set then replaces
			// the height outright, even below MinHeight.
			actualConstraint.Width = Math.Max(this.MinWidth, actualConstraint.Width);
			actualConstraint.Height = Math.Max(this.MinHeight, actualConstraint.Height);

			if(DefaultHeight != null)
			{
				actualConstraint.Height = (double)DefaultHeight;
			}

			if (this.MeasureMode == MeasureMode.DialogMin)
			{
				if(double.IsNaN(this.Width) == false && this.partStackPanel != null)
				{
					actualConstraint = actualConstraint;
				}
				else
				{
					actualConstraint = base.MeasureOverride(actualConstraint);
				}

				// A Submenu pins the scroll viewer's minimum size to the result.
				if(this.ContainerType == Talretec.Controls.ContainerType.Submenu)
				{
					this.partScrollViewer.MinWidth = actualConstraint.Width;
					this.partScrollViewer.MinHeight = actualConstraint.Height;
				}

				return actualConstraint;
			}
			else if (this.MeasureMode == MeasureMode.DialogDefault)
			{
				// DialogDefault measures against the computed size, or the larger of it and a
				// finite constraint. It reports at least the computed size unless Width or Height
				// is set.
				var forceConstraint = new Size(
					(double.IsNaN(this.Width) == false ? this.Width : (double.IsInfinity(constraint.Width) ? actualConstraint.Width : Math.Max(actualConstraint.Width, constraint.Width))),
					(double.IsNaN(this.Height) == false ? this.Height : (double.IsInfinity(constraint.Height) ? actualConstraint.Height : Math.Max(actualConstraint.Height, constraint.Height))));

				var measured = base.MeasureOverride(forceConstraint);

				var decidedWidth = double.IsNaN(this.Width) == false ? this.Width : (Math.Max(actualConstraint.Width, measured.Width));
				var decidedHeight = double.IsNaN(this.Height) == false ? this.Height : (Math.Max(actualConstraint.Height, measured.Height));

				return new Size(decidedWidth, decidedHeight);
			}
			else
			{
				// Other modes report the base measure for the original constraint, setting the
				// computed size aside, and then ask the scroll viewer to refresh its scroll
				// information.
				var returnValue = base.MeasureOverride(constraint);

				if(this.partScrollViewer != null)
				{
					partScrollViewer.InvalidateScrollInfo();
				}

				return returnValue;
			}
		}

		/// <summary>
		/// DialogMin always yields one column. Otherwise a non-zero ColCount is used as is, and 0
		/// fits floor(width / item width) columns, so 300 / 64 gives 4. Any result of 0, such as a
		/// width narrower than one item, becomes 1.
		/// </summary>
		private int CalcColCountForMeasure(double constraintWidth, double itemWidth)
		{
			int calculatedColCount = 1;

			if (this.MeasureMode != MeasureMode.DialogMin)
			{
				calculatedColCount = this.ColCount;
				if (calculatedColCount == 0)
				{
					// An unbounded width or a zero item width makes this division infinite or NaN,
					// which is taken as zero. The check below then clamps a zero result to one column.
					double fitCount = Math.Floor(constraintWidth / itemWidth);
					calculatedColCount = double.IsInfinity(fitCount) || double.IsNaN(fitCount) ? 0 : (int)fitCount;
				}
				if (calculatedColCount == 0)
				{
					calculatedColCount = 1;
				}
			}

			return calculatedColCount;
		}
		/// <summary>
		/// DialogMin yields one row. Otherwise a non-zero RowCount wins. If it is null or 0, the
		/// rows needed for all items, ceil(count / columns), are used when the height is unbounded;
		/// otherwise the smaller of that and floor(height / item height) is used. The result is at
		/// least 1, so an empty list still measures one row.
		/// </summary>
		private int CalcRowCountForMeasure(double constraintHeight, double itemHeight, int colCount)
		{
			int calculatedRowCount = 1;

			if (this.MeasureMode != MeasureMode.DialogMin)
			{
				calculatedRowCount = this.RowCount != null ? (int)this.RowCount : 0;
				int currentRowCount = (int)Math.Ceiling((double)this.Items.Count / (double)colCount);
				int viewableRowTotalCount = 0;

				if (!double.IsInfinity(constraintHeight))
				{
					viewableRowTotalCount = (int)(constraintHeight / itemHeight);
				}

				calculatedRowCount = calculatedRowCount != 0 ? calculatedRowCount : (double.IsInfinity(constraintHeight) ? currentRowCount : Math.Min(currentRowCount, viewableRowTotalCount));
			}

			calculatedRowCount = (int)Math.Max(1, calculatedRowCount);

			return calculatedRowCount;
		}
		/// <summary>
		/// Width of a vertical scroll bar: the skin value _ScrollBar.Vertical.Width rounded for
		/// layout, plus one pixel on each side. Without an Engine the base width is 15, so the
		/// result is 17.
		/// </summary>
		private double CalcVertScrollWidth()
		{
			var thickness = new Thickness(1, 1, 1, 1);
			var ret = CoordinateUtil.RoundLayoutValue(this.Engine == null ? 15 : (double)this.Engine.SkinManager.Dic["_ScrollBar.Vertical.Width"], true)
						+ thickness.Left + thickness.Right;

			return ret;
		}
		/// <summary>
		/// Height of a horizontal scroll bar: a fixed 15 plus the top and bottom of the skin's
		/// _ScrollBar.Margin. Without an Engine the margin is 1 + 1, giving 17.
		/// </summary>
		private double CalcHorizScrollHeight()
		{
			var thickness = this.Engine == null ? new Thickness(1, 1, 1, 1) : (Thickness)this.Engine.SkinManager.Dic["_ScrollBar.Margin"];
			double ret = 15 +
						thickness.Top + thickness.Bottom;

			return ret;
		}
		/// <summary>
		/// Keeps the PropertyChanged of Data items hooked so IsChecked changes can raise
		/// CheckStateChanged, and records the hooked items in hookedItems. Every change ends with
		/// InvalidateMeasure, because the measured row count depends on the item count.
		/// </summary>
		protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(e);

			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				foreach (Data t in e.NewItems)
				{
					t.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
					this.hookedItems.Add(t);
				}
				break;
				case NotifyCollectionChangedAction.Remove:
				foreach (Data t in e.OldItems)
				{
					if(t == null)
					{
						continue;
					}

					t.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
					this.hookedItems.Remove(t);
				}
				break;
				case NotifyCollectionChangedAction.Replace:
				foreach (Data t in e.OldItems)
				{
					if (t != null)
					{
						t.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
						this.hookedItems.Remove(t);
					}
				}

				foreach (Data t in e.NewItems)
				{
					if (t != null)
					{
						t.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
						this.hookedItems.Add(t);
					}
				}
				break;
				// Reset gives no old items, so everything in hookedItems is unhooked and all
				// current items are hooked again. The -= before += keeps an item from being
				// subscribed twice.
				case NotifyCollectionChangedAction.Reset:
				foreach (Data t in this.hookedItems)
				{
					t.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
				}
				this.hookedItems.Clear();

				{
					foreach (Data t in this.Items)
					{
						t.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
						t.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
						this.hookedItems.Add(t);
					}
				}
				break;
			}

			this.InvalidateMeasure();
		}
		/// <summary>
		/// Turns an item's IsChecked change into CheckStateChanged, carrying the item's current
		/// index in Items, or -1 if it is no longer there.
		/// </summary>
		private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsChecked" && this.CheckStateChanged != null)
			{
				this.CheckStateChanged(sender, (ItemEventArgs<int>)this.Items.IndexOf(sender));
			}
		}
		/// <summary>
		/// The right press is marked handled after the base handler, so it does not reach the items
		/// and change the selection. OnMouseRightButtonUp decides right-click selection instead.
		/// </summary>
		protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseRightButtonDown(e);
			e.Handled = true;
		}
		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);

			// Inside a WidgetMenuItemImpl, a press that is not on the scroll bar is marked handled
			// so the ListBox does not select on press; OnMouseLeftButtonUp selects on release
			// instead.
			if (Util.FindParent<WidgetMenuItemImpl>(this) != null &&
				partScrollViewer != null)
			{

				if (partScrollViewer.ContainsScrollBar(e) == false)
				{
					e.Handled = true;
				}
			}

			// The item under the pointer shows its pressed state, and isMouseButtonDown records
			// that this press belongs to the list.
			var item = ItemHitTest(this, e);

			var listItem = (item as ListBoxItemImpl);
			if (listItem != null)
			{
				listItem.IsPressed = true;
			}

			isMouseButtonDown = true;
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Clears the press flag when no button is held, as after a release outside the list
			// that the up handlers never saw.
			if (e.LeftButton != MouseButtonState.Pressed &&
				e.MiddleButton != MouseButtonState.Pressed &&
				e.RightButton != MouseButtonState.Pressed)
			{
				isMouseButtonDown = false;
			}
		}
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			
			// Inside a menu item, selection happens on release. A release on empty space or on a
			// disabled Data item selects nothing and is marked handled. So is a release without a
			// matching press that Util.IsValidMouseUp also rejects.
			if (Util.FindParent<WidgetMenuItemImpl>(this) != null)
			{
				var item = this.HitTestToFrameworkElement(e) as ListBoxItem;
				if (item == null)
				{
					e.Handled = true;
					isMouseButtonDown = false;
					return;
				}

				var index = this.ItemContainerGenerator.IndexFromContainer(item);
				if (index == -1 || ((Data)this.Items[index]).IsEnabled == false)
				{
					e.Handled = true;
				}
				else if (this.isMouseButtonDown || Util.IsValidMouseUp(e, this))
				{
					// SelectionModeNone goes through the SelectedIndex setter, which raises
					// SelectionChanged again when the same item is clicked. Multiple toggles the
					// item. Extended toggles it with Shift, leaves the selection alone with
					// Control, and otherwise selects only this index.
					if (this.SelectionMode == SelectionModeNone)
					{
						this.SelectedIndex = index;
					}
					else if (this.SelectionMode == SelectionMode.Multiple)
					{
						item.IsSelected = !item.IsSelected;
					}
					else if (this.SelectionMode == SelectionMode.Extended)
					{
						if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
						{
							item.IsSelected = !item.IsSelected;
						}
						else if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
						{
							this.SelectedIndex = index;
						}
					}
				}
				else //ListBox내부 ScrollViewer Action이 아닌데, MouseDown이 없을 경우 무시
				{
					e.Handled = true;
				}
			}

			// With ChangeSelectAsFocus in SelectionModeNone, keyboard focus follows the selected
			// item when focus is already inside the list.
			if (this.IsKeyboardFocusWithin && this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) is ListBoxItem &&
				this.SelectionMode == SelectionModeNone && this.ChangeSelectAsFocus)
			{
				(this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as ListBoxItem).Focus();
			}

			isMouseButtonDown = false;
		}
		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);

			// Taken from the item under the pointer; -1 for empty space.
			this.ExecuteIndex = this.HitTestToIndex(e);

			if(this.isAllowSelectionWithRightButton && this.isMouseButtonDown &&
				this.ExecuteIndex != -1 && this.SelectedItems.Count == 1)
			{
				this.SelectedIndex = this.ExecuteIndex;
			}

			this.isMouseButtonDown = false;

			// The owner's ExecuteContextMenu handler prepares the menu for ExecuteIndex. The
			// menu's Tag then carries that index to the Opened, Closed and Closing handlers. Each
			// of these unsubscribes itself after running once, so every right-click subscribes
			// them anew.
			var execCtxMenu = this.ExecuteContextMenu;
			if (execCtxMenu != null && ExecuteIndex != -1)
			{
				execCtxMenu(this, e);
				if (this.ContextMenu != null)
				{
					this.ContextMenu.Tag = this.ExecuteIndex;
					this.ContextMenu.Opened += new RoutedEventHandler(ContextMenu_Opened);
					this.ContextMenu.Closed += new RoutedEventHandler(ContextMenu_Closed);

					if (this.ContextMenu is Talretec.Controls.Native.ContextMenuImpl)
					{
						(this.ContextMenu as Talretec.Controls.Native.ContextMenuImpl).Closing += new RoutedEventHandler(ListImpl_Closing);
					}
				}
			}
			else if(ExecuteIndex == -1)
			{
				// A right-click on empty space is marked handled and goes no further.
				e.Handled = true;
			}
		}
		/// <summary>
		/// When a ContextMenuImpl starts closing, clears the open-menu flag on the item at the
		/// index in the menu's Tag, then unsubscribes itself.
		/// </summary>
		void ListImpl_Closing(object sender, RoutedEventArgs e)
		{
			var tag = (sender as System.Windows.Controls.ContextMenu).Tag;
			if (tag != null && (int)tag != -1)
			{
				var item = this.ItemContainerGenerator.ContainerFromIndex((int)tag) as ListBoxItemImpl;
				if (item != null)
				{
					item.IsContextOpened = false;
				}
			}

			if (this.ContextMenu is Talretec.Controls.Native.ContextMenuImpl)
			{
				(this.ContextMenu as Talretec.Controls.Native.ContextMenuImpl).Closing -= new RoutedEventHandler(ListImpl_Closing);
			}
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// In a Submenu, Home and End are swallowed unless the list is the header of a widget
			// menu item whose parent menu has exactly one item. Only then does the base ListBox
			// move the selection.
			if(this.ContainerType == Talretec.Controls.ContainerType.Submenu)
			{
				if (e.Key == Key.Home || e.Key == Key.End)
				{
					var widgetMenuParent = Util.FindParent<WidgetMenuItemImpl>(this);
					if (widgetMenuParent != null && widgetMenuParent.Header == this)
					{
						var itemsParent = Util.FindLogicalParent<Talretec.Controls.Native.MenuItemBaseImpl>(widgetMenuParent);
						if (itemsParent != null && itemsParent.Items != null && itemsParent.Items.Count == 1)
						{
							base.OnKeyDown(e);
						}
					}

					return;
				}
			}

			base.OnKeyDown(e);

			// With ChangeSelectAsFocus in SelectionModeNone, the selection moved by the key is
			// scrolled into view.
			if (this.ChangeSelectAsFocus && this.SelectionMode == SelectionModeNone)
			{
				this.ScrollToSelectedItem();
			}
		}
		/// <summary>
		/// Marks the container at the index in the menu's Tag as having its context menu open, then
		/// unsubscribes itself; Closed clears the mark the same way.
		/// </summary>
		private void ContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			var tag = (sender as System.Windows.Controls.ContextMenu).Tag;
			if (tag != null && (int)tag != -1)
			{
				var item = this.ItemContainerGenerator.ContainerFromIndex((int)tag) as ListBoxItemImpl;
				if (item != null)
				{
					item.IsContextOpened = true;
				}
			}


			if (this.ContextMenu != null)
			{
				this.ContextMenu.Opened -= new RoutedEventHandler(ContextMenu_Opened);
			}
		}
		private void ContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			var tag = (sender as System.Windows.Controls.ContextMenu).Tag;
			if (tag != null && (int)tag != -1)
			{
				var item = this.ItemContainerGenerator.ContainerFromIndex((int)tag) as ListBoxItemImpl;
				if (item != null)
				{
					item.IsContextOpened = false;
				}
			}


			if (this.ContextMenu != null)
			{
				this.ContextMenu.Closed -= new RoutedEventHandler(ContextMenu_Closed);
			}
		}
		/// <summary>
		/// When the pointer leaves in SelectionModeNone, focus returns to the selected item's
		/// container if focus is inside the list. This undoes focus that hovering moved onto other
		/// items through NotifyListBoxItemEnter.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);

			if (this.IsKeyboardFocusWithin && this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) is ListBoxItem &&
				this.SelectionMode == SelectionModeNone)
			{
				(this.ItemContainerGenerator.ContainerFromItem(this.SelectedItem) as ListBoxItem).Focus();
			}

		}

		private int HitTestToIndex(MouseButtonEventArgs e)
		{
			var frameworkElement = ItemHitTest(this, e);

			if (frameworkElement != null)
			{
				// IndexFromContainer gives -1 when the container does not belong to this list.
				return this.ItemContainerGenerator.IndexFromContainer(frameworkElement);
			}

			return -1;
		}
		private FrameworkElement HitTestToFrameworkElement(MouseButtonEventArgs e)
		{
			return ItemHitTest(this, e);
		}

		/// <summary>
		/// Walks up the visual tree from the element under the pointer to the first ListBoxItem.
		/// Returns null over empty space or the scroll bar. The sender must be a ListImpl.
		/// </summary>
		private static FrameworkElement ItemHitTest(object sender, MouseButtonEventArgs e)
		{
			var list = sender as ListImpl;

			for (var iter = list.InputHitTest(e.GetPosition(list)) as UIElement; iter != null; iter = VisualTreeHelper.GetParent(iter) as UIElement)
			{
				if (iter is ListBoxItem)
				{
					return iter as ListBoxItem;
				}
			}

			return null;
		}
		

		private void OnlineTemplate_Click(object sender, RoutedEventArgs e)
		{
			if (this.AddButtonClick != null)
			{
				this.AddButtonClick(this, e);
			}
		}
		/// <summary>
		/// Scrolls the selection into view once the template and scroll viewer exist.
		/// </summary>
		private void ListImpl_Loaded(object sender, RoutedEventArgs e)
		{
			this.ScrollToSelectedItem();
		}
		/// <summary>
		/// Works in two stages. For the Translation style it wires the expander of newly selected
		/// items. Then, unless IsEventLock is set, it adjusts the selection for the current mode
		/// and calls OnCommanding. Single mode raises nothing here.
		/// </summary>
		private void ListImpl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Each added item's PART_Expander border, found in its content template, gets the
			// expander handlers, and ExecuteIndex records the item's index. partExpander keeps
			// only the latest one, which is the one UnregisterEvent unhooks. A missing presenter
			// or expander returns from the whole handler, so no commanding is raised for that
			// change.
			if (this.ListItemStyle == Talretec.Controls.Widgets.ListItemStyle.Translation)
			{
				if (e.AddedItems != null)
				{
					foreach (object added in e.AddedItems)
					{
						var data = added as Data;
						var container = this.ItemContainerGenerator.ContainerFromItem(data) as ListBoxItem;
						var presenter = Util.FindChild<ContentPresenter>(container);
						if (presenter == null)
						{
							return;
						}

						this.partExpander = (Border)container.ContentTemplate.FindName("PART_Expander", presenter);
						if (this.partExpander == null)
						{
							return;
						}

						this.partExpander.MouseEnter += new MouseEventHandler(partExpander_MouseEnter);
						this.partExpander.MouseLeave += new MouseEventHandler(partExpander_MouseLeave);
						this.partExpander.MouseLeftButtonDown += new MouseButtonEventHandler(partExpander_MouseLeftButtonDown);
						this.partExpander.MouseLeftButtonUp += new MouseButtonEventHandler(partExpander_MouseLeftButtonUp);

						this.ExecuteIndex = this.Items.IndexOf(data);
					}
				}
				else
				{
					foreach (object removed in e.RemovedItems)
					{
						var data = removed as Data;
						var container = this.ItemContainerGenerator.ContainerFromItem(data) as ListBoxItem;
						var presenter = Util.FindChild<ContentPresenter>(container);
						if (presenter == null)
						{
							return;
						}

						var expander = (Border)container.ContentTemplate.FindName("PART_Expander", presenter);
						if (expander == null)
						{
							return;
						}

						expander.MouseEnter -= new MouseEventHandler(partExpander_MouseEnter);
						expander.MouseLeave -= new MouseEventHandler(partExpander_MouseLeave);
						expander.MouseLeftButtonDown -= new MouseButtonEventHandler(partExpander_MouseLeftButtonDown);
						expander.MouseLeftButtonUp -= new MouseButtonEventHandler(partExpander_MouseLeftButtonUp);
					}
				}
			}

			if (this.IsEventLock == false)
			{
				// SelectionModeNone runs the base in Multiple mode, so each change is cut back to
				// one item. An added item becomes the only selection: with A selected, clicking B
				// gives {A, B}, and this leaves {B}. A removed item, from a click on the selected
				// one, is put back, so the user cannot deselect. IsEventLock is raised around the
				// edits so the nested SelectionChanged they cause skips this block.
				if (this.SelectionMode == SelectionModeNone)
				{
					if (e.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is Data)
					{
						bool oldLock = this.IsEventLock;
						this.IsEventLock = true;
						this.SelectedItems.Clear();
						this.SelectedItems.Add(e.AddedItems[0] as Data);
						this.IsEventLock = oldLock;
					}
					else if (e.RemovedItems != null && e.RemovedItems.Count == 1 && e.RemovedItems[0] is Data)
					{
						bool oldLock = this.IsEventLock;
						this.IsEventLock = true;
						this.SelectedItems.Clear();
						this.SelectedItems.Add(e.RemovedItems[0] as Data);
						this.IsEventLock = oldLock;
					}

					this.OnCommanding(e);
				}
				else if (this.SelectionMode == SelectionMode.Multiple)
				{
					// When exactly one item was added or removed, ExecuteIndex becomes its index,
					// and an item no longer in Items ends the handler without commanding. Changes
					// of several items keep the previous ExecuteIndex.
					Data changed = null;
					if (e.AddedItems != null && e.AddedItems.Count == 1 && e.AddedItems[0] is Data)
					{
						changed = e.AddedItems[0] as Data;
					}
					else if (e.RemovedItems != null && e.RemovedItems.Count == 1 && e.RemovedItems[0] is Data)
					{
						changed = e.RemovedItems[0] as Data;
					}

					if (changed != null)
					{
						this.ExecuteIndex = this.Items.IndexOf(changed);
						if (this.ExecuteIndex == -1)
						{
							return;
						}
					}

					this.OnCommanding(e);
				}
				else if (this.SelectionMode == SelectionMode.Extended)
				{
					this.OnCommanding(e);
				}
			}
		}
		/// <summary>
		/// While the pointer is over the expander, the context menu stays open on outside clicks. A
		/// click on the expander itself is thus left to the toggle in
		/// partExpander_MouseLeftButtonDown.
		/// </summary>
		private void partExpander_MouseEnter(object sender, MouseEventArgs e)
		{
			if (this.ContextMenu != null)
			{
				this.ContextMenu.StaysOpen = true;
			}
		}
		private void partExpander_MouseLeave(object sender, MouseEventArgs e)
		{
			if (this.ContextMenu != null)
			{
				this.ContextMenu.StaysOpen = false;
			}
		}
		/// <summary>
		/// Asks the owner to prepare the menu for ExecuteIndex, focuses the list, toggles the menu
		/// and places it to the right of the expander. The press and its release are both marked
		/// handled, so the ListBox does not treat them as item clicks.
		/// </summary>
		private void partExpander_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var execCtxMenu = this.ExecuteContextMenu;
			if (execCtxMenu != null && this.ExecuteIndex != -1)
			{
				execCtxMenu(this, e);
				if (this.ContextMenu != null)
				{
					if (this.Focusable)
					{
						this.Focus();
					}

					this.ContextMenu.IsOpen = !this.ContextMenu.IsOpen;
					this.ContextMenu.PlacementTarget = sender as FrameworkElement;
					this.ContextMenu.Placement = PlacementMode.Right;
				}
			}

			e.Handled = true;
		}
		private void partExpander_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}
		/// <summary>
		/// ItemClick fires only while a list press is recorded, that is, for mouse-driven changes;
		/// Commanding fires on every call.
		/// </summary>
		private void OnCommanding(SelectionChangedEventArgs e)
		{
			if (this.isMouseButtonDown)
			{
				var itemClick = this.ItemClick;
				if (itemClick != null)
				{
					itemClick(this, e);
				}
			}

			var commanding = this.Commanding;
			if (commanding != null)
			{
				commanding(this, e);
			}
		}
		/// <summary>
		/// Class handler for any ListBoxItem; items of other controls are ignored. Enter selects an
		/// enabled item, and Space flips IsChecked of a CheckableData item in the CheckableTextOnly
		/// style. The key is then passed to ItemKeyDown with the list as sender, whether or not it
		/// was acted on.
		/// </summary>
		private static void ListBoxItem_ItemKeyDown(object sender, KeyEventArgs e)
		{
			var listBoxItem = sender as ListBoxItem;
			var list = ItemsControl.ItemsControlFromItemContainer(listBoxItem) as ListImpl;
			if (list == null)
			{
				return;
			}

			if (e.Key == Key.Enter && listBoxItem != null && listBoxItem.IsEnabled)
			{
				Selector.SetIsSelected(listBoxItem, true);
			}

			if (e.Key == Key.Space && listBoxItem != null && listBoxItem.IsEnabled &&
				list.ListItemStyle == Talretec.Controls.Widgets.ListItemStyle.CheckableTextOnly && listBoxItem.Content is CheckableData)
			{
				((CheckableData)listBoxItem.Content).IsChecked = !((CheckableData)listBoxItem.Content).IsChecked;
			}

			var itemKeyDown = list.ItemKeyDown;
			if (itemKeyDown != null)
			{
				itemKeyDown(list, e);
			}
		}
		/// <summary>
		/// Passes double-clicks to ItemDoubleClick, with the list as sender, only when the left
		/// button is down.
		/// </summary>
		private static void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var list = ItemsControl.ItemsControlFromItemContainer(sender as ListBoxItem) as ListImpl;
			if (list == null)
			{
				return;
			}

			if (list.ItemDoubleClick != null && e.LeftButton == MouseButtonState.Pressed)
			{
				list.ItemDoubleClick(list, e);
			}
		}
		public event RoutedEventHandler CheckValid;

		/// <summary>
		/// Returns true only when a CheckValid handler marked the args handled. While IsEventLock
		/// is set, no handler is called and the result is false.
		/// </summary>
		public bool OnCheckValid(RoutedEventArgs args)
		{
			if (this.IsEventLock == false)
			{
				if (this.CheckValid != null)
				{
					this.CheckValid(this, args);

					if (args.Handled == true)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Needs the scroll viewer, so it does nothing before the template is applied. The target
		/// is SelectedItem in SelectionModeNone and the last of SelectedItems otherwise. A
		/// non-wrapping list scrolls only when it overflows horizontally and uses the stack
		/// presenter.
		/// </summary>
		public void ScrollToSelectedItem()
		{
			if (this.partScrollViewer == null)
			{
				return;
			}

			object selectedItem = null;
			if (this.SelectionMode == SelectionModeNone)
			{
				if(this.SelectedItem != null)
				{
					selectedItem = this.SelectedItem;
				}
			}
			else
			{
				if (this.SelectedItems != null && 0 < this.SelectedItems.Count)
				{
					selectedItem = this.SelectedItems[this.SelectedItems.Count - 1];
				}
			}
			if (selectedItem == null)
			{
				return;
			}

			if (this.IsWrap == false)
			{
				if (this.partScrollViewer.ViewportWidth < this.partScrollViewer.ExtentWidth)
				{
					if(this.partStackPanel != null)
					{
						this.ScrollIntoView(selectedItem);
					}
				}
			}
			else if (this.partScrollViewer.ViewportHeight < this.partScrollViewer.ExtentHeight ||(double.IsNaN(this.Width) && this.VerticalAlignment == VerticalAlignment.Stretch))
			{
				// Reached when a wrapping list overflows vertically, or when Width is unset and it
				// stretches vertically. The stack presenter simply uses ScrollIntoView.
				if(this.partStackPanel != null)
				{
					ScrollIntoView(selectedItem);
				}
				else if( this.partInnerWrapPanel != null)
				{
					// The wrap panel path finds the row by integer division and then scrolls only
					// as far as needed. Index 9 with 4 columns of 64-pixel rows spans 128 to 192.
					// With offset 0 and viewport 150 the row is cut off, so the offset becomes 192
					// − 150 = 42, or 128 if Up is held, which aligns the row to the top.
					if (CurrentColCount != 0)
					{
						var selectedItemStartY = (this.Items.IndexOf(selectedItem) / CurrentColCount * ActualItemSize.Height);
						var selectedItemEndY = selectedItemStartY + ActualItemSize.Height;
						if (partScrollViewer.VerticalOffset > selectedItemStartY || selectedItemEndY > partScrollViewer.VerticalOffset + partScrollViewer.ViewportHeight)
						{
							if (Keyboard.IsKeyDown(Key.Up))
							{
								partScrollViewer.ScrollToVerticalOffset(selectedItemStartY);
							}
							else
							{
								partScrollViewer.ScrollToVerticalOffset(selectedItemEndY - partScrollViewer.ViewportHeight);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Last pointer position seen by DidMouseMove.
		/// </summary>
		Point _lastMousePosition;
		/// <summary>
		/// Returns true only when the pointer has moved since the previous call, and stores the new
		/// position, so a second call without movement returns false. Hover handlers use it so that
		/// an item passing under a still pointer, such as during scrolling, does not take focus.
		/// </summary>
		internal bool DidMouseMove()
		{
			var p = Mouse.GetPosition((IInputElement)null);
			if (p != _lastMousePosition)
			{
				_lastMousePosition = p;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called when the pointer enters an item. Outside Extended mode and only after real
		/// movement, the item takes focus if focus is already in the list but not in the item; in a
		/// Submenu it takes focus in any case.
		/// </summary>
		internal void NotifyListBoxItemEnter(ListBoxItem item)
		{
			if (this.SelectionMode != SelectionMode.Extended && DidMouseMove())
			{
				if (this.IsKeyboardFocusWithin && item.IsKeyboardFocusWithin == false)
				{
					item.Focus();
				}
				else if (this.ContainerType == Talretec.Controls.ContainerType.Submenu)
				{
					item.Focus();
				}
			}
		}

		/// <summary>
		/// Moves focus to the item after real pointer movement when focus is in the list but not
		/// already in the item, whatever the mode.
		/// </summary>
		internal void SelectAsFocus(ListBoxItem item)
		{
			if (DidMouseMove() && (this.IsKeyboardFocusWithin && item.IsKeyboardFocusWithin == false))
			{
				item.Focus();
			}
		}
		public void ScrollToTop()
		{
			if(this.partScrollViewer != null)
			{
				this.partScrollViewer.ScrollToTop();
			}
		}
		public void ScrollToBottom()
		{
			if(this.partScrollViewer != null)
			{
				this.partScrollViewer.ScrollToBottom();
			}
		}
		/// <summary>
		/// -1 when Items or the item is null, or when the item is not in the list.
		/// </summary>
		public int GetItemIndex(Data item)
		{
			if (this.Items == null || item == null)
			{
				return -1;
			}

			return this.Items.IndexOf(item);
		}
		#region | Drag & Drop |
		private bool isDrag;
		/// <summary>
		/// Arms a drag only when the press lands inside a ListBoxItem; only a completed drop clears
		/// isDrag.
		/// </summary>
		private void ListImpl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var selectedItem = this.InputHitTest(e.GetPosition(this)) as DependencyObject;
			if (Util.FindParent<System.Windows.Controls.ListBoxItem>(selectedItem) != null)
			{
				this.isDrag = true;
			}
		}
		/// <summary>
		/// While the left button stays down after an armed press, records the dragged item's index
		/// in the DataSource. It then starts a move drag carrying the item under the ListItemData
		/// format. The ItemsSource must be a DataSource and the content an ITalretecData.
		/// DoDragDrop returns only when the drag ends.
		/// </summary>
		private void ListImpl_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed && this.isDrag)
			{
				System.Windows.Controls.ListBoxItem selectedItem = Util.FindParent<System.Windows.Controls.ListBoxItem>(e.OriginalSource as DependencyObject);
				if (selectedItem == null)
				{
					return;
				}

				this.indexDrag = (this.ItemsSource as DataSource).IndexOf((Talretec.Foundation.Interface.ITalretecData)selectedItem.Content);
				var selectableItem = selectedItem.Content;
				var data = new System.Windows.DataObject("ListItemData", selectableItem);
				System.Windows.DragDrop.DoDragDrop(selectedItem, data, System.Windows.DragDropEffects.Move);
			}
		}
		/// <summary>
		/// Moves the dragged item within the DataSource. A drop on an item places the dragged item
		/// just before it: dragging index 1 onto index 4 removes 1, shifts the target to 3 and
		/// inserts there, ahead of the old item 4. Dragging 4 onto 1 inserts at 1. A drop on empty
		/// space uses Count − 1, taken before the removal, which after the removal is the end of
		/// the list.
		/// </summary>
		private void ListImpl_Drop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("ListItemData"))
			{
				Data data = e.Data.GetData("ListItemData") as Data;
				System.Windows.Controls.ListBox listBox = sender as System.Windows.Controls.ListBox;
				DataSource tempDataSource = this.ItemsSource as DataSource;

				if(data == null || listBox == null || tempDataSource == null || this.indexDrag == -1)
				{
					return;
				}
				int destinationIndex = -1;
				System.Windows.Controls.ListBoxItem listBoxItem = Util.FindParent<System.Windows.Controls.ListBoxItem>(this.InputHitTest(e.GetPosition(this)) as DependencyObject);

				if(listBoxItem == null)
				{
					destinationIndex = tempDataSource.Count - 1;
				}
				else
				{
					destinationIndex = tempDataSource.IndexOf((Talretec.Foundation.Interface.ITalretecData)listBoxItem.Content);
				}

				// RefCount is raised before the item leaves the source and lowered only after it
				// is back in, so it stays higher for the whole time the item is out of the
				// collection.
				data.RefCount++;
				tempDataSource.RemoveAt(this.indexDrag);
				if(this.indexDrag < destinationIndex && listBoxItem != null)
				{
					destinationIndex--;
				}
				tempDataSource.Insert(destinationIndex, data);
				data.RefCount--;
				this.indexDrag = -1;
				this.isDrag = false;
			}
		}
		#endregion 
        #endregion
    }
}
