/*
 * Tests the equation editor's gallery, line-spacing and recent-manager logic without building any
 * window. The constructor fills the MathEditorApp singleton by reflection through Install, and the
 * Collection attribute keeps tests that share that singleton from running in parallel. Nested
 * subclasses expose protected hooks of actors and updaters so the tests can call them.
 * WithoutConstructor creates dialog actors whose constructors never run. The main path traced is a
 * preset picked in a gallery, passed to the engine through the proxy, and read back from the
 * host's parameter set on exit.
 */
using System;
using System.Runtime.Serialization;
using MathAppModule;
using MathEditor.Actor;
using MathEditor.Actor.EquationPreset;
using MathEditor.Dlg;
using MathEditor.Updater.EquationPreset;
using Talretec.Controls;
using TalretecOfficeModule;
using TalretecParameterSetModule;
using Xunit;

namespace MathEditor.Tests
{
    /// <summary>
    /// The editor's rules that run without WPF. MathEditorApp.InitInstance builds the WPF frame,
    /// which Mono cannot load, so each test puts what InitInstance would into the singleton: the
    /// engine proxy on the host's set, a frame whose window is never built, the frame engine.
    /// </summary>
    [Collection("MathEditorApp")]
    public class MathEditorTests
    {
        /// <summary>
        /// Receives what the editor hands back on exit; its Result and Script items are asserted
        /// after HNCAID_MATH_EXIT.
        /// </summary>
        private readonly TalretecParameterSet hostSet = new TalretecParameterSet(0);
        private readonly MathAppProxy proxy = new MathAppProxy();

        public MathEditorTests()
        {
            // A new proxy per test instance means every test starts from a fresh engine state.
            Assert.True(proxy.InitInstance(new CMathDataSet(hostSet)));
            Install("AppProxy", proxy);
            // GetUninitializedObject gives a frame whose fields all hold their defaults and whose
            // constructor never ran.
            Install("Frame", FormatterServices.GetUninitializedObject(typeof(MathEditorFrame)));
            // Engine starts null; the recent-manager test relies on that before it installs one.
            Install("Engine", null);
        }

        private static void Install(string property, object value)
        {
            // Sets a public property of the singleton by name. A misspelt name makes GetProperty
            // return null, and the SetValue call then throws.
            typeof(MathEditorApp).GetProperty(property).SetValue(MathEditorApp.Instance, value);
        }

        private static T WithoutConstructor<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        private sealed class FractionActor : EquationFractionUIActor
        {
            /// <summary>
            /// Exposes the protected group lookup so tests can call it.
            /// </summary>
            public int Group(string id) { return OnGetGroupIndex(id); }
        }

        private sealed class FractionUpdater : EquationFractionUIUpdater
        {
            public int Count(string id) { return OnGetItemCount(id); }
            public int Group(string id) { return OnGetGroupIndex(id); }
        }

        private sealed class LineSpacingDlgActor : LineSpacingOptionDlgActor
        {
            /// <summary>
            /// ToDialog fills a dialog set from the engine's spacing; ToEngine writes a dialog set
            /// back to the engine.
            /// </summary>
            public void ToDialog(TalretecParameterSet set) { OnUpdateDlgSet(set); }
            public void ToEngine(TalretecParameterSet set) { OnUpdateEngineSet(set); }
        }

        /// <summary>
        /// A command of another kind, used to show that actors refuse anything that is not an
        /// editor command.
        /// </summary>
        private sealed class OtherCommand : Command
        {
        }

        private sealed class LineSpacing15 : LineSpacing15Actor
        {
            /// <summary>
            /// Runs the actor's action with no event arguments.
            /// </summary>
            public bool Send() { return OnRun(null); }
        }

