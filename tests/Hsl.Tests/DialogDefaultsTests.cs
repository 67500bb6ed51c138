using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The dialog commands of the presentation program's command table (HslCommandManager) on a
    /// presentation of three slides in a section, as HslActor.Run and HslDlgActor.OnPopup hand
    /// the engine's defaults to a dialog: the action's GetDefault, then the converter of the
    /// command's actor. The actors' WPF dialogs are not made here.
    /// </summary>
    public class DialogDefaultsTests : IDisposable
    {
        private const int SavePdfSettings = 53780, PdfSettingsSet = 546;
        // SavePDFSettingDlg.ItemId
        private const int SaveRange = 0, Partial = 1, EndPageNum = 3, SaveTarget = 4, PrintOrder = 9, NoteLine = 12, HandoutDirection = 14;
        private const int Options = 34816, OptionsSet = 563;
        // The option groups ConfigDlgActor's converter reads (edit, file, font, user information,
        // other) and the display unit among the other options, in the dialog (ConfigDlg.ItemId).
        private static readonly int[] OptionGroups = { 16384, 16385, 16386, 16387, 16388 };
        private const int OtherOptions = 16388, DisplayUnit = 44;

        private readonly HslFrameProxy frame = HslAppProxy.GetInstance().CreateNewFrame();

        public DialogDefaultsTests()
        {
            frame.NewDocument();
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionInsertSlide);
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionInsertSlide);
            HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionAddSection);
        }

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(frame);
        }

        private static Type[] ProgramTypes()
        {
            try { return typeof(HslCommandParser).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        /// <summary>
        /// The converter the command's actor creates (OnCreateParameterSetConverter), null for an
        /// actor without one; HslDlgActor's constructor reaches the dialog manager, so it is not run.
        /// </summary>
        private static IParameterSetConverter Converter(Type actorType, int setId)
        {
            object actor = FormatterServices.GetUninitializedObject(actorType);
            actorType.GetProperty("SetId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(actor, setId);
            MethodInfo create = actorType.GetMethod("OnCreateParameterSetConverter", BindingFlags.Instance | BindingFlags.NonPublic);
            return create == null ? null : (IParameterSetConverter)create.Invoke(actor, null);
        }

        /// <summary>What the dialog of the command opens on.</summary>
        private static TalretecParameterSet Open(HslFrameProxy frame, Type actorType, int actionId, int setId)
        {
            IParameterSetConverter converter = Converter(actorType, setId);
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), actionId))
            {
                var set = new TalretecParameterSet(action.GetSetId());
                Assert.True(action.GetDefault(set));
                return converter == null ? set : converter.ToDlgSet(set);
            }
        }

        private static readonly Type PdfSettingsActor = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.File.SavePDFSettingDlgActor", true);

        private TalretecParameterSet OpenPdfSettings() => Open(frame, PdfSettingsActor, SavePdfSettings, PdfSettingsSet);

        /// <summary>
        /// A converter that asks the running program (HslApp, whose frame holds WPF fields) stops
        /// at a TypeLoadException under Mono (up to there it has read the defaults), and Mono then
        /// refuses the frame's type to every class loaded from the same file: such a converter runs
        /// in a domain of its own, on shadow copies of the assemblies. What the callback leaves
        /// under its name comes back.
        /// </summary>
        private static T InOwnDomain<T>(CrossAppDomainDelegate callback)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "true";
            setup.CachePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            AppDomain domain = AppDomain.CreateDomain(nameof(DialogDefaultsTests), null, setup);
            try
            {
                domain.DoCallBack(callback);
                return (T)domain.GetData(callback.Method.Name);
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(setup.CachePath, true);
            }
        }

        [Fact]
        public void Every_dialog_command_opens_on_the_defaults_of_its_action_through_its_actors_converter()
        {
            Assert.Empty(InOwnDomain<string[]>(OpenEveryDialogCommand));
        }

        /// <summary>The commands whose dialog's set cannot be made, with what went wrong.</summary>
        private static void OpenEveryDialogCommand()
        {
            Type[] types = ProgramTypes();
            using (var presentation = new DialogDefaultsTests())
            {
                string[] failures = Shared.Entries.Value.Where(row => row.Value.dialog != null)
                    .Select(row =>
                    {
                        Type actor = types.FirstOrDefault(t => t.Name == row.Key + "Actor" && typeof(IActor).IsAssignableFrom(t));
                        try
                        {
                            if (actor != null)
                            {
                                Open(presentation.frame, actor, row.Value.action, row.Value.set);
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            Exception thrown = e is TargetInvocationException ? e.InnerException : e;
                            return thrown is TypeLoadException ? null : row.Key + ": " + thrown.Message;
                        }
                    })
                    .Where(failure => failure != null).ToArray();
                AppDomain.CurrentDomain.SetData(nameof(OpenEveryDialogCommand), failures);
            }
        }

        /// <summary>
        /// SavePDFSettingDlg reads the save range, the save target and the handout direction by
        /// value, and the note line with IsChecked.Value after Binder.BindCheck, which leaves the
        /// check undetermined without its item; IsValidNumber checks each slide of a custom range
        /// against item 3 (the WPF dialog itself does not load here): the dialog's set holds each
        /// on the defaults alone (in a domain no earlier run of the action has gone over), and a
        /// range may name the presentation's slides.
        /// </summary>
        [Fact]
        public void Save_pdf_settings_open_on_every_item_read_by_value_and_end_a_custom_range_at_the_last_slide()
        {
            Assert.Empty(InOwnDomain<int[]>(MissingPdfSettings));
            Assert.Equal(3, OpenPdfSettings().GetUInt(EndPageNum));
        }

        /// <summary>The items SavePDFSettingDlg reads by value that its set lacks.</summary>
        private static void MissingPdfSettings()
        {
            using (var presentation = new DialogDefaultsTests())
            {
                TalretecParameterSet dlg = presentation.OpenPdfSettings();
                AppDomain.CurrentDomain.SetData(nameof(MissingPdfSettings), new[] { SaveRange, EndPageNum, SaveTarget, NoteLine, HandoutDirection }.Where(item => !dlg.ItemExist(item)).ToArray());
            }
        }

        /// <summary>
        /// Tools > Options of a new installation whose culture is en-US (no unit stored in its
        /// settings, so Engine.DefaultUnit gives inches): the action's set holds every option group,
        /// so the converter fills the dialog from them and from the program's own settings, the
        /// start launcher's among them, rather than leaving items that OK writes back as 0 (the
        /// launcher switched off, the display unit millimeters); the display unit combo selects the
        /// program's unit (OK's ToEngineSetEtc adds back the 1 that ToDlgSetEtc takes). Past the
        /// other group's own items the converter asks the running program (HslApp) for the launcher,
        /// which does not load under Mono: the launcher's item and OK are not run here.
        /// </summary>
        [Fact]
        public void Options_open_on_every_option_group_and_the_programs_display_unit()
        {
            Assert.Equal(new[] { "Inches (in)" }, InOwnDomain<string[]>(OpenOptions));
        }

        /// <summary>
        /// The option groups the set of Options lacks, then the item of ConfigDlg's display unit
        /// combo that the converter's ToDlgSetEtc (run as far as Mono goes) selects.
        /// </summary>
        private static void OpenOptions()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));
            var paths = new PathManager();
            paths.Init(null, "hoffice", "120", "HShow", cultureName: "en-US");
            typeof(Engine).GetProperty("PathManager").SetValue(engine, paths);
            engine.RecentManager = new HslRecentManager { IniManager = new IniManager(Path.Combine(folder, "recentInfo.xml")) };
            var framework = (HslOfficeFramework)FormatterServices.GetUninitializedObject(typeof(HslOfficeFramework));
            typeof(Framework).GetProperty("Engine").SetValue(framework, engine);
            engine.Framework = framework;
            HslAppProxy.GetInstance().CreateInstance(framework, null, null, null, null, null, null);
            Type actor = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Tool.ConfigDlgActor", true);
            using (var presentation = new DialogDefaultsTests())
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(presentation.frame.GetMarker(), Options))
            {
                var set = new TalretecParameterSet(OptionsSet);
                var dlg = new TalretecParameterSet(0);
                Assert.True(action.GetDefault(set));
                IParameterSetConverter converter = Converter(actor, OptionsSet);
                try
                {
                    converter.GetType().GetMethod("ToDlgSetEtc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(converter, new object[] { set.GetItemSet(OtherOptions), dlg });
                }
                catch (TargetInvocationException e) when (e.InnerException is TypeInitializationException || e.InnerException is TypeLoadException)
                {
                    // HslApp, asked for the start launcher's flag.
                }
                XmlDocument layout = new XmlDocument();
                layout.Load(Path.Combine(FrameDescriptionTests.Source, "..", "UxXml", "Drameza2016", "HShow", "Dlg", "hshow_config_dlg.xml"));
                XmlNodeList units = layout.SelectSingleNode("//*[@id='IDC_DisplayUnit']").SelectNodes("*");
                AppDomain.CurrentDomain.SetData(nameof(OpenOptions), OptionGroups.Where(group => set.GetItemSet(group) == null).Select(group => "no option group " + group)
                    .Concat(new[] { dlg.ItemExist(DisplayUnit) ? units[dlg.GetUInt(DisplayUnit)].Attributes["caption"].Value : "no display unit" }).ToArray());
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// File > Doc info on a deck of six slides, one empty: the table's action gives its defaults through
        /// DocInfoDlgActor's converter (its entries as the actor adds them; the actor asks HslApp first, which does not
        /// load here), whose pages, words and characters DocInfoDlg_HShow shows, counted again after OK and a slide removed; the subject
        /// typed stays with the presentation, and a new one opens on none.
        /// </summary>
        [Fact]
        public void Doc_info_opens_on_the_slides_pages_words_and_characters_counted_each_time()
        {
            string deck = Decks.Write(Decks.Title("Quarterly results", "Arial"), Decks.Body("Sales rose by ten percent", "Arial"), Decks.Title("Plans", "Arial"),
                Decks.Body("Open two new stores", "Arial"), "", Decks.Title("Questions", "Arial"));
            Assert.Equal(0, frame.OpenDocument(deck, null, false, false, false));
            File.Delete(deck);
            var (action, set, _, _) = Shared.Entries.Value["DocInfoDlg"];
            var converter = new ParameterSetConverter(0, set);
            foreach (object[] a in Shared.Arguments(typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.File.DocInfoDlgActor", true), "Add", 6))
            {
                converter.Add((int)a[0], (int)a[1], (int)a[2], (int)a[3], (int)a[4] != 0, (ParameterSetConverter.ConvertDir)(int)a[5]);
            }
            TalretecParameterSet Open()
            {
                using (TalretecAction docInfo = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), action))
                {
                    var engine = new TalretecParameterSet(set);
                    Assert.True(docInfo.GetDefault(engine));
                    return converter.ToDlgSet(engine);
                }
            }
            (int, int, int) Counts(TalretecParameterSet dlg) => (dlg.GetUInt((int)DocInfoDlg_HShow.ItemId.IDC_Pages), dlg.GetUInt((int)DocInfoDlg_HShow.ItemId.IDC_Words), dlg.GetUInt((int)DocInfoDlg_HShow.ItemId.IDC_Chars));

            TalretecParameterSet opened = Open();
            Assert.Equal((6, 13, 75), Counts(opened));
            opened.SetString((int)DocInfoDlg_HShow.ItemId.IDC_Subject, "Results");
            using (TalretecAction docInfo = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), action))
            {
                Assert.True(docInfo.Execute(converter.ToEngineSet(opened)));
            }
            Assert.True(HslActionManager.GetInstance().ExecuteAction(frame.GetMarker(), HslActionManager.ActionRemoveSlide));
            TalretecParameterSet again = Open();
            Assert.Equal(((5, 11, 58), "Results"), (Counts(again), again.GetString((int)DocInfoDlg_HShow.ItemId.IDC_Subject)));
            // A new presentation keeps none of it.
            frame.NewDocument();
            again = Open();
            Assert.Equal(((1, 0, 0), ""), (Counts(again), again.GetString((int)DocInfoDlg_HShow.ItemId.IDC_Subject) ?? ""));
        }

        /// <summary>
        /// Handouts of three slides in the other order with note lines for the range "1-2", handed
        /// to the engine on OK (HslDlgActor.OnPopup, HslActor.Execute), stay through the Save As
        /// dialog's PDF settings button (HslFileDialogManager.dlg_ItemSelected) and open again.
        /// </summary>
        [Fact]
        public void The_pdf_settings_chosen_open_again_after_the_save_as_dialogs_pdf_settings_button()
        {
            TalretecParameterSet dlg = OpenPdfSettings();
            dlg.SetUInt(SaveRange, 6, 4);
            dlg.SetString(Partial, "1-2");
            dlg.SetUInt(SaveTarget, 6, 3);
            dlg.SetUInt(PrintOrder, 6, 1);
            dlg.SetUInt(NoteLine, 1, 1);
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), SavePdfSettings))
            {
                Assert.True(action.Execute(Converter(PdfSettingsActor, PdfSettingsSet).ToEngineSet(dlg)));
            }

            Assert.Equal(0, HslActionManager.GetInstance().DoAction(frame.GetMarker(), SavePdfSettings));

            TalretecParameterSet reopened = OpenPdfSettings();
            Assert.Equal((4, "1-2", 3, 1, 1, 3), (reopened.GetUInt(SaveRange), reopened.GetString(Partial), reopened.GetUInt(SaveTarget), reopened.GetUInt(PrintOrder), reopened.GetUInt(NoteLine), reopened.GetUInt(EndPageNum)));
        }
    }
}
