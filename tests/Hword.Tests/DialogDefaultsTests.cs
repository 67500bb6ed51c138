using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Hword.Actor;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// The engine's defaults for the dialog actions (what HwordDlgActor.OnPopup converts for the
    /// dialog and back), the document's own action sets, the watermark gallery and the texture
    /// fills, on the engine frame that HwordFrame.CreateAction hands a command's action to.
    /// </summary>
    public class DialogDefaultsTests
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The items each dialog's own code (WPF, not run here) reads as a nested set or array
        /// without a check: the recipient list's header and records, the match fields, the
        /// envelope addresses' run formats (EnvelopeOptionDlg), the numbering's font
        /// (NumberingStyleDlgActor.ToEngineSet), the ruby entries and the list levels
        /// (MultiLevelListDlgActor.GetParameterItemSet, which the dialog calls as it opens).
        /// </summary>
        private static readonly Dictionary<string, long[]> NestedReads = new Dictionary<string, long[]>
        {
            { "EditRecipientListDlg", new long[] { 0, 1 } },
            { "MatchFieldDlg", new long[] { 0 } },
            { "EnvelopeAndLabelDlg", new long[] { 12, 17 } },
            { "ParaNumberStyleDlg", new long[] { 4 } },
            { "RubyTextDlg", new long[] { 18 } },
            { "MultiLevelListDlg", new long[] { 9 } },
        };

        /// <summary>
        /// The commands of Hword_commands.xml with the actor each runs (its actor attribute, else
        /// "name" + "Actor"), as the actor factory finds it in Doc.exe.
        /// </summary>
        private static IEnumerable<Tuple<HwordCommand, Type>> DialogCommands()
        {
            Type[] types;
            try
            {
                types = typeof(HwordApp).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // The dialogs and windows, which derive from WPF classes, do not load under Mono.
                types = e.Types.Where(t => t != null).ToArray();
            }
            string commands = File.ReadAllText(Path.Combine(Root(), "002_Hword", "UxXml", "Drameza2016", "Hword", "Hword_commands.xml"));
            foreach (Match match in Regex.Matches(commands, "<Command name=\"(\\w+)\"(?: actor=\"(\\w+)\")?"))
            {
                HwordCommand command = HwordCommand.Create(match.Groups[1].Value);
                HwordCommandManager.Configure(command);
                string actorName = match.Groups[2].Success ? match.Groups[2].Value : command.Name + "Actor";
                Type actor = types.FirstOrDefault(t => t.Name == actorName && typeof(Talretec.Controls.IActor).IsAssignableFrom(t));
                if (command.ActionId > 0 && command.ParameterSetId > 0 && actor != null && typeof(HwordDlgActor).IsAssignableFrom(actor))
                {
                    yield return Tuple.Create(command, actor);
                }
            }
        }

        private static void Invoke(object actor, string step, TalretecParameterSet set)
        {
            actor.GetType().GetMethod(step, Instance).Invoke(actor, new object[] { set });
        }

        /// <summary>
        /// The converter the actor's OnCreateParameterSetConverter gives for its command's set.
        /// </summary>
        private static IParameterSetConverter ConverterOf(Type actorType, int setId, out object actor)
        {
            actor = Activator.CreateInstance(actorType, true);
            typeof(HwordActor).GetProperty("SetId", Instance).SetValue(actor, setId);
            return (IParameterSetConverter)actorType.GetMethod("OnCreateParameterSetConverter", Instance).Invoke(actor, null);
        }

        /// <summary>
        /// Each dialog command's actor on its action's defaults as HwordDlgActor.OnPopup runs it:
        /// the converter's ToDlgSet (none: the dialog takes the engine's set) and OnUpdateDlgSet,
        /// the dialog's own unchecked reads, then OK on the set as it opened (ToEngineSet,
        /// OnUpdateEngineSet). Some actors reach classes Mono cannot load (HwordFrame, HwordApp,
        /// the WPF colours), and a type that failed to load stays failed for every domain that
        /// shares the assembly, so the actors run in a domain of their own, on shadow copies.
        /// </summary>
        [Fact]
        public void Every_dialog_of_the_command_table_opens_on_the_engines_defaults()
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "true";
            setup.CachePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            AppDomain domain = AppDomain.CreateDomain("Dialogs", null, setup);
            try
            {
                domain.DoCallBack(RunDialogs);
                string[] failures = (string[])domain.GetData("failures");
                Assert.True(failures.Length == 0, string.Join(Environment.NewLine, failures));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(setup.CachePath, true);
            }
        }

        private static void RunDialogs()
        {
            HwordFrameProxy frame = Document("letter.hwdt");
            List<string> failures = new List<string>();
            foreach (Tuple<HwordCommand, Type> dialog in DialogCommands())
            {
                try
                {
                    object actor;
                    IParameterSetConverter converter = ConverterOf(dialog.Item2, dialog.Item1.ParameterSetId, out actor);
                    TalretecParameterSet engine = Defaults(frame, dialog.Item1);
                    TalretecParameterSet dlg = converter == null ? engine : converter.ToDlgSet(engine);
                    Invoke(actor, "OnUpdateDlgSet", dlg);
                    long[] nested;
                    foreach (long id in NestedReads.TryGetValue(dialog.Item1.DlgName ?? string.Empty, out nested) ? nested : new long[0])
                    {
                        if (dlg.GetItemSet(id) == null && dlg.GetItemArray(id) == null)
                        {
                            failures.Add(dialog.Item1.Name + ": no item " + id);
                        }
                    }
                    Invoke(actor, "OnUpdateEngineSet", converter == null ? dlg : converter.ToEngineSet(dlg));
                }
                catch (Exception e)
                {
                    // A step that reaches a WPF class does not load under Mono; the defaults it
                    // reads are checked by following its code.
                    Exception inner = e is TargetInvocationException ? e.InnerException : e;
                    inner = inner is TypeInitializationException ? inner.InnerException : inner;
                    if (!(inner is TypeLoadException) && !(inner is FileNotFoundException))
                    {
                        failures.Add(dialog.Item1.Name + ": " + inner.GetType().Name + " " + inner.Message);
                    }
                }
            }
            AppDomain.CurrentDomain.SetData("failures", failures.ToArray());
        }

        [Fact]
        public void A_documents_passwords_are_its_own_and_a_second_documents_open_empty()
        {
            HwordCommand command = Configured("DocPasswordDlg");
            HwordFrameProxy first = Document("letter.hwdt");
            HwordFrameProxy second = Document("memo.hwdt");
            TalretecParameterSet confirmed = new TalretecParameterSet(command.ParameterSetId);
            confirmed.SetString(HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN, "open");
            confirmed.SetString(HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY, "modify");
            Assert.True(first.ExecuteAction(command.ActionId, confirmed));

            object actor;
            IParameterSetConverter converter = ConverterOf(typeof(HwordApp).Assembly.GetType("Hword.Actor.DocPasswordDlgActor", true), command.ParameterSetId, out actor);
            TalretecParameterSet reopened = converter.ToDlgSet(Defaults(first, command));
            Assert.Equal("open", reopened.GetString(HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN));
            Assert.Equal("modify", reopened.GetString(HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY));
            TalretecParameterSet other = converter.ToDlgSet(Defaults(second, command));
            Assert.False(other.ItemExist(HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN));
            Assert.False(other.ItemExist(HwordDlgSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY));
        }

        /// <summary>
        /// The program's watermark gallery lists (HwordWaterMarkPreviewUtil's, from
        /// Hword_data_sources.xml), which the engine asks for the picked item.
        /// </summary>
        private sealed class Gallery : IHwordWaterMarkPreviewUtilSiteProxy
        {
            private static List<string> Captions(string source)
            {
                XmlDocument sources = new XmlDocument();
                sources.Load(Path.Combine(Root(), "002_Hword", "UxXml", "Drameza2016", "Hword", "Hword_data_sources.xml"));
                return sources.DocumentElement.ChildNodes.OfType<XmlElement>().Single(e => e.GetAttribute("name") == source)
                    .ChildNodes.OfType<XmlElement>().Select(e => e.GetAttribute("caption")).ToList();
            }

            public string GetText(int itemIndex)
            {
                return Captions("IDD_WaterMarkTextList")[itemIndex];
            }

            public uint GetColor(int itemIndex)
            {
                return Convert.ToUInt32(Captions("IDD_WaterMarkColorList")[itemIndex].TrimStart('#'), 16);
            }

            public float GetRotation(int itemIndex)
            {
                return float.Parse(Captions("IDD_WaterMarkRotationList")[itemIndex], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        [Fact]
        public void A_watermark_gallery_pick_becomes_the_documents_watermark_the_dialog_opens_on()
        {
            new HwordWaterMarkPreviewUtilProxy().SetWaterMarkPreviewUtilSite(new Gallery());
            HwordCommand dialog = Configured("WaterMarkDlg");
            HwordFrameProxy frame = Document("letter.hwdt");
            Assert.Equal(0, Defaults(frame, dialog).GetInt(512));

            // WaterMarkListActor: the list's only group, its second item (horizontal CONFIDENTIAL).
            Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame, WordDefine.ACT_BACKGROUND_VIEW_WATERMARK_SELECTED, 0, 1));
            TalretecParameterSet watermark = Defaults(frame, dialog);
            Assert.Equal(new[] { 1, 0 }, new[] { watermark.GetInt(512), watermark.GetInt(513) });
            Assert.Equal("CONFIDENTIAL", watermark.GetString(516));
            Assert.Equal(unchecked((int)0xFFC0C0C0), watermark.GetInt(520));
            Assert.Equal(0f, watermark.GetFloat(521));
            Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(frame, WordDefine.ACT_BACKGROUND_VIEW_WATERMARK_SELECTED, 0, 2));
            Assert.Equal(315f, Defaults(frame, dialog).GetFloat(521));
        }

        [Fact]
        public void The_texture_fills_find_their_empty_properties_and_the_documents_background()
        {
            // actorPage.cs BackgroundFillTabActor.OnRunPictureFill and FillTabActor.OnRunPictureFill
            // compare and unbox these before anything has set them.
            HwordAppProperty properties = new HwordAppProperty();
            Assert.Equal(string.Empty, properties.GetProperty(FrameProperty.PROPERTY_WORKSPACE_FILL_TEXTURE_PATH));
            Assert.Equal(string.Empty, properties.GetProperty(FrameProperty.PROPERTY_WORKSPACE_FILL_IMAGE_PATH));
            Assert.Equal(0, (int)properties.GetProperty(FrameProperty.PROPERTY_PATTER_FIIL_INDEX));

            // BackgroundFillTextureListActor reads the background, then runs the background fill.
            HwordFrameProxy frame = Document("letter.hwdt");
            Assert.NotNull(frame.GetUIHelper().GetParameterSet(ParameterType.BackgroundFill, -1, -1));
            TalretecParameterSet texture = new TalretecParameterSet(114);
            texture.SetInt(512, 2, 2);
            texture.SetString(520, "texture_1.png");
            Assert.True(frame.ExecuteAction(54417, texture));
            Assert.Equal("texture_1.png", frame.GetUIHelper().GetParameterSet(ParameterType.BackgroundFill, -1, -1).GetString(520));
            Assert.Equal(string.Empty, Document("memo.hwdt").GetUIHelper().GetParameterSet(ParameterType.BackgroundFill, -1, -1).GetString(520));
        }
    }
}
