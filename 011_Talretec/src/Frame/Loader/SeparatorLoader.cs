using System.Xml;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Separator"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2007-10-03</createdate>
    internal sealed class SeparatorLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="SeparatorLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public SeparatorLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2007-10-03</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            // The false argument is passed at creation. The orientation is decided below from the
            // container type and the IsVert attribute.
            Controls.Widgets.Separator separator = Controls.Widgets.Separator.Create(this.FrameEngine.ControlEngine, false);

            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType);
            bool? isVert = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsVert]);
            Controls.Native.SeparatorSizeStyle? sizeStyle = Loader.ConvertSeparatorSizeStyle(node.Attributes[UxXml.AttributeName.SizeStyle]);
            bool? isExpanderStyle = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsExpanderStyle]);
            bool? border = Loader.ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
            string updater = Loader.ConvertString(node.Attributes[UxXml.AttributeName.Updater]);

            SetWidgetAttrs(separator, node);
            separator.ContainerType = containerType;
            
            if (caption != null)
            {
                separator.Caption = caption;
            }
            
            // Bar-like containers lay items out in a row, so the separator defaults to vertical
            // there.
            if (containerType == Controls.ContainerType.MenuBar || containerType == Controls.ContainerType.ToolBox || containerType == Controls.ContainerType.ToolBoxSmall || containerType == Controls.ContainerType.ToolBoxHorizSmall || containerType == Controls.ContainerType.ToolBar || containerType == Controls.ContainerType.StatusBar)
            {
                separator.Vert = true;
            }
            
            // An explicit IsVert attribute is applied after the container default and overrides it
            // in either direction.
            if (isVert != null)
            {
                separator.Vert = (bool)isVert;
            }
            
            if (isExpanderStyle != null)
            {
                separator.IsExpanderStyle = (bool)isExpanderStyle;
            }
            
            // An explicit SizeStyle always wins. Dialogs without one get the Small style; other
            // containers keep the widget default.
            if (sizeStyle != null)
            {
                separator.SizeStyle = (Controls.Native.SeparatorSizeStyle)sizeStyle;
            }
            else if (containerType == Controls.ContainerType.Dialog)
            {
                separator.SizeStyle = Controls.Native.SeparatorSizeStyle.Small;
            }
   
            if (border != null)
            {
                separator.Border = (bool)border;
            }

            // An empty or missing updater name skips the lookup entirely, so the existing Updater
            // is left unchanged.
            if (!string.IsNullOrEmpty(updater))
            {
                // The updater is resolved by name from the shared UpdaterManager, so separators
                // naming the same updater share it.
                separator.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updater);
            }

            return separator;
        }
    }
}
