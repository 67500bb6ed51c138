using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Hsl.Define;
using HslAppModule;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Animation > more effects on a selected text box: the dialog's actor (AnimationEtcBaseDlgActor,
    /// made without its constructor, which reaches the dialog manager) counts a pick across the
    /// lists (GetSelectIndex) and its set (CreateEngineSet, AnimationEtcBaseDlgActor.cs:148-160)
    /// reaches the engine's action 34332 as HslFrame.ExecuteSetAction runs it; the timeline
    /// (HslWSAnimationBase) and the gallery (GetSelectShapeAnimationProperty) read the result.
    /// </summary>
    public class MoreEffectsTests : NewPresentation
    {
        public MoreEffectsTests()
        {
            HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox);
        }

        private static readonly Type EtcActor = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Animation.AnimationEtcBaseDlgActor", true);

        /// <summary>The pick of list entry index of the dialog of type (IsModify for a change dialog) applied, or previewed.</summary>
        private bool Pick(HslAnimationDef.AnimationType type, bool isModify, string list, int index, bool isApply)
        {
            object actor = FormatterServices.GetUninitializedObject(EtcActor);
            EtcActor.GetProperty("Type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(actor, type);
            int selectIndex = (int)EtcActor.GetMethod("GetSelectIndex", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(actor, new object[] { list, index });
            using (var set = new TalretecParameterSet(12327))
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), HslAID.HSLAID_APPLY_ANIMATION_ETC))
            {
                set.SetUInt(28675, 6, (int)type);
                set.SetUInt(28679, 6, isModify ? 1 : 0);
                set.SetUInt(28682, 6, isApply ? 0 : 1);
                set.SetUInt(28681, 6, isApply ? 1 : 0);
                set.SetInt(28677, 5, selectIndex);
                set.SetItemArray(28680, proxy.GetSelectShapeIDs());
                set.SetUInt(28678, 9, HslActionUtil.GetAnimationEffectItemCount((int)type));
                return action.Execute(set);
            }
        }

        private AnimItemDataType Effect(int index)
        {
            var effect = new AnimItemDataType();
            Assert.True(new HslWSAnimationBase(proxy.GetWorkspaceManager().GetAnimationBase()).GetItemInfo((uint)index, effect));
            return effect;
        }

        /// <summary>The dialog greys out no text effect for a text box (AnimationEtcBaseDlg.cs:634-640), and Fly in from its basic list animates the text box.</summary>
        [Fact]
        public void A_more_entrance_effect_is_added_to_the_selected_object()
        {
            Assert.True(HslEnableUtilHelper.ContainsTextObjectShape(proxy));
            Assert.True(Pick(HslAnimationDef.AnimationType.AnimationTypeAppear, false, "IDC_BaseEffectList", 2, true));

            Assert.Equal((uint)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_FlyIn, Effect(0).PresetID);
            Assert.Equal((uint)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Entr, Effect(0).PresetClass);
            var selection = new TalretecParameterSet(12337);
            Assert.Equal(1, proxy.GetSelectShapeAnimationProperty(selection));
            Assert.Equal((int)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_FlyIn, selection.GetUInt(28672));
        }

        /// <summary>
        /// The motion path change dialog's "Arc left" (the mild list's sixth path, the arc family's
        /// left member AnimationOptionPathListActor gives): a preview changes nothing, applying it
        /// gives the object's effect that path in place of its own.
        /// </summary>
        [Fact]
        public void A_change_pick_replaces_the_selected_effect_and_a_preview_leaves_it()
        {
            Assert.True(Pick(HslAnimationDef.AnimationType.AnimationTypeAppear, false, "IDC_BaseEffectList", 0, true));
            uint timenode = Effect(0).TimenodeID;

            Assert.True(Pick(HslAnimationDef.AnimationType.AnimationTypeMotion, true, "IDC_MildEffectList", 5, false));
            Assert.Equal((uint)HslAnimationDef.HslAnimationEntranceEffect.eEntrance_Appear, Effect(0).PresetID);

            Assert.True(Pick(HslAnimationDef.AnimationType.AnimationTypeMotion, true, "IDC_MildEffectList", 5, true));
            Assert.Equal(1, new HslWSAnimationBase(proxy.GetWorkspaceManager().GetAnimationBase()).GetAnimationCount());
            Assert.Equal((134u, (uint)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Path, timenode), (Effect(0).PresetID, Effect(0).PresetClass, Effect(0).TimenodeID));
        }

        /// <summary>
        /// The emphasis dialog greys its basic list's items 0-3 without text, and those and 6-7 for
        /// a group or table (AnimationEtcBaseDlg.InitDisableMap): its list holds the font effects
        /// there (change font, font colour, size and style: the file format's presets 2 to 5) and
        /// the fill and line colours at 6 and 7, and each pick reaches the preset of its effect,
        /// the gallery's number for an effect the gallery holds (picked on a text box, which greys
        /// none of them).
        /// </summary>
        [Fact]
        public void The_emphasis_basic_list_holds_the_font_effects_where_its_dialog_greys_them_and_each_pick_reaches_its_preset()
        {
            string[] captions = Sources.Value["IDD_AnimationEmphasisEtcBase"].ToArray();
            Assert.Equal(HslActionUtil.GetGroupAnimationCount((int)HslAnimationDef.AnimationType.AnimationTypeImpose, 0), captions.Length);

            for (int i = 0; i < captions.Length; i++)
            {
                Assert.True(Pick(HslAnimationDef.AnimationType.AnimationTypeImpose, false, "IDC_BaseEffectList", i, true));
                Assert.Equal((uint)HslAnimationDef.HslTimeNodePresetClassType.eTimeNodePresetClassType_Emph, Effect(i).PresetClass);
                HslAnimationDef.AnimationMappingItem[] gallery = HslAnimationDef.s_EmphasisGroupMappingTable.Where(e => e.StringRes.EndsWith("_" + captions[i].Replace(" ", ""), StringComparison.OrdinalIgnoreCase)).ToArray();
                if (gallery.Length > 0)
                    Assert.Equal((uint)gallery[0].AnimationId, Effect(i).PresetID);
            }
            Assert.Equal(new uint[] { 2, 3, 4, 5 }, Enumerable.Range(0, 4).Select(i => Effect(i).PresetID));
            Assert.Equal(new[] { HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_FillColor, HslAnimationDef.HslAnimationEmphasisEffect.eEmphasis_LineColor }.Select(e => (uint)e), new[] { Effect(6).PresetID, Effect(7).PresetID });
        }
    }
}
