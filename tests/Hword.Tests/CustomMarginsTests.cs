using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using HwordAppModule;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// Layout > Margin User Define (custom margins): the command names page setup's dialog, and its actor opens it
    /// on the margins tab with the page set the engine keeps (HwordDlgActor.OnPopup: the converter's ToDlgSet, then
    /// OnUpdateDlgSet; OK: ToEngineSet, then the action runs).
    /// </summary>
    public class CustomMarginsTests
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void Custom_margins_open_page_setup_on_its_margins_tab_and_OK_keeps_the_margins()
        {
            HwordCommand command = HwordCommand.Create("MarginUserDefineDlg");
            HwordCommandManager.Configure(command);
            Assert.Equal("SetupPaperDlg", command.DlgName);
            Assert.Equal(358, command.ParameterSetId);

            // SetupPaperDlg selects tab item 33 of its layout's IDC_TAB_ActivePage.
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string layout = Path.Combine(PathManager.ExeDir, "UxXml", "Drameza2016", "Hword", "Dlg", "branenix_page_setup_dlg.xml");
            XElement tabs = XDocument.Load(layout).Root.Descendants().Single(e => (string)e.Attribute("id") == "IDC_TAB_ActivePage");

            Type type = typeof(HwordApp).Assembly.GetType("Hword.Actor.Edit.MarginUserDefineDlgActor", true);
            object actor = Activator.CreateInstance(type, true);
            typeof(Hword.Actor.HwordActor).GetProperty("SetId", Instance).SetValue(actor, command.ParameterSetId);
            var converter = (IParameterSetConverter)type.GetMethod("OnCreateParameterSetConverter", Instance).Invoke(actor, null);

            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy("letter.hwdt"));
            TalretecParameterSet engine = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(engine));
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            type.GetMethod("OnUpdateDlgSet", Instance).Invoke(actor, new object[] { dlg });
            Assert.Equal("Margin", (string)tabs.Elements().ElementAt(dlg.GetInt(33)).Attribute("caption"));
            Assert.Equal(engine.GetInt(514), dlg.GetInt(0));

            // A top margin of half an inch, confirmed, is what the command opens on next.
            dlg.SetInt(0, 720);
            Assert.True(frame.ExecuteAction(command.ActionId, converter.ToEngineSet(dlg)));
            TalretecParameterSet next = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(next));
            Assert.Equal(720, converter.ToDlgSet(next).GetInt(0));
        }
    }
}
