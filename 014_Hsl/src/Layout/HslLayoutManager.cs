/*
 * Hosts a document's view layouts inside one WPF Grid and forwards view commands to the layout
 * that is active. InitLayout creates each kind of layout when first asked and keeps it in its own
 * field. AttachLayout then puts that element into RootLayout, and SetActiveLayout records the
 * active type that most forwarding methods look up. Layout types 1 and 8 share one normal layout
 * object and differ only in the outline-icon flag on the shared normal view property. That
 * property is loaded from the frame proxy on the first load-direction Serialize and written back
 * on save, while resizes of the root grid flow into the property and the active layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls.Manager;
using HslAppModule;
using TalretecParameterSetModule;
using Point = System.Windows.Point;

namespace Hsl.Layout
{
	public class HslLayoutManager : IDisposable
	{
		// Layout types: 1 normal view with the outline icon, 2 slide sorter, 3 notes, 4 slide
		// master, 5 handout master, 6 notes master, 7 print preview, 8 normal view.
		public const int LAYOUT_OUTLINE = 1;
		public const int LAYOUT_HANDOUT = 2;
		public const int LAYOUT_NOTE = 3;
		public const int LAYOUT_MASTER = 4;
		public const int LAYOUT_HANDOUT_MASTER = 5;
		public const int LAYOUT_NOTE_MASTER = 6;
		public const int LAYOUT_NORMAL = 8;
		/// <summary>
		/// Aliases that give other callers their own names for the layout numbers above, so they
		/// resolve to the same cached layouts.
		/// </summary>
		public const int LayoutTypeWpMain = LAYOUT_OUTLINE;
		public const int LayoutTypeSsMain = LAYOUT_HANDOUT;
		public const int LayoutTypeWpOutputPrintMain = 7;
		public const int LayoutTypeExRecord = LAYOUT_NORMAL;

		/// <summary>
		/// The single container for the visible layout: AttachLayout replaces its whole child
		/// collection, and Dispose sets it to null.
		/// </summary>
		public Grid RootLayout { get; set; }

		public HslFrameProxy FrameProxy { get; private set; }

		public HslNormalViewProperty NormalViewProperty
		{
			get
			{
				return m_NormalViewProperty;
			}
		}

		/// <summary>
		/// Builds the root grid and fills it with the skin's default document brush. The "as" cast
		/// leaves the background null if that resource is not a SolidColorBrush. It then subscribes
		/// to SizeChanged so resizes reach the active layout.
		/// </summary>
		public HslLayoutManager(HslFrameProxy frame)
		{
			FrameProxy = frame;
			m_NormalViewProperty = new HslNormalViewProperty();
			RootLayout = new Grid();
			RootLayout.Background = (HslApp.ControlEngine.SkinManager.Dic["Document.Background.Default"] as SolidColorBrush);
			RootLayout.SnapsToDevicePixels = true;
			RegisterEvent();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The disposed flag turns repeat calls into no-ops. The grid's children are cleared before
		/// CloseLayout, so the grid no longer holds a layout element when that layout is disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				UnregisterEvent();
				RootLayout.SizeChanged -= RootLayout_SizeChanged;
				RootLayout.Children.Clear();
				CloseLayout();
				RootLayout = null;
			}
			disposed = true;
		}

		private void RootLayout_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateFrameChangedSize(e.NewSize);
		}

		/// <summary>
		/// Rebinds the frame proxy, which CloseLayout clears, and recreates the view property if
		/// CloseLayout dropped it. Marking it invalid makes the next load-direction Serialize fetch
		/// fresh values from the proxy.
		/// </summary>
		public void Init(HslFrameProxy frame)
		{
			FrameProxy = frame;
			if (m_NormalViewProperty == null)
			{
				m_NormalViewProperty = new HslNormalViewProperty();
			}
			m_NormalViewProperty.IsValid = false;
		}

		/// <summary>
		/// Disposes every cached layout and nulls its field, so a later InitLayout builds a new
		/// one. It also drops the view property and the frame proxy, so Init must run before
		/// Serialize or anything else that uses them.
		/// </summary>
		public void CloseLayout()
		{
			m_NormalViewProperty = null;
			if (m_NormalLayout != null)
			{
				m_NormalLayout.Dispose();
				m_NormalLayout = null;
			}
			if (m_MasterLayout != null)
			{
				m_MasterLayout.Dispose();
				m_MasterLayout = null;
			}
			if (m_NoteMasterLayout != null)
			{
				m_NoteMasterLayout.Dispose();
				m_NoteMasterLayout = null;
			}
			if (m_HandoutMasterLayout != null)
			{
				m_HandoutMasterLayout.Dispose();
				m_HandoutMasterLayout = null;
			}
			if (m_SlideNoteLayout != null)
			{
				m_SlideNoteLayout.Dispose();
				m_SlideNoteLayout = null;
			}
			if (m_SlideSorterLayout != null)
			{
				m_SlideSorterLayout.Dispose();
				m_SlideSorterLayout = null;
			}
			if (m_PrintPreviewLayout != null)
			{
				m_PrintPreviewLayout.Dispose();
				m_PrintPreviewLayout = null;
			}
			FrameProxy = null;
		}

		/// <summary>
		/// InitLayout must already have created the requested layout, because GetLayout returns
		/// null for a layout that does not exist yet.
		/// </summary>
		public void AttachLayout(int layoutType)
		{
			RootLayout.Children.Clear();
			RootLayout.Children.Add(GetLayout(layoutType));
		}

		/// <summary>
		/// With isClear false nothing happens, and the element stays in RootLayout.
		/// </summary>
		public void DetachLayout(bool isClear)
		{
			if (isClear)
			{
				CloseLayout();
			}
		}

		/// <summary>
		/// Returns true only when this call created a new layout. It returns false when the layout
		/// already exists or the type is unknown, such as 0 or 9. Because 1 and 8 build the same
		/// normal layout, InitLayout(8) after InitLayout(1) returns false.
		/// </summary>
		public bool InitLayout(int layoutType, WorkspaceManager workspaceManager)
		{
			bool result = false;
			switch (layoutType)
			{
			case 1:
			case 8:
				if (m_NormalLayout == null)
				{
					m_NormalLayout = new HslNormalLayout(this, workspaceManager);
					m_NormalLayout.InitLayout();
					result = true;
				}
				break;
			case 2:
				if (m_SlideSorterLayout == null)
				{
					m_SlideSorterLayout = new HslSlideSorterLayout(this);
					m_SlideSorterLayout.InitLayout();
					result = true;
				}
				break;
			case 3:
				if (m_SlideNoteLayout == null)
				{
					m_SlideNoteLayout = new HslSlideNoteLayout(this, workspaceManager);
					m_SlideNoteLayout.InitLayout();
					result = true;
				}
				break;
			case 4:
				if (m_MasterLayout == null)
				{
					m_MasterLayout = new HslMasterLayout(this, workspaceManager);
					m_MasterLayout.InitLayout();
					result = true;
				}
				break;
			case 5:
				if (m_HandoutMasterLayout == null)
				{
					m_HandoutMasterLayout = new HslHandoutMasterLayout(this, workspaceManager);
					m_HandoutMasterLayout.InitLayout();
					result = true;
				}
				break;
			case 6:
				if (m_NoteMasterLayout == null)
				{
					m_NoteMasterLayout = new HslNoteMasterLayout(this, workspaceManager);
					m_NoteMasterLayout.InitLayout();
					result = true;
				}
				break;
			case 7:
				if (m_PrintPreviewLayout == null)
				{
					m_PrintPreviewLayout = new HslPrintPreviewLayout(this, workspaceManager);
					m_PrintPreviewLayout.InitLayout();
					result = true;
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Uses the same type-to-field mapping as GetViewLayout but returns the WPF element. For
		/// example, 8 gives the normal layout, and 0 or a negative value enters the first branch,
		/// matches nothing and returns null.
		/// </summary>
		public FrameworkElement GetLayout(int layoutType)
		{
			if (layoutType <= 2)
			{
				if (layoutType == 1)
				{
					return m_NormalLayout;
				}
				if (layoutType == 2)
				{
					return m_SlideSorterLayout;
				}
			}
			else
			{
				if (layoutType == 3)
				{
					return m_SlideNoteLayout;
				}
				switch (layoutType)
				{
				case 4:
					return m_MasterLayout;
				case 5:
					return m_HandoutMasterLayout;
				case 6:
					return m_NoteMasterLayout;
				case 7:
					return m_PrintPreviewLayout;
				case 8:
					return m_NormalLayout;
				}
			}
			return null;
		}

		public int GetActiveLayoutType()
		{
			return m_ActiveLayoutType;
		}

		/// <summary>
		/// Nothing changes if the layout was never initialized. Type 1 turns the outline icon on, 8
		/// turns it off, and other types leave it as is. The active type is recorded before the
		/// size update so that UpdateFrameChangedSize reaches this layout. The layout's ActualWidth
		/// and ActualHeight are 0 before its first layout pass.
		/// </summary>
		public void SetActiveLayout(int layoutType, bool isRTLView)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			if (layoutType != 8)
			{
				if (layoutType == 1)
				{
					m_NormalViewProperty.IsOutlineIcon = true;
				}
			}
			else
			{
				m_NormalViewProperty.IsOutlineIcon = false;
			}
			viewLayout.SetActiveLayout(isRTLView);
			m_ActiveLayoutType = layoutType;
			FrameworkElement layout = GetLayout(layoutType);
			if (layout != null)
			{
				UpdateFrameChangedSize(new Size(layout.ActualWidth, layout.ActualHeight));
			}
		}

		public bool UpdateLayout(int layoutType, bool isRTLView)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return false;
			}
			viewLayout.UpdateLayoutFrame(isRTLView);
			return true;
		}

		public void SetThumbnailViewWidth(int layoutType, double width)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.SetThumbnailViewWidth(width);
		}

		/// <summary>
		/// On a load (isSave false) while the view property is not valid, it fills a temporary
		/// parameter set from the frame proxy. The values are copied in only if the proxy reports
		/// success, and the set is disposed after either result. This overload never writes the
		/// property back on save.
		/// </summary>
		public void Serialize(int layoutType, bool isSave)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			if (!isSave && !m_NormalViewProperty.IsValid)
			{
				TalretecParameterSet talretecParameterSet = new TalretecParameterSet(646);
				if (FrameProxy.GetNormalViewProperty(talretecParameterSet))
				{
					m_NormalViewProperty.SetViewProperty(talretecParameterSet);
				}
				talretecParameterSet.Dispose();
			}
			viewLayout.Serialize(isSave);
		}

		/// <summary>
		/// Serializes every layout that exists except print preview, which this overload does not
		/// touch. On save, the normal view property goes to the frame proxy only after all the
		/// layouts have serialized.
		/// </summary>
		public void Serialize(bool isSave)
		{
			if (!isSave && !m_NormalViewProperty.IsValid)
			{
				TalretecParameterSet talretecParameterSet = new TalretecParameterSet(646);
				if (FrameProxy.GetNormalViewProperty(talretecParameterSet))
				{
					m_NormalViewProperty.SetViewProperty(talretecParameterSet);
				}
				talretecParameterSet.Dispose();
			}
			if (m_NormalLayout != null)
			{
				m_NormalLayout.Serialize(isSave);
			}
			if (m_MasterLayout != null)
			{
				m_MasterLayout.Serialize(isSave);
			}
			if (m_NoteMasterLayout != null)
			{
				m_NoteMasterLayout.Serialize(isSave);
			}
			if (m_HandoutMasterLayout != null)
			{
				m_HandoutMasterLayout.Serialize(isSave);
			}
			if (m_SlideNoteLayout != null)
			{
				m_SlideNoteLayout.Serialize(isSave);
			}
			if (m_SlideSorterLayout != null)
			{
				m_SlideSorterLayout.Serialize(isSave);
			}
			if (isSave)
			{
				TalretecParameterSet viewProperty = m_NormalViewProperty.GetViewProperty();
				FrameProxy.SetNormalViewProperty(viewProperty);
				viewProperty.Dispose();
			}
		}

		public void SetFocusEditorView(int layoutType)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.SetFocusEditorView();
		}

		public void SetFocusActiveView(int layoutType)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.SetFocusActiveView();
		}

		/// <summary>
		/// Acts on the active layout only. Before any successful SetActiveLayout the active type is
		/// 0, which maps to no layout, so the call does nothing.
		/// </summary>
		public void SetFocusNextView()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.SetFocusNextView();
		}

		public void SetFocusPrevView()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.SetFocusPrevView();
		}

		public bool IsRestoreLayout(int layoutType)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			return viewLayout != null && viewLayout.IsRestoreLayout();
		}

		public void RestoreLayout(int layoutType)
		{
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.RestoreLayout();
		}

		/// <summary>
		/// Resets the view property and then only the normal, master and slide sorter layouts. The
		/// note, handout and print layouts are left as they are.
		/// </summary>
		public void ResetLayout(bool isInit)
		{
			NormalViewProperty.Reset(isInit);
			if (m_NormalLayout != null)
			{
				m_NormalLayout.ResetLayout();
			}
			if (m_MasterLayout != null)
			{
				m_MasterLayout.ResetLayout();
			}
			if (m_SlideSorterLayout != null)
			{
				m_SlideSorterLayout.ResetLayout();
			}
		}

		public void DestroyMediaController()
		{
			if (m_NormalLayout != null)
			{
				m_NormalLayout.DestroyMediaController();
			}
			if (m_MasterLayout != null)
			{
				m_MasterLayout.DestroyMediaController();
			}
			if (m_NoteMasterLayout != null)
			{
				m_NoteMasterLayout.DestroyMediaController();
			}
			if (m_HandoutMasterLayout != null)
			{
				m_HandoutMasterLayout.DestroyMediaController();
			}
			if (m_SlideNoteLayout != null)
			{
				m_SlideNoteLayout.DestroyMediaController();
			}
			if (m_SlideSorterLayout != null)
			{
				m_SlideSorterLayout.DestroyMediaController();
			}
		}

		/// <summary>
		/// Only the normal types (1 or 8) and the master type (4) can close an active object, and
		/// every other type returns false. The matching layout must have been initialized.
		/// </summary>
		public bool CloseActiveObject()
		{
			int activeLayoutType = GetActiveLayoutType();
			if (activeLayoutType == 1 || activeLayoutType == 8)
			{
				return m_NormalLayout.CloseActiveObject();
			}
			if (activeLayoutType != 4)
			{
				return false;
			}
			return m_MasterLayout.CloseActiveObject();
		}

		public void InvalidateView()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.InvalidateView();
		}

		public void ChangedSkin()
		{
			if (RootLayout != null)
			{
				RootLayout.Background = (HslApp.ControlEngine.SkinManager.Dic["Document.Background.Default"] as SolidColorBrush);
			}
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.ChangedSkin();
		}

		/// <summary>
		/// Maps a view style to the layout that owns it and passes the original style through. For
		/// example, style 9 resolves to type 1 (normal) and style 11 to type 4 (master). Unlisted
		/// styles such as 8 leave the type at 0, which returns null.
		/// </summary>
		public object GetView(int viewStyle)
		{
			int layoutType = 0;
			switch (viewStyle)
			{
			case 1:
			case 7:
			case 9:
			case 10:
				layoutType = 1;
				break;
			case 2:
				layoutType = 2;
				break;
			case 3:
				layoutType = 3;
				break;
			case 4:
			case 11:
				layoutType = 4;
				break;
			case 5:
				layoutType = 5;
				break;
			case 6:
				layoutType = 6;
				break;
			}
			IHslViewLayout viewLayout = GetViewLayout(layoutType);
			if (viewLayout == null)
			{
				return null;
			}
			return viewLayout.GetView(viewStyle);
		}

		/// <summary>
		/// Reached from the grid's SizeChanged event and from SetActiveLayout. The null check
		/// covers the time between CloseLayout and Init, when the view property has been dropped.
		/// </summary>
		public void UpdateFrameChangedSize(Size newSize)
		{
			if (m_NormalViewProperty != null)
			{
				m_NormalViewProperty.UpdateChangeSize(newSize);
			}
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout != null)
			{
				viewLayout.UpdateSizeLayout();
			}
		}

		/// <summary>
		/// Returns the default point (0,0) when no active layout exists.
		/// </summary>
		public Point GetScrollDevicePos(int pageIndex)
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return default(Point);
			}
			return viewLayout.GetScrollDevicePos(pageIndex);
		}

		public void OnIdle()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.OnIdle();
		}

		/// <summary>
		/// Reports false when no active layout exists, without calling any layout.
		/// </summary>
		public bool OnEnterSizeMove()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			return viewLayout != null && viewLayout.OnEnterSizeMove();
		}

		public void ResizingStarted()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.ResizingStarted();
		}

		public void ResizingCompleted()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.ResizingCompleted();
		}

		public void ResizingDelta()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.ResizingDelta();
		}

		public void ToggleShowHideNoteTextView()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.ToggleShowHideNoteTextView();
		}

		public bool IsShowSlideNoteTextView()
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			return viewLayout != null && viewLayout.IsShowSlideNoteTextView();
		}

		/// <summary>
		/// Also false after CloseLayout, because the frame proxy is null then.
		/// </summary>
		public bool IsSupportSplitScreen()
		{
			return FrameProxy != null && FrameProxy.IsSupportSplitScreen();
		}

		/// <summary>
		/// The handled flag is passed by reference so the active layout can mark the wheel message
		/// as consumed.
		/// </summary>
		public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.OnMouseWheel(msg, wParam, lParam, ref handled);
		}

		/// <summary>
		/// Always works on the normal layout, whatever type is active, so the normal layout must
		/// have been initialized. It returns false without changing anything when the frame does
		/// not support splitting.
		/// </summary>
		public bool SplitScreenNone()
		{
			if (!IsSupportSplitScreen())
			{
				return false;
			}
			m_NormalLayout.SplitScreenNone();
			return true;
		}

		public bool SplitScreenHoriz()
		{
			if (!IsSupportSplitScreen())
			{
				return false;
			}
			m_NormalLayout.SplitScreenHoriz();
			return true;
		}

		public bool SplitScreenVert()
		{
			if (!IsSupportSplitScreen())
			{
				return false;
			}
			m_NormalLayout.SplitScreenVert();
			return true;
		}

		public bool SplitScreenAll()
		{
			if (!IsSupportSplitScreen())
			{
				return false;
			}
			m_NormalLayout.SplitScreenAll();
			return true;
		}

		public void OnChangedSplitter(bool vert, float ratio)
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout == null)
			{
				return;
			}
			viewLayout.OnChangedSplitter(vert, ratio);
		}

		/// <summary>
		/// Returns 0 when no active layout exists.
		/// </summary>
		public float GetSplitterRatio(bool vert)
		{
			IHslViewLayout viewLayout = GetViewLayout(GetActiveLayoutType());
			if (viewLayout != null)
			{
				return viewLayout.GetSplitterRatio(vert);
			}
			return 0f;
		}

		/// <summary>
		/// The central lookup for the forwarding methods, where types 1 and 8 share the normal
		/// layout. It returns null for unknown types and for layouts not yet created, and every
		/// caller checks for that.
		/// </summary>
		private IHslViewLayout GetViewLayout(int layoutType)
		{
			switch (layoutType)
			{
			case 1:
			case 8:
				return m_NormalLayout;
			case 2:
				return m_SlideSorterLayout;
			case 3:
				return m_SlideNoteLayout;
			case 4:
				return m_MasterLayout;
			case 5:
				return m_HandoutMasterLayout;
			case 6:
				return m_NoteMasterLayout;
			case 7:
				return m_PrintPreviewLayout;
			}
			return null;
		}

		private void RegisterEvent()
		{
			RootLayout.SizeChanged += RootLayout_SizeChanged;
		}

		private void UnregisterEvent()
		{
			RootLayout.SizeChanged -= RootLayout_SizeChanged;
		}

		private HslNormalLayout m_NormalLayout;

		private HslMasterLayout m_MasterLayout;

		private HslNoteMasterLayout m_NoteMasterLayout;

		private HslHandoutMasterLayout m_HandoutMasterLayout;

		private HslSlideNoteLayout m_SlideNoteLayout;

		private HslSlideSorterLayout m_SlideSorterLayout;

		private HslPrintPreviewLayout m_PrintPreviewLayout;

		/// <summary>
		/// Stays 0 until a SetActiveLayout call succeeds. GetViewLayout maps 0 to no layout, so
		/// active-layout commands do nothing before then.
		/// </summary>
		private int m_ActiveLayoutType;

		/// <summary>
		/// Shared by all layouts and by both Serialize overloads. It is null between CloseLayout
		/// and the next Init.
		/// </summary>
		private HslNormalViewProperty m_NormalViewProperty;

		private bool disposed;
	}
}
