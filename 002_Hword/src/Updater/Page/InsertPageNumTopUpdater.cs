/*
 * Describes the top-of-page page-number gallery to the owner-draw list base: twenty-two items,
 * each image 398 by 118 (half of 796 by 236), with no item reported as selected.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class InsertPageNumTopUpdater : HwordListOwnerDrawUpdater
	{
		public InsertPageNumTopUpdater() : base()
		{
			ImageWidth = 796 / 2;
			ImageHeight = 236 / 2;
		}

		protected override int OnGetItemCount(string id)
		{
			return 22;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
}
