using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Hsl.Define;
using HslAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// View > Zoom (ZoomDlg_Hword, shared with the word processor), Insert > Date and time
    /// (DateTimeFormatDlg_HShow) and Table layout > Table auto fill (TableAutoFillDlg): what their
    /// actors give the dialogs and read back from them, as HslDlgActor.OnPopup hands the sets over
    /// (the WPF dialogs themselves do not load here).
    /// </summary>
    public class ZoomDateTimeAndAutoFillDialogTests : NewPresentation
    {
        // DateTimeFormatDlg_HShow.ItemId and TableAutoFillDlg.ItemId (the dialogs are internal to the program).
        private const int Format = 0, AutoUpdate = 1, Calendar = 2, Language = 5;
        private const int ConfigFiles = 0, Group = 4, Item = 5;

        private static IParameterSetConverter Converter(string converter, int dlgSetId, int engineSetId) =>
            (IParameterSetConverter)Activator.CreateInstance(typeof(HslCommandParser).Assembly.GetType(converter, true), dlgSetId, engineSetId);

        [Fact]
        public void The_date_and_time_dialog_opens_on_the_format_and_language_and_hands_back_items_0_1_2_and_5()
        {
            IParameterSetConverter converter = Converter("Hsl.Actor.Insert.DateTimeTextActor+DateTimeDlgParameterSetConverter", 0, 641);
            var engine = new TalretecParameterSet(641);
            engine.SetUInt(16384, 4, 3);
            engine.SetUInt(16387, 6, 1041);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal(3, dlg.GetUInt(Format));
            Assert.Equal(1041, dlg.GetUInt(Language));

            // The dialog's language list is HslDateTimeDlgUtil's twenty locales, each found again.
            var util = new Hsl.Dlg.HslDateTimeDlgUtil();
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(i, util.GetSelectedIndex(util.GetLocale(i)));
            }

            // Japanese with its era calendar, updated automatically.
            dlg.SetUInt(AutoUpdate, 1, 1);
            dlg.SetUInt(Calendar, 6, 1);
            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal((3, 1, 1, 1041), (back.GetInt(16384), back.GetInt(16385), back.GetInt(16386), back.GetInt(16387)));
        }

        [Fact]
        public void Table_auto_fill_gets_the_users_and_the_shared_file_and_its_pick_becomes_the_fill_lists_group_and_item()
        {
            Type actorType = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Table.TableAutoFillDlgActor", true);
            object actor = FormatterServices.GetUninitializedObject(actorType);
            var set = new TalretecParameterSet(12343);
            actorType.GetMethod("OnUpdateDlgSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(actor, new object[] { set });

            TalretecParameterArray files = set.GetItemArray(ConfigFiles);
            Assert.Equal(2, files.GetCount());
            Assert.EndsWith("AutoFill.dat", files.GetItemSet(0).GetString(2));
            Assert.NotEqual(files.GetItemSet(0).GetString(2), files.GetItemSet(1).GetString(2));
            Assert.Equal("; HShow AutoFill Configuration V9.00", files.GetItemSet(0).GetString(3));

            // The user's second list picked (TableAutoFillDlg.Pick: the user's lists are group 1).
            set.SetUInt(Group, 9, 1);
            set.SetUInt(Item, 9, 1);
            actorType.GetMethod("OnUpdateEngineSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(actor, new object[] { set });
            Assert.Equal((1, 1), (set.GetUInt(28672), set.GetUInt(28673)));
        }

        /// <summary>
        /// The action runs as HslDlgActor runs it: defaults into a set of the action's id
        /// (HelpDlgActor.cs:339-345), the converter's dialog set, OK's set (of another id than the
        /// action's, so it stands for the engine's, HelpDlgActor.cs:705-708), then Execute.
        /// </summary>
        private TalretecParameterSet Defaults(int actionId)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                var set = new TalretecParameterSet(action.GetSetId());
                Assert.True(action.GetDefault(set));
                return set;
            }
        }

        private bool Execute(int actionId, TalretecParameterSet set)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                return action.Execute(set);
            }
        }

        /// <summary>
        /// View > Zoom opens on the slide editor's zoom (100 % for a new window); 150 % chosen, the
        /// editor's view (as HslViewHost makes it) and the status bar's zoom button
        /// (StatusBarZoomDlgUpdater, HslUIHelper.GetZoom) show it, and the status bar's zoom opens on it.
        /// </summary>
        [Fact]
        public void The_zoom_dialog_opens_on_the_views_zoom_and_OK_zooms_the_view_and_the_status_bar()
        {
            IParameterSetConverter converter = Converter("Hsl.Actor.View.ZoomDlgActor+ZoomDlgParameterSetConverter", 0, 12318);
            var editor = new HslViewProxy(proxy, proxy.GetActiveViewStyle());

            TalretecParameterSet dlg = converter.ToDlgSet(Defaults(HslAID.HSLAID_ZOOM));
            Assert.Equal(100f, dlg.GetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent));
            dlg.SetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent, 10, 150f);
            Assert.True(Execute(HslAID.HSLAID_ZOOM, converter.ToEngineSet(dlg)));

            Assert.Equal(1.5, editor.GetZoom());
            Assert.Equal(150, proxy.GetUIHelper().GetZoom());
            Assert.Equal(150f, converter.ToDlgSet(Defaults(HslAID.HSLAID_MAINVIEW_ZOOM)).GetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent));
        }

        /// <summary>
        /// The status bar's zoom slider moved to 125.7 runs the status bar's zoom action with the
        /// set its actor builds; the slide editor then shows 125 %.
        /// </summary>
        [Fact]
        public void The_status_bar_slider_zooms_the_view()
        {
            object slider = Activator.CreateInstance(typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.StatusBar.StatusBarZoomSliderActor", true), true);
            var set = (TalretecParameterSet)slider.GetType().GetMethod("OnGetParameterSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(slider, new object[] { 125.7 });
            Assert.True(Execute(HslActionManager.ActionStatusBarZoom, set));
            Assert.Equal(1.25, new HslViewProxy(proxy, proxy.GetActiveViewStyle()).GetZoom());
        }

        /// <summary>
        /// Insert > Date and time, enabled once a text box is selected, opens on a new
        /// presentation's first format in one of its languages; English's second format (the long
        /// date the dialog lists there, HslDateTimeDlgUtil.GetDateTimeString), updated
        /// automatically, goes into the text box as a date field, and the saved slide keeps it.
        /// </summary>
        [Fact]
        public void The_date_chosen_goes_into_the_selected_text_box_in_its_format_and_is_saved()
        {
            IParameterSetConverter converter = Converter("Hsl.Actor.Insert.DateTimeTextActor+DateTimeDlgParameterSetConverter", 0, 641);
            var util = new Hsl.Dlg.HslDateTimeDlgUtil();
            Assert.False(HslActionManager.GetInstance().IsEnabledAction(proxy.GetMarker(), HslAID.HSLAID_INSERT_DATETIME_TEXT));
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertTextBox));
            Assert.True(HslActionManager.GetInstance().IsEnabledAction(proxy.GetMarker(), HslAID.HSLAID_INSERT_DATETIME_TEXT));

            TalretecParameterSet dlg = converter.ToDlgSet(Defaults(HslAID.HSLAID_INSERT_DATETIME_TEXT));
            Assert.Equal(0, dlg.GetUInt(Format));
            Assert.Equal(dlg.GetUInt(Language), util.GetLocale(util.GetSelectedIndex(dlg.GetUInt(Language))));

            dlg.SetUInt(Language, 6, 1033);
            dlg.SetUInt(Calendar, 6, 0);
            dlg.SetUInt(Format, 4, 1);
            dlg.SetUInt(AutoUpdate, 1, 1);
            string shown = util.GetDateTimeString(1033, 0)[1];
            Assert.True(Execute(HslAID.HSLAID_INSERT_DATETIME_TEXT, converter.ToEngineSet(dlg)));

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pptx");
            Assert.Equal(0, proxy.SaveDocument(saved, true, false));
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main", a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            XElement slide;
            using (ZipArchive zip = ZipFile.OpenRead(saved))
            using (Stream stream = zip.GetEntry("ppt/slides/slide1.xml").Open())
            {
                slide = XElement.Load(stream);
            }
            File.Delete(saved);
            XElement box = slide.Descendants(p + "sp").Single();
            Assert.Equal(("1", "1"), ((string)box.Descendants(p + "cNvPr").Single().Attribute("id"), (string)box.Descendants(p + "cNvSpPr").Single().Attribute("txBox")));
            XElement field = box.Descendants(a + "fld").Single();
            Assert.Equal(("datetime", "en-US", shown), ((string)field.Attribute("type"), (string)field.Element(a + "rPr").Attribute("lang"), field.Element(a + "t").Value));
        }

        /// <summary>
        /// The Table tab's user auto-fill list (TableUserAutoFillListUpdater) lists the user's file as
        /// the auto-fill dialog writes it (its header, then a list a line), as many lists as the
        /// updater asks for; a pick there (TableUserAutoFillListActor) becomes the table auto fill,
        /// which the dialog then opens on (items 4 and 5), and a list the file lacks is refused.
        /// </summary>
        [Fact]
        public void The_user_auto_fill_list_shows_the_users_file_and_a_pick_there_becomes_the_auto_fill()
        {
            Assembly program = typeof(HslCommandParser).Assembly;
            Type dlgActor = program.GetType("Hsl.Actor.Table.TableAutoFillDlgActor", true), listActor = program.GetType("Hsl.Actor.Table.TableUserAutoFillListActor", true);
            var files = new TalretecParameterSet(12343);
            dlgActor.GetMethod("OnUpdateDlgSet", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(FormatterServices.GetUninitializedObject(dlgActor), new object[] { files });
            TalretecParameterSet user = files.GetItemArray(ConfigFiles).GetItemSet(0);
            string path = user.GetString(2).Replace('\\', Path.DirectorySeparatorChar);
            string kept = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, new[] { user.GetString(3), "Mon, Tue, Wed", "Q1, Q2, Q3, Q4", "North, South" });
                Assert.Equal(new List<string> { "Mon, Tue, Wed", "Q1, Q2, Q3, Q4" }, proxy.GetUIHelper().GetUserAutoFillList(2));

                MethodInfo pick = listActor.GetMethod("OnGetParameterSet", BindingFlags.Instance | BindingFlags.NonPublic);
                object actor = FormatterServices.GetUninitializedObject(listActor);
                Assert.True(Execute(HslAID.HSLAID_TABLE_AUTO_FILL, (TalretecParameterSet)pick.Invoke(actor, new object[] { 0, 1 })));
                TalretecParameterSet reopened = Defaults(HslAID.HSLAID_TABLE_AUTO_FILL);
                Assert.Equal((1, 1), (reopened.GetUInt(Group), reopened.GetUInt(Item)));
                Assert.False(Execute(HslAID.HSLAID_TABLE_AUTO_FILL, (TalretecParameterSet)pick.Invoke(actor, new object[] { 0, 3 })));
            }
            finally
            {
                if (kept == null)
                    File.Delete(path);
                else
                    File.WriteAllText(path, kept);
            }
        }
    }
}
