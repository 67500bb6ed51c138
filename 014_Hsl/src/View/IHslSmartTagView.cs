/*
 * Declares a smart-tag view that is shown or updated by page index or rectangle and carries
 * paste-option data.
 */
namespace Hsl.View
{
	public interface IHslSmartTagView
	{
		void Show(int pageIndex);
		void Show(System.Windows.Rect rect);
		void Update(int pageIndex);
		void Update(System.Windows.Rect rect);
		void Hide();
		void SetSmartTagData(int pasteOption, bool isContainText, bool isSupportImage);
		int GetPasteOption();
	}
}
