using System.Xml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Border"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2010-08-24</createdate>
    internal sealed class BorderLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="BorderLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public BorderLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2010-08-24</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // A border is never lazy. The args array is ignored, and a new widget is always
            // created.
            Controls.Widgets.Border border = Controls.Widgets.Border.Create(this.FrameEngine.ControlEngine);

            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
            bool? isSpace = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSpace]);
            // All attributes are read before SetWidgetAttrs runs. The explicit values below are
            // assigned afterwards, so they win over the common widget attributes.
            System.Windows.Media.Color? background = Loader.ConvertColor(node.Attributes[UxXml.AttributeName.Background]);

            SetWidgetAttrs(border, node);

            // Each property is set only when its attribute is present, so a missing attribute
            // keeps the widget default rather than forcing false or a fixed colour.
            if (hasBorder != null)
                border.BorderVisibility = (bool)hasBorder;
            if (isSpace != null)
                border.Space = (bool)isSpace;
            if (background != null)
                border.Background = (System.Windows.Media.Color)background;

            // A border holds a single content view. Only the first child node is loaded; the break
            // skips every later child, including compatibility option elements.
            if (ViewLoader.HasChildNodes(node))
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // The first child is loaded even if it is a comment or option element.
                    // Whatever LoadView returns for it becomes the content.
                    border.SetContent(this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType));
                    break;
                }
            }

            return border;
        }
    }
}
