/*
 * Loads a floating toolbar from UX XML. With a single ILazyView argument, it loads every child
 * node into that view's Children. Otherwise it follows a Source attribute to a separate file when
 * present, then creates a FloatingToolBar and applies its attributes and caption. Finally it
 * stores the outer XML of the node, possibly replaced by the Source file, for later loading.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class FloatingToolBarLoader : ViewLoader
    {
        public FloatingToolBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 依附其它控件解析, 如: Dialog
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView ilv = args[0] as ILazyView;

                // XmlNode的ContainerType.Panel
                if (HasChildNodes(node))
                {
                    // Every child node is loaded here; none are filtered out as ignorable.
                    foreach (XmlNode childNode in node.ChildNodes)
                        ilv.Children.Add(
                             this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                }

                return ilv as View;
            }

            if (node.Attributes[UxXml.AttributeName.Source] != null)
                node = this.CreateXmlNodeByFileName(node.Attributes[UxXml.AttributeName.Source].Value);

            // When the Source file yields no node, the method returns null instead of a toolbar.
            if (node == null) return null;

            FloatingToolBar ftb = new FloatingToolBar(this.FrameEngine.ControlEngine);
            string caption = this.GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType);

            // 设置属性
            this.SetViewAttrs(ftb, node);
            if (caption != null) ftb.Caption = caption;

            // 设置界面内容
            if (HasChildNodes(node))
                this.SetLazyViewInfo(ftb, node.OuterXml);
            return ftb;
        }
    }
}
