/*
 * Loads a status bar from UX XML in one of two modes, chosen by the arguments. Given an existing
 * StatusBar as the only argument, it adds each child node, loaded with the StatusBar container
 * type, to that bar. Otherwise it follows an optional Source file, creates a new StatusBar,
 * applies attributes and a priority list, and stores the node's outer XML for later loading.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class StatusBarLoader : ViewLoader
    {
        public StatusBarLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (args.Length == 1 && args[0] is StatusBar)
            {
                this.LoadChildren(args[0] as StatusBar, node);
                return args[0] as View;
            }

            if (node.Attributes[UxXml.AttributeName.Source] != null)
                node = this.CreateXmlNodeByFileName(node.Attributes[UxXml.AttributeName.Source].Value);

            StatusBar statusBar = new StatusBar(this.FrameEngine.ControlEngine);

            string priority = ConvertString(node.Attributes[UxXml.AttributeName.Priority]);

            // 设置属性
            this.SetViewAttrs(statusBar, node);

            // 优先级(缩短规则)
            if (priority != null)
            {
                // Priority is a comma list parsed with int.Parse: "3,1,,2" gives [3, 1, 2] because
                // empty entries are dropped, while a non-numeric entry throws FormatException.
                List<int> priorities = new List<int>();
                char[] splitChar = new char[] { ',' };
                foreach (string entry in priority.Split(splitChar, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    priorities.Add(int.Parse(entry));
                }

                statusBar.Priority = priorities;
            }

            // 设置界面内容
            if (HasChildNodes(node))
                this.SetLazyViewInfo(statusBar, node.OuterXml);

            return statusBar;
        }

        private void LoadChildren(StatusBar statusBar, XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Every child node is added through an as Widget cast; no node is filtered out.
                statusBar.Add(
                    this.FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.StatusBar) as Widget);
            }
        }
    }
}
