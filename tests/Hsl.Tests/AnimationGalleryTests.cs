using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The Animation tab's effect gallery as the program hands it to the engine (AnimationListActor's
    /// change actions and set, run as HslFrame.ExecuteSetAction runs them; HslFrame itself holds WPF
    /// fields and does not load here), read back as the timeline (HslWSAnimationBase) and the
    /// gallery and option lists (HslFrame.GetSelectShapeAnimationProperty, the proxy's) read it.
    /// </summary>
    public class AnimationGalleryTests : NewPresentation
    {
        /// <summary>The set AnimationListActor hands its action: the effect id at 16384, 0 at 16385.</summary>
        private bool Pick(int actionId, int effectId)
        {
            using (var set = new TalretecParameterSet(707))
            {
                set.SetUInt(16384, 9, effectId);
                set.SetUInt(16385, 6, 0);
                using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
                {
                    return action.Execute(set);
                }
            }
        }

        [Fact]
        public void Another_gallery_effect_takes_the_place_of_the_objects_effect_and_the_lists_follow_it()
        {
            var timeline = new HslWSAnimationBase(proxy.GetWorkspaceManager().GetAnimationBase());
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox));
            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_APPEAR, HslAnimationDef.s_ApperAnimationDefaultList[1]));
            var before = new AnimItemDataType();
            Assert.True(timeline.GetItemInfo(0, before));

            int emphasis = HslAnimationDef.s_EmphasisAnimationDefaultList[0];
            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_EMPHASIS, emphasis));

            Assert.Equal(1, timeline.GetAnimationCount());
            var after = new AnimItemDataType();
            timeline.GetItemInfo(0, after);
            Assert.Equal((uint)emphasis, after.PresetID);
            Assert.Equal((uint)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph, after.PresetClass);
            Assert.Equal((before.TimenodeID, before.NodeType, before.StartTime, before.EndTime), (after.TimenodeID, after.NodeType, after.StartTime, after.EndTime));

            var selection = new TalretecParameterSet(12337);
            Assert.Equal(1, proxy.GetSelectShapeAnimationProperty(selection));
            Assert.Equal(emphasis, selection.GetUInt(28672));
            Assert.Equal((int)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph, selection.GetUInt(28679));
        }

        /// <summary>
        /// The set AnimationOptionPathListActor sends for a direction of the line family (its
        /// members by list index: 123, 138, 133, 140), after reading the effect id the selection
        /// reports; then the path options list as its updater (AnimationOptionPathListUpdater) reads
        /// the selection.
        /// </summary>
        [Fact]
        public void A_line_paths_direction_gives_the_effect_that_member_of_its_family_and_the_path_list_shows_it()
        {
            var timeline = new HslWSAnimationBase(proxy.GetWorkspaceManager().GetAnimationBase());
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox));
            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_MOVEPATH, HslAnimationDef.s_MovePathAnimationDefaultList[0]));

            var selection = new TalretecParameterSet(12337);
            Assert.Equal(1, proxy.GetSelectShapeAnimationProperty(selection));
            Assert.Equal(123, selection.GetUInt(28672));

            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_MOVEPATH, 138));

            var after = new AnimItemDataType();
            timeline.GetItemInfo(0, after);
            Assert.Equal(1, timeline.GetAnimationCount());
            Assert.Equal(138u, after.PresetID);
            selection = new TalretecParameterSet(12337);
            Assert.Equal(1, proxy.GetSelectShapeAnimationProperty(selection));
            Assert.Equal((int)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path, selection.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_MainType));
            Assert.Equal(0, selection.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_DirectionIsExit));
            Assert.NotNull(selection.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet));
            int option = selection.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            Assert.Equal(1, HslAnimationUtil.GetPathTypeSelectIndex(option));
            Assert.Equal("IDD_AnimationOptionPath", HslAnimationUtil.GetPathTypeImageString(option));
        }

        /// <summary>
        /// The Effect options direction list's pick (AnimationOptionDirectionListActor runs
        /// HSLAID_ANIMATION_OPTION_SET_BEGIN plus the entry's index, as HslFrame.ExecuteAction
        /// does) on a text box's Fly In, then a second text box with Wipe, then the first effect picked
        /// in the animation pane (AnimationTimelineNotifier); each time the selection read as the
        /// direction list's updater (AnimationOptionDirectionListUpdater) reads it: the option kind
        /// and the direction, whose entry among the preset's directions it selects.
        /// </summary>
        [Fact]
        public void A_picked_direction_is_kept_on_the_effect_and_the_direction_list_follows_the_selected_effect()
        {
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox));
            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_APPEAR, (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_FlyIn));
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslAID.HSLAID_ANIMATION_OPTION_SET_BEGIN + 3));
            Assert.Equal(3, SelectedDirectionEntry());

            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox));
            Assert.True(Pick(HslAID.HSLAID_ANIMATION_CHANGE_APPEAR, (int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_Wipe));
            Assert.Equal(0, SelectedDirectionEntry());

            new HslWSAnimationBase(proxy.GetWorkspaceManager().GetAnimationBase()).SetSelectItems(new System.Collections.Generic.List<int> { 0 });
            Assert.Equal(3, SelectedDirectionEntry());
        }

        /// <summary>The direction list's entry the updater selects for the selected effect; -1 when its option is no direction.</summary>
        private int SelectedDirectionEntry()
        {
            var selection = new TalretecParameterSet(12337);
            Assert.Equal(1, proxy.GetSelectShapeAnimationProperty(selection));
            int preset = selection.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option);
            TalretecParameterSet option = selection.GetItemSet((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_ParaSet);
            if (!option.ItemExist((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) || option.GetUInt((int)HslAnimationDef.HslAnimationProperty.eAnimationProperty_Option) != (int)HslAnimationDef.HslDirectionOption.eDirection_Option)
            {
                return -1;
            }
            int direction = option.GetUInt((int)HslAnimationDef.HslDirectionAnimationSub.eDirection);
            int directions = HslActionUtil.GetHslAnimationSupportedDirs(preset);
            for (int i = 0; i < HslActionUtil.GetDirectionsCount(directions); i++)
            {
                if (HslActionUtil.GetDirectionInDirectionsByIndex(directions, i) == direction)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
