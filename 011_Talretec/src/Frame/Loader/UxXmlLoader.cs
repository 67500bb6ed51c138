/*
 * Turns UxXml markup into frame objects: commands, data sources, context menus, smart tags,
 * shortcut maps, dialogs and the frame window itself. Each layered Load method collects
 * XmlDocuments in a fixed order, taking each from a file on disk or, failing that, from an
 * embedded resource in a lazily loaded assembly, and then walks them last to first so that the
 * first copy of a key it meets is kept. Elements become views through LoadView, which looks up a
 * loader by element name in the ViewLoaders table. Every helper loader is built on first use from
 * the FrameEngine given to the constructor. Dispose releases those cached references and disposes
 * the dialog file map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// One instance holds every cache that the loading work shares: the loaded assemblies, the
    /// helper loaders, the element-name tables, the reader settings and the dialog file map. It
    /// also serves as the IUxXmlLoaderSite that other code calls back into.
    /// </summary>
    public sealed class UxXmlLoader : IUxXmlLoaderSite, IDisposable
    {
        /// <summary>
        /// Tells Register which name list, panels or widgets, a newly registered element name
        /// joins, so that IsPanel and IsWidget report it afterwards.
        /// </summary>
        public enum NodeType
        {
            Panel,
            Widget
        }

        #region Field

#pragma warning disable CS0436 // 형식이 액세스 가능한 항목과 충돌하므로 'UxXmlLoader.NodeType' 형식을 가져옵니다.
        /// <summary>
        /// Caches of the assemblies that embedded UxXml resources are read from. They stay null
        /// until the matching property first finds something to load.
        /// </summary>
        private Assembly executingAssembly = null;
        private Assembly commonUxXmlAssembly = null;
        private Assembly appUxXmlAssembly = null;

        /// <summary>
        /// Helper loaders for each kind of markup. The properties below create them on first
        /// access, each bound to FrameEngine.
        /// </summary>
        private DataSourceLoader dataSourceLoader;
        private CommandLoader commandLoader;
        private CommandGroupLoader commandGroupLoader;
        private CommandPropertyLoader commandPropertyLoader;
        private ShortCutLoader shortCutLoader;
        private ShortCutMapLoader shortCutMapLoader;
        /// <summary>
        /// Maps an element name to the loader that builds its view. LoadView, Register and
        /// RegisterWorkspaceItemFactory all go through this table.
        /// </summary>
        private Dictionary<string, ViewLoader> viewLoaders;

        /// <summary>
        /// Classification lists behind IsPanel and IsWidget. They are kept apart from viewLoaders,
        /// so a name can be classed without having a loader, and the reverse.
        /// </summary>
        private List<string> panelNames;
        private List<string> widgetNames;

        /// <summary>
        /// Owned by this instance and disposed in Dispose, unlike the other cached fields, which
        /// are only set to null.
        /// </summary>
        private DlgFileMap dlgFileMap = null;
        /// <summary>
        /// One settings object, built once and shared by every XmlReader this class creates.
        /// </summary>
        private XmlReaderSettings settings = null;

        /// <summary>
        /// Set by the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool disposed = false;

#pragma warning restore CS0436 // 형식이 액세스 가능한 항목과 충돌하므로 'UxXmlLoader.NodeType' 형식을 가져옵니다.
        
        #endregion Field

        #region Property

        #region SubClass Attributes

        /// <summary>
        /// The assembly that contains this class. The single-argument GetXmlDocFromAssembly reads
        /// resources from it.
        /// </summary>
        private Assembly ExecutingAssembly
        {
            get
            {
                if (executingAssembly == null)
                {
                    executingAssembly = Assembly.GetExecutingAssembly();
                }
                return executingAssembly;
            }
        }

        /// <summary>
        ///     CommonUxXml.dll Assembly
        /// </summary>
        private Assembly CommonUxXmlAssembly
        {
            get
            {
                // The file check runs on every access while the cache is null, so a DLL that
                // appears later is still picked up. While it is missing the property returns null,
                // and GetXmlDocFromAssembly turns that null into a null document.
                if (commonUxXmlAssembly == null &&
                    File.Exists(PathManager.CommonUxXmlAssemblyPath))
                {
                    commonUxXmlAssembly = Assembly.LoadFile(PathManager.CommonUxXmlAssemblyPath);
                }
                return commonUxXmlAssembly;
            }
        }

        /// <summary>
        ///     App.UxXml.dll Assembly
        /// </summary>
        private Assembly AppUxXmlAssembly
        {
            get
            {
                // Same lazy scheme as CommonUxXmlAssembly, for the application's UxXml DLL. Most
                // fallbacks for app-level and shortcut documents read from here.
                if (appUxXmlAssembly == null &&
                    File.Exists(PathManager.AppUxXmlAssemblyPath))
                {
                    appUxXmlAssembly = Assembly.LoadFile(PathManager.AppUxXmlAssemblyPath);
                }
                return appUxXmlAssembly;
            }
        }

        #endregion SubClass Attributes

        #region Dependency Injection

        /// <summary>
        /// Assigned once in the constructor. Every helper loader and path lookup reaches the engine
        /// through it, so none of the lazy properties may be read before construction finishes.
        /// </summary>
        private FrameEngine FrameEngine { get; set; }

        #endregion Dependency Injection

        #region SubClass

        /// <summary>
        /// The first access creates the loader with the current FrameEngine, and later accesses
        /// return that same instance. The next five properties follow the same pattern.
        /// </summary>
        private DataSourceLoader DataSourceLoader
        {
            get
            {
                if (dataSourceLoader == null)
                {
                    dataSourceLoader = new DataSourceLoader(FrameEngine);
                }
                return dataSourceLoader;
            }
        }

        private CommandLoader CommandLoader
        {
            get
            {
                if (commandLoader == null)
                {
                    commandLoader = new CommandLoader(FrameEngine);
                }
                return commandLoader;
            }
        }

        private CommandGroupLoader CommandGroupLoader
        {
            get
            {
                if (commandGroupLoader == null)
                {
                    commandGroupLoader = new CommandGroupLoader(FrameEngine);
                }
                return commandGroupLoader;
            }
        }

        private CommandPropertyLoader CommandPropertyLoader
        {
            get
            {
                if (commandPropertyLoader == null)
                {
                    commandPropertyLoader = new CommandPropertyLoader(FrameEngine);
                }
                return commandPropertyLoader;
            }
        }

        private ShortCutLoader ShortCutLoader
        {
            get
            {
                if (shortCutLoader == null)
                {
                    shortCutLoader = new ShortCutLoader(FrameEngine);
                }
                return shortCutLoader;
            }
        }

        private ShortCutMapLoader ShortCutMapLoader
        {
            get
            {
                if (shortCutMapLoader == null)
                {
                    shortCutMapLoader = new ShortCutMapLoader(FrameEngine);
                }
                return shortCutMapLoader;
            }
        }

        /// <summary>
        /// Built in full on the first access. Dictionary.Add throws ArgumentException on a
        /// duplicate key, so two ElementName constants that resolved to the same string would make
        /// this getter fail.
        /// </summary>
        private Dictionary<string, ViewLoader> ViewLoaders
        {
            get
            {
                if (viewLoaders == null)
                {
                    viewLoaders = new Dictionary<string, ViewLoader>();

                    viewLoaders.Add(ElementName.Frame, new FrameLoader(FrameEngine));
                    viewLoaders.Add(ElementName.MenuBar, new MenuBarLoader(FrameEngine));
                    
                    viewLoaders.Add(ElementName.TitleBar, new TitleBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBoxes, new ToolBoxesLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBox, new ToolBoxLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBars, new ToolBarsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ToolBar, new ToolBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.StatusBars, new StatusBarsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.StatusBar, new StatusBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Workspace, new WorkspaceLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WorkspaceItem, new WorkspaceItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Dialog, new DialogLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ContextMenu, new ContextMenuLoader(FrameEngine));
                    viewLoaders.Add(ElementName.SmartTag, new SmartTagLoader(FrameEngine));
                    viewLoaders.Add(ElementName.FloatingToolBar, new FloatingToolBarLoader(FrameEngine));
                    // The StartPage element is served by LauncherLoader, so StartPage markup is
                    // built by that loader.
                    viewLoaders.Add(ElementName.StartPage, new LauncherLoader(FrameEngine));

                    ///
                    /// Panels 
                    /// [v2013/v2016]
                    ///
                    viewLoaders.Add(ElementName.Linear, new LinearLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Grid, new GridLoader(FrameEngine));

                    // A single ScrollLoader instance is created here and stored under VertScroll.
                    ViewLoader scrollLoader = new ScrollLoader(FrameEngine);
                    viewLoaders.Add(ElementName.VertScroll, scrollLoader);
                    viewLoaders.Add(ElementName.TabPanel, new TabPanelLoader(FrameEngine));
                    viewLoaders.Add(ElementName.AppInfoList, new AppInfoListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.AttrGrid, new AttributeGridLoader(FrameEngine));
                    viewLoaders.Add(ElementName.CommandItem, new CommandItemLoader(FrameEngine));

                    ///
                    /// Widgets
                    /// [v2013/v2016]
                    ///
                    viewLoaders.Add(ElementName.Border, new BorderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Button, new ButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RepeatButton, new RepeatButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ColorButton, new ColorButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RightCaptionButton, new RightCaptionButtonLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DialogButton, new DialogButtonLoader(FrameEngine));

                    viewLoaders.Add(ElementName.Check, new CheckLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Combo, new ComboLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DataGrid, new DataGridLoader(FrameEngine));
                    viewLoaders.Add(ElementName.DatePicker, new DatePickerLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Separator, new SeparatorLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Spin, new SpinLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Progress, new ProgressLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Radio, new RadioLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RichEdit, new RichEditLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Script, new ScriptLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RowCol, new RowColLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Tab, new TabLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TabItem, new TabItemLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Slider, new SliderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.GradationSlider, new GradationSliderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.GridSplitter, new GridSplitterLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ColorPicker, new ColorPickerLoader(FrameEngine));

                    viewLoaders.Add(ElementName.Edit, new EditLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Label, new LabelLoader(FrameEngine));
                    viewLoaders.Add(ElementName.List, new ListLoader(FrameEngine));
                    // List, VertList and HorizList each get their own ListLoader instance and do
                    // not share one.
                    viewLoaders.Add(ElementName.VertList, new ListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HorizList, new ListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Hyperlink, new HyperlinkLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ListView, new ListViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Symbol, new SymbolLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Expander, new ExpanderLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Zone, new ZoneLoader(FrameEngine));

                    viewLoaders.Add(ElementName.ToolBarList, new ToolBarListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Gallery, new ToolBoxGalleryLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WorkspaceList, new WorkspaceListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.RecentFileList, new RecentFileListLoader(FrameEngine));

                    viewLoaders.Add(ElementName.GroupBox, new GroupBoxLoader(FrameEngine));

                    viewLoaders.Add(ElementName.TreeView, new TreeViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ObjectView, new ObjectTreeViewLoader(FrameEngine));
                    viewLoaders.Add(ElementName.TreeViewItem, new TreeViewItemLoader(FrameEngine));

                    viewLoaders.Add(ElementName.WindowList, new WindowListLoader(FrameEngine));
                    viewLoaders.Add(ElementName.SpinCombo, new SpinComboLoader(FrameEngine));
                    viewLoaders.Add(ElementName.ScrollBar, new ScrollBarLoader(FrameEngine));
                    viewLoaders.Add(ElementName.UndoRedo, new UndoRedoLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Bookmark, new BookmarkLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HorizSymbol, new HorizSymbolLoader(FrameEngine));
                    viewLoaders.Add(ElementName.Dic, new TextLabelsLoader(FrameEngine));
                    viewLoaders.Add(ElementName.HwndWidget, new HwndHostWidgetLoader(FrameEngine));
                    viewLoaders.Add(ElementName.WebBrowser, new WebBrowserCtrlLoader(FrameEngine));
                    viewLoaders.Add(ElementName.CustomControlHost, new CustomControlHostLoader(FrameEngine));

                    // CostomClient donate bui 미사용 중, 에러 방지 대책.
                    viewLoaders.Add(ElementName.AddinMenus, new ButtonLoader(FrameEngine));
                }

                return viewLoaders;
            }
        }

        /// <summary>
        /// Built once. Row appears here even though the loader table above has no Row entry, so
        /// IsPanel can be true for a node that LoadView cannot build.
        /// </summary>
        private List<string> PanelNames
        {
            get
            {
                if (panelNames == null)
                {
                    panelNames = new List<string>();

                    panelNames.Add(ElementName.Linear);
                    panelNames.Add(ElementName.Grid);
                    panelNames.Add(ElementName.Row);

                    panelNames.Add(ElementName.VertScroll);
                    panelNames.Add(ElementName.TabPanel);
                }

                return panelNames;
            }
        }

        /// <summary>
        /// Built once. Names added later through Register with NodeType.Widget are appended to this
        /// same list.
        /// </summary>
        private List<string> WidgetNames
        {
            get
            {
                if (widgetNames == null)
                {
                    widgetNames = new List<string>();

                    widgetNames.Add(ElementName.AppInfoList);
                    widgetNames.Add(ElementName.AttrGrid);
                    widgetNames.Add(ElementName.Border);
                    widgetNames.Add(ElementName.Button);
                    widgetNames.Add(ElementName.RepeatButton);
                    widgetNames.Add(ElementName.DialogButton);
                    widgetNames.Add(ElementName.ColorButton);
                    widgetNames.Add(ElementName.RightCaptionButton);
                    widgetNames.Add(ElementName.Check);
                    widgetNames.Add(ElementName.DataGrid);
                    widgetNames.Add(ElementName.DatePicker);
                    widgetNames.Add(ElementName.Radio);
                    widgetNames.Add(ElementName.Label);
                    widgetNames.Add(ElementName.Separator);
                    widgetNames.Add(ElementName.Progress);
                    widgetNames.Add(ElementName.Slider);
                    widgetNames.Add(ElementName.Spin);
                    widgetNames.Add(ElementName.Edit);
                    widgetNames.Add(ElementName.RowCol);
                    widgetNames.Add(ElementName.GradationSlider);
                    widgetNames.Add(ElementName.GridSplitter);
                    widgetNames.Add(ElementName.Tab);
                    widgetNames.Add(ElementName.TabItem);
                    widgetNames.Add(ElementName.GroupBox);
                    widgetNames.Add(ElementName.Expander);
                    widgetNames.Add(ElementName.Zone);

                    widgetNames.Add(ElementName.ColorPicker);
                    widgetNames.Add(ElementName.Combo);
                    widgetNames.Add(ElementName.List);
                    widgetNames.Add(ElementName.VertList);
                    widgetNames.Add(ElementName.HorizList);
                    widgetNames.Add(ElementName.Hyperlink);
                    widgetNames.Add(ElementName.RecentFileList);
                    widgetNames.Add(ElementName.RichEdit);
                    widgetNames.Add(ElementName.Script);

                    widgetNames.Add(ElementName.TreeView);
                    widgetNames.Add(ElementName.ObjectView);
                    widgetNames.Add(ElementName.TreeViewItem);

                    widgetNames.Add(ElementName.ListView);
                    widgetNames.Add(ElementName.SpinCombo);
                    widgetNames.Add(ElementName.ScrollBar);
                    widgetNames.Add(ElementName.Gallery);
                    widgetNames.Add(ElementName.ToolBarList);
                    widgetNames.Add(ElementName.UndoRedo);
                    widgetNames.Add(ElementName.WorkspaceList);
                    widgetNames.Add(ElementName.WindowList);
                    widgetNames.Add(ElementName.Bookmark);
                    widgetNames.Add(ElementName.HorizSymbol);
                    widgetNames.Add(ElementName.Dic);
                    widgetNames.Add(ElementName.HwndWidget);
                    widgetNames.Add(ElementName.WebBrowser);
                    widgetNames.Add(ElementName.Symbol);
                    widgetNames.Add(ElementName.CustomControlHost);
                }

                return widgetNames;
            }
        }

        /// <summary>
        /// Reads through FrameEngine on every access, so it always reflects the engine's current
        /// FrameManager.
        /// </summary>
        private FrameManager FrameManager
        {
            get { return FrameEngine.FrameManager; }
        }

        /// <summary>
        /// Every file path, resource name and the active layout name (UxXmlName) used by the Load
        /// methods comes from this object.
        /// </summary>
        private PathManager PathManager
        {
            get { return FrameEngine.ControlEngine.PathManager; }
        }

        /// <summary>
        /// Created in the constructor and set to null by Dispose, so it is non-null only between
        /// those two points.
        /// </summary>
        public LazyViewLoader LazyViewLoader { get; private set; }

        public ThicknessConverter ThicknessConverter { get; private set; }

        public KeyConverter KeyConverter { get; private set; }

        /// <summary>
        /// Built on first access from the engine's PathManager. LoadDialog resolves a dialog's
        /// UxXmlPath through it.
        /// </summary>
        internal DlgFileMap DlgFileMap
        {
            get
            {
                if (dlgFileMap == null)
                {
                    dlgFileMap = new DlgFileMap(FrameEngine.ControlEngine.PathManager);
                }
                return dlgFileMap;
            }
            private set { dlgFileMap = value; }
        }

        /// <summary>
        /// CheckCharacters is false, so characters outside XML's allowed set do not make parsing
        /// throw. Comments and insignificant whitespace are dropped, so the ChildNodes loops below
        /// mostly see element nodes.
        /// </summary>
        private XmlReaderSettings ReaderSettings
        {
            get
            {
                if (settings == null)
                {
                    settings = new XmlReaderSettings();
                    settings.CheckCharacters = false;
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                }
                return settings;
            }
        }

        #endregion SubClass

        #endregion Property

        #region Methord

        /// <summary>
        /// Releases the resources used by the <see cref="UxXmlLoader"/>.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup path with disposing set to true.
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A repeated call returns here and does nothing more.
            if (disposed)
                return;

            if (disposing)
            {
                // This only clears references. The lazy getters above would build fresh instances
                // if they were read again after Dispose.
                widgetNames = null;
                panelNames = null;
                viewLoaders = null;
                shortCutMapLoader = null;
                shortCutLoader = null;
                dataSourceLoader = null;
                commandPropertyLoader = null;
                commandGroupLoader = null;

                LazyViewLoader = null;
                ThicknessConverter = null;
                KeyConverter = null;

                executingAssembly = null;
                settings = null;
                commonUxXmlAssembly = null;
                appUxXmlAssembly = null;

                // The dialog file map is the only member whose own Dispose is called here.
                if (dlgFileMap != null)
                {
                    dlgFileMap.Dispose();
                    dlgFileMap = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Talretec.Frame.Loader.UxXmlLoader를 초기화 합니다.
        /// </summary>
        public UxXmlLoader(FrameEngine frameEngine)
        {
            // FrameEngine must be assigned first, because LazyViewLoader is built from it on the
            // next line.
            FrameEngine = frameEngine;
            LazyViewLoader = new LazyViewLoader(FrameEngine);
            ThicknessConverter = new ThicknessConverter();
            KeyConverter = new KeyConverter();
        }

        /// <param name="filePath">UxXml file의 full path</param>
        public XmlDocument GetXmlDoc(string filePath)
        {
            // Callers check File.Exists before calling this. The reader is closed once the
            // document is loaded, so the file is not left open. The null return is reached only if
            // Create gives back no reader.
            XmlReader reader = XmlReader.Create(filePath, ReaderSettings);
            if (reader != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                reader.Close();
                return doc;
            }
            return null;
        }

        public XmlDocument GetXmlDocFromAssembly(string resourceName)
        {
            XmlDocument doc = null;
            // GetManifestResourceStream returns null when the assembly has no resource with this
            // name, and then this method returns null.
            Stream stream = ExecutingAssembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                XmlReader reader = XmlReader.Create(stream, ReaderSettings);
                if (reader != null)
                {
                    doc = new XmlDocument();
                    doc.Load(reader);
                }
                stream.Close();
            }
            return doc;
        }

        public XmlDocument GetXmlDocFromAssembly(string resourceName, Assembly sourceAssembly)
        {
            // A null assembly covers the case where the UxXml DLL file does not exist, so callers
            // get a null document instead of an exception.
            if (sourceAssembly == null)
                return null;

            XmlDocument doc = null;
            Stream stream = sourceAssembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                XmlReader reader = XmlReader.Create(stream, ReaderSettings);
                if (reader != null)
                {
                    doc = new XmlDocument();
                    doc.Load(reader);
                }
                stream.Close();
            }
            return doc;
        }

        /// <summary>
        /// The documents are collected in this order: default common, default app, then layout
        /// common and layout app. Walking them from the last to the first keeps the first copy of
        /// each name, so a later document overrides an earlier one. Example: "Save" is defined in
        /// both the default common file and the layout app file. With four documents, index 3
        /// (layout app) is read first and its "Save" is kept; the default copy at index 0 is then
        /// skipped.
        /// </summary>
        public Dictionary<string, Command> LoadDelayCommands()
        {
            Dictionary<string, Command> commands = new Dictionary<string, Command>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonDelayCommand.uxml
            if (File.Exists(PathManager.DefaultCommonDelayCommandFilePath))
            {
                // The resource fallback can add a null entry to the list. The loop below skips
                // null entries, so a missing source is treated as empty.
                docs.Add(GetXmlDoc(PathManager.DefaultCommonDelayCommandFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDelayCommandResourceName, CommonUxXmlAssembly));
            }

            // Load AppDelayCommand.uxml
            if (File.Exists(PathManager.DefaultAppDelayCommandFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppDelayCommandFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDelayCommandResourceName, AppUxXmlAssembly));
            }

            // The layout-specific pair is read only when the active layout name differs from the
            // default one. Otherwise the list has just the two default documents.
            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load CommonDelayCommand.uxml
                if (File.Exists(PathManager.CommonDelayCommandFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonDelayCommandFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonDelayCommandResourceName, CommonUxXmlAssembly));
                }

                // Load AppDelayCommand.uxml
                if (File.Exists(PathManager.AppDelayCommandFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppDelayCommandFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppDelayCommandResourceName, AppUxXmlAssembly));
                }
            }

            // Runs i from Count down to 1, reading index i-1, so the most specific document is
            // processed first.
            for (int i = docs.Count; 0 < i; i--)
            {
                XmlDocument doc = docs[i - 1];
                if (doc != null)
                {
                    XmlElement docEle = doc.DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        // A node for which LoadName returns null contributes nothing.
                        key = CommandLoader.LoadName(node);
                        if (key != null)
                        {
                            // An earlier, more specific document already supplied this name.
                            // Skipping it here keeps that entry and prevents Dictionary.Add from
                            // throwing on the duplicate.
                            if (!commands.ContainsKey(key))
                            {
                                Command command = CommandLoader.Load(node, key);
                                if (command != null)
                                {
                                    // The entry is stored under the command's own Name, not under
                                    // key.
                                    commands.Add(command.Name, command);
                                }
                            }
                        }
                    }
                }
            }

            return commands;
        }
        /// <summary>
        /// Uses the same four-document layering and last-to-first override as LoadDelayCommands,
        /// this time for the regular command files.
        /// </summary>
        public Dictionary<string, Command> LoadCommands()
        {
            Dictionary<string, Command> commands = new Dictionary<string, Command>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonCommand.uxml
            if (File.Exists(PathManager.DefaultCommonCommandFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultCommonCommandFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonCommandResourceName, CommonUxXmlAssembly));
            }

            // Load AppCommand.uxml
            if (File.Exists(PathManager.DefaultAppCommandFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppCommandFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppCommandResourceName, AppUxXmlAssembly));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load CommonCommand.uxml
                if (File.Exists(PathManager.CommonCommandFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonCommandFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonCommandResourceName, CommonUxXmlAssembly));
                }

                // Load AppCommand.uxml
                if (File.Exists(PathManager.AppCommandFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppCommandFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppCommandResourceName, AppUxXmlAssembly));
                }
            }

            // Most specific document first. Example: with only the two default documents, the app
            // document (index 1) wins over the common one (index 0).
            for (int i = docs.Count; 0 < i; i--)
            {
                XmlDocument doc = docs[i - 1];
                if (doc != null)
                {
                    XmlElement docEle = doc.DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        key = CommandLoader.LoadName(node);
                        if (key != null)
                        {
                            if (!commands.ContainsKey(key))
                            {
                                Command command = CommandLoader.Load(node, key);
                                if (command != null)
                                {
                                    commands.Add(command.Name, command);
                                }
                            }
                        }
                    }
                }
            }

            return commands;
        }

        /// <summary>
        /// Reads only the default app command-property document, from disk or from the app
        /// assembly, and never reads layout documents. Each child of the root that
        /// CommandGroupLoader turns into a group is added by name.
        /// </summary>
        public Dictionary<string, CommandGroup> LoadCommandGroups(string uxXmlName = null)
        {
            Dictionary<string, CommandGroup> cmdGroup = new Dictionary<string, CommandGroup>();

            XmlDocument doc = null;
            if (File.Exists(PathManager.DefaultAppCommandPropertyFilePath))
            {
                doc = GetXmlDoc(PathManager.DefaultAppCommandPropertyFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.DefaultAppCommandPropertyResourceName, AppUxXmlAssembly);
            }

            // Null means no source document was found. It is distinct from an empty dictionary,
            // which means the document had no groups.
            if (doc == null)
                return null;

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Unlike the layered loaders, duplicates are not checked here, so two groups with
                // the same Name make Dictionary.Add throw.
                CommandGroup group = CommandGroupLoader.Load(node);
                if (group != null)
                    cmdGroup.Add(group.Name, group);
            }

            return cmdGroup;
        }

        /// <summary>
        ///     Command에 대한 Property를 로드한다.
        /// </summary>
        /// <param name="commands"></param>
        public void LoadCommandProperty(Dictionary<string, Command> commands, string uxXmlName = null)
        {
            // Uses the same document as LoadCommandGroups. It updates commands already present in
            // the given dictionary and does not return new ones.
            XmlDocument doc = null;
            if (File.Exists(PathManager.DefaultAppCommandPropertyFilePath))
            {
                doc = GetXmlDoc(PathManager.DefaultAppCommandPropertyFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.DefaultAppCommandPropertyResourceName, AppUxXmlAssembly);
            }

            if (doc == null)
                return;

            //[2021/09/28] Cmd-DefaultStyle에 대해서 적용
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Root children are treated as containers, and each of their children is one
                // property entry handed to CommandPropertyLoader.
                if (node.ChildNodes == null)
                    continue;

                foreach (var entryNode in node.ChildNodes)
                {
                    // Enumerating XmlNodeList yields object, hence the cast back to XmlNode.
                    CommandPropertyLoader.Load(commands, entryNode as XmlNode);
                }
            }
        }

        /// <summary>
        /// Same layering as the command loaders: default common, default app, then layout common
        /// and layout app, read last to first so that later documents win.
        /// </summary>
        public IDictionary<string, DataSource> LoadDataSources()
        {
            IDictionary<string, DataSource> dataSources = new Dictionary<string, DataSource>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonDataSource.uxml
            if (File.Exists(PathManager.DefaultCommonDataSourceFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultCommonDataSourceFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDataSourceResourceName, CommonUxXmlAssembly));
            }

            // Load AppDataSource.uxml
            if (File.Exists(PathManager.DefaultAppDataSourceFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppDataSourceFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDataSourceResourceName, AppUxXmlAssembly));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load CommonDataSource.uxml
                if (File.Exists(PathManager.CommonDataSourceFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonDataSourceFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonDataSourceResourceName, CommonUxXmlAssembly));
                }

                // Load AppDataSource.uxml
                if (File.Exists(PathManager.AppDataSourceFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppDataSourceFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppDataSourceResourceName, AppUxXmlAssembly));
                }
            }

            for (int i = docs.Count; 0 < i; i--)
            {
                if (docs[i - 1] != null)
                {
                    XmlElement docEle = docs[i - 1].DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        // The key is read with CommandLoader.LoadName, and DataSourceLoader then
                        // builds the entry under that key.
                        key = CommandLoader.LoadName(node);
                        if (key != null)
                        {
                            if (!dataSources.ContainsKey(key))
                            {
                                DataSource dataSource = DataSourceLoader.Load(node, key);
                                if (dataSource != null)
                                {
                                    dataSources.Add(dataSource.Name, dataSource);
                                }
                            }
                        }
                    }
                }
            }

            return dataSources;
        }

        /// <summary>
        /// The delayed counterpart of LoadDataSources. It uses the same ordering, null skipping and
        /// first-kept rule over the delay data-source files.
        /// </summary>
        public IDictionary<string, DataSource> LoadDelayDataSources()
        {
            IDictionary<string, DataSource> dataSources = new Dictionary<string, DataSource>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonDelayDataSource.uxml
            if (File.Exists(PathManager.DefaultCommonDelayDataSourceFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultCommonDelayDataSourceFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonDelayDataSourceResourceName, CommonUxXmlAssembly));
            }

            // Load AppDelayDataSource.uxml
            if (File.Exists(PathManager.DefaultAppDelayDataSourceFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppDelayDataSourceFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppDelayDataSourceResourceName, AppUxXmlAssembly));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load commonDelayDataSource.uxml
                if (File.Exists(PathManager.CommonDelayDataSourceFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonDelayDataSourceFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonDelayDataSourceResourceName, CommonUxXmlAssembly));
                }

                // Load AppDelayDataSource.uxml
                if (File.Exists(PathManager.AppDelayDataSourceFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppDelayDataSourceFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppDelayDataSourceResourceName, AppUxXmlAssembly));
                }
            }

            // Example: the layout common delay file (index 2) is read before the default app one
            // (index 1), so its definition of a shared name is the one kept.
            for (int i = docs.Count; 0 < i; i--)
            {
                if (docs[i - 1] != null)
                {
                    XmlElement docEle = docs[i - 1].DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        key = CommandLoader.LoadName(node);
                        if (key != null)
                        {
                            if (!dataSources.ContainsKey(key))
                            {
                                DataSource dataSource = DataSourceLoader.Load(node, key);
                                if (dataSource != null)
                                {
                                    dataSources.Add(dataSource.Name, dataSource);
                                }
                            }
                        }
                    }
                }
            }

            return dataSources;
        }

        /// <summary>
        /// Context menus are layered the same way as commands. Each entry is keyed by the Id that
        /// ContextMenuLoader.LoadId reads, and is built through the general LoadView dispatch.
        /// </summary>
        public IDictionary<string, ContextMenu> LoadContextMenus()
        {
            Dictionary<string, ContextMenu> contextMenus = new Dictionary<string, ContextMenu>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonContextMenu.uxml
            if (File.Exists(PathManager.DefaultCommonContextMenuFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultCommonContextMenuFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonContextMenuResourceName, CommonUxXmlAssembly));
            }

            // Load AppContextMenu.uxml
            if (File.Exists(PathManager.DefaultAppContextMenuFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppContextMenuFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppContextMenuResourceName, AppUxXmlAssembly));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load CommonContextMenu.uxml
                if (File.Exists(PathManager.CommonContextMenuFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonContextMenuFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonContextMenuResourceName, CommonUxXmlAssembly));
                }

                // Load AppContextMenu.uxml
                if (File.Exists(PathManager.AppContextMenuFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppContextMenuFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppContextMenuResourceName, AppUxXmlAssembly));
                }
            }

            for (int i = docs.Count; 0 < i; i--)
            {
                if (docs[i - 1] != null)
                {
                    XmlElement docEle = docs[i - 1].DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        key = ContextMenuLoader.LoadId(node);
                        if (key != null)
                        {
                            if (!contextMenus.ContainsKey(key))
                            {
                                // LoadView picks the loader by element name. If the node does not
                                // build a ContextMenu, the cast gives null and the entry is
                                // skipped.
                                ContextMenu contextMenu = LoadView(node) as ContextMenu;
                                if (contextMenu != null)
                                {
                                    // The menu is stored under its own Id, the same value that was
                                    // read into key.
                                    contextMenus.Add(contextMenu.Id, contextMenu);
                                }
                            }
                        }
                    }
                }
            }

            return contextMenus;
        }

        /// <summary>
        /// Smart tags are layered like context menus, but each one is built with
        /// ContainerType.SmartTag so that its loader knows the container it sits in.
        /// </summary>
        public IDictionary<string, SmartTag> LoadSmartTags()
        {
            Dictionary<string, SmartTag> smartTags = new Dictionary<string, SmartTag>();
            List<XmlDocument> docs = new List<XmlDocument>();

            // Load CommonSmartTag.uxml
            if (File.Exists(PathManager.DefaultCommonSmartTagFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultCommonSmartTagFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultCommonSmartTagResourceName, CommonUxXmlAssembly));
            }

            // Load AppSmartTag.uxml
            if (File.Exists(PathManager.DefaultAppSmartTagFilePath))
            {
                docs.Add(GetXmlDoc(PathManager.DefaultAppSmartTagFilePath));
            }
            else
            {
                docs.Add(GetXmlDocFromAssembly(PathManager.DefaultAppSmartTagResourceName, AppUxXmlAssembly));
            }

            if (PathManager.DefaultUxXmlName != PathManager.UxXmlName)
            {
                // Load CommonSmartTag.uxml
                if (File.Exists(PathManager.CommonSmartTagFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.CommonSmartTagFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.CommonSmartTagResourceName, CommonUxXmlAssembly));
                }

                // Load AppSmartTag.uxml
                if (File.Exists(PathManager.AppSmartTagFilePath))
                {
                    docs.Add(GetXmlDoc(PathManager.AppSmartTagFilePath));
                }
                else
                {
                    docs.Add(GetXmlDocFromAssembly(PathManager.AppSmartTagResourceName, AppUxXmlAssembly));
                }
            }

            for (int i = docs.Count; 0 < i; i--)
            {
                if (docs[i - 1] != null)
                {
                    XmlElement docEle = docs[i - 1].DocumentElement;
                    
                    string key = null;
                    foreach (XmlNode node in docEle.ChildNodes)
                    {
                        key = SmartTagLoader.LoadId(node);
                        if (key != null)
                        {
                            if (!smartTags.ContainsKey(key))
                            {
                                // A node whose loader returns something other than a SmartTag
                                // produces null from the cast and is left out.
                                SmartTag smartTag = LoadView(node, ContainerType.SmartTag) as SmartTag;
                                if (smartTag != null)
                                {
                                    smartTags.Add(smartTag.Id, smartTag);
                                }
                            }
                        }
                    }
                }
            }

            return smartTags;
        }

        /// <summary>
        /// Passes straight through to the lazily created ShortCutLoader.
        /// </summary>
        public ShortCut LoadShortCut(ShortCutMode mode, XmlNode node)
        {
            return ShortCutLoader.Load(mode, node);
        }

        /// <summary>
        /// The base document comes from the first source available: the shortcut file on disk, then
        /// the layout resource in the app assembly, then the default resource in that assembly.
        /// Null is returned when none of them exists.
        /// </summary>
        public IList<ShortCutMap> LoadShortCutMaps()
        {
            XmlDocument doc = null;
            if (File.Exists(PathManager.ShortcutUxXmlFilePath))
            {
                doc = GetXmlDoc(PathManager.ShortcutUxXmlFilePath);
            }
            else
            {
                doc = GetXmlDocFromAssembly(PathManager.ShortcutUxXmlResourceName, AppUxXmlAssembly);
                if (doc == null)
                {
                    doc = GetXmlDocFromAssembly(PathManager.DefaultShortcutUxXmlResourceName, AppUxXmlAssembly);
                }
            }

            if (doc == null)
                return null;

            /// --------------------------------------------------------------------
            /// Update ShortCutMap 
            /// Application 실행시 Default 단축키를 읽어와서 한/영 전환과 관련된 단축키를 사용중인 사용자
            /// Keyboard 정보(config 폴더 하위)가 있는경우 사용중인 Keyboard 정보의 단축키를 Application의
            /// Default 단축키에 덮어씀 
            /// 
            /// AppPath/resouce/UXLib/
            ///                      App.ShortCut.uxml     <= 읽어올것
            /// AppPath/config/Capiont6.6/font/en-us/
            ///                      App.ShortCut.uxml     <= 사용중인 keyboard
            /// --------------------------------------------------------------------
            string userShortCutFilePath = PathManager.GetUserShortcutUxXmlPath(PathManager.UxXmlName);

            // A per-user shortcut file for the active layout is merged in when one exists. The
            // handler receives this same XmlDocument instance, so whatever ApplyCustomShortCut
            // changes in it is what the loop below parses.
            if (File.Exists(userShortCutFilePath))
            {
                var util = new ShortCutUxXmlHandler(FrameEngine);
                util.Doc = doc;

                var uxXml = new ShortCutUxXmlHandler(FrameEngine);
                uxXml.Load(userShortCutFilePath);

                util.ApplyCustomShortCut(uxXml);
            }

            XmlElement root = doc.DocumentElement;
            IList<ShortCutMap> shortCutMaps = new List<ShortCutMap>();
            foreach (XmlNode node in root.ChildNodes)
            {
                // Comment nodes are skipped explicitly. This still matters if the document was
                // changed in memory after parsing, because IgnoreComments applies only to the
                // reader.
                if (node.NodeType != XmlNodeType.Comment)
                {
                    // Maps that ShortCutMapLoader returns as null are dropped, so the list can be
                    // shorter than the number of child nodes.
                    ShortCutMap shortCutMap = ShortCutMapLoader.Load(node);
                    if (shortCutMap != null)
                    {
                        shortCutMaps.Add(shortCutMap);
                    }
                }
            }
            return shortCutMaps;
        }

        /// <summary>
        /// Forwards the outer XML to CommandLoader, which applies its attributes to the existing
        /// command.
        /// </summary>
        public void LoadCommandAttr(string outerXml, Command command)
        {
            CommandLoader.LoadAttr(outerXml, command);
        }

        /// <summary>
        /// Same forwarding as LoadCommandAttr, but through CommandPropertyLoader.
        /// </summary>
        public void LoadCommandPropertyAttr(string outerXml, Command command)
        {
            CommandPropertyLoader.LoadAttr(outerXml, command);
        }

        /// <summary>
        /// Hands the XML to DataSourceLoader to fill in the children of an existing data source.
        /// </summary>
        public void LoadDataSourceChildren(string xml, DataSource dataSource)
        {
            DataSourceLoader.LoadChildren(xml, dataSource);
        }

        /// <summary>
        /// Xml file 을 View로 변환 한다.
        /// </summary>
        /// <param name="fileName">Xml file Name</param>
        /// <param name="containerType">Container Type</param>
        /// <returns></returns>
        public View LoadView(string fileName, ContainerType containerType)
        {
            // A new Loader is created on each call to turn the file name into an XmlNode. When no
            // node comes back, the result is null and no view loader runs.
            Loader loader = new Loader(FrameEngine);
            XmlNode node = loader.CreateXmlNodeByFileName(fileName);
            if (node != null)
            {
                return LoadView(node, containerType);
            }
            return null;
        }

        /// <summary>
        /// XmlNode 를 View로 변환한 한다.
        /// </summary>
        /// <param name="node">View로 변환할 XmlNode</param>
        /// <param name="containerType">Container Type</param>
        /// <returns></returns>
        public View LoadView(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // A null node returns null here, so callers such as LoadDialog can pass a missing node
            // straight through.
            if (node == null)
                return null;

            ViewLoader loader = null;
            // The lookup matches node.Name exactly, including any prefix, and is case-sensitive
            // because the dictionary uses the default string comparer.
            if (ViewLoaders.TryGetValue(node.Name, out loader))
            {
                View view = loader.Load(node, containerType, args);
                // CommandItem views are returned without the event-handler check below.
                if (view != null && node.Name != ElementName.CommandItem)
                {
                    ILazyView lazy = view as ILazyView;
                    // A lazy view is checked only when it was passed in as the first extra
                    // argument, that is, when that exact lazy instance is being loaded. Otherwise
                    // the check is left until then.
                    if (lazy == null || (args.Length > 0 && args[0] == lazy))
                    {
                        FrameManager.CheckViewEventHandler(view);
                    }
                }
                return view;
            }
            else
            {
                if (node.Name == ElementName.CompatOptions)
                    return null;
            }
            // Unknown element names, CompatOptions included, yield null instead of throwing.
            return null;
        }

        /// <summary>
        /// View를 Model로 변환하여 AddIn Version에서 활용할 수 있도록 한다.
        /// </summary>
        /// <param name="frame">AddIn Version의 Frame</param>
        /// <param name="reloadWorkspace">Workspace 다시 불러오기 여부</param>
        public void LoadFrame(FrameWindow frame, bool reloadWorkspace = true)
        {
            // The frame document is taken from the first source available: the per-user frame file
            // for the active layout, the app's frame file, then the embedded frame resource.
            XmlDocument doc = null;
            string userPath = PathManager.GetUserFrameUxXmlPath(PathManager.UxXmlName);
            if (File.Exists(userPath))
                doc = GetXmlDoc(userPath);
            else if(File.Exists(PathManager.FrameUxXmlFilePath))
                doc = GetXmlDoc(PathManager.FrameUxXmlFilePath);
            else
                doc = GetXmlDocFromAssembly(PathManager.FrameUxXmlResourceName, AppUxXmlAssembly);

            // When no frame description is found for a non-default layout, the layout name is
            // reset to the default and the load is retried, so that the retry picks the default
            // paths. With the default layout already active, nothing is loaded.
            if (doc == null)
            {
                if (PathManager.UxXmlName == PathManager.DefaultUxXmlName)
                    return;
                PathManager.UxXmlName = PathManager.DefaultUxXmlName;
                // The recursion goes at most one level deep: after the reset the two names are
                // equal, so the retried call either loads a document or returns at the check
                // above.
                LoadFrame(frame, reloadWorkspace);
                return;
            }

            XmlNode node = doc.DocumentElement;
            // The frame and reloadWorkspace travel as LoadView's params arguments, so args[0] is
            // the frame window itself.
            LoadView(node, ContainerType.None, frame, reloadWorkspace);
        }

        /// <summary>
        /// The dialog's markup comes from its UxXmlPath when that is set, otherwise from
        /// DialogNode. If neither gives a node, LoadView receives null and returns at once, and
        /// Help is left unchanged.
        /// </summary>
        public void LoadDialog(Dialog dialog)
        {
            if (dialog == null)
                return;

            XmlNode viewNode = null;

            if (!string.IsNullOrEmpty(dialog.UxXmlPath))
            {
                DlgFileMap.Item item = FrameEngine.UxXmlLoader.DlgFileMap.GetItem(dialog.UxXmlPath);
                // A path that the dialog file map does not know ends the load without building
                // anything.
                if (item == null)
                    return;

                // A mapped item is read either from a stream (when IsDll is set) or from its full
                // file path.
                if (item.IsDll)
                {
                    viewNode = Talretec.Util.XmlUtil.CreateXmlNodeByStream(item.GetStream());
                }
                else
                {
                    viewNode = Talretec.Util.XmlUtil.CreateXmlNodeByFilePath(item.GetFullPath());
                }

                if (viewNode == null)
                    return;
            }
            else if (dialog.DialogNode != null)
            {
                viewNode = dialog.DialogNode;
            }

            // The dialog is passed as args[0], so its loader fills this existing instance.
            LoadView(viewNode, ContainerType.Dialog, dialog);

            // The Help attribute is copied only when the root node has one, so an earlier Help
            // value stays otherwise.
            if (viewNode != null && viewNode.Attributes[AttributeName.Help] != null)
            {
                dialog.Help = viewNode.Attributes[AttributeName.Help].Value;
            }
        }

        /// <summary>
        /// The first registration of a name wins. A name already in the table is ignored silently,
        /// so built-in loaders cannot be replaced this way.
        /// </summary>
        public void Register(NodeType type, string nodeName, ViewLoader loader)
        {
            ViewLoader checker = null;

            if (ViewLoaders == null || ViewLoaders.TryGetValue(nodeName, out checker))
                return;

            // The name goes into the panel or widget list before its loader is added, so IsPanel
            // and IsWidget agree with the table from this point on.
            if (type == NodeType.Panel)
            {
                PanelNames.Add(nodeName);
            }
            else if (type == NodeType.Widget)
            {
                WidgetNames.Add(nodeName);
            }

            ViewLoaders.Add(nodeName, loader);
        }

        /// <summary>
        /// The indexer would throw KeyNotFoundException without a WorkspaceItem entry. The table
        /// above always adds one, and Register cannot replace it.
        /// </summary>
        public void RegisterWorkspaceItemFactory(IWorkspaceItemFactory factory)
        {
            ViewLoader loader = ViewLoaders[ElementName.WorkspaceItem];

            // The factory is set on the shared loader, so every WorkspaceItem loaded after this
            // call uses it.
            if (loader is WorkspaceItemLoader)
            {
                (loader as WorkspaceItemLoader).Factory = factory;
            }
        }

        /// <summary>
        /// node must not be null. The check is a case-sensitive list lookup, and includes names
        /// added through Register.
        /// </summary>
        public bool IsPanel(XmlNode node)
        {
            return PanelNames.Contains(node.Name);
        }

        /// <summary>
        /// Same as IsPanel, against the widget list.
        /// </summary>
        public bool IsWidget(XmlNode node)
        {
            return WidgetNames.Contains(node.Name);
        }

        /// <summary>
        /// A plain name comparison. LoadView returns null for this element instead of building a
        /// view.
        /// </summary>
        public bool IsCompatOptions(XmlNode node)
        {
            return node.Name == ElementName.CompatOptions;
        }
        #endregion
    }
}
