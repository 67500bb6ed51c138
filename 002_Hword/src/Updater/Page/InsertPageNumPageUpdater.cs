/*
 * Describes the current-position page-number gallery to the owner-draw list base: seven items,
 * each image 128 by 168 (half of 256 by 336), with no item reported as selected.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class InsertPageNumPageUpdater : HwordListOwnerDrawUpdater
	{
		public InsertPageNumPageUpdater() : base()
		{
			ImageWidth = 256 / 2;
			ImageHeight = 336 / 2;
		}
		
		protected override int OnGetItemCount(string id)
		{
			return 7;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
}
