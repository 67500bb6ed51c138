using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using HslAppModule;
using Talretec.Frame.UxXml;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// Insert > Equation, Table and Chart, the layout galleries, View > Slide master and the Transition
    /// tab's effect options on a new presentation, through the program's actors and converters (made without
    /// their constructors, as the program's frame is WPF) and the engine's actions as
    /// HslFrame.ExecuteSetAction runs them; the frame's calls back (IHslFrameSiteCli) are recorded.
    /// </summary>
    public class InsertObjectsMasterAndTransitionOptionTests : NewPresentation
    {
        private readonly RecordingSite site = new RecordingSite(false);

        public InsertObjectsMasterAndTransitionOptionTests()
        {
            proxy.SetFrameSite(site.Site, null);
        }

        private bool Execute(int actionId, TalretecParameterSet set)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                return HslActionManager.GetInstance().HasParam(actionId) && action.GetDefault(new TalretecParameterSet(0)) && action.Execute(set);
            }
        }

        private static object Invoke(string actorType, string method, params object[] args)
        {
            Type type = Program.GetType(actorType, true);
            MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return info.Invoke(info.IsStatic ? null : FormatterServices.GetUninitializedObject(type), args);
        }

        /// <summary>The tabs HslFrameUI shows for the object tab set showTabs (CollectShowObjectTabs).</summary>
        private static List<string> ObjectTabs(int showTabs)
        {
            object ui = FormatterServices.GetUninitializedObject(typeof(HslFrameUI));
            typeof(HslFrameUI).GetMethod("InitObjectTabs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, null);
            return (List<string>)typeof(HslFrameUI).GetMethod("CollectShowObjectTabs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui, new object[] { showTabs });
        }

        /// <summary>
        /// The equation gallery builds its nine items only while the engine enables the equation
        /// editor (InsertEquationLinearUpdater.RearrangeControl) and draws each from the engine's
        /// image manager; the list beside it offers the same nine from its data source; a pick
        /// (InsertEquationListActor) reaches the equation insert, 33302, which puts that equation
        /// in a new selected text box, saved with the slide. The editor's command opens on no
        /// equation, and the script its Insert leaves in the set goes into a new text box too.
        /// </summary>
        [Fact]
        public void The_equation_gallery_and_list_offer_the_default_equations_and_a_pick_inserts_one()
        {
            Assert.True(proxy.GetUIHelper().IsEnableMathEditor());
            int columns = (int)Program.GetType("Hsl.Updater.Insert.InsertEquationLinearUpdater", true).GetField("m_ColCount", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 0; i < columns; i++)
            {
                Assert.NotEqual(IntPtr.Zero, proxy.GetUIImageManager().GetDrawItem(HslActionManager.ActionInsertEquation, 0, i, 320, 95, 1f, 0));
            }
            Assert.Equal(columns, Items("InsertEquationList").Count);

            var set = (TalretecParameterSet)Invoke("Hsl.Actor.Insert.InsertEquationListActor", "OnGetParameterSet", 0, 2);
            Assert.True(Execute(HslActionManager.ActionInsertEquation, set));
            Assert.Equal(HslActionManager.ObjectTextBox, proxy.GetObjectTypeAtFirst());
            for (int i = 0; i < 2; i++)
            {
                var editor = new TalretecParameterSet(0);
                using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), Table["EquationEditorDlg"]))
                    Assert.True(action.GetDefault(editor));
                Assert.False(editor.ItemExist(MathAppModule.MathDataItem.Script));
                editor.SetString(MathAppModule.MathDataItem.Script, "E = mc ^2");
                editor.SetInt(MathAppModule.MathDataItem.Result, 4, 1);
                Assert.True(Execute(Table["EquationEditorDlg"], editor));
            }

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pptx");
            Assert.Equal(0, proxy.SaveDocument(saved, true, false));
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            using (ZipArchive zip = ZipFile.OpenRead(saved))
            using (Stream stream = zip.GetEntry("ppt/slides/slide1.xml").Open())
            {
                Assert.Equal(new[] { "x = {-b +- sqrt {b ^2 - 4ac}} over {2a}", "E = mc ^2", "E = mc ^2" }, XElement.Load(stream).Descendants(a + "t").Select(t => t.Value));
            }
            File.Delete(saved);
        }

        /// <summary>
        /// Insert > Table (its dialog's rows and columns through InsertTableDlgActor's converter) and
        /// Insert > Chart (a chart list's pick, InsertChartListActor, and the chart placeholder
        /// dialog's through InsertChartPlaceholderActor's converter) each add a selected object of
        /// its kind, and the frame is told to show the Table design and layout tabs, or the Chart
        /// design and format tabs (HslFrameUI's object tabs of the set it is handed).
        /// </summary>
        [Fact]
        public void A_table_or_chart_inserted_is_selected_and_the_frame_shows_its_tabs()
        {
            var tableDlg = new TalretecParameterSet(0);
            tableDlg.SetUInt(0, 6, 3);
            tableDlg.SetUInt(1, 6, 4);
            var table = ((IParameterSetConverter)Invoke("Hsl.Actor.Insert.InsertTableDlgActor", "OnCreateParameterSetConverter")).ToEngineSet(tableDlg);
            Assert.True(Execute(HslActionManager.ActionInsertTable, table));
            Assert.Equal((int)Hsl.Define.HslDef.ObjectType.Table, proxy.GetObjectTypeAtFirst());
            Assert.True(proxy.GetUIHelper().IsTable());
            object[] tabs = site.Last("UpdateToolboxObjectTab");
            Assert.Equal(new object[] { 6, 32, true }, tabs);
            Assert.Equal(new[] { "IDC_TableDesign", "IDC_TableLayout" }, ObjectTabs((int)tabs[1]));

            var chart = (TalretecParameterSet)Invoke("Hsl.Actor.Insert.InsertChartListActor", "OnGetParameterSet", 3, 1);
            var placeholderDlg = new TalretecParameterSet(0);
            // The dialog's group (IDC_GroupIndex, item 0) and chart type (IDC_ItemIndex, item 1).
            placeholderDlg.SetUInt(0, 6, 1);
            placeholderDlg.SetUInt(1, 6, 0);
            var placeholder = ((IParameterSetConverter)Invoke("Hsl.Actor.Master.InsertChartPlaceholderActor", "OnCreateParameterSetConverter")).ToEngineSet(placeholderDlg);
            foreach (var insert in new[] { (HslActionManager.ActionInsertChart, chart), (HslActionManager.ActionInsertChartPlaceholder, placeholder) })
            {
                Assert.True(Execute(insert.Item1, insert.Item2));
                Assert.Equal(HslActionManager.ObjectChart, proxy.GetObjectTypeAtFirst());
                tabs = site.Last("UpdateToolboxObjectTab");
                Assert.Equal(new object[] { 1, 2, true }, tabs);
                Assert.Equal(new[] { "IDC_ChartDesign", "IDC_ChartFormat" }, ObjectTabs((int)tabs[1]));
            }
            Assert.Equal(3, new HslWSSelectObjectBase(proxy).GetAllShapeId().Count);
        }

        /// <summary>
        /// The layout galleries build a list a master, its id the master's number: a pick in the new slide gallery
        /// (InsertSlideListActor, the table's action) adds a slide of that layout after the working slide, one in Change
        /// layout (LayoutListActor) gives the working slide its layout; the gallery and the layout menu read it back
        /// (ChangeLayoutLinearUpdater, ChangeLayoutMenu), the first slide's is left as it was.
        /// </summary>
        [Fact]
        public void A_layout_picked_in_the_galleries_adds_a_slide_of_it_or_becomes_the_working_slides()
        {
            List<string> layouts = proxy.GetSlideLayoutNames(0);
            foreach (var pick in new[] { ("InsertSlideList", 5), ("LayoutList", 1) })
            {
                object actor = NewActor(pick.Item1 + "Actor");
                var set = proxy.GetUIHelper().GetParameterSet(ParameterTypeOf(actor), Call<int>(actor, "OnGetGroupIndex", "0"), pick.Item2);
                Assert.True(Execute(Table[pick.Item1], set));
                Assert.Equal((2, 1), (proxy.GetSlidePageCount(), proxy.GetSlidePageIndex()));
                Assert.Equal((pick.Item2, layouts[pick.Item2]), (proxy.GetLayoutIndexAtWorkingPage(0), proxy.GetLayoutNameAtWorkingPage()));
            }
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionPrevPage));
            Assert.Equal(layouts[0], proxy.GetLayoutNameAtWorkingPage());
        }

        /// <summary>
        /// View > Slide master (the table's action, which HslActor runs with no set) has the frame lay out the master
        /// view, the layout ViewSlideMasterUpdater checks, whose thumbnail tree (HslThumbnailMasterLayoutView.UpdateResetPage)
        /// reads the document's master and each of its layouts.
        /// </summary>
        [Fact]
        public void View_slide_master_lays_out_the_master_view_with_the_masters_layouts()
        {
            Assert.False(HslActionManager.GetInstance().HasParam(Table["ViewSlideMaster"]));
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), Table["ViewSlideMaster"]));
            object master = Calls(Program.GetType("Hsl.Updater.View.ViewSlideMasterUpdater", true)).Single(c => c.method == "IsChecked").value;
            Assert.Equal(new[] { master, true }, site.Last("InitLayout"));
            Assert.Equal(master, site.Last("SetActiveLayout")[0]);
            var tree = new HslViewProxy(proxy.GetMarker(), (int)HslDocProperty.ActiveViewType.VIEW_THUMBNAIL, null);
            Assert.Equal(1, tree.GetSlideMasterCount());
            Assert.Equal(proxy.GetSlideLayoutNames(0).Count, tree.GetSlideLayoutCount(tree.GetSlideMasterGUID(0)));
            tree.Dispose();
        }

        /// <summary>
        /// An option picked for the working slide's transition: on Ripple (4142, as TransitionListActor hands it to the
        /// table's action) the fourth of the entries TransitionOptionListActor counts (GetEntries, in the updater's order)
        /// goes as the actor sets it to the table's action; the slide keeps its direction, by which
        /// TransitionOptionListUpdater selects the entry, and the slide before it has none.
        /// </summary>
        [Fact]
        public void A_transition_option_picked_is_kept_by_the_working_slide()
        {
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionInsertSlide));
            var set = new TalretecParameterSet(0);
            set.SetUInt(Hsl.Define.HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint)Hsl.Define.HslDef.AttributeType.ATTR_TYPE_UINT32, 4142);
            Assert.True(Execute(Table["TransitionList"], set));
            var entries = (List<KeyValuePair<int, int>>)Invoke("Hsl.Actor.Transition.TransitionOptionListActor", "GetEntries", proxy, proxy.GetTransitionID());
            set.SetUInt(Hsl.Define.HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint)Hsl.Define.HslDef.AttributeType.ATTR_TYPE_UINT32, entries[3].Key);
            set.SetUInt(Hsl.Define.HslDef.AttributeItem.ATTR_ITEM_INTERVAL, (uint)Hsl.Define.HslDef.AttributeType.ATTR_TYPE_UINT32, entries[3].Value);
            Assert.True(Execute(Table["TransitionOptionList"], set));
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionPrevPage));
            Assert.Equal((0, 0), (proxy.GetTransitionID(), proxy.GetTransitionDirection()));
            Assert.True(HslActionManager.GetInstance().ExecuteAction(proxy.GetMarker(), HslActionManager.ActionNextPage));
            Assert.Equal((4142, 3), (proxy.GetTransitionID(), entries.FindIndex(e => e.Value == proxy.GetTransitionDirection())));
        }

        /// <summary>
        /// The Transition tab holds the play and preview commands (the preview a check, as its
        /// updater checks it) and, in the effect option panel TransitionOptionListLinearUpdater
        /// shows, the option list its updater fills and its actor picks from, whose pick the table's
        /// action (the pattern's sub-option) carries.
        /// </summary>
        [Fact]
        public void The_transition_tab_holds_play_preview_and_the_option_list()
        {
            XmlElement toolBox = Frame.Single(n => n.GetAttribute("id") == "IDC_TransitionToolBox");
            Dictionary<string, XmlElement> widgets = Under(toolBox).Where(n => n.HasAttribute("command")).GroupBy(n => n.GetAttribute("command")).ToDictionary(g => g.Key, g => g.First());
            Assert.Equal(ElementName.Button, widgets["TransitionPlay"].Name);
            Assert.Equal(ElementName.Check, widgets["TransitionPreview"].Name);
            Assert.Equal("TransitionOptionListLinear", ((XmlElement)widgets["TransitionOptionList"].ParentNode).GetAttribute("command"));
            Assert.NotNull(Program.GetType("Hsl.Updater.Transition.TransitionOptionListUpdater", true));
            Assert.NotNull(Program.GetType("Hsl.Actor.Transition.TransitionOptionListActor", true));
            Assert.Equal(HslActionManager.ActionTransitionOption, Table["TransitionOptionList"]);
        }
    }
}
