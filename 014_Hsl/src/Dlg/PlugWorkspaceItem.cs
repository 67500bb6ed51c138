/*
 * Provides the workspace panel that finds plug-in assemblies, lists them in a tree and runs them.
 * Init must hook Initialized first. OnInitialized then finds the named child controls, creates one
 * shared HslPlugInDocMarker and loads every path recorded by PlugInEnvrironment. A type is listed
 * only if it implements IPlug, has exactly one name, version, description and certification-key
 * attribute, and its key equals certificationKey. Each listed type becomes a PlugInItem around a
 * PlugTreeNode that holds the plug-in instance. Selecting an item sets the run buttons from its
 * RunMode. Running hands the shared marker to the plug-in, and control mode hosts the plug-in's
 * user control in a new tab. Errors and messages are appended to the log viewer's text.
 */
using System;
using System.Text;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Controls.Util;
using HShow.Controls.PlugIn;
using Panel = Talretec.Controls.Panels.Panel;
using TabItem = Talretec.Controls.Widgets.TabItem;
using Button = Talretec.Controls.Widgets.Button;
using TreeView = Talretec.Controls.Widgets.TreeView;
using TreeViewItem = Talretec.Controls.Widgets.TreeViewItem;
using GroupBox = Talretec.Controls.Panels.GroupBox;
namespace Hsl.Dlg
{
    /// <summary>
    /// Shows one plug-in event handler. The handler must not be null, because the constructor
    /// subscribes to DataChanged right away and that subscription keeps this node reachable for as
    /// long as the handler lives.
    /// </summary>
    class DataTreeNode : System.Windows.Controls.TreeView
    {
        IPlugEventHandler _handler;
        public IPlugEventHandler Handler { get { return _handler; } }
        public DataTreeNode(IPlugEventHandler handler)
        {
            _handler = handler;
            _handler.DataChanged += new EventHandler(_data_DataChanged);            
        }
       
        void _data_DataChanged(object sender, EventArgs e)
        {
            
        }
    }

