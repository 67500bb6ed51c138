using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Hword.Actor;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The word processor's engine as the tests reach it: documents in frames of their own, the command
    /// table's entries, the defaults of their actions and their actors' converters, and the project's folder.
    /// </summary>
    internal static class Shared
    {
        /// <summary>The project's root folder, from the calling test's file.</summary>
        public static string Root([CallerFilePath] string path = null)
        {
            return Path.Combine(Path.GetDirectoryName(path), "..", "..");
        }

        /// <summary>The command as the command table configures it.</summary>
        public static HwordCommand Configured(string name)
        {
            HwordCommand command = HwordCommand.Create(name);
            HwordCommandManager.Configure(command);
            return command;
        }

        /// <summary>A frame on a document the engine makes for the path (the letter template unless another is given).</summary>
        public static HwordFrameProxy Document(string path = "letter.hwdt")
        {
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy(path));
            return frame;
        }

        /// <summary>A frame on the file, opened as the program opens it.</summary>
        public static HwordFrameProxy Open(string path, int attributes = 0)
        {
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordAppProxy(null, null, null, null, null, null).OpenDocument(path, 0, attributes));
            return frame;
        }

        /// <summary>The set the command's action holds on the frame's document.</summary>
        public static TalretecParameterSet Defaults(HwordFrameProxy frame, HwordCommand command)
        {
            TalretecParameterSet set = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(set));
            return set;
        }

        public static TalretecParameterSet Defaults(HwordFrameProxy frame, string name) => Defaults(frame, Configured(name));

        /// <summary>The converter the actor's OnCreateParameterSetConverter gives for its command's set.</summary>
        public static IParameterSetConverter Converter(string actorName, string command)
        {
            Type type = typeof(HwordApp).Assembly.GetType(actorName, true);
            object actor = Activator.CreateInstance(type, true);
            typeof(HwordActor).GetProperty("SetId", Any).SetValue(actor, Configured(command).ParameterSetId);
            return (IParameterSetConverter)type.GetMethod("OnCreateParameterSetConverter", Any).Invoke(actor, null);
        }

        public const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The frame's description, as PathManager finds it beside the exe.</summary>
        public static XElement Frame => FrameLayoutTests.Load(FrameLayoutTests.Paths.Value.FrameUxXmlFilePath);

        /// <summary>A description in a folder beside the frame's: a pane (View) or a dialog (Dlg).</summary>
        public static XElement Beside(string folder, string file) =>
            FrameLayoutTests.Load(Path.Combine(Path.GetDirectoryName(FrameLayoutTests.Paths.Value.FrameUxXmlFilePath.Replace('\\', Path.DirectorySeparatorChar)), folder, file));

        /// <summary>The object pane's description.</summary>
        public static XElement Pane => Beside("View", "hword_ws_object_property.xml");

        /// <summary>The data sources, by name.</summary>
        public static readonly Lazy<Dictionary<string, XElement>> Sources = new Lazy<Dictionary<string, XElement>>(() =>
            FrameLayoutTests.Load(FrameLayoutTests.Paths.Value.DefaultAppDataSourceFilePath).Elements().ToDictionary(e => (string)e.Attribute("name")));

        /// <summary>The widgets under root that run the command (of the id, when one is given).</summary>
        public static IEnumerable<XElement> Widgets(XElement root, string command, string id = null) =>
            root.Descendants().Where(e => (string)e.Attribute("command") == command && (id == null || (string)e.Attribute("id") == id));

        /// <summary>A widget's item captions, as ComboLoader and ListLoader take them: its data source's, else its own Data children.</summary>
        public static List<string> Items(XElement widget)
        {
            string source = (string)widget.Attribute("dataSource");
            IEnumerable<XElement> data = source == null ? widget.Elements() : Sources.Value[source].Elements();
            return data.Where(e => e.Name.LocalName == "Data").Select(e => (string)e.Attribute("caption")).ToList();
        }

        /// <summary>The object's method of the name and number of arguments (its own or the nearest base's), run.</summary>
        public static T Call<T>(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                MethodInfo found = type.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (found != null)
                {
                    return (T)found.Invoke(target, args);
                }
            }
        }

        /// <summary>The list ids and groups a shape list actor maps (its CreateShapeMap).</summary>
        public static Dictionary<string, int> ShapeMap(object actor)
        {
            Call<object>(actor, "CreateShapeMap");
            return (Dictionary<string, int>)actor.GetType().GetField("shapeMap", Any).GetValue(actor);
        }

        /// <summary>
        /// The actor joined to its command as HwordActor.OnInit joins it: the table's action and set (the action's set where
        /// the table names none).
        /// </summary>
        public static T Joined<T>(T actor, string command, HwordFrameProxy document) where T : HwordActor
        {
            HwordCommand configured = Configured(command);
            typeof(HwordActor).GetProperty("ActionId", Any).SetValue(actor, configured.ActionId);
            int set = configured.ParameterSetId > 0 ? configured.ParameterSetId : document.CreateAction(configured.ActionId).GetSetId();
            typeof(HwordActor).GetProperty("SetId", Any).SetValue(actor, set);
            return actor;
        }

        /// <summary>Runs the action with the set on the document (none: only reads) and gives back what the document keeps for it.</summary>
        public static TalretecParameterSet Kept(HwordFrameProxy document, int action, TalretecParameterSet set = null)
        {
            Assert.True(set == null || document.ExecuteAction(action, set));
            TalretecParameterSet kept = new TalretecParameterSet(document.CreateAction(action).GetSetId());
            Assert.True(document.CreateAction(action).GetDefault(kept));
            return kept;
        }
    }

    /// <summary>A folder of its own in the temp folder for each test of the class, deleted with what it holds.</summary>
    public abstract class InTempFolder : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected InTempFolder()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
