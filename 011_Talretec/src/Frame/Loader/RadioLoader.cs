using System.Xml;
using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Radio"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2007-12-10</createdate>
    internal sealed class RadioLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="RadioLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public RadioLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2007-12-10</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            Controls.Widgets.Radio radio = Controls.Widgets.Radio.Create(this.FrameEngine.ControlEngine);

			// The command is set before the caption, because GetCaption falls back to
			// radio.CommandRef.
			SetCommand(radio, node);

			string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, radio.CommandRef);
			bool hasImage = false;
			Controls.Image image = GetImage(node, node.Attributes[UxXml.AttributeName.Image], ref hasImage);
			bool? isGroupStyle = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsGroupStyle]);
			bool? hasCaption = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasCaption]);
            bool? isChecked = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsChecked]);
            bool? isAutoSubPanelEnabled = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsAutoSubPanelEnabled]);
            string groupName = Loader.ConvertString(node.Attributes[UxXml.AttributeName.GroupName]);
            // Style is not nullable. It is always assigned, even when the attribute is missing, in
            // which case ConvertRadioStyle's result for a missing attribute is used.
            Controls.Widgets.RadioStyle style = Loader.ConvertRadioStyle(node.Attributes[UxXml.AttributeName.Style]);

            SetWidgetAttrs(radio, node);
            SetCompatOptions(radio, node.FirstChild);
            SetHelpToolTip(radio, containerType, null);

            radio.Style = style;

            if (caption != null)
            {
                radio.Caption = caption;
            }

            if (image != null)
            {
                radio.Image = image;
            }

            if (isGroupStyle != null)
            {
                radio.IsGroupStyle = (bool)isGroupStyle;
            }

            if (hasCaption != null)
            {
                radio.CaptionVisibility = (bool)hasCaption;
            }

            if (isChecked != null)
            {
                radio.IsChecked = (bool)isChecked;
            }

            // GroupName is applied only when present. Radios without it keep the widget's default
            // grouping.
            if (groupName != null)
            {
                radio.GroupName = groupName;
            }

            if (isAutoSubPanelEnabled != null)
            {
                radio.AutoSubPanelEnabled = (bool)isAutoSubPanelEnabled;
            }

            // Every non-option child overwrites SubPanel, so the last one wins. The cast throws if
            // the child does not load as a Panel.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == UxXml.ElementName.CompatOptions)
                    continue;

                radio.SubPanel = (Controls.Panels.Panel)this.FrameEngine.UxXmlLoader.LoadView(childNode, containerType);
            }

            return radio;
        }
    }
}
