/*
 * Declares the contract a view layout implements: activating and framing layouts for right-to-left
 * or left-to-right views, moving focus between views, saving or restoring layout state, reacting
 * to resizing and mouse-wheel input, and reading or setting splitter ratios.
 */
using System;

namespace Hsl.Layout
{
	/// View layout interface.
	public interface IHslViewLayout
	{
		void SetActiveLayout(bool isRTLView);
		void UpdateLayoutFrame(bool isRTLView);
		void UpdateSizeLayout();
		void SetThumbnailViewWidth(double width);
		void SetFocusEditorView();
		void SetFocusActiveView();
		void Serialize(bool isSave);
		bool IsRestoreLayout();
		void RestoreLayout();
		void DestroyMediaController();
		void InvalidateView();
		void ChangedSkin();
		void SetFocusNextView();
		void SetFocusPrevView();
		object GetView(int viewStyle);
		System.Windows.Point GetScrollDevicePos(int pageIndex);
		void OnIdle();
		bool OnEnterSizeMove();
		/// <summary>
		/// Takes raw window-message arguments, and handled is passed by reference so the
		/// implementer can report back whether it consumed the wheel event.
		/// </summary>
		void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled);
		void ResizingStarted();
		void ResizingCompleted();
		void ResizingDelta();
		void ToggleShowHideNoteTextView();
		bool IsShowSlideNoteTextView();
		void OnChangedSplitter(bool vert, float ratio);
		float GetSplitterRatio(bool vert);
	}
}
