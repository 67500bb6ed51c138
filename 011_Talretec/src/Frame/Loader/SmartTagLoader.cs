/*
 * Loads a smart tag from UX XML in one of two modes, chosen by the arguments. With exactly one
 * ILazyView argument, it loads every child node into that view's Children and returns the same
 * view. Otherwise it creates a SmartTag and applies view attributes plus the auto-position and
 * auto-close flags. When there are children, it stores the node's outer XML through
 * SetLazyViewInfo.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class SmartTagLoader : ViewLoader
    {
        public SmartTagLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 依附其它控件解析
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView ilv = args[0] as ILazyView;

                // XmlNode的ContainerType.Panel
                if (HasChildNodes(node))
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                        ilv.Children.Add(
                             this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                }
                return ilv as View;
            }

            SmartTag smartTag = new SmartTag(this.FrameEngine.ControlEngine);

            // 设置属性
            this.SetViewAttrs(smartTag, node);
            bool? isAutoPosition = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsAutoPosition]);
            bool? isAutoClosed = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsAutoClosed]);
            // Each flag changes only when its attribute converts to a value.
            if (isAutoPosition.HasValue) smartTag.IsAutoPosition = isAutoPosition.Value;
            if (isAutoClosed.HasValue) smartTag.IsAutoClosed = isAutoClosed.Value;

            // 设置界面内容
            if (HasChildNodes(node))
                this.SetLazyViewInfo(smartTag, node.OuterXml);

            return smartTag;
        }

        /// <summary>
        /// Reads the node's Id attribute without creating a smart tag.
        /// </summary>
        public static string LoadId(XmlNode node)
        {
            return ConvertId(node.Attributes[UxXml.AttributeName.Id]);
        }
    }
}
