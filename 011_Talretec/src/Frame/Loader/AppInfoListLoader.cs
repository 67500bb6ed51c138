/*
 * Builds an AppInfoList widget from an XML element and attaches the command named by the element's
 * Command attribute directly to the widget's CommandRef.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class AppInfoListLoader : ViewLoader
    {
        public AppInfoListLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Returns null instead of a view when there is no node or the element is not an
            // AppInfoList element, so a mismatched node yields no widget at all.
            if (node == null || UxXml.ElementName.AppInfoList != node.Name)
                return null;
            Talretec.Controls.Widgets.AppInfoList appInfoList = Talretec.Controls.Widgets.AppInfoList.Create(this.FrameEngine.ControlEngine);
            Command command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Command]));
            SetWidgetAttrs(appInfoList, node);
            appInfoList.CommandRef = command;
            return appInfoList;
        }
    }
}
