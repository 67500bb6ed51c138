/*
 * Reads and edits an XML layout document describing a frame's menu bar, tool boxes and tool bars,
 * using the base handler's helpers to find, create and remove nodes. Both load paths finish with
 * GenerateGuid, which adds guid attributes to the top-level sections; the edit methods later use
 * guids to find nodes. A menu tab is a command item whose ToolBoxId attribute names a ToolBox
 * element with the same Id, and inserting, filling and removing tabs keep both ends of that link
 * in step. Edits set IsModified and Save clears it, while the Get methods build view objects
 * through the engine's frame site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.Loader;
using Talretec.Util;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// Keeps the frame-specific layout rules on top of the generic handler, so the engine passed in
    /// is used both by the base class and by the view and command lookups here.
    /// </summary>
    public sealed class FrameUxXmlHandler : UxXmlHandler
    {
        public FrameUxXmlHandler(FrameEngine engine)
            : base(engine)
        {

        }

        /// <summary>
        /// GenerateGuid runs whatever the base load returns, so a failed load still gets a guid
        /// pass over whatever document the base class left behind.
        /// </summary>
        public override bool Load(string sourceFilePath)
        {
            bool rtn = base.Load(sourceFilePath);
            GenerateGuid();
            return rtn;
        }

        public override bool LoadFromAssembly(Assembly assembly, string resourceName)
        {
            bool rtn = base.LoadFromAssembly(assembly, resourceName);
            GenerateGuid();
            return rtn;
        }

        /// <summary>
        /// Finds the tab only among command items by guid. It writes the enabled flag as the True
        /// or False attribute value, creating the attribute if the element lacks one, and returns
        /// false only when no such item exists.
        /// </summary>
        public bool EnableMenuTab(string guid, bool isEnabled)
        {
            XmlNode pElement = SelectNodeByGuid(ElementName.CommandItem, guid);
            if (pElement == null)
                return false;

            if (pElement.Attributes[AttributeName.IsEnabled] != null)
            {
                if (isEnabled == true)
                    pElement.Attributes[AttributeName.IsEnabled].Value = AttributeValue.True;
                else
                    pElement.Attributes[AttributeName.IsEnabled].Value = AttributeValue.False;
            }
            else
            {
                // The attribute is created from this handler's own document, as
                // XmlNode.Attributes.Append requires.
                XmlAttribute attr = this.Doc.CreateAttribute(AttributeName.IsEnabled);
                if (isEnabled == true)
                    attr.Value = AttributeValue.True;
                else
                    attr.Value = AttributeValue.False;
                pElement.Attributes.Append(attr);
            }

            IsModified = true;
            return true;
        }

        /// <summary>
        /// Drops the current menu bar and tool boxes, then copies them back from the origin
        /// handler's document under Frame. A section missing from the origin leaves that section
        /// absent here, and the result is true in every case.
        /// </summary>
        public bool ResetToolBox(FrameUxXmlHandler originUxXmlHandler)
        {
            RemoveNodeByName(ElementName.MenuBar);
            RemoveNodeByName(ElementName.ToolBoxes);

            XmlNode pOriginNode = originUxXmlHandler.SelectSingleNode(ElementName.MenuBar);
            if (pOriginNode != null)
            {
                // Guid attributes are added to the origin node before it is appended, so the
                // copied section carries guids that later guid lookups can find.
                AddGuidAttr(pOriginNode, originUxXmlHandler.Doc);
                AppendChildNodeByName(ElementName.Frame, pOriginNode);
            }

            pOriginNode = originUxXmlHandler.SelectSingleNode(ElementName.ToolBoxes);
            if (pOriginNode != null)
            {
                AddGuidAttr(pOriginNode, originUxXmlHandler.Doc);
                AppendChildNodeByName(ElementName.Frame, pOriginNode);
            }

            return true;
        }

        /// <summary>
        /// Same replace-from-origin step as ResetToolBox, but only for the ToolBars section.
        /// </summary>
        public bool ResetToolBar(FrameUxXmlHandler originUxXmlHandler)
        {
            RemoveNodeByName(ElementName.ToolBars);

            XmlNode pOriginNode = originUxXmlHandler.SelectSingleNode(ElementName.ToolBars);
            if (pOriginNode != null)
            {
                AddGuidAttr(pOriginNode, originUxXmlHandler.Doc);
                AppendChildNodeByName(ElementName.Frame, pOriginNode);
            }

            return true;
        }

        /// <summary>
        /// Creates a user tab right after the node with the given guid, plus an empty ToolBox it
        /// links to. For example, a fresh toolBoxId "t1" becomes the tab's ToolBoxId and both the
        /// Id and Guid of the new ToolBox, so later guid and Id lookups of "t1" reach the same
        /// element.
        /// </summary>
        public XmlNode InsertUserMenuTab(string prevNodeGuid, string caption)
        {
            XmlNode pElement = SelectNodeByGuid(prevNodeGuid);
            if (pElement == null)
                return null;

            XmlNode pParent = pElement.ParentNode;
            if (pParent == null)
                return null;

            string toolBoxId = Guid.NewGuid().ToString();
            XmlNode pNode = CreateNode(ElementName.CommandItem, new string[] { AttributeName.Id, AttributeName.Caption, AttributeName.ToolBoxId, AttributeName.ItemStyle },
                new string[] { Guid.NewGuid().ToString(), caption, toolBoxId, AttributeValue.User });
            // Guards against CreateNode returning a node without the link attribute, since a tab
            // without ToolBoxId could never reach its tool box.
            if (pNode.Attributes[AttributeName.ToolBoxId] == null)
                return null;

            pParent.InsertAfter(pNode, pElement);

            // Id and Guid are set to the same value here, unlike the tab, whose Id is a second
            // fresh guid.
            XmlNode pNewToolBox = CreateNode(ElementName.ToolBox, new string[] { AttributeName.Id, AttributeName.Guid }, new string[] { toolBoxId, toolBoxId });
            XmlNode pToolBoxes = SelectSingleNode(ElementName.ToolBoxes);
            if (pToolBoxes == null)
                return null;

            pToolBoxes.AppendChild(pNewToolBox);

            IsModified = true;
            return pNode;
        }

        /// <summary>
        /// Follows the link from tab to tool box: tab guid, then its ToolBoxId, then the element
        /// whose Id matches, then that element's Guid, which AppendChildNode uses as the parent.
        /// Any missing step returns null and nothing is appended.
        /// </summary>
        public XmlNode AppendToolBoxChild(string menuTabGuid, XmlNode newNode)
        {
            XmlNode pMenuTabElement = SelectNodeByGuid(menuTabGuid);
            if (pMenuTabElement == null)
                return null;

            if (pMenuTabElement.Attributes[AttributeName.ToolBoxId] == null)
                return null;

            string toolBoxId = pMenuTabElement.Attributes[AttributeName.ToolBoxId].Value;
            if (String.IsNullOrEmpty(toolBoxId))
                return null;

            XmlNode pToolBoxElement = SelectNodeByAttrValue(AttributeName.Id, toolBoxId);
            if (pToolBoxElement == null)
                return null;

            if (pToolBoxElement.Attributes[AttributeName.Guid] == null)
                return null;

            return AppendChildNode(pToolBoxElement.Attributes[AttributeName.Guid].Value, newNode);
        }

        public bool RemoveMenuTab(string guid)
        {
            XmlNode pElement = SelectNodeByGuid(guid);
            if (pElement == null)
                return false;

            // A tab without a ToolBoxId falls through and only the tab itself is removed.
            if (pElement.Attributes[AttributeName.ToolBoxId] != null)
            {
                string toolBoxId = pElement.Attributes[AttributeName.ToolBoxId].Value;
                xPathBuilder.Clear();
                // Builds an XPath such as RootPrefix + ToolBox + "[@Id='t1']", so only ToolBox
                // elements match and other elements that share the Id value are ignored.
                xPathBuilder.AppendFormat("{0}[@{1}='{2}']", UxXmlDef.RootPrefix + ElementName.ToolBox, AttributeName.Id, toolBoxId);
                XmlNodeList pElementList = this.Doc.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
                // Only the first matching toolbox is used when several share that Id.
                if (pElementList != null && pElementList.Count > 0)
                {
                    if (pElementList[0].Attributes[AttributeName.Guid] != null)
                    {
                        // The tool box is removed first and its result is ignored, so the return
                        // value reflects only the removal of the tab itself.
                        RemoveNode(pElementList[0].Attributes[AttributeName.Guid].Value);
                    }
                }
            }
            
            return RemoveNode(guid);
        }

        /// <summary>
        /// Returns null when there is no menu bar or the loaded view is not a MenuBar; otherwise it
        /// returns a new list of the bar's direct children, which may be empty.
        /// </summary>
        public IList<MenuItemBase> GetMenuTabItems()
        {
            XmlNode pMenuBarNode = SelectSingleNode(ElementName.MenuBar);
            if (pMenuBarNode == null)
                return null;

            MenuBar pMenuBar = engine.FrameSite.LoadView(pMenuBarNode) as MenuBar;
            if (pMenuBar == null)
                return null;

            List<MenuItemBase> rtnList = new List<MenuItemBase>();

            foreach (MenuItemBase pItem in pMenuBar.Children)
                rtnList.Add(pItem);

            return rtnList;
        }

        /// <summary>
        /// Builds every ToolBox element into a view with its tool bar children, keyed by the view's
        /// Id. Nodes that do not load as ToolBox are skipped, and two tool boxes with the same Id
        /// make Dictionary.Add throw.
        /// </summary>
        public IDictionary<String, ToolBox> GetToolBoxes()
        {
            Dictionary<String, ToolBox> rtnDic = new Dictionary<String, ToolBox>();

            XmlNodeList list = SelectNodes(ElementName.ToolBox);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode pNode in list)
                {
                    ToolBox pToolBox = engine.FrameSite.LoadView(pNode) as ToolBox;

                    if (pToolBox != null)
                    {
                        pToolBox.LoadChildren(ContainerType.ToolBar);
                        rtnDic.Add(pToolBox.Id, pToolBox);
                    }
                }
            }

            return rtnDic;
        }

        /// <summary>
        /// Loads every ToolBar element in document order, with its children, and skips nodes that
        /// do not load as ToolBar.
        /// </summary>
        public IList<ToolBar> GetToolBars()
        {
            List<ToolBar> rtnList = new List<ToolBar>();

            XmlNodeList list = SelectNodes(ElementName.ToolBar);
            if (list != null && list.Count > 0)
            {
                foreach (XmlNode pNode in list)
                {
                    ToolBar pToolBar = engine.FrameSite.LoadView(pNode) as ToolBar;

                    if (pToolBar != null)
                    {
                        pToolBar.LoadChildren();
                        rtnList.Add(pToolBar);
                    }
                }
            }

            return rtnList;
        }

        /// <summary>
        /// Passes the MenuBar and ToolBoxes sections and the first ToolBar element found to
        /// AddGuidAttr, skipping any section the document lacks.
        /// </summary>
        public void GenerateGuid()
        {
            XmlNode pMenuBarNode = SelectSingleNode(ElementName.MenuBar);
            if (pMenuBarNode != null)
            {
                AddGuidAttr(pMenuBarNode);
            }

            pMenuBarNode = SelectSingleNode(ElementName.ToolBoxes);
            if (pMenuBarNode != null)
            {
                AddGuidAttr(pMenuBarNode);
            }

            pMenuBarNode = SelectSingleNode(ElementName.ToolBar);
            if (pMenuBarNode != null)
            {
                AddGuidAttr(pMenuBarNode);
            }
        }

        /// <summary>
        /// A null path skips writing but still clears IsModified.
        /// </summary>
        public void Save(string targetFilePath)
        {
            if (targetFilePath != null)
                this.Doc.Save(targetFilePath);

            IsModified = false;
        }

        /// <summary>
        /// Writes a command listing to the root of the C drive, e.g. AppName "App" and uxXmlName
        /// "main" give C:\App_commands_property_main.xml. Each menu bar child except comments and
        /// separators becomes one CommandGroup holding commands from the tab's descendants and then
        /// from its linked tool box.
        /// </summary>
        public void GenerateCommandList(String uxXmlName)
        {
            XmlNode pMenuBarNode = SelectSingleNode(ElementName.MenuBar);
            if (pMenuBarNode == null)
                return;

            // Shared across every group, so each command is written at most once in the whole
            // file, under the first group that yields a caption for it.
            List<String> addedCommandNames = new List<String>();

            using (System.IO.StreamWriter file = new System.IO.StreamWriter(String.Format(@"C:\{0}_commands_property_{1}.xml", this.engine.PathManager.AppName, uxXmlName)))
            {
                foreach (XmlNode menuItemNode in pMenuBarNode.ChildNodes)
                {
                    if (menuItemNode.NodeType == XmlNodeType.Comment)
                        continue;

                    if (menuItemNode.Name == ElementName.Separator)
                        continue;

                    String id = Loader.Loader.ConvertString(menuItemNode.Attributes[AttributeName.Id]);
                    String caption = Loader.Loader.ConvertString(menuItemNode.Attributes[AttributeName.Caption]);

                    file.WriteLine("<!--*******************************-->");
                    file.WriteLine("<!--{0}-->", GetCaption(menuItemNode, caption));
                    file.WriteLine("<!--*******************************-->");
                    file.WriteLine("<CommandGroup name=\"{0}\" caption=\"{1}\">", id, caption);

                    WriteChildCommandItem(menuItemNode, file, addedCommandNames);

                    String toolBoxId = Loader.Loader.ConvertString(menuItemNode.Attributes[AttributeName.ToolBoxId]);
                    if (!String.IsNullOrEmpty(toolBoxId))
                    {
                        XmlNode toolBoxNode = SelectNodeByAttrValue(AttributeName.Id, toolBoxId);
                        if (toolBoxNode != null)
                        {
                            // Sub-items from command XML are not expanded for tool box entries,
                            // only for menu tab entries.
                            WriteChildCommandItem(toolBoxNode, file, addedCommandNames, false);
                        }
                    }

                    file.WriteLine("</CommandGroup>\r\n");
                }
            }
        }

        /// <summary>
        /// Writes one Command entry per new command name found among all descendant command items
        /// of root. Because ".//" already returns nested items and the loop also recurses into
        /// items with children, nested items are visited more than once; addedCommandNames keeps
        /// their output single.
        /// </summary>
        private void WriteChildCommandItem(XmlNode root, System.IO.StreamWriter file, List<String> addedCommandNames, bool includeSubItem = true)
        {
            XmlNodeList commandItemNodeList = root.SelectNodes(".//" + UxXmlDef.Prefix + ElementName.CommandItem, UxXmlDef.GetNsMgr(this.Doc.NameTable));

            if (commandItemNodeList != null && commandItemNodeList.Count > 0)
            {
                foreach (XmlNode commandItemNode in commandItemNodeList)
                {
                    if (commandItemNode.NodeType == XmlNodeType.Comment)
                        continue;

                    if (commandItemNode.Name == ElementName.Separator)
                        continue;

                    String commandName = Loader.Loader.ConvertString(commandItemNode.Attributes[AttributeName.Command]);
                    if (!String.IsNullOrEmpty(commandName) && addedCommandNames.Contains(commandName) == false)
                    {
                        Talretec.Controls.Command command = this.engine.FrameSite.GetCommand(commandName);
                        String caption = command != null ? command.Caption : null;

                        // A caption that is missing or starts with "IDS_" is replaced, where
                        // possible, by the caption of the command named in the command's own
                        // XmlText, provided that caption is non-empty and does not start with
                        // "IDS_".
                        if (caption == null || caption.StartsWith("IDS_"))
                        {
                            if (command != null && !String.IsNullOrEmpty(command.XmlText))
                            {
                                XmlNode child = XmlUtil.CreateXmlNodeByText(command.XmlText);
                                String childCommandName = Loader.Loader.ConvertString(child.Attributes[AttributeName.Command]);
                                if (childCommandName != null)
                                {
                                    Command childCommand = this.engine.FrameSite.GetCommand(childCommandName);
                                    if (childCommand != null && !String.IsNullOrEmpty(childCommand.Caption) && childCommand.Caption.StartsWith("IDS_") != true)
                                    {
                                        caption = childCommand.Caption;
                                    }
                                }
                            }
                        }

                        // A command with no usable caption is neither written nor recorded, so a
                        // later occurrence of the same name is tried again.
                        if (!String.IsNullOrEmpty(caption))
                        {
                            file.WriteLine("\t<!--{0}-->", caption);
                            file.WriteLine("\t<Command name=\"{0}\" isCustom=\"true\"/>", commandName);

                            addedCommandNames.Add(commandName);
                        }
                        
                        // Expands the command's own XML markup as further items. This runs even
                        // when no caption was written, and with includeSubItem true, so nested
                        // command markup is followed to any depth.
                        if (includeSubItem && command != null && !String.IsNullOrEmpty(command.XmlText))
                        {
                            XmlNode child = XmlUtil.CreateXmlNodeByText(command.XmlText);
                            WriteChildCommandItem(child, file, addedCommandNames, true);
                        }
                    }

                    if (commandItemNode.HasChildNodes)
                        WriteChildCommandItem(commandItemNode, file, addedCommandNames);
                }
            }
        }
    }
}
