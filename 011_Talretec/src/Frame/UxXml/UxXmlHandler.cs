/*
 * Holds one XmlDocument of layout markup, loaded from a file or an embedded resource, and lets
 * callers find elements by name, by guid attribute or by any attribute value, then reorder,
 * insert, remove or change them in place. Every query helper clears one shared StringBuilder,
 * builds an XPath behind the prefix from UxXmlDef and resolves it with a namespace manager built
 * on the document's NameTable. The editing methods locate their targets through these helpers and
 * set IsModified, which the two load methods reset to false. Grid elements get their own path:
 * cells live inside Row children, and each Row takes as many cells as the grid has ColDef
 * children. CreateNode and its wrappers build elements in the root element's namespace and stamp a
 * fresh guid on the new element and all its descendants. ElementName and AttributeName supply the
 * element and attribute name strings used by those queries and checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using Talretec.Controls;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// XAML 分割文件的代码实现类
    /// </summary>
    public class UxXmlHandler : Loader.Loader
    {
        #region 成员变量

        /// <summary>
        /// Reader settings shared by Load and LoadFromAssembly. They are configured once in the
        /// constructor and apply only while a document is being read.
        /// </summary>
        private XmlReaderSettings settings;
        /// <summary>
        /// The document that every query and edit in this class works on. Callers can replace it
        /// through Doc.
        /// </summary>
        protected XmlDocument doc;
        /// <summary>
        /// Reused by every query helper. Each helper clears it before building its XPath, so it
        /// only ever holds the last expression built.
        /// </summary>
        protected StringBuilder xPathBuilder;
        protected Talretec.Controls.Engine engine;

        #endregion 成员变量

        #region 构造函数

        /// <summary>
        /// Constructor
        /// </summary>
        public UxXmlHandler(FrameEngine engine)
            : base(engine)
        {
            // The FrameEngine also goes to the Loader base constructor. Only its ControlEngine is
            // kept in this class.
            this.engine = engine.ControlEngine;

            //初始化变量
            xPathBuilder = new StringBuilder();

            //Create XmlDocument
            doc = new XmlDocument();

            //Configure an XmlReaderSettings
            settings = new XmlReaderSettings();
            // With character checking off, the reader does not throw on characters outside the XML
            // character range. Such characters are loaded as they are.
            settings.CheckCharacters = false;
            //skip the comments
            settings.IgnoreComments = true;
            //skip the whitespaces
            settings.IgnoreWhitespace = true;
        }

        #endregion 构造函数

        #region 公共属性

        /// <summary>
        /// 文件是否修改
        /// </summary>
        public bool IsModified { get; protected set; }

        /// <summary>
        /// Replacing the document redirects all later queries and edits to the new one. It does not
        /// touch IsModified, and the reader settings only matter on the Load paths.
        /// </summary>
        public XmlDocument Doc
        {
            get { return doc; }
            set { doc = value; }
        }

        #endregion 公共属性

        #region 公共函数

        /// <summary>
        /// 读取XAML文件时的ReaderSettings
        /// </summary>
        /// <param name="sourceFilePath">XAML文件路径</param>
        public virtual bool Load(string sourceFilePath)
        {
            // Reset before anything else, so a freshly loaded document counts as unmodified. The
            // reset also happens when the path is null and false is returned.
            IsModified = false;

            // Only a null path is rejected here. An empty or missing path reaches
            // XmlReader.Create, which throws. Unlike LoadFromAssembly, this method does not catch
            // that exception.
            if (sourceFilePath != null)
            {
                // Doc.Load replaces the whole content of Doc with the file's markup. The reader is
                // disposed when the using block ends.
                using (XmlReader reader = XmlReader.Create(sourceFilePath, settings))
                {
                    //Load a XML Document
                    Doc.Load(reader);
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据Assembly读取文件时使用的ReaderSettings
        /// </summary>
        /// <param name="assembly">目标Assembly</param>
        /// <param name="resourceName">目标XAML文件路径</param>
        public virtual bool LoadFromAssembly(Assembly assembly, string resourceName)
        {
            // Same reset as in Load. The document counts as unmodified even if the resource then
            // fails to load.
            IsModified = false;

            // Any exception becomes a false return. This covers a resource name that is not found
            // (GetManifestResourceStream then returns null, and XmlReader.Create rejects the null
            // stream) and malformed markup that Doc.Load throws on.
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                {
                    // The reader uses the shared settings, so comments and whitespace from the
                    // resource are dropped just as in Load.
                    XmlReader reader = XmlReader.Create(stream, settings);
                    if (reader != null)
                    {
                        //Load a XML Document
                        Doc.Load(reader);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 根据节点名和Guid(或GroupId)查找节点
        /// </summary>
        /// <param name="nodeName">节点名</param>
        /// <param name="guid">Guid(或GroupId)</param>
        public XmlNode SelectSingleNode(string nodeName, string guid = null)
        {
            // An empty name returns null before the shared builder is touched.
            if (string.IsNullOrEmpty(nodeName))
                return null;

            xPathBuilder.Clear();
            if (string.IsNullOrEmpty(guid))
            {
                // Without a guid, the XPath is the UxXmlDef root prefix followed by the element
                // name. The first element with that name wins.
                xPathBuilder.Append(UxXmlDef.RootPrefix + nodeName);
            }
            else
            {
                // Example: nodeName "Grid" with guid "abc" gives RootPrefix + "Grid[@guid='abc']",
                // because AttributeName.Guid is "guid". Despite the parameter wording, the filter
                // always uses the guid attribute.
                xPathBuilder.AppendFormat("{0}[@{1}='{2}']",
                    UxXmlDef.RootPrefix + nodeName,
                    AttributeName.Guid, guid);
            }

            // Returns the first match in document order, or null when nothing matches. The
            // namespace manager is built on Doc's NameTable so that prefixes in the path resolve
            // against this document.
            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 根据节点名查找节点
        /// </summary>
        /// <param name="nodeName">节点名</param>
        public XmlNodeList SelectNodes(string nodeName)
        {
            // An empty name gives null. This is the only null this method returns.
            if (string.IsNullOrEmpty(nodeName))
                return null;

            xPathBuilder.Clear();
            xPathBuilder.Append(UxXmlDef.RootPrefix + nodeName);

            // When nothing matches, SelectNodes returns an empty list rather than null. Callers
            // have to check Count, not null.
            return Doc.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 根据Guid(或GroupId)选择父节点的某个直接子节点
        /// </summary>
        /// <param name="parentNodeName">父节点名</param>
        /// <param name="guid">Guid(或GroupId)</param>
        public XmlNode SelectChildNodeByGuid(string parentNodeName, string guid)
        {
            // Both values are required, because the XPath needs the parent name and the child's
            // guid.
            if (string.IsNullOrEmpty(parentNodeName) || string.IsNullOrEmpty(guid))
                return null;

            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}/*[@{1}='{2}']",
                UxXmlDef.RootPrefix + parentNodeName,
                AttributeName.Guid, guid);

            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 根据属性值选择某个节点
        /// </summary>
        /// <param name="attrName">属性名</param>
        /// <param name="value">属性值</param>
        public XmlNode SelectNodeByAttrValue(string attrName, string value)
        {
            // Both values are required, so an empty attribute value can never be searched for.
            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(value))
                return null;

            xPathBuilder.Clear();
            // The root prefix is followed directly by "*", so any element name matches. Example:
            // ("command", "Save") gives RootPrefix + "*[@command='Save']", and the first such
            // element in document order is returned.
            xPathBuilder.AppendFormat("{0}*[@{1}='{2}']",
                UxXmlDef.RootPrefix, attrName, value);

            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 根据Guid选择节点
        /// </summary>
        /// <param name="guid">节点Guid</param>
        public XmlNode SelectNodeByGuid(string guid)
        {
            // Most editing methods locate their target through this overload. A null or empty guid
            // makes them fail without any search.
            if (string.IsNullOrEmpty(guid))
                return null;

            xPathBuilder.Clear();
            // Any element type matches. If two elements carry the same guid, only the first one in
            // document order is found.
            xPathBuilder.AppendFormat("{0}*[@{1}='{2}']",
                UxXmlDef.RootPrefix,
                AttributeName.Guid, guid);

            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Builds the same XPath as SelectSingleNode(nodeName, guid). The difference is that an
        /// empty guid returns null here instead of falling back to a search by name alone.
        /// InsertNode and the indexed RemoveNode use this form.
        /// </summary>
        public XmlNode SelectNodeByGuid(string nodeName, string guid)
        {
            if (string.IsNullOrEmpty(nodeName) || string.IsNullOrEmpty(guid))
                return null;

            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}[@{1}='{2}']",
                UxXmlDef.RootPrefix + nodeName,
                AttributeName.Guid, guid);

            return Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 在同级中上移动
        /// </summary>
        /// <param name="guid">节点Guid</param>
        public bool MoveBefore(string guid)
        {
            // Moves an element one place earlier among its siblings. Example: children A, B, C
            // with MoveBefore(guid of C) give A, C, B.
            if (String.IsNullOrEmpty(guid))
                return false;

            XmlNode refNode = SelectNodeByGuid(guid);
            if (refNode == null)
                return false;

            XmlNode parent = refNode.ParentNode;
            if (parent == null)
                return false;

            // The first child has no previous sibling. That case returns false and leaves the
            // document and IsModified unchanged.
            XmlNode prevSibling = refNode.PreviousSibling;
            if (prevSibling == null)
                return false;

            // The node is detached first and then inserted ahead of its former previous sibling.
            // That sibling stays in the tree and remains a valid reference for the insert.
            parent.RemoveChild(refNode);
            parent.InsertBefore(refNode, prevSibling);

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 在同级中下移动
        /// </summary>
        /// <param name="guid">节点Guid</param>
        public bool MoveAfter(string guid)
        {
            // Mirror of MoveBefore. Example: children A, B, C with MoveAfter(guid of A) give B, A,
            // C.
            if (String.IsNullOrEmpty(guid))
                return false;

            XmlNode refNode = SelectNodeByGuid(guid);
            if (refNode == null)
                return false;

            XmlNode parent = refNode.ParentNode;
            if (parent == null)
                return false;

            // The last child has no next sibling. That case returns false and changes nothing.
            XmlNode nextSibling = refNode.NextSibling;
            if (nextSibling == null)
                return false;

            // After removal, the former next sibling is still in place, so InsertAfter puts the
            // node right behind it.
            parent.RemoveChild(refNode);
            parent.InsertAfter(refNode, nextSibling);

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 在节点下追加子节点
        /// </summary>
        protected XmlNode AppendChildNodeByName(string parentNodeName, XmlNode node)
        {
            // The parent is the first element with this name, with no guid filter. A name that
            // matches nothing returns null without marking the document modified.
            XmlNode parent = SelectSingleNode(parentNodeName);

            if (parent == null)
                return null;

            IsModified = true;
            // ImportNode with deep true copies the node and its whole subtree into Doc, so the
            // argument may come from another document. The copy is appended and returned, not the
            // argument. No guids are added here.
            return parent.AppendChild(Doc.ImportNode(node, true));
        }

        /// <summary>
        /// 在节点下追加子节点
        /// </summary>
        public XmlNode AppendChildNode(string parentGuid, XmlNode node)
        {
            // A null or empty guid, or one that matches nothing, gives null.
            XmlNode parent = SelectNodeByGuid(parentGuid);

            if (parent == null)
                return null;

            // IsModified is set before branching, so it holds for both the grid path and the plain
            // append.
            IsModified = true;

            //添加Grid的直接子节点
            if (parent.Name == ElementName.Grid)
            {
                // For a Grid parent, the node goes into the first Row that has fewer children than
                // there are ColDef elements. In this path the node is passed as it is rather than
                // imported, so it must already belong to Doc.
                return AppendGridChild(parentGuid, node);
            }

            return parent.AppendChild(Doc.ImportNode(node, true));
        }

        /// <summary>
        /// 在Grid的中间插入子节点
        /// </summary>
        private XmlNode InsertGridChild(string refGuid, XmlNode newNode)
        {
            // The reference node is expected to be a cell: its parent is a Row, and the Row's
            // parent is the Grid. Any other shape returns null before anything changes.
            XmlNode refNode = SelectNodeByGuid(refGuid);

            if (refNode.ParentNode == null || refNode.ParentNode.ParentNode == null
                || refNode.ParentNode.ParentNode.Name != ElementName.Grid)
            {
                return null;
            }

            // The grid's own guid is needed because AppendGridChild looks the grid up again by
            // guid for every cell it places.
            XmlNode grid = refNode.ParentNode.ParentNode;
            string gridGuid = null;
            if (grid.Attributes[AttributeName.Guid] != null)
            {
                gridGuid = grid.Attributes[AttributeName.Guid].Value;
            }

            if (string.IsNullOrEmpty(gridGuid))
                return null;

            // ColDef and Row children are selected relative to the grid through the UxXmlDef
            // prefix. A grid without either returns null before any row is emptied.
            XmlNodeList colDefs = grid.SelectNodes(UxXmlDef.Prefix + ElementName.ColDef,
                    UxXmlDef.GetNsMgr(Doc.NameTable));
            if (colDefs == null || colDefs.Count < 1)
                return null;

            XmlNodeList rows = grid.SelectNodes(UxXmlDef.Prefix + ElementName.Row,
                UxXmlDef.GetNsMgr(Doc.NameTable));
            if (rows == null || rows.Count < 1)
                return null;

            // Every cell of every row is collected in order, with the new node placed right after
            // the reference cell. Then all rows are emptied and refilled. Example: 2 ColDefs, rows
            // [A,B][C], inserting X after A gives A,X,B,C, which refills as [A,X][B,C].
            List<XmlNode> nodes = new List<XmlNode>();  //保存原有子节点
            foreach (XmlNode row in rows)
            {
                if (row.HasChildNodes)
                {
                    foreach (XmlNode item in row.ChildNodes)
                    {
                        //保存原有子节点顺序
                        nodes.Add(item);

                        //追加新增节点
                        if (item.Attributes[AttributeName.Guid].Value == refGuid)
                        {
                            nodes.Add(newNode);
                        }
                    }

                    //清除原有子节点
                    while (row.FirstChild != null) row.RemoveChild(row.FirstChild);
                }
            }

            //按顺序添加所有子节点
            foreach (XmlNode item in nodes)
            {
                // Each call scans rows from the first, so cells fill rows in order, up to the
                // ColDef count per row. If the rows cannot hold every collected cell, the surplus
                // is not placed, because AppendGridChild returns null for it.
                AppendGridChild(gridGuid, item);
            }

            // Returns the node that was passed in.
            return newNode;
        }

        /// <summary>
        /// 在Grid的顶层追加子节点
        /// </summary>
        private XmlNode AppendGridChild(string gridGuid, XmlNode newNode)
        {
            // The grid is found again by guid on every call, so a grid without a guid attribute
            // cannot be filled through this method.
            XmlNode grid = SelectNodeByGuid(gridGuid);
            XmlNodeList colDefs = grid.SelectNodes(UxXmlDef.Prefix + ElementName.ColDef,
                UxXmlDef.GetNsMgr(Doc.NameTable));
            if (colDefs == null || colDefs.Count < 1)
                return null;

            XmlNodeList rows = grid.SelectNodes(UxXmlDef.Prefix + ElementName.Row,
                UxXmlDef.GetNsMgr(Doc.NameTable));
            if (rows == null || rows.Count < 1)
                return null;

            // Row capacity equals the number of ColDef children. Example: 3 ColDefs with rows
            // holding 3 and 1 children send the new cell to the second row.
            int numCols = colDefs.Count;
            foreach (XmlNode row in rows)
            {
                if (row.ChildNodes.Count < numCols)
                {
                    //往Row里面添加节点
                    row.AppendChild(newNode);

                    IsModified = true;
                    return newNode;
                }
            }

            // Reached when every row is full. Nothing is changed and IsModified is not set here.
            return null;
        }

        /// <summary>
        /// 在节点后插入子节点
        /// </summary>
        /// <param name="refChildGuid">参考节点</param>
        /// <param name="newChild">待插入节点</param>
        public XmlNode InsertAfter(string refChildGuid, XmlNode newChild)
        {
            // Both a reference guid and a node are required, otherwise null is returned with no
            // change.
            if (String.IsNullOrEmpty(refChildGuid) || newChild == null)
                return null;

            XmlNode refNode = SelectNodeByGuid(refChildGuid);
            if (refNode == null)
                return null;
            if (refNode.ParentNode == null)
                return null;

            // A grandparent named Grid means the reference is a grid cell. In that case the whole
            // grid is reflowed by InsertGridChild instead of a plain sibling insert.
            if (refNode.ParentNode.ParentNode != null
                && refNode.ParentNode.ParentNode.Name == ElementName.Grid)
            {
                InsertGridChild(refChildGuid, newChild);
            }
            else
            {
                // Outside grids the node goes directly behind the reference. It is not imported,
                // so it must already belong to Doc.
                refNode.ParentNode.InsertAfter(newChild, refNode);
            }

            // Both branches set IsModified and return the node that was passed in.
            IsModified = true;
            return newChild;
        }

        /// <summary>
        /// 插入节点
        /// </summary>
        /// <param name="nodeName">父节点名称</param>
        /// <param name="guid">父节点Guid(或GroupId)</param>
        /// <param name="index">首子结点位置</param>
        /// <param name="newNode">待插入节点</param>
        public XmlNode InsertNode(string nodeName, string guid, int index, XmlNode newNode)
        {
            if (String.IsNullOrEmpty(nodeName) || String.IsNullOrEmpty(guid) || newNode == null)
                return null;

            XmlNode node = SelectNodeByGuid(nodeName, guid);
            // The index must name an existing child, from 0 to Count - 1. An element with no
            // children is therefore always rejected, and adding at the end needs AppendChildNode
            // instead. Example: with 3 children, index 3 returns null.
            if (node == null || index < 0 || index > node.ChildNodes.Count - 1)
                return null;

            // The new node takes the given position and later children shift back by one. Example:
            // index 0 makes it the first child. ChildNodes counts every node type, not just
            // elements.
            XmlNode insertedNode = node.InsertBefore(newNode, node.ChildNodes[index]);
            if (insertedNode != null)
            {
                IsModified = true;
            }

            return insertedNode;
        }

        /// <summary>
        /// 更改属性值 
        /// </summary>
        /// <param name="guid">目标Guid(或GroupId)</param>
        /// <param name="attrName">属性名</param>
        /// <param name="value">属性值</param>
        public bool UpdateAttribute(string guid, string attrName, string value)
        {
            // The target is searched across the whole document by guid. A null or empty guid, or
            // one that matches nothing, returns false.
            XmlNode selectedNode = SelectNodeByGuid(guid);

            if (selectedNode == null)
                return false;

            // The attribute is looked up by its exact name. A missing attribute is created, and an
            // existing one is overwritten.
            XmlAttribute attr = selectedNode.Attributes[attrName];

            // 添加
            if (attr == null)
            {
                // The attribute is created in Doc with no namespace, so that it can be appended to
                // an element of this document.
                XmlAttribute newAttr = Doc.CreateAttribute(attrName);
                newAttr.Value = value;

                //更改节点属性 append
                selectedNode.Attributes.Append(newAttr);
            }
            else
            {
                //更改节点属性 set
                attr.Value = value;
            }

            // Set even when the new value equals the old one.
            this.IsModified = true;
            return true;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="guid">节点Guid</param>
        public bool RemoveNode(string guid)
        {
            if (string.IsNullOrEmpty(guid))
                return false;

            // The node is found by guid anywhere in the document. Its whole subtree is removed
            // with it.
            XmlNode node = SelectNodeByGuid(guid);
            if (node == null)
                return false;

            // The node is detached from its parent only when the parent exists. IsModified and the
            // true result follow either way.
            if (node.ParentNode != null)
                node.ParentNode.RemoveChild(node);

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="guid">父节点Guid(或GroupId)</param>
        /// <param name="index">子节点下标</param>
        public bool RemoveNode(string nodeName, string guid, int index)
        {
            if (String.IsNullOrEmpty(nodeName) || String.IsNullOrEmpty(guid))
                return false;

            // The parent is found by element name and guid. The index rule matches InsertNode: it
            // must be from 0 to ChildNodes.Count - 1.
            XmlNode node = SelectNodeByGuid(nodeName, guid);
            if (node == null || index < 0 || index > node.ChildNodes.Count - 1)
                return false;

            // Removes the child at that position, whatever its node type, together with its
            // subtree.
            node.RemoveChild(node.ChildNodes[index]);

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        public bool RemoveNodeByName(string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
                return false;

            // Every element with this name anywhere in the document is removed, not just the
            // first.
            XmlNodeList nodes = SelectNodes(nodeName);
            // The list is null only for an empty name, which was already rejected. When nothing
            // matches, the list is empty and the method still returns true and sets IsModified.
            if (nodes == null)
                return false;

            foreach (XmlNode node in nodes)
            {
                if (node.ParentNode != null)
                    node.ParentNode.RemoveChild(node);
            }

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 删除子节点
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        public bool RemoveAllChild(string nodeName, string guid = null)
        {
            // Without a guid, this clears the first element with the given name. With a guid, only
            // the element carrying it is cleared.
            XmlNode node = SelectSingleNode(nodeName, guid);
            if (node == null)
                return false;

            // XmlElement.RemoveAll removes the attributes as well as the children. The element
            // loses its guid and can no longer be found by guid afterwards.
            node.RemoveAll();

            IsModified = true;
            return true;
        }

        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="nodeName">节点名</param>
        /// <param name="attrNames">属性名</param>
        /// <param name="attrValues">属性值</param>
        public XmlNode CreateNode(string nodeName, string[] attrNames = null, string[] attrValues = null)
        {
            // The element is created in the root element's namespace so that it sits in the same
            // default namespace as the loaded markup. A document must be loaded first, because
            // DocumentElement is read here.
            XmlNode node = Doc.CreateNode(XmlNodeType.Element, nodeName,
                Doc.DocumentElement.NamespaceURI);

            // Attributes are added only when both arrays are given. If either array is null, the
            // element gets no attributes apart from the guid.
            if (attrNames != null && attrValues != null)
            {
                // Names and values are paired by index, so arrays of different lengths return
                // null.
                if (attrNames.Length != attrValues.Length)
                    return null;

                for (int i = 0; i < attrNames.Length; i++)
                {
                    XmlAttribute attr = Doc.CreateAttribute(attrNames[i]);
                    attr.Value = attrValues[i];

                    node.Attributes.Append(attr);
                }
            }

            // Adds a new guid to the element and to any descendants that lack one. A guid supplied
            // in attrNames is kept, because AddGuidAttr only adds missing ones. The element is
            // created but not inserted anywhere.
            AddGuidAttr(node, null);

            return node;
        }

        public XmlNode CreateLinearNode(bool isVert)
        {
            // The isVert attribute holds AttributeValue.True or AttributeValue.False, chosen from
            // the flag.
            return CreateNode(ElementName.Linear,
                new[] { AttributeName.IsVert },
                new[] { isVert ? AttributeValue.True : AttributeValue.False });
        }

        public XmlNode CreateGridNode(int rowCount, int colCount)
        {
            // Both counts must be at least 1, otherwise null is returned.
            if (rowCount <= 0 || colCount <= 0)
            {
                return null;
            }

            // Example: CreateGridNode(2, 3) yields a Grid holding 3 ColDef elements followed by 2
            // empty Row elements. Each child gets its own guid from CreateNode. AppendGridChild
            // then fills each row with up to 3 cells.
            XmlNode grid = CreateNode(ElementName.Grid, null, null);

            for (int i = 0; i < colCount; ++i)
            {
                grid.AppendChild(CreateNode(ElementName.ColDef));
            }

            for (int i = 0; i < rowCount; ++i)
            {
                grid.AppendChild(CreateNode(ElementName.Row));
            }

            return grid;
        }

        public XmlNode CreateSeparatorNode()
        {
            return CreateNode(ElementName.Separator, null, null);
        }

        public XmlNode CreateCommandItemNode(string commandName)
        {
            // The element carries a command attribute with the given name, plus a generated guid.
            return CreateNode(ElementName.CommandItem,
                new[] { AttributeName.Command },
                new[] { commandName });
        }

        /// <summary>
        /// 递归添加guid属性
        /// </summary>
        /// <param name="node">添加目标节点</param>
        /// <param name="doc">XmlDocument，为null时使用this.Doc</param>
        public void AddGuidAttr(XmlNode node, XmlDocument doc = null)
        {
            // A null node is ignored, which also ends the recursion for a missing child.
            if (node == null)
                return;

            // Attributes are created by the given document, which must own the node. An attribute
            // from another document cannot be appended to the node's attribute collection.
            if (doc == null)
                doc = Doc;

            // An existing guid is never replaced, so calling this again on the same subtree adds
            // nothing new.
            if (node.Attributes[AttributeName.Guid] == null)
            {
                XmlAttribute newAttr = doc.CreateAttribute(AttributeName.Guid);
                // Guid.ToString uses the default format: 32 hex digits in hyphen-separated groups.
                newAttr.Value = Guid.NewGuid().ToString();
                node.Attributes.Append(newAttr);
            }

            if (node.HasChildNodes)
            {
                foreach (XmlNode item in node.ChildNodes)
                {
                    // Comment children are skipped, as they have no attribute collection to
                    // receive a guid. Every other child is handled recursively with the same
                    // document.
                    if (item.NodeType != XmlNodeType.Comment)
                    {
                        AddGuidAttr(item, doc);
                    }
                }
            }
        }
        #endregion 公共函数
    }

    /// <summary>
    /// XML元素名常量类
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class ElementName
    {
        /// <summary>
        /// The XPath queries and the Name comparisons in UxXmlHandler match these strings
        /// case-sensitively, so they must equal the element names in the markup exactly.
        /// </summary>
        public static readonly string AppInfoList = "AppInfoList";
        public static readonly string AttrGrid = "AttrGrid";

        public static readonly string Body = "Body";
        public static readonly string Border = "Border";
        public static readonly string Bookmark = "Bookmark";
        public static readonly string Button = "Button";

        public static readonly string CategoryTop = "CategoryTop";
        public static readonly string CategoryBottom = "CategoryBottom";
        public static readonly string Check = "Check";
        public static readonly string Col = "Col";
        /// <summary>
        /// The number of ColDef children of a Grid sets how many cells each Row may hold, in
        /// AppendGridChild and InsertGridChild.
        /// </summary>
        public static readonly string ColDef = "ColDef";
        public static readonly string ColorButton = "ColorButton";
        public static readonly string ColorPicker = "ColorPicker";
        public static readonly string Combo = "Combo";
        public static readonly string Command = "Command";
        public static readonly string CommandGroup = "CommandGroup";
        public static readonly string CommandItem = "CommandItem";
        public static readonly string Commands = "Commands";
        public static readonly string CommonPanel = "CommonPanel";
        public static readonly string CompatOptions = "CompatOptions";
        public static readonly string CompatItem = "CompatItem";
        public static readonly string ContextMenu = "ContextMenu";
        public static readonly string CustomControlHost = "CustomControlHost";

        public static readonly string Data = "Data";
        public static readonly string DataSource = "DataSource";
        public static readonly string DataSources = "DataSources";
        public static readonly string DataGrid = "DataGrid";
        public static readonly string DatePicker = "DatePicker";
        public static readonly string Dialog = "Dialog";
        public static readonly string DialogButton = "DialogButton";

        public static readonly string Dic = "Dic";
        public static readonly string Edit = "Edit";
        public static readonly string Expander = "Expander";

        public static readonly string FloatingToolBar = "FloatingToolBar";
        public static readonly string FloatingToolBars = "FloatingToolBars";
        public static readonly string Frame = "Frame";
        public static readonly string FrameMenu = "FrameMenu";

        public static readonly string GradationSlider = "GradationSlider";
        /// <summary>
        /// Compared against XmlNode.Name in AppendChildNode and InsertAfter to pick the grid path.
        /// Also used by CreateGridNode.
        /// </summary>
        public static readonly string Grid = "Grid";
        public static readonly string GridSplitter = "GridSplitter";
        public static readonly string GroupBox = "GroupBox";

        public static readonly string Header = "Header";
        public static readonly string HorizSymbol = "HorizSymbol"; // 数轴
        public static readonly string Hyperlink = "Hyperlink";

        public static readonly string Label = "Label";
        public static readonly string HwndWidget = "HwndWidget";
        /// <summary>
        /// Element created by CreateLinearNode, with the isVert attribute set.
        /// </summary>
        public static readonly string Linear = "Linear";
        public static readonly string List = "List";
        public static readonly string MenuTab = "MenuTab";
        public static readonly string VertList = "VertList";
        public static readonly string HorizList = "HorizList";
        public static readonly string ListView = "ListView";

        public static readonly string MenuBar = "MenuBar";
        public static readonly string ObjectView = "ObjectView";
        public static readonly string QuickMenu = "QuickMenu";

        public static readonly string Progress = "Progress";

        public static readonly string Radio = "Radio";
        public static readonly string RecentFileList = "RecentFileList";
        public static readonly string RepeatButton = "RepeatButton";
        public static readonly string RightCaptionButton = "RightCaptionButton";
        public static readonly string RichEdit = "RichEdit";
        /// <summary>
        /// Grid rows. Cells are their direct children, and rows are filled in document order.
        /// </summary>
        public static readonly string Row = "Row";
        public static readonly string RowCol = "RowCol";

        public static readonly string StartPage = "StartPage";
        public static readonly string Script = "Script";
        public static readonly string ScrollBar = "ScrollBar";
        public static readonly string VertScroll = "VertScroll";
        /// <summary>
        /// Element created by CreateSeparatorNode with only a guid attribute.
        /// </summary>
        public static readonly string Separator = "Separator";
        public static readonly string Shortcut = "Shortcut";
        public static readonly string ShortcutMap = "ShortcutMap";
        public static readonly string Slider = "Slider";
        public static readonly string SmartTag = "SmartTag";
        public static readonly string Snap = "Snap";
        public static readonly string Spin = "Spin";
        public static readonly string SpinCombo = "SpinCombo";
        public static readonly string StatusBar = "StatusBar";
        public static readonly string StatusBars = "StatusBars";
        public static readonly string Symbol = "Symbol";

        public static readonly string Tab = "Tab";
        public static readonly string TabItem = "TabItem";
        public static readonly string TabPanel = "TabPanel"; // tab item里面放面板
        public static readonly string TitleBar = "TitleBar";
        public static readonly string ToolBar = "ToolBar";
        public static readonly string ToolBars = "ToolBars";
        public static readonly string ToolBarList = "ToolBarList";
        public static readonly string ToolBox = "ToolBox";
        public static readonly string ToolBoxes = "ToolBoxes";
        public static readonly string Gallery = "Gallery";
        public static readonly string TreeAgent = "TreeAgent"; // 部分父节点不需要交互，用此控件替代
        public static readonly string TreeView = "TreeView";
        public static readonly string TreeViewItem = "TreeViewItem";

        public static readonly string UndoRedo = "UndoRedo";

        public static readonly string WebBrowser = "WebBrowser";
        public static readonly string Workspace = "Workspace";
        public static readonly string WorkspaceItem = "WorkspaceItem";
        public static readonly string WorkspaceList = "WorkspaceList";
        public static readonly string WindowList = "WindowList";

        public static readonly string Zone = "Zone";

        public static readonly string TalretecAddinInfo = "TalretecAddinInfo";
        public static readonly string Host = "Host";
        public static readonly string Hosts = "Hosts";
        public static readonly string Id = "Id";
        public static readonly string Type = "Type";
        public static readonly string Version = "Version";
        public static readonly string InterfaceVersion = "InterfaceVersion";
        public static readonly string DefaultLocale = "DefaultLocale";
        public static readonly string Author = "Author";
        public static readonly string EntryAssembly = "EntryAssembly";
        public static readonly string Name = "Name";
        public static readonly string Desc = "Desc";
        public static readonly string Icons = "Icons";
        public static readonly string Permissions = "Permissions";
        public static readonly string Restart = "Restart";

        public static readonly string AddinMenus = "AddinMenus";

        public static readonly string Override = "Override";
        public static readonly string FrameOverrides = "FrameOverrides";

        public static readonly string Resources = "Resources";
        public static readonly string String = "String";
    }

    /// <summary>
    /// XML属性名常量类
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class AttributeName
    {
        /// <summary>
        /// Attribute names are matched case-sensitively by the XPath filters and by the Attributes
        /// indexer, so they must equal the markup exactly.
        /// </summary>
        public static readonly string Actor = "actor";                    // Pattern: public/private/protected
        public static readonly string Args = "args";

        public static readonly string IsAutoIncrease = "isAutoIncrease";
        public static readonly string IsAutoSubEnabled = "isAutoSubEnabled";
        public static readonly string IsAutoSubPanelEnabled = "isAutoSubPanelEnabled";
        public static readonly string IsSubModalFrame = "isSubModalFrame";

        public static readonly string Background = "background";
        public static readonly string BaseUnit = "baseUnit";
        public static readonly string BindingName = "bindingName";
        public static readonly string BottomText = "bottomText";
        public static readonly string HasBorder = "hasBorder";
        public static readonly string ButtonStyle = "buttonStyle";

        public static readonly string Caption = "caption";
        public static readonly string CaptionHorizAlign = "captionHorizAlign";
        public static readonly string ChangeType = "changeType";

        public static readonly string HasCaption = "hasCaption";
        public static readonly string HasToolContextMenu = "hasToolContextMenu"; // 对BI标题栏有效
        public static readonly string IsSyncSelectAndFocus = "isSyncSelectAndFocus";
        public static readonly string IsChecked = "isChecked";
        public static readonly string HasCloseDoc = "hasCloseDoc";
        public static readonly string ColCount = "colCount";
        public static readonly string ColIndex = "colIndex";
        public static readonly string ContentMinWidth = "contentMinWidth";
        public static readonly string ContentMinHeight = "contentMinHeight";
        public static readonly string IsColorFill = "isColorFill";
        public static readonly string ColSpan = "colSpan";
        public static readonly string IsConvertDefaultUnit = "isConvertDefaultUnit";  // CustomControlHost专用
        /// <summary>
        /// Set by CreateCommandItemNode to the command name it is given.
        /// </summary>
        public static readonly string Command = "command";
        public static readonly string Cur = "cur";

        public static readonly string IsCustom = "isCustom";
        public static readonly string DataSource = "dataSource";
        public static readonly string DefaultHeight = "defaultHeight";
        public static readonly string DefaultWidth = "defaultWidth";
        public static readonly string DefaultTabStop = "defaultTabStop";
        public static readonly string Desc = "desc";
        public static readonly string DialogSerializeStyle = "dialogSerializeStyle";
        public static readonly string Dock = "dock";
        public static readonly string DockingWorkspaceMinWidth = "dockingWorkspaceMinWidth";

        public static readonly string IsEditable = "isEditable";
        public static readonly string hasEdit = "hasEdit";
        public static readonly string EmptyText = "emptyText";
        public static readonly string IsElipsis = "isElipsis";
        public static readonly string IsExpand = "isExpand";
        public static readonly string IsExpanderStyle = "isExpanderStyle";

        public static readonly string IsFixedColCount = "isFixedColCount";
        public static readonly string IsFixedPopupWidth = "isFixedPopupWidth";
        public static readonly string FontWeight = "fontWeight";
        public static readonly string Foreground = "foreground";

        public static readonly string GroupName = "groupName";

        public static readonly string IsCacheable = "isCacheable";
        public static readonly string IsDefault = "isDefault";
        public static readonly string IsTintColor = "isTintColor";
        public static readonly string IsFloatingPopup = "isFloatingPopup";
        public static readonly string IsKeyboardFocusInItem = "isKeyboardFocusInItem";
        public static readonly string IsPopupUnitPoint = "isPopupUnitPoint";

        public static readonly string IsResizable = "isResizable";
        public static readonly string IsSearchStyle = "isSearchStyle";
        public static readonly string IsSerializable = "isSerializable";
        public static readonly string IsShapePrecision = "isShapePrecision";
        public static readonly string IsSheet = "isSheet";
        public static readonly string IsStretchImage = "isStretchImage";
        public static readonly string IsSupportOpacity = "isSupportOpacity";
        public static readonly string IsEnableZoom = "isEnableZoom";

        public static readonly string FontSize = "fontSize";

        public static readonly string HasFold = "hasFold";
        public static readonly string HasGripper = "hasGripper";

        public static readonly string IsGroup = "isGroup";
        public static readonly string IsGroupStyle = "isGroupStyle";
        /// <summary>
        /// The key attribute for every guid lookup and for the grid cell matching. AddGuidAttr
        /// fills it in wherever it is missing.
        /// </summary>
        public static readonly string Guid = "guid";

        public static readonly string HasUnitCh = "hasUnitCh";
        public static readonly string HasUnitLine = "hasUnitLine";
        public static readonly string HasUnitTwip = "hasUnitTwip";
        public static readonly string HasUnitPercent = "hasUnitPercent";

        public static readonly string IsDelayRender = "isDelayRender";
        public static readonly string IsFixedUnit = "isFixedUnit";
        public static readonly string IsForcedUpdate = "isForcedUpdate";

        public static readonly string IsSupportAni = "isSupportAni";

        public static readonly string HasContextHelp = "hasContextHelp";
        public static readonly string HasPopupScroll = "hasPopupScroll";
        public static readonly string HasTooltip = "hasTooltip";

        public static readonly string HeaderStyle = "headerStyle";
        public static readonly string HasHeader = "hasHeader";
        public static readonly string Height = "height";
        public static readonly string Help = "help";
        public static readonly string HelpImage = "helpImage";
        public static readonly string HintText = "hintText";
        public static readonly string HorizAlign = "horizAlign";
        public static readonly string HorizScrollBarVisibility = "horizScrollBarVisibility";

        public static readonly string IconOnlyImageHorizAlign = "iconOnlyImageHorizAlign";

        public static readonly string Id = "id";
        public static readonly string Image = "image";
        public static readonly string ImageSource = "imageSource";
        public static readonly string Increase = "increase";

        public static readonly string IsCommandChangeable = "isCommandChangeable";
        public static readonly string IsDelayMeasure = "isDelayMeasure";
        public static readonly string IsEnabled = "isEnabled";
        public static readonly string IsEnableDrop = "isEnableDrop";
        public static readonly string IsEnableMouseOver = "isEnableMouseOver";
        public static readonly string IsGrid = "isGrid";
        public static readonly string IsMeasureVisible = "isMeasureVisible";

        public static readonly string HasMin = "hasMin";
        public static readonly string HasMax = "hasMax";
        public static readonly string HasWaitCursor = "hasWaitCursor";
        public static readonly string HasItemBorder = "hasItemBorder";
        public static readonly string ItemBackground = "itemBackground";
        public static readonly string ItemHeight = "itemHeight";
        public static readonly string ItemsAlign = "itemsAlign";
        public static readonly string ItemSizeStyle = "itemSizeStyle";
        public static readonly string ItemStyle = "itemStyle";
        public static readonly string ItemWidth = "itemWidth";

        public static readonly string IsAlphanumeric = "isAlphanumeric";
        public static readonly string IsNumeric = "isNumeric";

        public static readonly string Key = "key";

        public static readonly string LabelImage = "labelImage";
        public static readonly string LanguageStyle = "languageStyle";
        public static readonly string ImageStretch = "imageStretch";
        public static readonly string LargeImage = "largeImage";
        public static readonly string ListHeight = "listHeight";
        public static readonly string ListWidth = "listWidth";

        public static readonly string Margin = "margin";
        public static readonly string Padding = "padding";
        public static readonly string Msg = "msg";
        public static readonly string Max = "max";
        public static readonly string MaxWidth = "maxWidth";
        public static readonly string MaxColCount = "maxColCount";
        public static readonly string MaxRowCount = "maxRowCount";
        public static readonly string MaxLength = "maxLength";
        public static readonly string IsMenuStyle = "isMenuStyle";
        public static readonly string Mid = "mid";
        public static readonly string Min = "min";
        public static readonly string MinColCount = "minColCount";
        public static readonly string MinHeight = "minHeight";
        public static readonly string MinRowCount = "minRowCount";
        public static readonly string MinWidth = "minWidth";
        public static readonly string Mnemonic = "mnemonic";
        public static readonly string Modifiers = "modifiers";
        public static readonly string IsMultiline = "isMultiline";

        public static readonly string Name = "name";
        public static readonly string NextKey = "nextKey";

        public static readonly string Option = "option";
        public static readonly string OriginalMode = "originalMode";
        public static readonly string OriginalModifiers = "originalModifiers";
        /// <summary>
        /// The value's casing differs from the field name ("originalprevKey"). Markup must use the
        /// value's casing for a match.
        /// </summary>
        public static readonly string OriginalPrevKey = "originalprevKey";
        /// <summary>
        /// Same as above: the value is "originalnextKey", with a lower-case n after "original".
        /// </summary>
        public static readonly string OriginalNextKey = "originalnextKey";

        public static readonly string DlgId = "dlgId";

        public static readonly string IsInt = "isInt";
        public static readonly string IsForcedVirtual = "isForcedVirtual";
        public static readonly string IsPassword = "isPassword";
        public static readonly string Position = "position";
        public static readonly string Precision = "precision";
        public static readonly string PrevKey = "prevKey";
        public static readonly string Priority = "priority";

        public static readonly string IsRadioOwner = "isRadioOwner";
        public static readonly string Ratio = "ratio";
        public static readonly string RowCount = "rowCount";
        public static readonly string RowSpan = "rowSpan";

        public static readonly string HasScrollSpace = "hasScrollSpace";
        public static readonly string HasSearch = "hasSearch";

        public static readonly string SelectedImage = "selectedImage";
        public static readonly string SelectedIndex = "selectedIndex";
        public static readonly string SelectionMode = "selectionMode";
        public static readonly string HasSeparator = "hasSeparator";
        public static readonly string ShortcutMode = "shortcutMode";
        public static readonly string ShowAdView = "showAdView";
        public static readonly string Style = "style";
        public static readonly string StretchWidth = "stretchWidth";
        public static readonly string StretchHeight = "stretchHeight";
        public static readonly string IsSmall = "isSmall";
        public static readonly string SizeStyle = "sizeStyle";
        public static readonly string SmallImage = "smallImage";
        public static readonly string Ticks = "ticks";

        public static readonly string IsSort = "isSort";
        public static readonly string Source = "source";
        public static readonly string IsSpace = "isSpace";
        public static readonly string IsAutoPopupClosed = "isAutoPopupClosed";

        public static readonly string TabIndex = "tabIndex";
        public static readonly string Tag = "tag";
        public static readonly string Target = "target";
        public static readonly string Text = "text";
        public static readonly string TextAlign = "textAlign";
        public static readonly string TitleAlign = "titleAlign";
        public static readonly string IsToggle = "isToggle";
        public static readonly string ToolBoxId = "toolBoxId";
        public static readonly string Tooltip = "tooltip";

        public static readonly string UndoRedo = "undoRedo";
        public static readonly string Unit = "unit";
        public static readonly string Updater = "updater";

        public static readonly string IsBottomLayout = "isBottomLayout";

        public static readonly string Value = "value";
        /// <summary>
        /// Written by CreateLinearNode as AttributeValue.True or AttributeValue.False.
        /// </summary>
        public static readonly string IsVert = "isVert";
        public static readonly string Version = "version";
        public static readonly string VertScrollBarVisibility = "vertScrollBarVisibility";
        public static readonly string VertAlign = "vertAlign";
        public static readonly string Visibility = "visibility";

        public static readonly string Widget = "widget";
        public static readonly string Width = "width";
        public static readonly string WhereTo = "whereTo";

        public static readonly string ZoomRatio = "zoomRatio";

        //TalretecAddinInfo
        public static readonly string HasCategory = "hasCategory";

        //阅览模式
        public static readonly string IsPreview = "isPreview";
        /// <summary>
        /// Unlike most values here, this one starts with a capital letter. Markup must use
        /// "HasRecent" exactly for a case-sensitive match.
        /// </summary>
        public static readonly string HasRecent = "HasRecent";

        public static readonly string IsAcceptsReturn = "isAcceptsReturn";
        public static readonly string IsStretch = "isStretch";
        public static readonly string IsCompact = "isCompact";
        public static readonly string IsAutoPosition = "isAutoPosition";
        public static readonly string IsAutoClosed = "isAutoClosed";
        public static readonly string Culture = "culture";
        public static readonly string Url = "url";
        public static readonly string Mailto = "mailto";
        public static readonly string AddinId = "addinId";
        public static readonly string WebType = "webType";
        public static readonly string Size = "size";
        public static readonly string Type = "type";
        public static readonly string IsSearchEnabled = "isSearchEnabled";
        public static readonly string SmallChange = "smallChange";
    }
}
