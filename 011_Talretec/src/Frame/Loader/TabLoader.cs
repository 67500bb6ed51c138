using System.Xml;
using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Tab"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2008-02-27</createdate>
    internal sealed class TabLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="TabLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public TabLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2008-02-27</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            Controls.Widgets.Tab tab = Controls.Widgets.Tab.Create(this.FrameEngine.ControlEngine);
            // SelectedIndex is read here but applied only after SetWidgetAttrs. Tab items are
            // added after that, so the index is set before any item exists.
            int? selectedIndex = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.SelectedIndex]);

            // The command is set before the remaining attributes are read. It does not affect
            // those reads.
            SetCommand(tab, node);
            Controls.Native.TabHeaderStyle? headerStyle = Loader.ConvertTabHeaderStyle(node.Attributes[UxXml.AttributeName.HeaderStyle]);
            bool? isMeasureVisible = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsMeasureVisible]);
            bool? isDelayMeasure = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsDelayMeasure]);
            bool? hasWaitCursor = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasWaitCursor]);

            SetWidgetAttrs(tab, node);
            tab.ContainerType = containerType;

            if (selectedIndex != null)
            {
                tab.SelectedIndex = (int)selectedIndex;
            }
            if (headerStyle != null)
            {
                tab.HeaderStyle = (Controls.Native.TabHeaderStyle)headerStyle;
            }
            if (isMeasureVisible != null)
            {
                tab.IsMeasureVisible = (bool)isMeasureVisible;
            }
            if (isDelayMeasure != null)
            {
                tab.IsDelayMeasure = (bool)isDelayMeasure;
            }
            if (hasWaitCursor != null)
            {
                tab.HasWaitCursor = (bool)hasWaitCursor;
            }

            // Only TabItem and CommonPanel children are used. Any other element, including
            // compatibility options, is ignored.
            if (ViewLoader.HasChildNodes(node))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == UxXml.ElementName.TabItem)
                    {
                        // Tab items are added in document order. A child that does not load as a
                        // TabItem is passed as null.
                        tab.AddTabItem(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType) as Controls.Widgets.TabItem);
                    }
                    else if (childNode.Name == UxXml.ElementName.CommonPanel)
                    {
                        // The position is read from the CommonPanel element itself, not from its
                        // panel child.
                        Controls.Widgets.CommonPanelPosition position = Loader.ConvertPosition(childNode.Attributes[UxXml.AttributeName.Position]);

                        // Only the first child of CommonPanel is considered. If it is not a panel,
                        // no common panel is set and no error is raised.
                        if (IsPanel(childNode.FirstChild))
                        {
                            // Panel일 경우만 지원
                            tab.SetCommonPanel(this.FrameEngine.UxXmlLoader.LoadView(childNode.FirstChild, containerType) as Controls.Panels.Panel,
                                                    position);
                        }
                    }
                }
            }

            return tab;
        }
    }
}
