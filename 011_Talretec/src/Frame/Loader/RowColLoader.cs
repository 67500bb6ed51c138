using System.Xml;
using System.Windows;
using Talretec.Controls;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// <see cref="RowCol"/> 형식 관련 사용자 인터페이스 위젯 로딩에 대해 정의합니다.
    /// </summary>
    /// <createdate>2008-02-27</createdate>
    internal sealed class RowColLoader : ViewLoader
    {
        /// <summary>
        /// 새로운 인터페이스 자료형과 UI <see cref="Element"/>를 로드하는 인터페이스 <see cref="Loader"/>를 멤버로 가지지 않는 <see cref="FrameEngine"/> 엔진을 사용하여 <see cref="RowColLoader"/>의 새로운 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="frameEngine">UI <see cref="Element"/>를 로딩하기 위해 사용되는 <see cref="FrameEngine"/>를 지정합니다.</param>
        public RowColLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        /// <summary>
        /// 지정한 <see cref="XmlNode"/> 노드를 사용하여 지정한 인터페이스의 자료형과 UI <see cref="Element"/>를 로드합니다. 선택적으로 지정한 컨테이너 형식을 사용합니다.
        /// </summary>
        /// <param name="node">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="XmlNode"/>를 지정합니다.</param>
        /// <param name="containerType">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 사용되는 <see cref="ContainerType"/>을 지정합니다.</param>
        /// <param name="args">인터페이스 자료형과 UI <see cref="Element"/>를 로드하기 위해 필요한 선택적인 인수의 배열을 지정합니다.</param>
        /// <returns>로드한 <see cref="Widget"/>에 대한 <see cref="View"/> 값을 반환합니다.</returns>
        /// <createdate>2014-08-04</createdate>
        public override Controls.Views.View Load(System.Xml.XmlNode node, Controls.ContainerType containerType = Controls.ContainerType.None, params object[] args)
        {
            Controls.Widgets.RowCol rowCol = Controls.Widgets.RowCol.Create(this.FrameEngine.ControlEngine);
            
            // The command is set before attributes are read, so RowCol has its command when
            // SetHelpToolTip runs at the end.
            SetCommand(rowCol, node);
            
            int? minRow = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinRowCount]);
            int? minCol = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MinColCount]);
            int? maxRow = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MaxRowCount]);
            int? maxCol = Loader.ConvertInt(node.Attributes[UxXml.AttributeName.MaxColCount]);

            SetWidgetAttrs(rowCol, node);
            
            // Each limit is applied only when its attribute is present, in the order MinRow,
            // MaxRow, MinCol, MaxCol. No check that a minimum is at most its maximum is made here.
            if (minRow != null)
            {
                rowCol.MinRowCount = (int)minRow;
            }

            if (maxRow != null)
            {
                rowCol.MaxRowCount = (int)maxRow;
            }
            
            if (minCol != null)
            {
                rowCol.MinColCount = (int)minCol;
            }

            if (maxCol != null)
            {
                rowCol.MaxColCount = (int)maxCol;
            }
            
            // Unlike the other loaders, the help tooltip is set last, after the counts. The
            // container type is passed only here and is never assigned to rowCol.ContainerType.
            SetHelpToolTip(rowCol, containerType, null);
            
            return rowCol;
        }
    }
}
