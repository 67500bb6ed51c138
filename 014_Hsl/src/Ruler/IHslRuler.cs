/*
 * Declares a disposable ruler contract that exposes a WPF element as its view. Callers rescale it
 * from zoom and range values, move it with scrolling, and begin and end tab and indent editing.
 */
using System;

namespace Hsl.Ruler
{
	/// Ruler interface.
	public interface IHslRuler : IDisposable
	{
		int Type { get; }
		System.Windows.FrameworkElement View { get; }
		void ChangedSkin();
		void UpdateRuler(int zoom, int start, int end, int zeroPoint, int dimen, double pageSize, int valueposi);
		void UpdateRulerPos(int scrollPos, int pageStart);
		/// <summary>
		/// Overload that takes only the scroll position, without a page start.
		/// </summary>
		void UpdateRulerPos(int scrollPos);
		void StartTabSpaceEdit(int style, int left, int top, int right, int bottom, int nTabCount, int nIndentCount, float nNormalTabSize);
		void EndTabSpaceEdit();
		void UpdateRulerCursor(int pos, bool isShow);
		void UpdateTabEditSpace(int left, int top, int right, int bottom);
		void SetIndentSpaceStep(int nUsedDepth);
		void UpdateUserTabStop(int nTabCount);
		bool CancelEditing();
		void UpdateRevertState(bool isRevert);
	}
}
