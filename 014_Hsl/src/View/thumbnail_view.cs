/*
 * Declares thumbnail-view contracts: two views that dispatch integer action IDs with a parameter
 * set, a site that receives drag notifications and size limits, and a per-page item-size query.
 */
namespace Hsl.View
{
	public interface IHslPresenterThumbnailView
	{
		bool ExecuteAction(int actionID, TalretecParameterSetModule.TalretecParameterSet @set);
	}

	public interface IHslShowPreviewThumbnailView
	{
		bool ExecuteAction(int actionID, TalretecParameterSetModule.TalretecParameterSet @set);
	}

	public interface IHslThumbnailViewSite
	{
		void NotifyStartDrag();
		void NotifyEndDrag();
		void SetThumbnailSize(System.Windows.Size size);
		void SetThumbnailMaxMinSize(double max, double min);
	}

	public interface IHslUpdateThumbnail
	{
		System.Windows.Size GetItemSize(int pageIndex);
	}
}
