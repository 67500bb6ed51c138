/*
 * Builds context menus from UX XML in one of two modes, chosen by the arguments. With exactly one
 * ILazyView argument, it loads each non-ignored child node into that view's Children through the
 * engine's UxXmlLoader. While doing so, it splices in add-in entries that the AddinManager returns
 * for this menu's id. Otherwise it creates a new ContextMenu and applies common view attributes;
 * when the node has children, it stores the node's outer XML with SetLazyViewInfo instead of
 * loading them. Add-ins that were not spliced next to a matching child are appended at the end,
 * and their positions go into the AddinManager's shared MoveIndexList.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using System.Collections.Generic;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class ContextMenuLoader : ViewLoader
    {
        public ContextMenuLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 依附其它控件解析, 如: Panel
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView ilv = args[0] as ILazyView;

                if (HasChildNodes(node))
                {
                    // Maps the AddinId of each add-in already spliced in ahead of a matching child
                    // to its WhereTo, so the trailing pass below does not append those add-ins a
                    // second time.
                    Dictionary<string, string> addinDict = new Dictionary<string, string>();
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (IsIgnoringNode(childNode)) continue;

                        string id = ConvertId(childNode.Attributes[UxXml.AttributeName.Id]);
                        // For every child, add-in nodes are searched for one whose WhereTo equals
                        // this child's id, and its entries are inserted before the child.
                        if (this.FrameEngine.AddinManager != null)
                        {
                            // The menu id and its add-in list are looked up again for every child;
                            // an empty or missing menu id turns splicing off.
                            string menuId = ConvertId(node.Attributes[UxXml.AttributeName.Id]);
                            if (!string.IsNullOrEmpty(menuId))
                            {
                                List<XmlNode> addinNodeList =
                                   this.FrameEngine.AddinManager.GetContextMenuNodes(menuId);

                                if (addinNodeList != null && addinNodeList.Count > 0)
                                {
                                    foreach (XmlNode addinNode in addinNodeList)
                                    {
                                        string whereTo = ConvertString(addinNode.Attributes[UxXml.AttributeName.WhereTo]);
                                        if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(whereTo) && id == whereTo)
                                        {
                                            if (HasChildNodes(addinNode))
                                            {
                                                foreach (XmlNode addinChildNode in addinNode.ChildNodes)
                                                {
                                                    if (IsIgnoringNode(addinChildNode))
                                                        continue;

                                                    ilv.Children.Add(
                                                        this.FrameEngine.UxXmlLoader.LoadView(addinChildNode, containerType));
                                                }
                                                // An add-in is recorded only when it has child
                                                // nodes. Dictionary.Add throws ArgumentException if
                                                // an AddinId is recorded twice, for example when two
                                                // children share the id an add-in targets.
                                                addinDict.Add(ConvertString(addinNode.Attributes[UxXml.AttributeName.AddinId]), whereTo);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        ilv.Children.Add(
                            this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                    }

                    if (this.FrameEngine.AddinManager != null)
                    {
                        string menuId = ConvertId(node.Attributes[UxXml.AttributeName.Id]);
                        if (!string.IsNullOrEmpty(menuId))
                        {
                            List<XmlNode> addinNodeList =
                                this.FrameEngine.AddinManager.GetContextMenuNodes(menuId);

                            if (addinNodeList != null)
                            {
                                // 清空移动序号
                                this.FrameEngine.AddinManager.MoveIndexList.Clear();
                                foreach (XmlNode addinNode in addinNodeList)
                                {
                                    // Add-ins with children whose AddinId was not recorded during
                                    // the child loop are appended after all regular children.
                                    if (HasChildNodes(addinNode) &&
                                        !addinDict.ContainsKey(ConvertString(addinNode.Attributes[UxXml.AttributeName.AddinId])))
                                    {
                                        foreach (XmlNode childNode in addinNode.ChildNodes)
                                        {
                                            if (IsIgnoringNode(childNode)) continue;

                                            // The new view's index is Children.Count - 1 after the
                                            // add; for example, if Children holds 5 views before
                                            // the append, the view lands at 5 and 5 is recorded.
                                            ilv.Children.Add(
                                                this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));

                                            // 记录菜单移动序号
                                            this.FrameEngine.AddinManager.MoveIndexList.Add(ilv.Children.Count - 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Returns the same view that was passed in; the as cast gives null if that
                // ILazyView is not a View.
                return ilv as View;
            }

            ContextMenu hcm = new ContextMenu(this.FrameEngine.ControlEngine);

            // 设置属性
            this.SetViewAttrs(hcm, node);
            
            // 设置界面内容
            if (HasChildNodes(node))
                this.SetLazyViewInfo(hcm, node.OuterXml);
            return hcm;
        }

        /// <summary>
        /// Reads the node's Id attribute through ConvertId without building a menu.
        /// </summary>
        public static string LoadId(XmlNode node)
        {
            return ConvertId(node.Attributes[UxXml.AttributeName.Id]);
        }
    }
}