    /// <summary>
    /// The constructor creates the plug-in instance at once through Activator, so the type needs a
    /// public parameterless constructor. Any exception that constructor throws reaches the caller.
    /// One DataTreeNode is added for each event handler the instance reports.
    /// </summary>
    public class PlugTreeNode : System.Windows.Controls.TreeView
    {
        Type _type;
        IPlug _instance;
        public PlugTreeNode(Type type)
        {
            _type = type;
            _instance = (IPlug)Activator.CreateInstance(_type);
            IPlugEventHandler[] eventHandlers = _instance.GetEventHandler();
            if (eventHandlers != null)
            {
                foreach (IPlugEventHandler handler in eventHandlers)
                {
                    this.Items.Add(new DataTreeNode(handler));
                }
            }
        }
        /// <summary>
        /// Reads index [0] of the attribute array, so it throws if the type has no
        /// PlugInNameAttribute. Types listed through this file's loaders have exactly one.
        /// </summary>
        public string DisplayName
        {
            get { return _type.GetCustomAttributes(typeof(PlugInNameAttribute), false)[0].ToString(); }
        }
        /// <summary>
        /// Returns the string of the PlugInVersionAttribute, and it also throws if that attribute
        /// is missing.
        /// </summary>
        public string Description
        {
            get { return _type.GetCustomAttributes(typeof(PlugInVersionAttribute), false)[0].ToString(); }
        }
        /// <summary>
        /// Creates a new instance only when the field is null. Otherwise it keeps returning the one
        /// made in the constructor.
        /// </summary>
        public IPlug Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (IPlug)Activator.CreateInstance(_type);
                }
                return _instance;
            }
        }
    }

   
    /// <summary>
    /// Tree entry that pairs a PlugTreeNode with the plug-in name. LoadInstallPlugs compares that
    /// name to skip duplicates.
    /// </summary>
    public class PlugInItem : TreeViewItem
    {

        private PlugTreeNode m_Node { get; set; }
        private string m_Name { get; set; }

        
        public PlugInItem() : base(HslApp.ControlEngine)
        {
        }
        public void SetNode(PlugTreeNode node)
        {
            m_Node = node;
        }
        public PlugTreeNode GetNode()
        {
            return m_Node;
        }


        public void SetName(string name)
        {
            m_Name = name;
        }

        public string GetName()
        {
            return m_Name;
        }
    }



    /// <summary>
    /// Native GroupBox that hosts a plug-in's user control. Dispose only sets a flag, so a second
    /// call returns at once.
    /// </summary>
    public sealed class PlugInUserControlWidgetImpl : System.Windows.Controls.GroupBox, IDisposable, IEventLocker
    {
   
        bool disposed;

        public bool IsEventLock
        {
            get;
            set;
        }
        public PlugInUserControlWidgetImpl()
        {
            
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            
            disposed = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Replaces any earlier content with the new control and enables the box.
        /// </summary>
        public void SetControl(PlugUserControl control)
        {
            this.Content = control;
            this.IsEnabled = true;
        }
    }

    /// <summary>
    /// Wraps PlugInUserControlWidgetImpl as a Widget. The impl is created lazily by GetImpl, so
    /// SetControl and GetNativeImpl always work on the same instance.
    /// </summary>
    public class PlugInUserControlWidget : Widget
    {
        PlugInUserControlWidgetImpl m_Impl;

        bool disposed;

        public PlugInUserControlWidget(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// Disposes the impl only on an explicit dispose, then calls the base. The flag makes
        /// repeated calls do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        PlugInUserControlWidgetImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new PlugInUserControlWidgetImpl();
            }
            return m_Impl;
        }

        /// <summary>
        /// Always returns null, so id searches never go into the plug-in's content.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// Skips the update when the widget is not Visible or has no Updater.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Visible)
                return;

            if (Updater == null)
                return;

            Updater.Update(this, flag);
        }

        public void SetControl(PlugUserControl control)
        {
            GetImpl().SetControl(control);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

    }

    public class PlugInWS : WorkspaceItem
    {
        Button plugInLoadBtn;

        Button plugInRunBtn;

        Button plugInCustomControlRunBtn;

        TreeView plugInTreeView;

        RichEdit plugInLogViewer;


        HslPlugInDocMarker myMarker;

        Tab plugInTab;

        PlugInEnvrironment plugEnvr;

        /// <summary>
        /// Compared with each plug-in's certification-key attribute using string.Equals, which is
        /// an ordinal, case-sensitive match. At startup, types with another key are skipped
        /// silently. The load button reports them in the log.
        /// </summary>
        const string certificationKey = "{BA3A36A7-4CD8-4B8A-80BF-2BE7D77BD7F6}";

        bool disposed;
        public PlugInWS() : base(HslApp.ControlEngine)
        {
        }

        /// <summary>
        /// Must run before the Initialized event fires, or OnInitialized is never hooked. A failed
        /// registry check disables the workspace but the handler is still attached.
        /// </summary>
        public void Init()
        {
            if (Hsl.Controls.Util.PlugInUtil.CheckRegistry() == false)
                IsEnabled = false;

            Initialized += OnInitialized;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                Initialized -= OnInitialized;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        public override void Update(int flag)
        {
        }

        /// <summary>
        /// Each missing control ends the setup early, and everything after it is skipped. For
        /// example, if IDC_PlugIn_Tab is missing, myMarker stays null and no installed plug-ins are
        /// loaded.
        /// </summary>
        private void OnInitialized(object sender, System.EventArgs e)
        {
            plugInLoadBtn = Find("IDC_PlugIn_Load", true) as Button;
            if (plugInLoadBtn == null)
                return;
            plugInLoadBtn.BindCommanding += plugInLoadBtn_BindCommanding;

            plugInRunBtn = Find("IDC_PlugIn_Run", true) as Button;
            if (plugInRunBtn == null)
                return;
            plugInRunBtn.BindCommanding += plugInRunBtn_BindCommanding;
            plugInCustomControlRunBtn = Find("IDC_PlugIn_ControlRun", true) as Button;
            if (plugInCustomControlRunBtn == null)
                return;
            plugInCustomControlRunBtn.BindCommanding += plugInCustomControlRunBtn_BindCommanding;


            plugInTreeView = Find("IDC_PlugIn_Tree", true) as TreeView;
            if (plugInTreeView == null)
                return;
            plugInTreeView.GetImpl().SelectedItemChanged += TreeView_SelectedItemChanged;

            plugInLogViewer = Find("IDC_PlugIn_Log", true) as RichEdit;
            if (plugInTreeView == null)
                return;


            plugInTab = Find("IDC_PlugIn_Tab", true) as Tab;
            if (plugInTab == null)
                return;


            // One marker is shared by every plug-in run from this workspace, whether through Run
            // or through a hosted control.
            myMarker = new HslPlugInDocMarker();


            plugEnvr = new PlugInEnvrironment();
            plugEnvr.LoadInstallPlugIn();

            foreach (System.String dir in plugEnvr.m_PlugInPathList)
                LoadInstallPlugs(dir);



        }

        /// <summary>
        /// Sets the run buttons from the plug-in's mode: Custom enables both, Plain only Run and
        /// Control only the control run. Any other mode leaves both buttons as they were.
        /// </summary>
        void TreeView_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<Object> e)
        {
            PlugInItem item = plugInTreeView.SelectedItem as PlugInItem;
            if (item == null)
                return;

            if (item.GetNode().Instance.RunMode() == PlugInRunType.Custom)
            {
                plugInRunBtn.IsEnabled = true;
                plugInCustomControlRunBtn.IsEnabled = true;
            }
            else if (item.GetNode().Instance.RunMode() == PlugInRunType.Plain)
            {
                plugInRunBtn.IsEnabled = true;
                plugInCustomControlRunBtn.IsEnabled = false;

            }
            else if (item.GetNode().Instance.RunMode() == PlugInRunType.Control)
            {
                plugInRunBtn.IsEnabled = false;
                plugInCustomControlRunBtn.IsEnabled = true;

            }
            // The log's blocks are cleared before the description is written, so selecting an item
            // resets the log.
            plugInLogViewer.Document.Blocks.Clear();
            StringBuilder builder = new StringBuilder();
            builder.Clear();
            builder.AppendFormat("{0}설명 : {1}", plugInLogViewer.Text, item.Desc);
            plugInLogViewer.Text = builder.ToString();

            // Marking the event handled stops it from routing further up the tree.
            e.Handled = true;
        }

        /// <summary>
        /// Loads one installed plug-in path. Any exception removes the path from the environment,
        /// saves it and logs the message. A single invalid IPlug type aborts the rest of its
        /// assembly, but items already added from that assembly stay in the tree.
        /// </summary>
        void LoadInstallPlugs(System.String path)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                System.Reflection.Assembly asembly = System.Reflection.Assembly.LoadFrom(path);
                // Assembly.LoadFrom throws rather than returning null when it cannot load, so a
                // missing file normally reaches the catch block.
                if (asembly == null)
                {
                    // 없으면 플러그에서 지움.
                    plugEnvr.RemovePlugIn(path);
                    plugEnvr.Save();
                    
                    return;
                }
                
                    
    
                foreach (Type type in asembly.GetTypes())
                {
                    // GetInterface with a simple name ignores the namespace, so any interface
                    // named IPlug qualifies.
                    if (type.GetInterface("IPlug") != null)
                    {
                        if (type.GetCustomAttributes(typeof(PlugInNameAttribute), false).Length != 1)
                        {
                            throw new PlugInNotValidException(type, "PlugInNameAttribute is not supported");
                        }
                        if (type.GetCustomAttributes(typeof(PlugInVersionAttribute), false).Length != 1)
                        {
                            throw new PlugInNotValidException(type, "PlugInVersionAttribute is not supported");
                        }
                        if (type.GetCustomAttributes(typeof(PlugInDescAttribute), false).Length != 1)
                        {
                            throw new PlugInNotValidException(type, "PlugInDescAttribute is not supported");
                        }

                        if (type.GetCustomAttributes(typeof(PlugInCertificationKeyAttribute), false).Length != 1)
                        {
                            throw new PlugInNotValidException(type, "PlugInCertificationKeyAttribute is not supported");
                        }

                        string key = type.GetCustomAttributes(typeof(PlugInCertificationKeyAttribute), false)[0].ToString();

                        if (string.Equals(certificationKey, key))
                        {
                            String name = type.GetCustomAttributes(typeof(PlugInNameAttribute), false)[0].ToString();

                            // Scans the items already in the tree by name, so a plug-in that
                            // appears under two installed paths is listed once.
                            bool exists = false;
                            for (int i = 0; i < plugInTreeView.GetImpl().Items.Count; i++)
                                if (String.Equals((plugInTreeView.Children[i] as PlugInItem).GetName(), name))
                                    exists = true;
                            if (exists)
                                continue;

                            PlugInItem item = new PlugInItem();
                            // The PlugTreeNode constructor creates the plug-in immediately. If
                            // that constructor throws, the whole path is removed from the
                            // environment.
                            item.SetNode(new PlugTreeNode(type));
                            item.SetName(name);
                            item.Caption = name;
                            string desc = type.GetCustomAttributes(typeof(PlugInDescAttribute), false)[0].ToString();
                            item.Desc = desc;
                            plugInTreeView.AddItem(item);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // 없으면 플러그에서 지움.
                plugEnvr.RemovePlugIn(path);
                plugEnvr.Save();
                builder.Clear();
                builder.AppendFormat("{0}{1}", plugInLogViewer.Text, ex.Message);
                plugInLogViewer.Text = builder.ToString();
            }
        }

        /// <summary>
        /// Scans the "Plugs" folder, relative to the current working directory, and its subfolders
        /// for DLLs. Each file has its own try, so one bad assembly does not stop the rest.
        /// </summary>
        void plugInLoadBtn_BindCommanding(object sender, System.EventArgs e)
        {
      
            if (plugInTreeView == null)
                return;

            String[] files = System.IO.Directory.GetFiles("Plugs", "*.dll", System.IO.SearchOption.AllDirectories);
            StringBuilder builder = new StringBuilder();

            foreach (String dl in files)
            {
                try
                {
                    
                    System.Reflection.Assembly asembly = System.Reflection.Assembly.LoadFrom(dl);
                    
                    foreach (Type type in asembly.GetTypes())
                    {
                        if (type.GetInterface("IPlug") != null)
                        {
                            
                            if (type.GetCustomAttributes(typeof(PlugInNameAttribute), false).Length != 1)
                            {
                                throw new PlugInNotValidException(type, "PlugInNameAttribute is not supported");
                            }
                            if (type.GetCustomAttributes(typeof(PlugInVersionAttribute), false).Length != 1)
                            {
                                throw new PlugInNotValidException(type, "PlugInVersionAttribute is not supported");
                            }
                            if (type.GetCustomAttributes(typeof(PlugInDescAttribute), false).Length != 1)
                            {
                                throw new PlugInNotValidException(type, "PlugInDescAttribute is not supported");
                            }

                            if (type.GetCustomAttributes(typeof(PlugInCertificationKeyAttribute), false).Length != 1)
                            {
                                throw new PlugInNotValidException(type, "PlugInCertificationKeyAttribute is not supported");
                            }

                            string name = type.GetCustomAttributes(typeof(PlugInNameAttribute), false)[0].ToString();
                            string key = type.GetCustomAttributes(typeof(PlugInCertificationKeyAttribute), false)[0].ToString();

                            // A mismatched key is logged with the plug-in name and the type is
                            // skipped. It does not end the loop.
                            if (!String.Equals(certificationKey, key))
                            {
                                builder.Clear();
                                builder.AppendFormat("{0}{1}", plugInLogViewer.Text, name);
                                builder.Append(" : 이전 버전입니다. 최신 버전을 설치하세요 \n");
                                plugInLogViewer.Text = builder.ToString();
                                continue;
                            }
                            
                            // Skips names the environment already knows, which are the ones listed
                            // at startup.
                            if(plugEnvr.IsExist(name) == true)
                                continue;

                            PlugInItem item = new PlugInItem();
                            item.SetNode(new PlugTreeNode(type));
                            item.SetName(name);
                            item.Caption = name;
                            string desc = type.GetCustomAttributes(typeof(PlugInDescAttribute), false)[0].ToString();
                            item.Desc = desc;
                            plugInTreeView.AddItem(item);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    builder.Clear();
                    builder.AppendFormat("{0}{1}", plugInLogViewer.Text, ex.Message);
                    plugInLogViewer.Text = builder.ToString();
                }
            }
        }

        /// <summary>
        /// SetHost is called before Run, so the plug-in already has the shared marker when Run
        /// starts. The log gets a line only if Run returns without throwing.
        /// </summary>
        void plugInRunBtn_BindCommanding(object sender, System.EventArgs e)
        {
            PlugInItem item = plugInTreeView.SelectedItem as PlugInItem;
            if (item == null)
                return;
            StringBuilder builder = new StringBuilder();
            try
            {
                item.GetNode().Instance.SetHost(myMarker);
                item.GetNode().Instance.Run();
                builder.Clear();
                builder.AppendFormat("{0}Run : {1}", plugInLogViewer.Text, item.Caption);
                plugInLogViewer.Text = builder.ToString();
            }
            catch (System.Exception ex)
            {
                builder.Clear();
                builder.AppendFormat("{0}{1}", plugInLogViewer.Caption, ex.Message);
                plugInLogViewer.Caption = builder.ToString();
            }
        }

        /// <summary>
        /// Allows one tab per plug-in display name: if a tab with that caption exists, nothing
        /// happens. The layers are built as tab, panel, group box, widget and then the plug-in
        /// control.
        /// </summary>
        void plugInCustomControlRunBtn_BindCommanding(object sender, System.EventArgs e)
        {
            PlugInItem item = plugInTreeView.SelectedItem as PlugInItem;
            if (item == null)
                return;

            String name = item.GetNode().DisplayName;

            for (int i = 0; i < plugInTab.Count; i++)
            {
                if (String.Equals(plugInTab.GetAt(i).Caption, name))
                {
                    return;
                }
            }

            TabItem tabItem = TabItem.Create(HslApp.ControlEngine);
            tabItem.Panel = TabPanel.Create(HslApp.ControlEngine);
            tabItem.Panel.Width = -2;
            tabItem.Panel.Height = -2;
            GroupBox groupBox = GroupBox.Create(HslApp.ControlEngine);
            if (groupBox == null)
                return;
            groupBox.Width = -2;
            groupBox.Height = -2;

            StringBuilder builder = new StringBuilder();
            try
            {
                tabItem.Caption = name;
                PlugUserControl control = item.GetNode().Instance.GetUserControl();
                // When the plug-in offers no control, the method returns before the tab is added,
                // so no empty tab appears.
                if (control == null)
                    return;

                // The control receives the shared marker before it is hosted, so it can query the
                // document as soon as it is shown.
                control.SetDocMarker(myMarker);

                PlugInUserControlWidget userWidget = new PlugInUserControlWidget(HslApp.ControlEngine);
                userWidget.SetControl(control);
                userWidget.Width = -2;
                userWidget.Height = -2;

                groupBox.Add(userWidget);
                
                builder.Clear();
                builder.AppendFormat("{0}설명 : {1}", plugInLogViewer.Text, item.Desc);
                plugInLogViewer.Text = builder.ToString();
            }

            catch (System.Exception ex)
            {
                builder.Clear();
                builder.AppendFormat("{0}{1}", plugInLogViewer.Caption, ex.Message);
                plugInLogViewer.Caption = builder.ToString();
            }

            // Runs after the try and catch, so if building the control throws, the tab is still
            // added with whatever the group box holds.
            tabItem.Panel.Add(groupBox);
            plugInTab.AddTabItem(tabItem);

    
        }
    }
}
