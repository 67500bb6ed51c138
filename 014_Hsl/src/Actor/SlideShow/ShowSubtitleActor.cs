/*
 * Declares subtitle actors for the slide show: two empty toggles, and four actors that each write
 * one fixed action value into the parameter set. Each of the four then passes the set on to the
 * base OnExecute.
 */
using Hsl.Define;

namespace Hsl.Actor.SlideShow
{
    class ShowSubtitleStartupChangeActor : HslActor
    {
    }

    class ShowSubtitleVisibleChangeActor : HslActor
    {
    }
		
	class ShowSubtitlePosOverlayBottomActor : HslActor
    {
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
			// A null set is replaced by a new set with id 714, so the action value always has a
			// set to go into. The position-top actor does the same.
			if (null == set)
			{
				set = new TalretecParameterSetModule.TalretecParameterSet(714);
			}
			set.SetInt((uint)HslDef.HslDialogControlId.HSL_SHOW_SUBTITLE_POSITION_RADIO, 8, (int)HslDef.HslDialogItemAction.HSL_DIALOG_ITEM_ACTION_SUBTITLE_POSITION_OVERLAY_BOTTOM);
			return base.OnExecute(set);
        }
    }

    class ShowSubtitlePosOverlayTopActor : HslActor
    {
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
			if (null == set)
			{
				set = new TalretecParameterSetModule.TalretecParameterSet(714);
			}
			set.SetInt((uint)HslDef.HslDialogControlId.HSL_SHOW_SUBTITLE_POSITION_RADIO, 8, (int)HslDef.HslDialogItemAction.HSL_DIALOG_ITEM_ACTION_SUBTITLE_POSITION_OVERLAY_TOP);
			return base.OnExecute(set);
        }
    }
	class ShowSubtitleTextSizeDecreaseActor : HslActor
    {
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
			// The text-size actors create set id 715 when given no set, but they still write under
			// the position radio control id. Only the action value and the set id differ from the
			// position actors.
			if (null == set)
			{
				set = new TalretecParameterSetModule.TalretecParameterSet(715);
			}
			set.SetInt((uint)HslDef.HslDialogControlId.HSL_SHOW_SUBTITLE_POSITION_RADIO, 8, (int)HslDef.HslDialogItemAction.HSL_DIALOG_ITEM_ACTION_SUBTITLE_TEXT_SIZE_DECREASE);
			return base.OnExecute(set);
        }
    }

    class ShowSubtitleTextSizeIncreaseActor : HslActor
    {
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
        {
			if (null == set)
			{
				set = new TalretecParameterSetModule.TalretecParameterSet(715);
			}
			set.SetInt((uint)HslDef.HslDialogControlId.HSL_SHOW_SUBTITLE_POSITION_RADIO, 8, (int)HslDef.HslDialogItemAction.HSL_DIALOG_ITEM_ACTION_SUBTITLE_TEXT_SIZE_INCREASE);
			return base.OnExecute(set);
        }
    }
}
