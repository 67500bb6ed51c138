/*
 * Shared static helpers for the control layer. They search up and down the visual and logical
 * trees, and walk the widget and logical trees depth-first to check validation, measure mode,
 * default-width support and resizeability. Smaller helpers cover mouse hit tests, menu mouse-up
 * timing, screen capture and caption lookup. The logical-tree walks step into ContentPresenter
 * content and into the SubPanel of RadioImpl and CheckImpl instead of their own logical children.
 * SetMeasureMode, IsSupportDefaultWidth and ContainResizeable treat a null element as the end of a
 * branch.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Grid = System.Windows.Controls.Grid;

namespace Talretec.Controls
{
	public sealed class Util
	{
		/// <summary>
		/// Walks up the visual parents and returns the nearest one of type T. The starting element
		/// itself is never tested, and the result is null once the root is passed.
		/// </summary>
		public static T FindParent<T>(DependencyObject from)
			where T : class
		{
			T result = null;

			DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(from);
			if (parent is T) {
				result = parent as T;
			} else if (parent != null) {
				result = FindParent<T>(parent);
			}

			return result;
		}

		/// <summary>
		/// The same upward search as FindParent, but through logical parents.
		/// </summary>
		public static T FindLogicalParent<T>(DependencyObject from)
			where T : class
		{
			T result = null;

			DependencyObject parent = LogicalTreeHelper.GetParent(from);
			if (parent is T) {
				result = parent as T;
			} else if (parent != null) {
				result = FindLogicalParent<T>(parent);
			}

			return result;
		}

		/// <summary>
		/// Keeps climbing from each match to the next T above it. With Dialog &gt; Panel &gt; Panel
		/// &gt; Edit and T = Panel, it returns the outer Panel rather than the nearest one.
		/// </summary>
		public static T FindLogicalRoot<T>(DependencyObject from)
			where T : class
		{
			T current = FindLogicalParent<T>(from);
			if (current == null) {
				return null;
			}

			for (T p = current; p != null; p = FindLogicalParent<T>(p as DependencyObject)) {
				current = p;
			}

			return current;
		}

		/// <summary>
		/// Parent is cast to View at each step, so the chain is expected to consist of Views up to
		/// a null parent.
		/// </summary>
		public static T FindAncestor<T>(View widget)
			where T : View
		{
			if (widget == null) {
				return null;
			}

			if (widget.Parent is T) {
				return widget.Parent as T;
			}

			return FindAncestor<T>((View)widget.Parent);
		}

		/// <summary>
		/// Depth-first and pre-order: each child's name is checked before its subtree, and the
		/// first match in child order wins. Only FrameworkElement branches are searched further.
		/// </summary>
		public static FrameworkElement FindChild(FrameworkElement elem, string name)
		{
			int childCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(elem);
			for (int i = 0; i < childCount; i++) {
				DependencyObject obj = System.Windows.Media.VisualTreeHelper.GetChild(elem, i);
				if (obj is FrameworkElement) {
					if ((obj as FrameworkElement).Name == name) {
						return obj as FrameworkElement;
					} else {
						FrameworkElement child = FindChild(obj as FrameworkElement, name);
						if (child != null) {
							return child;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The same depth-first search but by type, returning object; unlike the name search, it
		/// also goes into children that are not FrameworkElements.
		/// </summary>
		public static object FindChildByType<T>(DependencyObject obj)
		{
			int childCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj);
			for (int i = 0; i < childCount; i++) {
				DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
				if (child != null && child is T) {
					return child;
				}

				object childItem = FindChildByType<T>(child);
				if (childItem != null) {
					return childItem;
				}
			}
			return null;
		}

		/// <summary>
		/// A typed form of FindChildByType; the starting object itself is never tested.
		/// </summary>
		public static TChildItem FindChild<TChildItem>(DependencyObject obj)
			where TChildItem : DependencyObject
		{
			int childCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj);
			for (int i = 0; i < childCount; i++) {
				DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
				if (child != null && child is TChildItem) {
					return (TChildItem)child;
				}

				TChildItem childItem = FindChild<TChildItem>(child);
				if (childItem != null) {
					return childItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Validates widgets depth-first, going only into content the user can reach: the selected
		/// tab's panel, the sub-panel of a checked radio, and a check's sub-panel whatever its
		/// state. A container's children are checked before the container itself, and the walk
		/// stops at the first failure.
		/// </summary>
		public static bool CheckValidateValue(IList<Widget> targets, bool result)
		{
			// result carries the outcome so far, so a caller passing false gets false back without
			// any widget being checked.
			if (!result || targets == null) {
				return result;
			}

			foreach (Widget target in targets) {
				if (target is TabPanel) {
					TabPanel tab = target as TabPanel;
					// A TabPanel is followed only when its selected child is a Panel; any other
					// selected content is skipped.
					if (-1 < tab.SelectedIndex && tab.Children[tab.SelectedIndex] is Panels.Panel) {
						result = CheckValidateValue((tab.Children[tab.SelectedIndex] as Panels.Panel).Children, result);
					}
				} else if (target is Panels.Panel) {
					result = CheckValidateValue((target as Panels.Panel).Children, result);
				} else if (target is Tab) {
					Tab tab = target as Tab;
					if (-1 < tab.SelectedIndex && (tab.Children[tab.SelectedIndex] as Widgets.TabItem).Panel != null) {
						result = CheckValidateValue((tab.Children[tab.SelectedIndex] as Widgets.TabItem).Panel.Children, result);
					}
				} else if (target is Radio && (target as Radio).SubPanel != null) {
					if ((target as Radio).IsChecked == true) {
						result = CheckValidateValue((target as Radio).SubPanel.Children, result);
					}
				} else if (target is Check && (target as Check).SubPanel != null) {
					result = CheckValidateValue((target as Check).SubPanel.Children, result);
				}

				if (!result) {
					return result;
				}

				// A widget fails when it is not marked don't-care and CheckErrorToolTip returns
				// true.
				IValidateValue pValidateValueWidget = target as IValidateValue;
				if (pValidateValueWidget != null
					&& !pValidateValueWidget.IsDontCare
					&& pValidateValueWidget.CheckErrorToolTip()) {
					return false;
				}
			}

			return true;
		}

		public static void SetMeasureMode(FrameworkElement elem, MeasureMode measureMode)
		{
			if (elem == null) {
				return;
			}

			// Sets the mode on every IMeasureSupportable in the logical subtree, starting with the
			// element itself.
			if (elem is IMeasureSupportable) {
				(elem as IMeasureSupportable).MeasureMode = measureMode;
			}

			foreach (object logicalChild in LogicalTreeHelper.GetChildren(elem)) {
				// For a presenter, the walk continues into its Content rather than the presenter
				// itself.
				if (logicalChild is ContentPresenter) {
					SetMeasureMode((logicalChild as ContentPresenter).Content as FrameworkElement, measureMode);
				} else if (logicalChild is RadioImpl) {
					SetMeasureMode((logicalChild as RadioImpl).SubPanel, measureMode);
				} else if (logicalChild is CheckImpl) {
					SetMeasureMode((logicalChild as CheckImpl).SubPanel, measureMode);
				} else if (logicalChild is FrameworkElement) {
					SetMeasureMode(logicalChild as FrameworkElement, measureMode);
				}
			}
		}

		/// <summary>
		/// Returns true only if no IMeasureSupportable in the subtree opts out; a null branch, such
		/// as an empty presenter, counts as supporting.
		/// </summary>
		public static bool IsSupportDefaultWidth(FrameworkElement elem)
		{
			if (elem == null) {
				return true;
			}

			if (elem is IMeasureSupportable && !(elem as IMeasureSupportable).IsSupportDefaultWidth) {
				return false;
			}

			foreach (object logicalChild in LogicalTreeHelper.GetChildren(elem)) {
				if (logicalChild is ContentPresenter) {
					if (IsSupportDefaultWidth((logicalChild as ContentPresenter).Content as FrameworkElement)) {
						continue;
					}
					return false;
				} else if (logicalChild is RadioImpl) {
					if (IsSupportDefaultWidth((logicalChild as RadioImpl).SubPanel)) {
						continue;
					}
					return false;
				} else if (logicalChild is CheckImpl) {
					if (IsSupportDefaultWidth((logicalChild as CheckImpl).SubPanel)) {
						continue;
					}
					return false;
				} else if (logicalChild is FrameworkElement && !IsSupportDefaultWidth(logicalChild as FrameworkElement)) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true as soon as any IMeasureSupportable in the subtree is resizeable.
		/// </summary>
		public static bool ContainResizeable(FrameworkElement elem)
		{
			if (elem == null) {
				return false;
			}

			if (elem is IMeasureSupportable && (elem as IMeasureSupportable).IsResizeable) {
				return true;
			}

			foreach (object logicalChild in LogicalTreeHelper.GetChildren(elem)) {
				if (logicalChild is ContentPresenter) {
					if (ContainResizeable((logicalChild as ContentPresenter).Content as FrameworkElement)) {
						return true;
					}
				} else if (logicalChild is RadioImpl) {
					if (ContainResizeable((logicalChild as RadioImpl).SubPanel)) {
						return true;
					}
				} else if (logicalChild is CheckImpl) {
					if (ContainResizeable((logicalChild as CheckImpl).SubPanel)) {
						return true;
					}
				} else if (logicalChild is ScrollImpl
					&& (logicalChild as ScrollImpl).VerticalScrollBarVisibility != ScrollBarVisibility.Disabled) {
					continue;
				} else if (logicalChild is ButtonImpl) {
					continue;
				} else if (logicalChild is FrameworkElement && ContainResizeable(logicalChild as FrameworkElement)) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Hit test in the element's own coordinates: a point counts when 0 &lt;= x &lt;
		/// ActualWidth and 0 &lt;= y &lt; ActualHeight, so x = 100 is outside a 100-wide element.
		/// An element that is not Visible never contains the pointer.
		/// </summary>
		public static bool Contains(FrameworkElement frameworkElement, System.Windows.Input.MouseEventArgs e)
		{
			if (frameworkElement == null) {
				return false;
			}

			if (e == null) {
				return false;
			}

			if (frameworkElement.Visibility != Visibility.Visible) {
				return false;
			}

			System.Windows.Point p = e.GetPosition(frameworkElement);
			if (0 <= p.X && p.X < frameworkElement.ActualWidth && 0 <= p.Y && p.Y < frameworkElement.ActualHeight) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Accepts a mouse-up only when more than 0.4 seconds have passed since the matching press.
		/// Timestamp is in milliseconds, so a release at 1500 after a press at 1000 gives 0.5 and
		/// passes.
		/// </summary>
		public static bool IsValidMouseUp(System.Windows.Input.MouseEventArgs e, FrameworkElement element)
		{
			// First case: the mouse is captured by a button menu holding exactly one ButtonImpl,
			// and that button's press time is used.
			if (e.MouseDevice.Captured is ButtonMenuImpl
				&& (e.MouseDevice.Captured as ButtonMenuImpl).Items.Count == 1
				&& (e.MouseDevice.Captured as ButtonMenuImpl).Items[0] is ButtonImpl
				&& 0.4 < (e.Timestamp - ((e.MouseDevice.Captured as ButtonMenuImpl).Items[0] as ButtonImpl).MouseDownTimestamp) / 1000.0) {
				return true;
			}

			// Otherwise the press time comes from the enclosing main-menu item; with neither case,
			// the result is false.
			MainMenuItemImpl parentMainMenuItem = FindLogicalParent<MainMenuItemImpl>(element);
			if (parentMainMenuItem != null && 0.4 < (e.Timestamp - parentMainMenuItem.MouseDownTimestamp) / 1000.0) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Climbs the logical tree looking for something above the element that gives it a
		/// non-stretching width. A parent not set to Stretch answers true, and so does a Grid
		/// column or span with no star width. Reaching a dialog, tab item, workspace item,
		/// workspace scroll viewer, popup border or the top ends the climb with false.
		/// </summary>
		public static bool IsParentWidthFit(FrameworkElement from)
		{
			if (from == null) {
				return false;
			}

			DependencyObject p = LogicalTreeHelper.GetParent(from);
			if (p == null
				|| !(p is FrameworkElement)
				|| p is DialogImpl
				|| p is TabItemImpl
				|| p is WorkspaceItemImpl
				|| p is WorkspaceScrollViewer
				|| p is PopupBorder) {
				return false;
			}
			if ((p as FrameworkElement).HorizontalAlignment != HorizontalAlignment.Stretch) {
				return true;
			}

			Grid g = p as Grid;
			if (g != null) {
				int column = Grid.GetColumn(from);
				if (g.ColumnDefinitions != null) {
					int columns = g.ColumnDefinitions.Count;
					if (0 <= column && column < columns) {
						int columnSpan = Grid.GetColumnSpan(from);
						// One star column anywhere in the span lets it stretch. For example,
						// columns Auto, * and 50 spanned from column 0 by 2 contain a star, so the
						// climb continues.
						if (1 < columnSpan) {
							bool isStarFix = false;
							for (int i = column; i < column + columnSpan && i < columns; i++) {
								if (g.ColumnDefinitions[i].Width.IsStar) {
									isStarFix = true;
									break;
								}
							}
							if (!isStarFix) {
								return true;
							}
						} else {
							if (!g.ColumnDefinitions[column].Width.IsStar) {
								return true;
							}
						}
					}
				}
			}

			// Otherwise the question moves up one level, with the parent placed in its own
			// parent's grid.
			return IsParentWidthFit(p as FrameworkElement);
		}

		/// <summary>
		/// Copies the grid's pixels from the screen, so anything drawn over the grid is captured as
		/// well. The bitmap size comes from the rect converted by CoordinateUtil.
		/// </summary>
		public static BitmapSource CaptureMainGrid(Grid grid)
		{
			Rect screenCoordinateRect = CoordinateUtil.DipRectToPixelRect(new Rect(0, 0, grid.ActualWidth, grid.ActualHeight));

			using (Bitmap pBitmap = new Bitmap((int)screenCoordinateRect.Width, (int)screenCoordinateRect.Height, PixelFormat.Format32bppArgb)) {
				using (Graphics pGraphics = Graphics.FromImage(pBitmap)) {
					System.Windows.Point point = grid.PointToScreen(new System.Windows.Point(0, 0));

					// In a right-to-left grid, the element's origin maps to its right edge on
					// screen, so the width is subtracted to reach the left edge.
					if (grid.FlowDirection == FlowDirection.RightToLeft) {
						point.X -= screenCoordinateRect.Width;
					}

					pGraphics.CopyFromScreen((int)point.X,
						(int)point.Y,
						0,
						0,
						pBitmap.Size);
					// CreateBitmapSourceFromHBitmap copies the pixels, so the GDI bitmap from
					// GetHbitmap is deleted right after to release its handle.
					IntPtr hBitmap = pBitmap.GetHbitmap();
					BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
					NativeMethods.DeleteObject(hBitmap);
					return bitmapSource;
				}
			}
		}

		/// <summary>
		/// Known widget types are read through their Caption property directly; any other widget
		/// falls back to reflection, which yields null when the value is not a string.
		/// </summary>
		public static string GetCaption(Widget widget)
		{
			if (widget == null) {
				return null;
			}

			if (widget is MenuItemBase) {
				return (widget as MenuItemBase).Caption;
			} else if (widget is Check) {
				return (widget as Check).Caption;
			} else if (widget is Combo) {
				return (widget as Combo).Caption;
			} else if (widget is Edit) {
				return (widget as Edit).Caption;
			} else if (widget is Radio) {
				return (widget as Radio).Caption;
			} else if (widget is Spin) {
				return (widget as Spin).Caption;
			} else if (widget is SpinCombo) {
				return (widget as SpinCombo).Caption;
			} else if (widget is Widgets.Label) {
				return (widget as Widgets.Label).Caption;
			} else if (widget is Widgets.Slider) {
				return (widget as Widgets.Slider).Caption;
			}

			return ReflectionUtil.GetProperty(widget, "Caption") as string;
		}
	}
}
