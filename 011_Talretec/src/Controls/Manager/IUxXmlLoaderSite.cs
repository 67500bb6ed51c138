using System.Collections.Generic;
using System.Xml;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// UxXml loading the controls ask for through FrameSite: views, dialogs, shortcuts, menus
    /// and the attributes a command or data source reads lazily from its XML.
    /// </summary>
    public interface IUxXmlLoaderSite
    {
        View LoadView(string fileName, ContainerType containerType);

        View LoadView(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args);

        void LoadDialog(Dialog dialog);

        ShortCut LoadShortCut(ShortCutMode mode, XmlNode node);

        IList<ShortCutMap> LoadShortCutMaps();

        IDictionary<string, ContextMenu> LoadContextMenus();

        IDictionary<string, SmartTag> LoadSmartTags();

        void LoadCommandAttr(string outerXml, Command command);

        void LoadCommandPropertyAttr(string outerXml, Command command);

        void LoadDataSourceChildren(string xml, DataSource dataSource);
    }
}
