/*
 * Carries a move target: a thumbnail index plus the IsTop, IsUpdate and IsValid flags.
 */
namespace Hsl.Controls.ViewModel
{
	internal struct HslThumbnailMoveData
	{
		public int ThumbnailIndex;
		public bool IsTop;
		public bool IsUpdate;
		public bool IsValid;

		public HslThumbnailMoveData(
			int thumbnailIndex, 
			bool isTop, 
			bool isUpdate,
			bool isValid)
		{
			this.ThumbnailIndex = thumbnailIndex;
			this.IsTop = isTop;
			this.IsUpdate = isUpdate;
			this.IsValid = isValid;
		}

		/// <summary>
		/// Shorter form that always sets IsUpdate to true.
		/// </summary>
		public HslThumbnailMoveData(
			int thumbnailIndex,
			bool isTop,
			bool isValid)
		{
			this.ThumbnailIndex = thumbnailIndex;
			this.IsTop = isTop;
			this.IsUpdate = true;
			this.IsValid = isValid;
		}
	}
}
