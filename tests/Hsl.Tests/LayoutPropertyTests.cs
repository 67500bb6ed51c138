/*
 * Checks the normal view's layout settings: ratio setters move the splitter states, and
 * GetViewProperty and SetViewProperty write and read the same settings through a parameter set,
 * replacing a stored ratio that cannot be used.
 */
using Hsl.Define;
using Hsl.Layout;
using TalretecParameterSetModule;
using Xunit;
using State = Hsl.Layout.HslNormalViewProperty.HslSplitterBarState;

namespace Hsl.Tests
{
    /// <summary>
    /// The normal view's layout settings (Hsl.Layout.HslNormalViewProperty): splitter states
    /// follow the ratios, and the settings round-trip through their parameter set.
    /// </summary>
    public class NormalViewPropertyTests
    {
        [Fact]
        public void The_note_splitter_state_follows_the_ratio()
        {
            HslNormalViewProperty property = new HslNormalViewProperty();
            // The same property changes state by ratio alone: 100000 reads as maximized, 1000 as
            // minimized and 60000 as restored.
            property.SetRestoreHorizontalRatio(100000);
            Assert.Equal(State.eSplitterMaximized, property.NoteViewSplitterState);
            property.SetRestoreHorizontalRatio(1000);
            Assert.Equal(State.eSplitterMinimized, property.NoteViewSplitterState);
            property.SetRestoreHorizontalRatio(60000);
            Assert.Equal(State.eSplitterRestored, property.NoteViewSplitterState);
        }

        [Fact]
        public void Split_screen_means_a_type_other_than_none()
        {
            HslNormalViewProperty property = new HslNormalViewProperty();
            // A new property is not split, and setting the none type explicitly keeps it so; any
            // other type, such as SplitAll, makes it split.
            Assert.False(property.IsSplitScreen());
            property.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitNone;
            Assert.False(property.IsSplitScreen());
            property.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitAll;
            Assert.True(property.IsSplitScreen());
        }

        [Fact]
        public void Settings_round_trip_through_their_set_and_bad_ratios_fall_back()
        {
            HslNormalViewProperty saved = new HslNormalViewProperty();
            saved.SetRestoreHorizontalRatio(50000);
            saved.ThumbnailViewSplitterState = State.eSplitterMinimized;
            TalretecParameterSet set = saved.GetViewProperty();

            HslNormalViewProperty loaded = new HslNormalViewProperty();
            // Loading a set the property wrote marks the loaded copy valid and restores ratio
            // 50000 and the minimized thumbnail splitter.
            loaded.SetViewProperty(set);
            Assert.True(loaded.IsValid);
            Assert.Equal(50000, loaded.RestoreHorizontalRatio);
            Assert.Equal(State.eSplitterMinimized, loaded.ThumbnailViewSplitterState);

            // A negative horizontal ratio is not taken; loading the set again leaves 90000 in its
            // place.
            set.SetFloat((int)HslDef.HslParaSetID.eHorzRecoverRatio, 10, -5f);
            loaded.SetViewProperty(set);
            Assert.Equal(90000, loaded.RestoreHorizontalRatio);
        }

        [Fact]
        public void Settings_saved_without_the_outline_icon_load_into_the_outline_ratio()
        {
            HslNormalViewProperty saved = new HslNormalViewProperty();
            saved.IsOutlineIcon = false;
            // With the outline icon off, the vertical ratio 30000 is stored so that loading puts
            // it in RestoreVerticalOutlineRatio, and RestoreVerticalRatio reads 12579 instead.
            saved.SetRestoreVerticalRatio(false, 30000, false);
            TalretecParameterSet set = saved.GetViewProperty();

            HslNormalViewProperty loaded = new HslNormalViewProperty();
            loaded.SetViewProperty(set);
            Assert.Equal(30000, loaded.RestoreVerticalOutlineRatio);
            Assert.Equal(12579, loaded.RestoreVerticalRatio);
            Assert.False(loaded.IsOutlineIcon);
        }
    }
}
