/*
 * Serves as the abstract base for the XML view loaders. Each subclass implements Load to turn an
 * XML element into a View, and this class supplies the shared steps they call. SetViewAttrs
 * applies id, mnemonic, guid and add-in adapter; SetWidgetAttrs builds on it with size, alignment,
 * visibility, description, font, tab index and margin; SetPanelAttrs reuses SetWidgetAttrs. Other
 * helpers attach compatibility options and hover tooltips, pick a button style from whether an
 * action and a popup exist, and classify nodes by element name or through FrameEngine.UxXmlLoader.
 * Attributes are read through the static converters on Loader, whose null or None results mark an
 * absent attribute.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using static Talretec.Foundation.Interface.AttrType;
using Talretec.Frame.UxXml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Subclasses are constructed with the FrameEngine and load nested elements by calling
    /// FrameEngine.UxXmlLoader.LoadView, so one element's Load can lead to other loaders' Load
    /// calls for its children.
    /// </summary>
    public abstract class ViewLoader : Loader
    {
        #region 抽象方法
        #region 加载视图Load(XmlNode node, ContainerType containerType, params object[] arg)
        /// <summary>
        /// 加载视图
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <param name="containerType">容器类型</param>
        /// <param name="arg">参数列表，可以为空</param>
        /// <returns>视图</returns>
        public abstract View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args);
        #endregion
        #endregion
        #region 构造方法
        public ViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }
        #endregion

        #region 实例方法

        #region 设置控件属性(View view, XmlNode node)
        /// <summary>
        /// 设置视图属性
        /// </summary>
        /// <param name="view">视图</param>
        /// <param name="node">Xml节点</param>
        protected void SetViewAttrs(View view, XmlNode node)
        {
            // Each value is applied only when present, so a view reused with another node keeps
            // any property that node does not mention.
            var id = Loader.ConvertId(node.Attributes[UxXml.AttributeName.Id]);
            var mnemonic = Loader.ConvertString(node.Attributes[UxXml.AttributeName.Mnemonic]);
            var guid = Loader.ConvertString(node.Attributes[UxXml.AttributeName.Guid]);
            if (id != null)
            {
                view.Id = id;
            }
            // A Mnemonic equal to AttributeValue.None turns mnemonic support off without setting a
            // mnemonic. Any other value both sets the mnemonic and turns support on. An absent
            // attribute changes neither.
            if (mnemonic != null)
            {
                //当Mnemonic="None",加载助记词时略掉。
                if (mnemonic == AttributeValue.None)
                {
                    view.IsSupportMnemonic = false;
                }
                else
                {
                    view.Mnemonic = mnemonic;
                    view.IsSupportMnemonic = true;
                }
            }
            if (guid != null)
            {
                view.Guid = guid;
            }
            // Unlike the other properties, the add-in adapter is assigned unconditionally with
            // whatever GetAddinAdapter returns for the node.
            view.AddinAdapter = this.GetAddinAdapter(node);
        }
        #endregion

        #region 设置窗口部件属性(Widget widget, XmlNode node)
        /// <summary>
        /// 设置窗口部件属性
        /// </summary>
        /// <param name="widget">窗口部件</param>
        /// <param name="node">Xml节点</param>
        protected void SetWidgetAttrs(Widget widget, XmlNode node)
        {
            //设置视图属性
            this.SetViewAttrs(widget, node);
            // Width and height are converted with ConvertSize, but the minimum sizes use
            // ConvertInt.
            var width = Loader.ConvertSize(node.Attributes[UxXml.AttributeName.Width]);
            var height = Loader.ConvertSize(node.Attributes[UxXml.AttributeName.Height]);
            var minWidth = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinWidth]);
            var minHeight = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinHeight]);
            var isEnabled = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsEnabled]);
            var vertAlign = Loader.ConvertVertAlign(node.Attributes[UxXml.AttributeName.VertAlign]);
            var horizAlign = Loader.ConvertHorizAlign(node.Attributes[UxXml.AttributeName.HorizAlign]);
            var visibility = Loader.ConvertVisibility(node.Attributes[UxXml.AttributeName.Visibility]);
            //次要说明的获取具有最末优先级，需要在设置命令之后设置！
            var desc = this.GetCaption(node, node.Attributes[UxXml.AttributeName.Desc], ContainerType.HelpToolTip);
            var fontSize = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.FontSize]);
            var tabIndex = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.TabIndex]);
            var margin = Loader.ConvertThickness(node.Attributes[UxXml.AttributeName.Margin], this.FrameEngine.UxXmlLoader);
            // Nullable values are applied only when non-null, and the alignment and visibility
            // enums only when not None. None in those enums therefore stands for an absent
            // attribute, never for a value to set.
            if (width != null)
            {
                widget.Width = width.Value;
            }
            if (height != null)
            {
                widget.Height = height.Value;
            }
            if (minWidth != null)
            {
                widget.MinWidth = minWidth.Value;
            }
            if (minHeight != null)
            {
                widget.MinHeight = minHeight.Value;
            }
            if (isEnabled != null)
            {
                widget.IsEnabled = isEnabled.Value;
            }
            if (vertAlign != VertAlign.None)
            {
                widget.VertAlign = vertAlign;
            }
            if (horizAlign != HorizAlign.None)
            {
                widget.HorizAlign = horizAlign;
            }
            if (visibility != Visibility.None)
            {
                widget.Visibility = visibility;
            }
            if (desc != null)
            {
                widget.Desc = desc;
            }
            if (fontSize != null)
            {
                widget.FontSize = fontSize.Value;
            }
            if (tabIndex != null)
            {
                widget.TabIndex = tabIndex.Value;
            }
            if (margin != null)
            {
                widget.Margin = margin.Value;
            }
        }
        #endregion

        #region 设置兼容项(Widget widget, XmlNode node)
        protected void SetCompatOptions(Widget widget, XmlNode node)
        {
            // Does nothing if either argument is null. MenuBarLoader passes a child's FirstChild,
            // which is null for an element without children.
            if (widget == null || node == null) { return; }
            // Only a CompatOptions element with at least one element child is processed. A node
            // with any other name leaves widget.CompatItems unchanged.
            if (node.Name == ElementName.CompatOptions && HasChildNodes(node))
            {
                var compatItems = new List<CompatItem>();
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Children other than CompatItem are skipped. Each CompatItem supplies option,
                    // dialog id, message, style and arguments, and the arguments are converted
                    // according to the style read just before them.
                    if (child.Name == ElementName.CompatItem)
                    {
                        var option = Loader.ConvertString(child.Attributes[AttributeName.Option]);
                        var dialogId = Loader.ConvertString(child.Attributes[AttributeName.DlgId]);
                        var message = this.GetCaption(node, child.Attributes[AttributeName.Msg]);
                        var style = Loader.ConvertCompatStyle(child.Attributes[AttributeName.Style]);
                        var argsArray = Loader.ConvertArgs(style, child.Attributes[AttributeName.Args]);
                        var compatItem = new CompatItem(option, dialogId, message, style, argsArray);
                        compatItems.Add(compatItem);
                    }
                }
                // The new list replaces any compatibility items the widget already had. It can be
                // empty if no child is a CompatItem.
                widget.CompatItems = compatItems;
            }
        }
        #endregion

        #region 设置Panel属性(Panel panel, XmlNode node)
        /// <summary>
        /// 设置控件面板属性
        /// </summary>
        /// <param name="panel">控件面板</param>
        /// <param name="node">Xml节点</param>
        protected void SetPanelAttrs(Panel panel, XmlNode node)
        {
            this.SetWidgetAttrs(panel, node);
        }
        #endregion
        #endregion

        #region 静态方法

        #region 设置悬停视图HelpToolTip(Widget widget, ContainerType containerType)
        /// <summary>
        /// 设置悬停视图HelpToolTip
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="containerType"></param>
        protected void SetHelpToolTip(Widget widget, ContainerType containerType, Command command = null)
        {
            //判断容器类型
            if (containerType != ContainerType.ToolBox && containerType != ContainerType.ToolBoxSmall
                && containerType != ContainerType.ToolBoxHorizSmall && containerType != ContainerType.ToolBar)
            { return; }
            //2014-12-17 ToolBoxGallery库管理器中不需要悬浮工具条
            if (widget is ToolBoxGallery || (widget is Check && containerType == ContainerType.ToolBar))
            { return; }
            //需要在悬停视图中取得悬停信息
            Command targetCommand = null;
            //设置命令隐藏界面后，优先级变为命令的悬停优先级，而次要说明的优先级最低
            if (widget.CommandRef != null && !string.IsNullOrEmpty(widget.CommandRef.Desc))
            {
                // The command is chosen by priority: first the widget's own CommandRef when its
                // Desc is non-empty, otherwise the command argument when its Desc is non-empty.
                targetCommand = widget.CommandRef;
            }
            else if (command != null && !string.IsNullOrEmpty(command.Desc))
            {
                targetCommand = command;
            }
            // When neither command has a description, ToolBar and ToolBoxHorizSmall containers
            // still get a tooltip from the widget's command or, failing that, the argument;
            // ToolBox and ToolBoxSmall get none. Example: a button whose command has an empty Desc
            // gets no tooltip in a ToolBox, but gets one built from that command in a ToolBar.
            if (targetCommand == null)
            {
                if (containerType == ContainerType.ToolBar || containerType == ContainerType.ToolBoxHorizSmall)
                {
                    //ToolBar 的子widget需要继承
                    targetCommand = widget.CommandRef != null ? widget.CommandRef : command;
                    if (targetCommand == null)
                    { return; }
                }
                else
                { return; }
            }
            var desc = targetCommand.Desc;
            var toolTip = new HelpToolTip(this.FrameEngine.ControlEngine);
            // The tooltip is bound to the widget's native implementation both as DataContext and
            // as the target passed to Load. Load is called last, after every tooltip property has
            // been set.
            toolTip.DataContext = widget.GetNativeImpl();
            // Caption and description each prefer the widget's own value and fall back to the
            // chosen command's Caption and Desc.
            var caption = Controls.Util.GetCaption(widget);
            if (caption != null)
            {
                toolTip.Caption = caption;
            }
            else
            { toolTip.Caption = targetCommand.Caption; }

            if (widget.Desc != null)
            {
                toolTip.Description = widget.Desc;
            }
            else
            {
                toolTip.Description = desc;
            }
            // Help image, help URL and help text come from the chosen command and the control
            // engine's string manager, not from the widget.
            toolTip.HelpImage = this.GetHelpImage(targetCommand.HelpImage);
            toolTip.HelpUrl = targetCommand.HelpUrl;
            toolTip.HelpText = this.FrameEngine.ControlEngine.StringManager.HelpText;
            toolTip.Load(widget.GetNativeImpl(), containerType);
        }
        #endregion

        #region 获取按钮样式(bool existsActor, bool hasPopup)
        /// <summary>
        /// 获取按钮样式
        /// </summary>
        /// <param name="existsActor"></param>
        /// <param name="hasPopup"></param>
        /// <returns>按钮样式</returns>
        protected static ButtonStyle GetButtonStyle(bool existsActor, bool hasPopup, ContainerType containerType = ContainerType.None, bool isButton = true)
        {
            // There are four cases. An action alone gives Normal, a popup alone gives Combo, both
            // give TwoPart, and neither keeps the initial Normal. The both case becomes Combo
            // instead when the container is Submenu and isButton is true: (true, true, Submenu,
            // true) returns Combo, while (true, true, ToolBar) returns TwoPart.
            var buttonStyle = ButtonStyle.Normal;
            if (existsActor == true && hasPopup == false)
            {
                buttonStyle = ButtonStyle.Normal;
            }
            else if (existsActor == false && hasPopup == true)
            {
                buttonStyle = ButtonStyle.Combo;
            }
            else if (existsActor == true && hasPopup == true)
            {
                if (containerType == ContainerType.Submenu && isButton == true)
                {
                    buttonStyle = ButtonStyle.Combo;
                }
                else
                {
                    buttonStyle = ButtonStyle.TwoPart;
                }
            }
            return buttonStyle;
        }
        #endregion

        #region 节点是否具有子节点(XmlNode node)
        /// <summary>
        /// 节点是否具有子节点
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>节点是否具有子节点</returns>
        public static bool HasChildNodes(XmlNode node)
        {
            // Counts only element children: text, whitespace and comment nodes are ignored, and
            // CompatOptions elements are skipped by name. Example: a node holding only a
            // CompatOptions element and whitespace returns false, so ToolBarLoader and
            // ToolBoxLoader store no lazy XML for it.
            if (node.HasChildNodes == false) { return false; }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == ElementName.CompatOptions)
                {
                    continue;
                }
                else if (child.NodeType == XmlNodeType.Element)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 是否为命令项(XmlNode node)
        /// <summary>
        /// 是否为命令项
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        public static Boolean IsCommandItem(XmlNode node)
        {
            // A null node yields false rather than an exception; the other Is helpers below do the
            // same.
            if (node == null) { return false; }
            return node.Name == ElementName.CommandItem;
        }
        #endregion
        #region 是否为面板(XmlNode node)
        /// <summary>
        /// 是否为面板
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        public Boolean IsPanel(XmlNode node)
        {
            if (node == null) { return false; }
            // Panel, widget and compatibility-option checks are delegated to UxXmlLoader. The
            // command item, column definition and row checks compare the element name directly.
            return this.FrameEngine.UxXmlLoader.IsPanel(node);
        }
        #endregion
        #region 是否为窗口部件(XmlNode node)
        /// <summary>
        /// 是否为窗口部件
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        public Boolean IsWidget(XmlNode node)
        {
            if (node == null) { return false; }
            return this.FrameEngine.UxXmlLoader.IsWidget(node);
        }
        #endregion
        #region 是否为兼容选项(XmlNode node)
        /// <summary>
        /// 是否为兼容项
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        public Boolean IsCompatOptions(XmlNode node)
        {
            if (node == null) { return false; }
            return this.FrameEngine.UxXmlLoader.IsCompatOptions(node);
        }
        #endregion
        #region 是否为列定义(XmlNode node)
        /// <summary>
        /// 是否为对话框列定义
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        protected static Boolean IsColDef(XmlNode node)
        {
            if (node == null) { return false; }
            return node.Name == ElementName.ColDef;
        }
        #endregion
        #region 是否为行(XmlNode node)
        /// <summary>
        /// 是否为对话框行
        /// </summary>
        /// <param name="node">XmlNode节点</param>
        /// <returns></returns>
        protected static Boolean IsRow(XmlNode node)
        {
            if (node == null) { return false; }
            return node.Name == ElementName.Row;
        }
        #endregion
        #endregion
    }
}
