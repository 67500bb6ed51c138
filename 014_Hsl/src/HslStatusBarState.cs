/*
 * Holds which status bar items are shown and moves them to and from the app property store as one
 * parameter set. The constructor loads at once, and changes persist only when SaveStatusBarState
 * is called. Each flag is stored as 1 or 0 under its own item id. On load, anything but a stored 0
 * counts as shown, so a missing set or item shows the item.
 */
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl
{
	public class HslStatusBarState
	{
		public HslStatusBarState()
		{
			LoadStatusBarState();
		}

		public bool IsStatusBarPageInfoMenu { get; set; } 
		public bool IsStatusBarMasterNameMenu { get; set; } 
		public bool IsStatusBarViewModeMenu { get; set; }
		public bool IsStatusBarSlideNoteMenu { get; set; }
		public bool IsStatusBarZoomFitMenu { get; set; }
		public bool IsStatusBarZoomInOutSliderMenu { get; set; }
		public bool IsStatusBarZoomInOutMenu { get; set; }
		public bool IsStatusBarAddonCountMenu { get; set; }

		public void SaveStatusBarState()
		{
			// The set is built anew on each save rather than read back and edited.
			var statusBarSet = new TalretecParameterSet(12374);

			SetValue(statusBarSet, 28672, IsStatusBarPageInfoMenu);
			SetValue(statusBarSet, 28673, IsStatusBarMasterNameMenu);
			SetValue(statusBarSet, 28674, IsStatusBarViewModeMenu);
			// Each property must use the same id here and in LoadStatusBarState; the ids do not
			// follow the property order.
			SetValue(statusBarSet, 28678, IsStatusBarSlideNoteMenu);
			SetValue(statusBarSet, 28675, IsStatusBarZoomFitMenu);
			SetValue(statusBarSet, 28676, IsStatusBarZoomInOutSliderMenu);
			SetValue(statusBarSet, 28677, IsStatusBarZoomInOutMenu);
			SetValue(statusBarSet, 28679, IsStatusBarAddonCountMenu);

			HslApp.Instance.AppProperty.SetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE,
				statusBarSet);
		}

		private void LoadStatusBarState()
		{
			// The cast throws if the stored property has another type; a null property passes, and
			// GetValue then sets every flag to true.
			var statusBarSet = (TalretecParameterSet)HslApp.Instance.AppProperty.GetProperty(
				HslDef.HslFrameProperty.HSL_PROPERTY_STATUSBAR_STATE);

			IsStatusBarPageInfoMenu = GetValue(statusBarSet, 28672);
			IsStatusBarMasterNameMenu = GetValue(statusBarSet, 28673);
			IsStatusBarViewModeMenu = GetValue(statusBarSet, 28674);
			IsStatusBarSlideNoteMenu = GetValue(statusBarSet, 28678);
			IsStatusBarZoomFitMenu = GetValue(statusBarSet, 28675);
			IsStatusBarZoomInOutSliderMenu = GetValue(statusBarSet, 28676);
			IsStatusBarZoomInOutMenu = GetValue(statusBarSet, 28677);
			IsStatusBarAddonCountMenu = GetValue(statusBarSet, 28679);
		}

		/// <summary>
		/// A null set or a missing item gives true; only a stored 0 gives false.
		/// </summary>
		private bool GetValue(TalretecParameterSet statusBarSet, int itemID)
		{
			if (statusBarSet == null)
			{
				return true;
			}

			if (!statusBarSet.ItemExist(itemID))
			{
				return true;
			}

			if (statusBarSet.GetUInt(itemID) == 0)
			{
				return false;
			}

			return true;
		}

		private void SetValue(TalretecParameterSet statusBarSet, int itemID, bool state)
		{
			if (statusBarSet == null)
			{
				return;
			}

			// Writes 1 for shown and 0 for hidden, the two cases GetValue tells apart.
			statusBarSet.SetUInt(itemID, 6, state ? 1 : 0);
		}
	}
}
