using System.Xml;

using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Combo"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2007-07-04</createdate>
    internal sealed class ComboLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="ComboLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public ComboLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2007-07-04</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // An explicit DataSource attribute takes precedence. Inline child items are used only
            // when no shared data source is found under that id.
            Controls.DataSource combodataSource = this.FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[UxXml.AttributeName.DataSource]));

            // A node with neither a data source id nor child items leaves combodataSource null.
            // Combo.Create then receives null.
            if (combodataSource == null && ViewLoader.HasChildNodes(node))
            {
                // The inline data source is owned by this combo alone and is not registered with
                // the DataSourceManager.
                combodataSource = new Controls.DataSource(this.FrameEngine.ControlEngine);
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // Compatibility option elements are skipped, so they never appear as list
                    // entries.
                    if (childNode.Name == UxXml.ElementName.CompatOptions)
                        continue;

                    // hasImage is reset for each item, so one item's image flag does not carry
                    // over to the next.
                    bool hasImage = false;
                    // Each item becomes a Data of caption and image, resolved with the combo's
                    // container type. Items keep their document order, so SelectedIndex counts
                    // from the first non-option child.
                    combodataSource.Add(new Controls.Data(
                        GetCaption(childNode, childNode.Attributes[UxXml.AttributeName.Caption], containerType)
                        , GetImage(childNode, childNode.Attributes[UxXml.AttributeName.Image], ref hasImage)));
                }
            }

            Controls.Widgets.Combo combo = Controls.Widgets.Combo.Create(this.FrameEngine.ControlEngine, combodataSource);
            // The command must exist before the caption and image are resolved, since both use
            // combo.CommandRef.
            SetCommand(combo, node);
            
            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, combo.CommandRef);
            bool hasImg = false;
            Controls.Image image = GetImage(node, node.Attributes[UxXml.AttributeName.Image], ref hasImg, combo.CommandRef);
            int? listHeight = Loader.ConvertSize(node.Attributes[UxXml.AttributeName.ListHeight]);
            bool? isEditable = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsEditable]);
            bool? isSearchStyle = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSearchStyle]);
            bool? isMenuStyle = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsMenuStyle]);
            int? selectedIndex = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.SelectedIndex]);
            Controls.Native.ComboItemStyle? comboStyle = Loader.ConvertComboItemStyle(node.Attributes[UxXml.AttributeName.Style]);
            bool? isNumeric = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsNumeric]);
            bool? isFixedPopupWidth = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsFixedPopupWidth]);
            // EmptyText is resolved through GetCaption like a caption. It is applied only when the
            // result is non-empty, so an empty attribute leaves the widget default.
            string emptyText = GetCaption(node, node.Attributes[UxXml.AttributeName.EmptyText], containerType);
            int? maxLength = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MaxLength]);
            bool? hasTooltip = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasTooltip]);

            SetWidgetAttrs(combo, node);
            SetCompatOptions(combo, node.FirstChild);
            SetHelpToolTip(combo, containerType, null);
            combo.ContainerType = containerType;

            if (caption != null)
            {
                combo.Caption = caption;
            }
            
            if (image != null)
            {
                combo.Image = image;
            }
            
            if (listHeight != null)
            {
                combo.ListHeight = (int)listHeight;
            }
            
            if (isEditable != null)
            {
                combo.IsEditable = (bool)isEditable;
            }
            
            if (isSearchStyle != null)
            {
                combo.IsSearchStyle = (bool)isSearchStyle;
            }

            // SelectedIndex is assigned after the data source is attached at creation, so the
            // index refers to the items loaded above.
            if (selectedIndex != null)
            {
                combo.SelectedIndex = (int)selectedIndex;
            }

            if (comboStyle != null)
            {
                combo.Style = (Controls.Native.ComboItemStyle)comboStyle;
            }
            
            if (isMenuStyle != null)
            {
                combo.IsMenuStyle = (bool)isMenuStyle;
            }
            
            if (isNumeric != null)
            {
                combo.IsNumeric = (bool)isNumeric;
            }
            
            if (isFixedPopupWidth != null)
            {
                combo.FixedPopupWidth = (bool)isFixedPopupWidth;
            }
            
            if (!string.IsNullOrEmpty(emptyText))
            {
                combo.EmptyText = emptyText;
            }
            
            if (maxLength != null)
            {
                combo.MaxLength = (int)maxLength;
            }

            if (hasTooltip != null)
            {
                combo.ToolTipVisibility = (bool)hasTooltip;
            }
            
            return combo;
        }
    }
}