        [Fact]
        public void PresetPickedFromAGalleryGoesBackToTheHostOnInsert()
        {
            var actor = new FractionActor();
            var updater = new FractionUpdater();

            // The gallery list and its actor name the same group, and the list shows the
            // engine's presets of that group.
            Assert.Equal(1, actor.Group("IDC_CommonFraction"));
            Assert.Equal(1, updater.Group("IDC_CommonFraction"));
            Assert.True(updater.Count("IDC_CommonFraction") > 0);

            // Group 1, item 0 of the fraction gallery is selected through the frame, which reports
            // success.
            Assert.True(MathEditorApp.Instance.Frame.ExecuteGroupItemSelected((int)UpdateCode.W_EQUATION_FRACTION_UI, 1, 0, false));

            // What InsertOkActor sends: the equation goes back in the host's set.
            Assert.True(proxy.SendCommandMessage(MathEditorAID.HNCAID_MATH_EXIT));
            Assert.Equal(1, hostSet.GetInt(MathDataItem.Result));
            Assert.Equal(proxy.GetUIHelper().GetItemName(MathEditorAID.HNCAID_MATH_INSERT_EQUATION_FRACTION_UI, 1, 0), hostSet.GetString(MathDataItem.Script));
        }

        [Fact]
        public void UnknownGalleryListsAndPicksFail()
        {
            var actor = new FractionActor();
            var updater = new FractionUpdater();

            // An id outside the fraction gallery maps to group -1 and lists no items.
            Assert.Equal(-1, actor.Group("IDC_GreekLetters"));
            Assert.Equal(-1, updater.Group("IDC_GreekLetters"));
            Assert.Equal(0, updater.Count("IDC_GreekLetters"));
            // A pick without a gallery widget (no sender) does nothing.
            Assert.False(actor.Run(new RunEventArgs(null, (Command)null)));
            // Group 2 is refused, and nothing reaches the host, so Result stays 0.
            Assert.False(MathEditorApp.Instance.Frame.ExecuteGroupItemSelected((int)UpdateCode.W_EQUATION_FRACTION_UI, 2, 0, false));
            Assert.Equal(0, hostSet.GetInt(MathDataItem.Result));
        }

        [Fact]
        public void LineSpacingPresetShowsInTheOptionDialog()
        {
            var command = MathEditorCommand.Create("LineSpacing15");
            // The command is given its action id before Init.
            command.ActionId = MathEditorAID.HNCAID_MATH_LINE_SPACING_15;
            var spacing = new LineSpacing15();
            Assert.True(spacing.Init(command));
            // Running the 1.5 preset makes the dialog report LINESPACING_15 with a spin of 0.
            Assert.True(spacing.Send());

            var dlgSet = new TalretecParameterSet(0);
            WithoutConstructor<LineSpacingDlgActor>().ToDialog(dlgSet);
            Assert.Equal((int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_15, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing));
            Assert.Equal(0, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing));

