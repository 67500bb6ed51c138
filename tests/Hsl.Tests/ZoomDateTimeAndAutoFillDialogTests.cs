using System;
using System.Reflection;
using System.Runtime.Serialization;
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
    public class ZoomDateTimeAndAutoFillDialogTests
    {
        // DateTimeFormatDlg_HShow.ItemId and TableAutoFillDlg.ItemId (the dialogs are internal to the program).
        private const int Format = 0, AutoUpdate = 1, Calendar = 2, Language = 5;
        private const int ConfigFiles = 0, Group = 4, Item = 5;

        private static IParameterSetConverter Converter(string converter, int dlgSetId, int engineSetId) =>
            (IParameterSetConverter)Activator.CreateInstance(typeof(HslCommandParser).Assembly.GetType(converter, true), dlgSetId, engineSetId);

        [Fact]
        public void The_zoom_dialog_shows_the_views_zoom_and_hands_the_chosen_one_back_in_28674()
        {
            IParameterSetConverter converter = Converter("Hsl.Actor.View.ZoomDlgActor+ZoomDlgParameterSetConverter", 0, 12318);
            // The set PresenterView's zoom button hands the command (ZoomDlg_MouseLeftButtonDown).
            var engine = new TalretecParameterSet(12318);
            engine.SetUInt(28672, 6, 0);
            engine.SetUInt(28673, 8, 0);
            engine.SetUInt(28674, 8, 75);
            engine.SetUInt(28675, 8, 7);
            engine.SetUInt(28677, 6, 1);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal(75f, dlg.GetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent));

            // Picking "150%" (ZoomDlg_Hword.ShowPercent) writes the percentage; OK merges the
            // converter's set, of the command's set id, into the engine's.
            dlg.SetUInt((long)ZoomDlg_Hword.ItemId.IDC_ZoomList, 4, 2);
            dlg.SetFloat((long)ZoomDlg_Hword.ItemId.IDC_Percent, 10, 150f);
            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal(12318, back.GetSetID());
            engine.Merge(back);
            Assert.Equal((150, 7), (engine.GetUInt(28674), engine.GetUInt(28675)));
        }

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
    }
}
