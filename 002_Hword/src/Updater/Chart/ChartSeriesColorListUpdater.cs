/*
 * Drives two owner-drawn colour lists told apart by id: IDC_MixColor has 4 items in group 0, and
 * IDC_SingleColor has 12 items in group 1. Any other id, or having no active frame, gives 0 items.
 * At init the row count is set from that same count.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Chart
{
	internal class ChartSeriesColorListUpdater : HwordListOwnerDrawUpdater
	{
		public ChartSeriesColorListUpdater()
		{
			ImageWidth = 173;
			ImageHeight = 25;
		}

		protected override void OnInitList(List list)
		{
			base.OnInitList(list);
			list.RowCount = OnGetItemCount(list.Id);
		}

		protected override int OnGetItemCount(string id)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return 0;
			}
			if (id == "IDC_MixColor")
			{
				return 4;
			}
			else if (id == "IDC_SingleColor")
			{
				return 12;
			}
			return 0;
		}

		protected override int OnGetGroupIndex(string id)
		{
			if (id == "IDC_MixColor")
			{
				return 0;
			}
			else if (id == "IDC_SingleColor")
			{
				return 1;
			}
			return 0;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return -1;
			}
			int type = -1;
			int index = -1;
			bool b = helper.GetChartSeriesColorIndex(ref type, ref index);
			if (b)
			{
				int group = OnGetGroupIndex(id);
				// The helper's index is shown only in the list whose group equals the returned
				// type. For example, type 1 with index 5 selects item 5 in IDC_SingleColor and
				// nothing in IDC_MixColor.
				if (type == group)
				{
					return index;
				}
			}
			return -1;
		}
	}
}
