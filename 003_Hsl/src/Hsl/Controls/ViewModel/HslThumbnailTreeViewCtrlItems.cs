/*
 * An observable collection of tree thumbnail items that adds no members of its own.
 */
using System.Collections.ObjectModel;

namespace Hsl.Controls.ViewModel
{
	public class HslThumbnailTreeViewCtrlItems : ObservableCollection<HslThumbnailTreeItem>
	{

	}
}
