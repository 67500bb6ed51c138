/*
 * Loads a small frame description and edits it through the frame XML handler. The description has
 * two menu tabs, one of them tied by toolBoxId to a toolbox. Nodes are addressed by the guid
 * attribute the handler gives each node on load and on insert. The tests cover a user tab that
 * gets its own toolbox and survives save and reload, edits aimed at unknown or toolbox-less tabs,
 * a grid that reflows when a cell is inserted, and failed loads. IsModified records whether an
 * edit changed the document, and Save clears it.
 */
using System.IO;
using System.Xml;
using Talretec.Frame.UxXml;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// The user's own copy of a frame description (UserConfigDlg edits it through
    /// FrameUxXmlHandler): tabs and their toolboxes are found by the guids the handler adds on load.
    /// </summary>
    public class UserFrameUxXmlTests
    {
        /// <summary>
        /// IDC_Home reaches TB_Home through toolBoxId, while IDC_Plain has no toolbox, which the
        /// second test depends on.
        /// </summary>
        private const string FrameXml =
            "<Frame xmlns=\"http://www.drameza.com/office/UxXml\">" +
            "<MenuBar><CommandItem id=\"IDC_Home\" caption=\"Home\" toolBoxId=\"TB_Home\" /><CommandItem id=\"IDC_Plain\" caption=\"Plain\" /></MenuBar>" +
            "<ToolBoxes><ToolBox id=\"TB_Home\"><CommandItem command=\"Copy\" /></ToolBox></ToolBoxes>" +
            "</Frame>";

        private static FrameUxXmlHandler Load(string dir, string xml)
        {
            string path = Path.Combine(dir, "Hword_frame.xml");
            File.WriteAllText(path, xml);
            var handler = new FrameUxXmlHandler(TestEngine.WithoutWpf());
            // Load must succeed before any node can be looked up.
            Assert.True(handler.Load(path));
            return handler;
        }

        private static string GuidOf(XmlNode node)
        {
            // Throws if the node has no guid; the tests only read it from loaded nodes and from
            // nodes the handler inserted.
            return node.Attributes[AttributeName.Guid].Value;
        }

        [Fact]
        public void UserTabGetsItsOwnToolBoxAndSurvivesSaveAndReload()
        {
            string dir = TestEngine.NewTempDir();
            var handler = Load(dir, FrameXml);
            XmlNode home = handler.SelectNodeByAttrValue(AttributeName.Id, "IDC_Home");

            // The new tab is captioned "Mine" and goes right after IDC_Home, as the reload check
            // on PreviousSibling confirms.
            XmlNode tab = handler.InsertUserMenuTab(GuidOf(home), "Mine");
            Assert.NotNull(tab);
            // The user tab has its own toolbox, so appending into it succeeds and marks the
            // document modified.
            Assert.NotNull(handler.AppendToolBoxChild(GuidOf(tab), handler.CreateCommandItemNode("Bold")));
            Assert.True(handler.IsModified);

            string saved = Path.Combine(dir, "saved.xml");
            // Saving to another path clears IsModified.
            handler.Save(saved);
            Assert.False(handler.IsModified);

            var reloaded = new FrameUxXmlHandler(TestEngine.WithoutWpf());
            Assert.True(reloaded.Load(saved));
            // After the reload the tab is found by its caption, not by a guid from the earlier
            // session.
            XmlNode userTab = reloaded.SelectNodeByAttrValue(AttributeName.Caption, "Mine");
            Assert.Equal("IDC_Home", userTab.PreviousSibling.Attributes[AttributeName.Id].Value);
            Assert.Equal(AttributeValue.User, userTab.Attributes[AttributeName.ItemStyle].Value);
            // The tab's toolBoxId points at a ToolBox element whose first child is the Bold item.
            XmlNode toolBox = reloaded.SelectNodeByAttrValue(AttributeName.Id, userTab.Attributes[AttributeName.ToolBoxId].Value);
            Assert.Equal(ElementName.ToolBox, toolBox.Name);
            Assert.Equal("Bold", toolBox.FirstChild.Attributes[AttributeName.Command].Value);
        }

        [Fact]
        public void EditsAimedAtUnknownOrToolBoxlessTabsChangeNothing()
        {
            var handler = Load(TestEngine.NewTempDir(), FrameXml);
            XmlNode plain = handler.SelectNodeByAttrValue(AttributeName.Id, "IDC_Plain");

            // An unknown guid gives null or false, and appending to a tab without a toolbox gives
            // null; none of these sets IsModified.
            Assert.Null(handler.InsertUserMenuTab("no-such-guid", "Mine"));
            Assert.False(handler.EnableMenuTab("no-such-guid", false));
            Assert.Null(handler.AppendToolBoxChild(GuidOf(plain), handler.CreateCommandItemNode("Bold")));
            Assert.False(handler.IsModified);

            // Disabling works on a tab without a toolbox: it writes IsEnabled false and sets
            // IsModified.
            Assert.True(handler.EnableMenuTab(GuidOf(plain), false));
            Assert.Equal(AttributeValue.False, plain.Attributes[AttributeName.IsEnabled].Value);
            Assert.True(handler.IsModified);
        }

        [Fact]
        public void ACellInsertedInAGridReflowsTheCellsAndKeepsEachRow()
        {
            var handler = Load(TestEngine.NewTempDir(), FrameXml);
            XmlNode home = handler.SelectNodeByAttrValue(AttributeName.Id, "IDC_Home");
            // The grid node goes into Home's toolbox and gets a guid that the appends below
            // address.
            XmlNode grid = handler.AppendToolBoxChild(GuidOf(home), handler.CreateGridNode(2, 2));
            XmlNode bold = handler.AppendChildNode(GuidOf(grid), handler.CreateCommandItemNode("Bold"));
            handler.AppendChildNode(GuidOf(grid), handler.CreateCommandItemNode("Italic"));
            handler.AppendChildNode(GuidOf(grid), handler.CreateCommandItemNode("Underline"));
            // Appended cells land in row nodes under the grid, so Bold's parent is the first row.
            XmlNode firstRow = bold.ParentNode;
            string firstRowGuid = GuidOf(firstRow);

            // Inserting Copy after Bold pushes the later cells forward, so rows hold Bold and
            // Copy, then Italic and the rest.
            Assert.NotNull(handler.InsertAfter(GuidOf(bold), handler.CreateCommandItemNode("Copy")));

            // The first row keeps its node and guid rather than being rebuilt.
            Assert.Same(firstRow, handler.SelectNodeByGuid(firstRowGuid));
            Assert.Equal("Bold Copy", firstRow.FirstChild.Attributes[AttributeName.Command].Value + " " + firstRow.LastChild.Attributes[AttributeName.Command].Value);
            Assert.Equal("Italic", firstRow.NextSibling.FirstChild.Attributes[AttributeName.Command].Value);
        }

        [Fact]
        public void MissingDescriptionsAreReportedNotThrown()
        {
            var handler = new FrameUxXmlHandler(TestEngine.WithoutWpf());
            // A null path gives false rather than an exception.
            Assert.False(handler.Load(null));
            Assert.False(handler.LoadFromAssembly(typeof(FrameUxXmlHandler).Assembly, "No.Such.frame.xml"));
            // With nothing loaded, lookups return null.
            Assert.Null(handler.SelectSingleNode(ElementName.MenuBar));
        }
    }
}
