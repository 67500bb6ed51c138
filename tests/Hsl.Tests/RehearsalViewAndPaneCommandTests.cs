using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using HslAppModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// The update flags HslFrame raises, the rehearsal tool bar's time display and the View tab:
    /// the widgets the frame and its panes hold (as the framework finds the descriptions),
    /// the commands and table entries they run, and what the engine stand-in does with the
    /// actions the commands' actors hand it (HslActor runs a command's action with no set).
    /// </summary>
    public class RehearsalViewAndPaneCommandTests : NewPresentation
    {
        /// <summary>The program's side as the engine sees it: every call is recorded, and answers true (or nothing).</summary>
        private readonly RecordingSite site = new RecordingSite(true);

        public RehearsalViewAndPaneCommandTests()
        {
            proxy.SetFrameSite(site.Site, null);
        }

        private bool Run(int action) => HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), action);

        /// <summary>The widget of each command the description holds: its element's name.</summary>
        private static Dictionary<string, string> Widgets(IEnumerable<XmlElement> elements) =>
            elements.Where(e => e.HasAttribute("command")).GroupBy(e => e.GetAttribute("command")).ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>The listed commands' actors ("" for a command that is only updated; the command's own actor class otherwise).</summary>
        private static Dictionary<string, string> Actors() =>
            FrameDescriptionTests.Commands(Paths()).ToDictionary(c => c.Key, c => c.Value.Attributes["actor"]?.Value ?? c.Key + "Actor");

        /// <summary>The frame's commands (of a flag of their own, not -1) whose updaters HslUpdater runs on the update flag.</summary>
        private static string[] Refreshed(int flag)
        {
            object updater = Activator.CreateInstance(Program.GetType("Hsl.Updater.HslUpdater", true), true);
            var framed = new HashSet<string>(Frame.Select(e => e.GetAttribute("command")));
            return Flags.Value.Where(c => c.Value != -1 && framed.Contains(c.Key) && Call<bool>(updater, "IsUpdaterRun", flag, c.Value)).Select(c => c.Key).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// HslFrame's status bar and rehearsal timer updates and the status bar menus' refresh the
        /// frame's commands the command table gives those bits, and no others.
        /// </summary>
        [Fact]
        public void Each_update_flag_the_frame_raises_refreshes_the_commands_the_table_gives_its_bit()
        {
            Assert.Equal(new[] { "RehearsalPause", "RehearsalTime", "RehearsalTotalTime" }, Refreshed((int)MainFrameworkUpdateFlagValues.MFUF_REHEARSAL_TIMEVALUE));
            foreach (int statusBar in new[] { (int)MainFrameworkUpdateFlagValues.MFUF_STATUSBAR_WIDGET, Hsl.Define.HslID.UpdateViewFlag.VIEW_STATUSBAR })
            {
                string[] refreshed = Refreshed(statusBar);
                Assert.Contains("StatusBarPageInfo", refreshed);
                Assert.All(refreshed, name => Assert.True(name.StartsWith("StatusBar") || name.StartsWith("PaneZoom") || name == "ZoomFitWindow", name));
            }
        }

        /// <summary>
        /// Slide show > Rehearsal: once the record show's window shows (its start, 34506), the engine
        /// opens the rehearsal tool bar, whose Edit and Label the time updaters fill, and starts the
        /// timer whose tick HslFrame.StartTimer turns into the rehearsal update (key 5678, counted in
        /// milliseconds); ending the show stops it and closes the tool bar. Each step (the tool bar's
        /// go) starts the slide's time (RehearsalTimeUpdater's) again; Pause (its check, RehearsalPauseUpdater's)
        /// stops both times until pressed again; Repeat starts the slide's time again.
        /// </summary>
        [Fact]
        public void A_rehearsal_opens_the_tool_bar_with_its_time_display_and_starts_the_timer_that_refreshes_it()
        {
            XmlElement toolBar = Frame.Single(e => e.GetAttribute("id") == "IDC_RehearsalToolbar");
            Dictionary<string, string> widgets = Widgets(Under(toolBar));
            Assert.Equal(("Edit", "Label"), (widgets["RehearsalTime"], widgets["RehearsalTotalTime"]));
            Assert.Equal(("", ""), (Actors()["RehearsalTime"], Actors()["RehearsalTotalTime"]));
            Assert.Equal((53456, 53457), (Table["RehearsalTime"], Table["RehearsalTotalTime"]));

            // (The rehearsal's show window itself, which StartShow places by the screens, is not made here.)
            Assert.True(Run(HslActionManager.ActionRecordShowStart));
            Assert.Contains("ShowRehearsalToolbar(True, True)", site.Said);
            string start = site.Said.Single(c => c.StartsWith("StartTimer("));
            Assert.StartsWith("StartTimer(5678, ", start);
            int period = int.Parse(start.Split(' ', ')')[1]);
            using (var timers = new HslTimerManager())
            {
                Assert.InRange(timers.AddTimer(5678, null, period).GetDueTime(), TimeSpan.FromMilliseconds(period) - TimeSpan.FromSeconds(1), TimeSpan.FromMilliseconds(period));
                timers.GetTimer(5678).Stop();
            }

            HslRehearsalManagerProxy rehearsal = proxy.GetRehearsalManager();
            Assert.True(Run(HslActionManager.ActionInsertSlide) && Run(Table["Rehearsal"]));
            rehearsal.Activate();
            rehearsal.NotifyStartShow();
            System.Threading.Thread.Sleep(300);
            Assert.True(Run(Table["RehearsalGo"]));
            Assert.True(rehearsal.GetRehearsalTime() + 200 < rehearsal.GetRehearsalTotalTime());
            Assert.True(Run(Table["RehearsalPause"]) && rehearsal.IsReheasalPause());
            var paused = (rehearsal.GetRehearsalTime(), rehearsal.GetRehearsalTotalTime());
            System.Threading.Thread.Sleep(30);
            Assert.Equal(paused, (rehearsal.GetRehearsalTime(), rehearsal.GetRehearsalTotalTime()));
            Assert.True(Run(Table["RehearsalPause"]) && !rehearsal.IsReheasalPause());
            System.Threading.Thread.Sleep(300);
            Assert.True(Run(Table["RehearsalRepeat"]));
            Assert.InRange(rehearsal.GetRehearsalTime(), 0u, 200u);

            site.Calls.Clear();
            Assert.True(Run(HslActionManager.ActionQuitShow));
            Assert.Contains("StopTimer(5678)", site.Said);
            Assert.Contains("ShowRehearsalToolbar(False, True)", site.Said);
        }

        /// <summary>
        /// The thumbnails' Ctrl+wheel runs ZoomInc and ZoomDec by name (LanneliaThumbnailViewCtrl,
        /// LanneliaThumbnailTreeViewCtrl → HslThumbnailView.View_ExecuteAction → GetCommand): each
        /// is a listed command on the View tab with its actor, as are the tab's views, colour types,
        /// toggles, view direction, split screens and arrange windows, each with its table action;
        /// outline lays the window out, the ruler keeps its check and shows in the view, the notes
        /// text has the frame show or hide it (HslFrame.ToggleShowHideNoteTextView, which its updater reads).
        /// </summary>
        [Fact]
        public void The_thumbnails_zoom_steps_and_the_view_tabs_commands_stand_on_the_view_tab_with_their_actors()
        {
            string widgets = Path.Combine(FrameDescriptionTests.Source, "..", "..", "003_Hsl", "src", "Lannelia", "Controls", "Widget");
            string[] wheel = new[] { "LanneliaThumbnailViewCtrl.cs", "LanneliaThumbnailTreeViewCtrl.cs" }
                .SelectMany(f => Regex.Matches(File.ReadAllText(Path.Combine(widgets, f)), @"(?:key|command) = ""(Zoom\w+)""").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct().OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "ZoomDec", "ZoomInc" }, wheel);

            XmlElement viewTab = Frame.Single(e => e.GetAttribute("id") == "IDC_ViewToolBox");
            Dictionary<string, string> onTab = Widgets(Under(viewTab));
            Dictionary<string, string> actors = Actors();
            Dictionary<string, int> table = Table;
            foreach (string command in wheel.Concat(new[] { "ViewOutline", "ViewSort", "ViewNote", "ViewSlideNoteText", "ViewColorTypeColor", "ViewColorTypeGrayscale", "ViewColorTypeBW",
                "ToggleRuler", "ToggleGrid", "ToggleGuideline", "ToggleShapeGuideline", "ToggleBalloonTip", "LeftToRight", "RightToLeft",
                "SplitScreenNone", "SplitScreenHoriz", "SplitScreenVert", "SplitScreenAll", "ArrangeWindowsHoriz", "ArrangeWindowsVert", "ArrangeWindowsCascade", "ArrangeWindowsIcon" }))
            {
                Assert.True(onTab.ContainsKey(command), command + " is not on the View tab");
                Assert.True(Program.GetType("Hsl.Actor." + actors[command]) != null || Program.GetType("Hsl.Actor.View." + actors[command]) != null
                    || FrameDescriptionTests.FrameworkTypes.Value.Any(t => t.Name == actors[command]), command + " finds no " + actors[command]);
                Assert.NotEqual(-1, table[command]);
            }
            Assert.Equal((53326, 53327), (table["ZoomInc"], table["ZoomDec"]));

            Assert.True(Run(table["ViewOutline"]));
            Assert.Contains("SetActiveLayout(1, False)", site.Said);
            Assert.True(Run(table["ToggleRuler"]));
            Assert.True(proxy.GetUIHelper().IsCheckedAction(table["ToggleRuler"]));
            Assert.True(proxy.IsUseRuler());
            Assert.True(Run(table["ViewSlideNoteText"]));
            Assert.Contains("ToggleShowHideNoteTextView()", site.Said);
        }
    }
}
