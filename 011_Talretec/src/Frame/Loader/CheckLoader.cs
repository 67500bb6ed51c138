using System.Xml;

using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Check"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2010-08-26</createdate>
    internal sealed class CheckLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="CheckLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public CheckLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }

        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2010-08-26</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // Inside a submenu, a check whose parent is not a panel is loaded as a plain button
            // instead. The original container type and args are passed on.
            if (containerType == ContainerType.Submenu)
            {
                // 옵션 버튼 무시
                if (!IsPanel(node.ParentNode))
                {
                    // A new ButtonLoader is built for each such call. The returned view is a
                    // button, not a Check.
                    return new ButtonLoader(this.FrameEngine).Load(node, containerType, args);
                }
            }

            Controls.Widgets.Check check = Controls.Widgets.Check.Create(this.FrameEngine.ControlEngine);

            // The command must be set before GetCaption, because the caption lookup uses
            // check.CommandRef as a fallback source.
            SetCommand(check, node);

            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, check.CommandRef);
            bool? isChecked = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsChecked]);
            bool? isGroupStyle = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsGroupStyle]);
            bool? isAutoSubPanelEnabled = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsAutoSubPanelEnabled]);
            
            SetWidgetAttrs(check, node);
            // Only the first child is offered as compatibility options. Options placed after
            // another child are not read here.
            SetCompatOptions(check, node.FirstChild);
            // The container type is set before SetHelpToolTip, which receives it separately as
            // well.
            check.ContainerType = containerType;

            SetHelpToolTip(check, containerType, null);

            if (caption != null)
            {
                check.Caption = caption;
            }

            if (isChecked != null)
            {
                check.IsChecked = (bool)isChecked;
            }
            
            if (isGroupStyle != null)
            {
                check.IsGroupStyle = (bool)isGroupStyle;
            }
            
            if (isAutoSubPanelEnabled != null)
            {
                check.AutoSubPanelEnabled = (bool)isAutoSubPanelEnabled;
            }

            // Every non-option child replaces SubPanel in turn, so with several children the last
            // one wins. The cast throws if a child does not load as a Panel.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == UxXml.ElementName.CompatOptions)
                    continue;

                check.SubPanel = (Controls.Panels.Panel)this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType);
            }

            return check;
        }
    }
}