            // A multiple that is no preset shows as "multiple" with its 1/240 value.
            proxy.SetLineSpacing(0, 300, -1, -1);
            // Rule 0 with 300 is a multiple that matches no preset, so the combo shows multiple
            // and the spin shows 300.
            WithoutConstructor<LineSpacingDlgActor>().ToDialog(dlgSet);
            Assert.Equal((int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_MULTIPLE, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing));
            Assert.Equal(300, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing));
        }

        [Fact]
        public void OptionDialogValuesGoBackToTheEngine()
        {
            // The dialog's spins hold twips: exactly 20 pt, 12 pt before.
            var dlgSet = new TalretecParameterSet(0);
            dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing, 5, (int)LineSpacingOptionDlg.LineSpacingType.LINESPACING_EXACT);
            dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing, 5, 400);
            dlgSet.SetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaBefore, 5, 240);
            // Writes an exact spacing of 400 with 240 before to the engine.
            WithoutConstructor<LineSpacingDlgActor>().ToEngine(dlgSet);

            // Opened again and closed with OK, the dialog keeps every value.
            var reopened = new TalretecParameterSet(0);
            // Reading the engine back and writing it again unchanged must leave every value as it
            // was.
            WithoutConstructor<LineSpacingDlgActor>().ToDialog(reopened);
            Assert.Equal(240, reopened.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_ParaBefore));
            WithoutConstructor<LineSpacingDlgActor>().ToEngine(reopened);

            sbyte rule = 0;
            short value = 0, before = 0, after = 0;
            proxy.GetLineSpacing(ref rule, ref value, ref before, ref after);
            // The exact type reads back from the engine as rule 2.
            Assert.Equal(2, rule);
            Assert.Equal(400, value);
            Assert.Equal(240, before);
            // The absent space after stays.
            Assert.Equal(0, after);
        }

        [Fact]
        public void UnknownLineSpacingIsMarkedUnknownOrLeftOut()
        {
            var dlgSet = new TalretecParameterSet(0);
            // Rule 1 maps to no combo entry, so the combo item is left out of the set altogether.
            proxy.SetLineSpacing(1, 300, -1, -1);
            WithoutConstructor<LineSpacingDlgActor>().ToDialog(dlgSet);
            Assert.False(dlgSet.ItemExist((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing));

            // Rule -1 marks the spacing as unknown, and both the combo and the spin read -1.
            proxy.SetLineSpacing(-1, 300, -1, -1);
            WithoutConstructor<LineSpacingDlgActor>().ToDialog(dlgSet);
            Assert.Equal(-1, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_COMBO_LineSpacing));
            Assert.Equal(-1, dlgSet.GetInt((int)LineSpacingOptionDlg.ItemId.IDC_SPIN_LineSpacing));

            // Without the spacing items the engine's spacing is left as it was.
            WithoutConstructor<LineSpacingDlgActor>().ToEngine(new TalretecParameterSet(0));
            // Rule -1 and value 300 are still the values set above, unchanged by writing an empty
            // dialog set.
            sbyte rule = 0;
            short value = 0, before = 0, after = 0;
            proxy.GetLineSpacing(ref rule, ref value, ref before, ref after);
            Assert.Equal(-1, rule);
            Assert.Equal(300, value);
        }

        [Fact]
        public void ActorsNeedAnEditorCommand()
        {
            // Both a null command and a foreign command make Run return false.
            Assert.False(new LineSpacing15Actor().Run(new RunEventArgs(null, (Command)null)));
            Assert.False(new LineSpacing15Actor().Run(new RunEventArgs(null, new OtherCommand())));
            // Nothing was sent to the engine: the spacing is still single.
            sbyte rule = 0;
            short value = 0, before = 0, after = 0;
            proxy.GetLineSpacing(ref rule, ref value, ref before, ref after);
            // 240 is the fresh engine's value; changes made in other tests are gone because each
            // test builds a new proxy.
            Assert.Equal(240, value);
        }

        [Fact]
        public void RecentManagerIsTheControlEnginesEditorOne()
        {
            // With Engine null, reading RecentManager throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => MathEditorApp.Instance.RecentManager);

            // A frame engine and a control engine built without constructors are enough for the
            // property to reach the recent manager.
            var frameEngine = WithoutConstructor<Talretec.Frame.FrameEngine>();
            frameEngine.ControlEngine = WithoutConstructor<Engine>();
            Install("Engine", frameEngine);

            var recent = new MathEditorRecentManager();
            frameEngine.ControlEngine.RecentManager = recent;
            // The app hands back the control engine's own manager when it is a
            // MathEditorRecentManager.
            Assert.Same(recent, MathEditorApp.Instance.RecentManager);

            frameEngine.ControlEngine.RecentManager = new Talretec.Office.Util.OfficeRecentManager();
            // A recent manager of another kind reads as null, so the property returns null rather
            // than throwing on a mismatched type.
            Assert.Null(MathEditorApp.Instance.RecentManager);
        }
    }
}
