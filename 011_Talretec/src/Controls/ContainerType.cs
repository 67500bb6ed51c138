namespace Talretec.Controls
{
    /// <summary>
    /// Kind of container a widget is loaded into; loaders, actors and impls branch on it.
    /// </summary>
    public enum ContainerType
    {
        None,
        Submenu,
        SubmenuPanel,
        Dialog,
        DialogButton,
        ToolBar,
        ToolBox,
        ToolBoxSmall,
        ToolBoxHorizSmall,
        Workspace,
        Launcher,
        StatusBar,
        HelpToolTip,
        SmartTag,
        TitleBar,
        TitleIcon,
        MenuBar,
        Panel,
        ColorPicker,
        AttributeGrid,
        Zone,
        MessageBox,
        Popup,
        DocumentTab,

        /// <summary>
        /// A command raised from within a document view (003's comment tree uses it by default).
        /// </summary>
        Document,

        // Names 002's view loaders give the "no container" default of Load(…, ContainerType).
        NONE = None,
        Normal = None,
        DefaultContainer = None,

        // 002's name for the status-bar container (Hword.Updater.cs).
        statusbar = StatusBar,
    }
}
