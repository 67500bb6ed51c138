using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;
using HslAppModule;
using Talretec.Controls.Manager;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The presentation program as the tests read it: its paths, frame, panes and data sources as the
    /// framework finds them (PathManager, DlgFileMap, XmlUtil), its command table, and its classes that
    /// load here (those that derive from WPF types do not), with their members run by reflection.
    /// </summary>
    internal static class Shared
    {
        /// <summary>The program's assembly (Brief.exe).</summary>
        public static readonly Assembly Program = typeof(HslCommandParser).Assembly;

        /// <summary>The presentation program's paths, as the framework sets them for Brief.exe in the test's folder.</summary>
        public static PathManager Paths()
        {
            PathManager.ExeDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            var paths = new PathManager();
            paths.Init(null, "hoffice", "120", "HShow");
            return paths;
        }

        /// <summary>The elements of the frame's description, in document order.</summary>
        public static List<XmlElement> Frame => FrameElements.Value;

        private static readonly Lazy<List<XmlElement>> FrameElements = new Lazy<List<XmlElement>>(() =>
            Under(XmlUtil.CreateXmlNodeByFilePath(Paths().FrameUxXmlFilePath)).ToList());

        /// <summary>The description of a pane, by its file name, as the dialog file map finds it.</summary>
        public static XmlElement Pane(string file)
        {
            using (var map = new DlgFileMap(Paths()))
            {
                return (XmlElement)XmlUtil.CreateXmlNodeByFilePath(map.GetItem(file).GetFullPath());
            }
        }

        public static IEnumerable<XmlElement> Under(XmlNode root) => root.SelectNodes("descendant::*").Cast<XmlElement>();

        /// <summary>The first widget of id under root, as Find(id, true) meets it.</summary>
        public static XmlElement Find(XmlElement root, string id) => Under(root).FirstOrDefault(n => n.GetAttribute("id") == id);

        /// <summary>The data sources, by name.</summary>
        public static Dictionary<string, XmlElement> DataSources() =>
            XmlUtil.CreateXmlNodeByFilePath(Paths().DefaultAppDataSourceFilePath).ChildNodes.OfType<XmlElement>().ToDictionary(n => n.GetAttribute("name"));

        /// <summary>The captions of each data source's items, by its name.</summary>
        public static readonly Lazy<Dictionary<string, List<string>>> Sources = new Lazy<Dictionary<string, List<string>>>(() =>
            DataSources().ToDictionary(s => s.Key, s => s.Value.ChildNodes.OfType<XmlElement>().Select(d => d.GetAttribute("caption")).ToList()));

        /// <summary>The description's widgets that run the command, in its order.</summary>
        public static List<XmlElement> Widgets(IEnumerable<XmlElement> description, string command) => description.Where(n => n.GetAttribute("command") == command).ToList();

        /// <summary>The frame's widgets that run the command, in the frame's order.</summary>
        public static List<XmlElement> Widgets(string command) => Widgets(Frame, command);

        /// <summary>The items a list is bound to (its data source) or a combo holds (its Data children).</summary>
        public static List<string> Items(XmlElement widget) => widget.HasAttribute(AttributeName.DataSource)
            ? Sources.Value[widget.GetAttribute(AttributeName.DataSource)]
            : widget.ChildNodes.OfType<XmlElement>().Select(d => d.GetAttribute("caption")).ToList();

        /// <summary>The items of the frame's one widget of the command.</summary>
        public static List<string> Items(string command) => Items(Widgets(command).Single());

        /// <summary>A shortcut map's mode, as the loader reads it (Loader.ConvertShortCutMode).</summary>
        public static Talretec.Controls.ShortCutMode Mode(XmlNode map) => (Talretec.Controls.ShortCutMode)typeof(UxXmlLoader).Assembly.GetType("Talretec.Frame.Loader.Loader")
            .GetMethod("ConvertShortCutMode", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { map.Attributes[AttributeName.ShortcutMode] });

        /// <summary>The command table's action of each command (its last entry).</summary>
        public static Dictionary<string, int> Table => Actions.Value;

        private static readonly Lazy<Dictionary<string, int>> Actions = new Lazy<Dictionary<string, int>>(() => Entries.Value.ToDictionary(e => e.Key, e => e.Value.action));

        /// <summary>The command table's update flag of each command (its last entry).</summary>
        public static readonly Lazy<Dictionary<string, int>> Flags = new Lazy<Dictionary<string, int>>(() => Entries.Value.ToDictionary(e => e.Key, e => e.Value.flag));

        /// <summary>The command table (HslApp, which it fills, is WPF): each name's last call of Set in HslCommandManager's IL.</summary>
        internal static readonly Lazy<Dictionary<string, (int action, int set, string dialog, int flag)>> Entries = new Lazy<Dictionary<string, (int, int, string, int)>>(() =>
        {
            var table = new Dictionary<string, (int, int, string, int)>();
            foreach (object[] a in Arguments(Program.GetType("Hsl.HslCommandManager", true), "Set", 7))
            {
                table[(string)a[0]] = ((int)a[1], (int)a[2], (string)a[3], (int)a[4]);
            }
            return table;
        });

        /// <summary>The program's classes that load here.</summary>
        public static readonly Lazy<Type[]> Types = new Lazy<Type[]>(() =>
        {
            try { return Program.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        });

        /// <summary>The program's class of the name, made by its constructor without arguments.</summary>
        public static object NewActor(string name) => Activator.CreateInstance(Types.Value.Single(t => t.Name == name), true);

        /// <summary>The actor's own override of a method (or the one it inherits), run on the actor.</summary>
        public static T Call<T>(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    return (T)m.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// The constants the class's methods and its nested classes' hand straight to a call (a bool between or not), with the
        /// call's name, from the built assembly's IL (read unloaded: the methods hold WPF types).
        /// </summary>
        public static List<(object value, string method)> Calls(Type type)
        {
            var calls = new List<(object, string)>();
            foreach (var (md, il) in Bodies(type))
            {
                for (int i = 1; i < il.Count; i++)
                {
                    string name = Callee(md, il[i]);
                    if (name != null)
                    {
                        bool isBool = il[i - 1].op == OpCodes.Ldc_I4_0 || il[i - 1].op == OpCodes.Ldc_I4_1;
                        calls.AddRange(il.Skip(isBool ? i - 2 : i - 1).Take(isBool ? 2 : 1).Select(c => Constant(md, c)).Where(c => c != Codes).Select(c => (c, name)));
                    }
                }
            }
            return calls;
        }

        /// <summary>
        /// The constant arguments (the last count constants loaded, widened to long or not) of each call of the method
        /// by name in the class's methods, from the built assembly's IL: a converter's entries as its actor adds them.
        /// </summary>
        public static List<object[]> Arguments(Type type, string method, int count)
        {
            var calls = new List<object[]>();
            foreach (var (md, il) in Bodies(type))
            {
                for (int i = 0; i < il.Count; i++)
                {
                    if (Callee(md, il[i]) == method)
                        calls.Add(il.Take(i).Where(c => c.op != OpCodes.Conv_I8).Reverse().Take(count).Reverse().Select(c => Constant(md, c)).ToArray());
                }
            }
            return calls;
        }

        /// <summary>The name of the method an instruction calls; null for no call.</summary>
        private static string Callee(MetadataReader md, (OpCode op, long x) c)
        {
            EntityHandle h = c.op == OpCodes.Call || c.op == OpCodes.Callvirt ? MetadataTokens.EntityHandle((int)c.x) : default(EntityHandle);
            return h.Kind == HandleKind.MethodDefinition ? md.GetString(md.GetMethodDefinition((MethodDefinitionHandle)h).Name)
                : h.Kind == HandleKind.MemberReference ? md.GetString(md.GetMemberReference((MemberReferenceHandle)h).Name) : null;
        }

        /// <summary>What an instruction loads: a string, an int or null; else (no constant) the op code table.</summary>
        private static object Constant(MetadataReader md, (OpCode op, long x) c) => c.op == OpCodes.Ldstr ? md.GetUserString(MetadataTokens.UserStringHandle((int)c.x & 0xFFFFFF))
            : c.op == OpCodes.Ldc_I4 || c.op == OpCodes.Ldc_I4_S ? (int)c.x : c.op.Value >= 0x15 && c.op.Value <= 0x1E ? c.op.Value - 0x16 : c.op == OpCodes.Ldnull ? null : (object)Codes;

        private static readonly Dictionary<int, OpCode> Codes = typeof(OpCodes).GetFields().Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => (int)(ushort)o.Value);

        /// <summary>The instructions but nops (op code, operand) of each method of the class and its nested classes, read unloaded.</summary>
        private static IEnumerable<(MetadataReader, List<(OpCode op, long x)>)> Bodies(Type type)
        {
            using (var pe = new PEReader(File.OpenRead(type.Assembly.Location)))
            {
                MetadataReader md = pe.GetMetadataReader();
                var definition = (TypeDefinitionHandle)MetadataTokens.EntityHandle(type.MetadataToken);
                foreach (TypeDefinitionHandle t in md.TypeDefinitions.Where(t => t == definition || md.GetTypeDefinition(t).GetDeclaringType() == definition))
                {
                    foreach (MethodDefinition m in md.GetTypeDefinition(t).GetMethods().Select(md.GetMethodDefinition).Where(m => m.RelativeVirtualAddress != 0))
                    {
                        BlobReader il = pe.GetMethodBody(m.RelativeVirtualAddress).GetILReader();
                        var code = new List<(OpCode, long)>();
                        while (il.RemainingBytes > 0)
                        {
                            int value = il.ReadByte();
                            OpCode op = Codes[value == 0xFE ? 0xFE00 | il.ReadByte() : value];
                            OperandType kind = op.OperandType;
                            long x = kind == OperandType.InlineNone ? 0 : kind == OperandType.ShortInlineBrTarget || kind == OperandType.ShortInlineI || kind == OperandType.ShortInlineVar ? il.ReadSByte()
                                : kind == OperandType.InlineVar ? il.ReadInt16() : kind == OperandType.InlineI8 || kind == OperandType.InlineR ? il.ReadInt64() : il.ReadInt32();
                            il.Offset += kind == OperandType.InlineSwitch ? 4 * (int)x : 0;
                            if (op != OpCodes.Nop)
                                code.Add((op, x));
                        }
                        yield return (md, code);
                    }
                }
            }
        }

        /// <summary>The parameter type a list actor asks the engine for its item's set with (HslSelectEditableActor.OnGetParameterSet).</summary>
        public static ParameterType ParameterTypeOf(object actor) =>
            (ParameterType)actor.GetType().GetProperty("ParameterType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(actor);
    }

    /// <summary>A new presentation in a frame of the engine's, for each test of the class.</summary>
    public abstract class NewPresentation : IDisposable
    {
        protected readonly HslFrameProxy proxy = HslAppProxy.GetInstance().CreateNewFrame();

        protected NewPresentation()
        {
            proxy.NewDocument();
        }

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(proxy);
        }

        /// <summary>Runs the action with the set, then reads the set it keeps back, as its dialog defaults would.</summary>
        protected TalretecParameterSet RunAndKeep(int actionId, TalretecParameterSet set)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                Assert.True(action.Execute(set));
            }
            var kept = new TalretecParameterSet(set.GetSetID());
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), actionId))
            {
                Assert.True(action.GetDefault(kept));
            }
            return kept;
        }
    }

    /// <summary>
    /// The program's frame side as the engine sees it (IHslFrameSiteCli), whatever members the interface
    /// has: every call is recorded; one that asks yes or no gets the answer given, any other value its default.
    /// </summary>
    internal sealed class RecordingSite : RealProxy
    {
        private readonly bool answer;

        public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();

        public RecordingSite(bool answer) : base(typeof(IHslFrameSiteCli))
        {
            this.answer = answer;
        }

        public IHslFrameSiteCli Site => (IHslFrameSiteCli)GetTransparentProxy();

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            Calls.Add(call);
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object value = type == typeof(bool) ? answer : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>The calls as written: member(arguments).</summary>
        public List<string> Said => Calls.Select(c => c.MethodName + "(" + string.Join(", ", c.InArgs) + ")").ToList();

        /// <summary>The arguments of the last call of the member.</summary>
        public object[] Last(string member) => Calls.Last(c => c.MethodName == member).Args;
    }

    /// <summary>
    /// The program's side as the engine sees it (IHslAppSiteCli, IHslFrameSiteCli): the frame made on
    /// request is the one given; the window records the layouts, show windows and closes.
    /// </summary>
    internal class Window : IHslAppSiteCli, IHslFrameSiteCli
    {
        public HslFrameProxy Frame;
        public int Frames, Layout, ShowsOpen;
        public bool IsDestroyed;
        public virtual HslFrameProxy CreateFrame(bool isShow, bool isNewDoc) { Frames++; return Frame; }
        public void ShowWindow(bool isShow) { }
        public void Activate() { }
        public bool InitLayout(int layoutType, bool isAttach) { return true; }
        public void SetActiveLayout(int layoutType, bool isRTLView) { Layout = layoutType; }
        public void UpdateToolboxObjectTab(int type, int showTabs, bool isSelect) { }
        public void CreatePresentator(bool isRTLView) { }
        public void DestroyPresentator() { }
        public IntPtr ShowPresenterFrame(int left, int top, int right, int bottom) { return IntPtr.Zero; }
        public void CreateWebShowFrame(int showMode, int left, int top, int right, int bottom) { ShowsOpen++; }
        public void DestroyWebShowFrame() { ShowsOpen = 0; }
        public void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, bool isRTLView) { }
        public void DestroyRecordShowFrame() { }
        public bool ProcessShortCut(int mode, int nChar, int scanCode) { return false; }
        public void ToggleShowHideNoteTextView() { }
        public bool ShowRehearsalToolbar(bool isShow, bool isRehearsal) { return false; }
        public bool StartTimer(int timerKey, int period) { return false; }
        public void StopTimer(int timerKey) { }
        public void Destroy() { IsDestroyed = true; }
    }
}
