using System;

using System.Xml;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="TabItem"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2008-02-27</createdate>
    internal sealed class TabItemLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="TabItemLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public TabItemLoader(FrameEngine frameEngine) : base(frameEngine)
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
            // helpID starts empty, so it overrides the help below only when a Source reference
            // supplies one.
            String helpID = string.Empty;
            if (node.Attributes[UxXml.AttributeName.Source] != null)
            {
                // The Help attribute must be read from the referencing node before node is
                // replaced by the node loaded from the source file.
                helpID = Loader.ConvertString(node.Attributes[UxXml.AttributeName.Help]);                
                // Everything after this point reads the source file's node, not the referencing
                // element.
                node = CreateXmlNodeByFileName(node.Attributes[UxXml.AttributeName.Source].Value);
            }

            Controls.Widgets.TabItem tabItem = Controls.Widgets.TabItem.Create(this.FrameEngine.ControlEngine);
            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType);
            bool hasImage = false;
            Controls.Image image = GetImage(node, node.Attributes[UxXml.AttributeName.Image], ref hasImage);
            // hasImage is shared between both image lookups, so its value after this line reflects
            // the second call.
            Controls.Image selectedImage = GetImage(node, node.Attributes[UxXml.AttributeName.SelectedImage], ref hasImage);
            string help = Loader.ConvertString(node.Attributes[UxXml.AttributeName.Help]);

            SetWidgetAttrs(tabItem, node);
            tabItem.ContainerType = containerType;

            if (caption != null)
            {
                tabItem.Caption = caption;
            }

            if (image != null)
            {
                tabItem.Image = image;
            }

            if (selectedImage != null)
            {
                tabItem.SelectedImage = selectedImage;
            }

            //Help2.0
            if (!string.IsNullOrEmpty(help))
            {
                tabItem.Help = help;
            }
            // Help on the referencing element is applied last, so it overrides Help inside the
            // source file.
            if (!string.IsNullOrEmpty(helpID))
            {
                tabItem.Help = helpID;
            }

            // Only the first child node is used, and only when it is a panel. A leading comment or
            // whitespace node means no panel is loaded.
            if (ViewLoader.HasChildNodes(node) && IsPanel(node.ChildNodes[0]))
            {
                tabItem.Panel = this.FrameEngine.UxXmlLoader.LoadView(node.ChildNodes[0], containerType) as Controls.Panels.Panel;
            }

            return tabItem;
        }
    }
}
