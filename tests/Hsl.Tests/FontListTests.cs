using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using HslAppModule;
using Talretec.Frame.UxXml;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Talretec.Office.Util.UnitConverter;

namespace Hsl.Tests
{
    /// <summary>
    /// The font lists the presentation program fills from the engine: the size lists of the Font
    /// and Para dialogs (FontParaDlg.InitFontSizeCombo) and of the Edit tab (FormatCommandUpdater's
    /// size combo), and Format > Font changer's lists (FontChangerDlg.InitCurrentFontComboCtrl,
    /// InitNewFontComboCtrl) with its Replace, whose set FontChangerDlgActor's converter makes; Home's text controls and the
    /// Font and Para dialogs on the selected text box.
    /// </summary>
    public class FontListTests : IDisposable
    {
        private readonly HslFrameProxy proxy = HslAppProxy.GetInstance().CreateNewFrame();

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(proxy);
        }

        [Fact]
        public void The_font_dialogs_and_the_edit_tabs_size_list_offer_the_usual_point_sizes()
        {
            proxy.NewDocument();
            List<int> dialog = proxy.GetTextFontHelper().GetDefaultFontSizes();
            Assert.Equal(new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 44, 48, 54, 60, 66, 72, 80, 88, 96 }, dialog);
            Assert.Equal(dialog, proxy.GetUIHelper().GetFontSizes("Georgia"));
        }

        private bool Run(int id, TalretecParameterSet set)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), id)) return action.Execute(set);
        }

        /// <summary>Runs the command as HslActor.Run does (HelpDlgActor.cs:339-372): a set when its action takes one, the actor's own defaults on it, then the action.</summary>
        private bool RunActor(string command)
        {
            int id = Shared.Table[command];
            object actor = Shared.NewActor(command + "Actor");
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), id))
            {
                actor.GetType().GetProperty("Action", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(actor, action);
                TalretecParameterSet set = HslActionManager.GetInstance().HasParam(id) ? new TalretecParameterSet(action.GetSetId()) : null;
                return set != null && Shared.Call<bool>(actor, "OnGetDefault", set) && action.Execute(set);
            }
        }

        /// <summary>Whether the command's check shows checked: the frame's answer for the action its updater asks by (m_ActionID), and for a vertical alignment the anchor centre flag its updater is given (m_IsVertCenter, FormatCommandUpdater.cs:1069).</summary>
        private bool IsChecked(string command)
        {
            object updater = Shared.NewActor(command + "Updater");
            FieldInfo id = null, center = null;
            for (Type type = updater.GetType(); id == null; type = type.BaseType)
            {
                id = type.GetField("m_ActionID", BindingFlags.Instance | BindingFlags.NonPublic);
                center = type.GetField("m_IsVertCenter", BindingFlags.Instance | BindingFlags.NonPublic);
            }
            return proxy.GetUIHelper().IsCheckedAction((int)id.GetValue(updater)) && (center == null || (bool)center.GetValue(updater) == proxy.GetUIHelper().IsCheckedTextVAlignAnchorCenter());
        }

        /// <summary>LineSpaceComboActor's set for the box's value.</summary>
        private static TalretecParameterSet LineSpace(double value)
        {
            var spacing = new TalretecParameterSet(645);
            spacing.SetUInt(16384, 9, 0);
            spacing.SetFloat(16385, 10, (float)(value * 100d + Hsl.Define.HslDef.HTEXTEDIT_MINLINEGAP));
            var set = new TalretecParameterSet(0);
            set.SetItemSet(16389, spacing);
            return set;
        }

        /// <summary>
        /// Home's font box (FontNameComboActor's set and action) and size boxes (FontSizeComboActor's, with the unit, base unit
        /// and range of each in the frame, as the loader reads them) give the selected text box Georgia at 18 pt: the updater's
        /// "18" item (PtToLogical at 914400) goes out as 18 pt at the box's base unit and reads back as 18 pt in the box's range;
        /// before, the size box shows none.
        /// </summary>
        [Fact]
        public void The_font_and_size_boxes_give_the_selected_text_box_a_face_and_size_they_show()
        {
            proxy.NewDocument();
            HslUIHelper helper = proxy.GetUIHelper();
            Assert.True(Run(Shared.Table["InsertTextBox"], null));
            Assert.False(helper.GetValue(Shared.Table["FontSizeCombo"]).Key);

            TalretecParameterSet face = helper.GetTextFontFaceNameSet("Georgia");
            Assert.True(Run(Shared.Table["FontNameCombo"], face));
            face.Dispose();
            Assert.Equal(("Georgia", "Georgia"), (helper.GetCurrentFontFaceName(), proxy.GetMarker().GetCurrentFontFaceName()));
            MethodInfo[] converters = typeof(AttributeName).Assembly.GetType("Talretec.Frame.Loader.Loader").GetMethods(BindingFlags.NonPublic | BindingFlags.Static);
            Func<XmlElement, string, string, object> load = (combo, converter, attribute) => converters.Single(m => m.Name == converter).Invoke(null, new object[] { combo.Attributes[attribute] });
            foreach (XmlElement combo in new[] { "FontSizeCombo", "FontSizeComboToolbar" }.Select(command => Shared.Widgets(command).Single()))
            {
                Assert.Equal(Talretec.Controls.UnitType.Point, load(combo, "ConvertUnitType", AttributeName.Unit));
                int baseUnit = (int)((double?)load(combo, "ConvertDouble", AttributeName.BaseUnit) ?? 1d);
                var size = new TalretecParameterSet(619);
                size.SetFloat(16395, 10, LogicalToPt(PtToLogical(18, 914400), baseUnit));
                Assert.True(Run(Hsl.Define.HslAID.HSLAID_SET_TEXT_FONT_SIZE, size));
                KeyValuePair<bool, float> shown = helper.GetValue(Shared.Table[combo.GetAttribute("command")]);
                Assert.Equal((true, 18f, 1f, 3000f), (shown.Key, LogicalToPt(shown.Value, baseUnit),
                    LogicalToPt((double)load(combo, "ConvertDouble", AttributeName.Min), baseUnit), LogicalToPt((double)load(combo, "ConvertDouble", AttributeName.Max), baseUnit)));
            }
        }

        /// <summary>
        /// Home's style checks (their actors' set: 33904, the style's action at 16401), alignment buttons (ParaCenter's and
        /// ParaRight's: 33864, the alignment at 16385; ParaBottom's set 629 as TextAlignVertBaseActor writes it, whose text
        /// direction reads the WPF frame) and line spacing box on the selected text box: each updater's check shows its style
        /// on, then off in turn, the alignment in place of the others, the box 1.5; another text box shows its own; with
        /// nothing selected a style reaches nothing.
        /// </summary>
        [Fact]
        public void The_style_alignment_and_line_spacing_controls_keep_their_values_on_the_selected_text_box()
        {
            proxy.NewDocument();
            string[] styles = { "Bold", "Italic", "Underline", "StrikeOut", "TextShadow", "TextEmboss" }, aligns = { "ParaLeft", "ParaCenter", "ParaRight", "ParaBoth", "ParaDistribution", "ParaTop", "ParaMiddle", "ParaBottom" };
            Assert.False(RunActor("Bold"));
            Assert.True(Run(Shared.Table["InsertTextBox"], null));
            Assert.True(styles.Concat(new[] { "Italic", "ParaCenter", "ParaRight" }).All(RunActor));
            var bottom = new TalretecParameterSet(629);
            bottom.SetInt(16385, 5, (int)Hsl.Define.HslDef.TextVAlignment.TextAlignBottom);
            bottom.SetInt(16400, 5, 0);
            Assert.True(Run(Shared.Table["ParaBottom"], bottom) && Run(Shared.Table["LineSpaceCombo"], LineSpace(1.5)));
            Assert.Equal(new[] { true, false, true, true, true, true }, styles.Select(IsChecked));
            Assert.Equal(new[] { false, false, true, false, false, false, false, true }, aligns.Select(IsChecked));
            Assert.Equal("1.5", proxy.GetUIHelper().GetTextLineSpace());

            Assert.True(Run(Shared.Table["InsertTextBox"], null));
            Assert.Equal((false, false, false, ""), (IsChecked("Bold"), IsChecked("ParaRight"), IsChecked("ParaBottom"), proxy.GetUIHelper().GetTextLineSpace()));
        }

        /// <summary>
        /// The Font and Para dialogs on a selected text box in bold, aligned right, spaced 1.5: their action's defaults, the set
        /// their converter opens on (HelpDlgActor.cs:663), hold those at the converter's items; their OK (the converter's engine
        /// set of Verdana at 24 pt, italic, bold off, justified, middle centred, double spaced) keeps its values on the box,
        /// which Home's controls show.
        /// </summary>
        [Fact]
        public void The_font_and_para_dialogs_open_on_the_selected_text_box_and_their_ok_keeps_what_they_set()
        {
            proxy.NewDocument();
            HslUIHelper helper = proxy.GetUIHelper();
            Assert.True(Run(Shared.Table["InsertTextBox"], null) && RunActor("Bold") && RunActor("ParaRight") && Run(Shared.Table["LineSpaceCombo"], LineSpace(1.5)));
            foreach (int dialog in new[] { Shared.Table["FontDlg"], Shared.Table["ParaDlg"] })
            {
                var engine = new TalretecParameterSet(0);
                using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), dialog))
                    Assert.True(HslActionManager.GetInstance().HasParam(dialog) && action.GetDefault(engine));
                TalretecParameterSet paragraph = engine.GetItemSet(16384);
                Assert.Equal((1, 2, 150f), (engine.GetItemSet(16385).GetInt(16385), paragraph.GetInt(16385), paragraph.GetItemSet(16390).GetItemSet(16389).GetFloat(16385)));
            }

            Type converter = Shared.Program.GetType("Hsl.Actor.Format.FontParaBaseActor+FontDlgParameterSetConvert", true);
            // The dialog's items (FontParaDlg.ItemId): English face 3, size 1, bold 8, italic 9, alignment 54, line spacing mode 44 and value 45, vertical alignment 55 and its anchor centre 56.
            var dialogSet = new TalretecParameterSet(0);
            dialogSet.SetString(3, "Verdana");
            dialogSet.SetFloat(1, 10, 24f);
            dialogSet.SetFloat(45, 10, 2f);
            foreach (var (item, value) in new[] { (8, 0), (9, 1), (54, 3), (44, 0), (55, (int)Hsl.Define.HslDef.TextVAlignment.TextAlignVCenter), (56, 1) })
                dialogSet.SetInt(item, 5, value);
            Assert.True(Run(Shared.Table["ParaDlg"], ((IParameterSetConverter)Activator.CreateInstance(converter, 0, 638)).ToEngineSet(dialogSet)));
            Assert.Equal(("Verdana", 24f, "2", true), (helper.GetCurrentFontFaceName(), LogicalToPt(helper.GetValue(Shared.Table["FontSizeCombo"]).Value, 914400), helper.GetTextLineSpace(), helper.IsCheckedTextVAlignAnchorCenter()));
            Assert.Equal(new[] { false, true, false, true, false, true }, new[] { "Bold", "Italic", "ParaRight", "ParaBoth", "ParaMiddle", "ParaMiddleCenter" }.Select(IsChecked));
        }

        /// <summary>
        /// A presentation whose title is set in Georgia and whose body text takes the theme's body
        /// font (+mn-lt): the current-font list holds the theme's fonts and Georgia; Replace puts
        /// Verdana in Georgia's place, and the saved file keeps it. (The new-font list, the installed
        /// fonts, reads them through WPF, which does not load here.)
        /// </summary>
        [Fact]
        public void The_font_changer_lists_the_presentations_fonts_and_replaces_one_in_the_saved_file()
        {
            string deck = Decks.Write(Decks.Title("Results", "Georgia") + Decks.Body("Sales rose", "+mn-lt"));
            Assert.Equal(0, proxy.OpenDocument(deck, null, false, false, false));
            HslTextFontHelper helper = proxy.GetTextFontHelper();
            Assert.Equal(new[] { "Calibri Light", "Calibri", "Georgia" }, helper.GetDocumentFontTypeFaces());

            Type actor = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Format.FontChangerDlgActor+FontChangerDlgParameterSetConvert", true);
            var converter = (IParameterSetConverter)Activator.CreateInstance(actor, 0, 637);
            var dialog = new TalretecParameterSet(0);
            dialog.SetString(2, "Georgia");
            dialog.SetString(1, "Verdana");
            using (TalretecAction replace = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), Hsl.Define.HslAID.HSLAID_REPLACE_FONT_TYPEFACE))
            {
                Assert.True(replace.Execute(converter.ToEngineSet(dialog)));
            }
            Assert.Equal(new[] { "Calibri Light", "Calibri", "Verdana" }, helper.GetDocumentFontTypeFaces());

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pptx");
            Assert.Equal(0, proxy.SaveDocument(saved, true, false));
            Assert.Equal(0, proxy.OpenDocument(saved, null, false, false, false));
            Assert.Contains("Verdana", proxy.GetTextFontHelper().GetDocumentFontTypeFaces());
            File.Delete(deck);
            File.Delete(saved);
        }
    }
}
