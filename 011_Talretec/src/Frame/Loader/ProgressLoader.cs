using System;

using System.Xml;

using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="Progress"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2007-10-19</createdate>
    internal sealed class ProgressLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="ProgressLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public ProgressLoader(FrameEngine frameEngine) : base(frameEngine)
        { 
        }
        
        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2007-10-19</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            Controls.Widgets.Progress progress = Controls.Widgets.Progress.Create(this.FrameEngine.ControlEngine);
            // The range and value attributes are read but assigned only after SetWidgetAttrs, so
            // they take precedence over the common attributes.
            double? min = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Min]);
            double? max = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Max]);
            double? cur = Loader.ConvertDouble(node.Attributes[UxXml.AttributeName.Cur]);
            
            SetWidgetAttrs(progress, node);

            // Min and Max are assigned before Cur, so the value is set against the range from the
            // same node. Missing attributes keep the widget defaults.
            if (min != null)
            {
                progress.Min = (double)min;
            }
            if (max != null)
            {
                progress.Max = (double)max;
            }
            if (cur != null)
            {
                progress.Cur = (double)cur;
            }
            // Unlike most loaders here, the container type is set last, after the range and value.
            progress.ContainerType = containerType; 

            return progress;
        }
    }
}
