/*
 * Carries an insert position for a thumbnail: a section index, a thumbnail index, and a flag
 * saying whether the position is valid.
 */
namespace Hsl.Controls.ViewModel
{
	public struct HslThumbnailInsertData
	{
		public int SectionIndex;
		public int ThumbnailIndex;
		public bool IsValid;

		public HslThumbnailInsertData(int sectionIndex, int thumbnailIndex, bool isValid)
		{
			this.SectionIndex = sectionIndex;
			this.ThumbnailIndex = thumbnailIndex;
			this.IsValid = isValid;
		}
	}
}
