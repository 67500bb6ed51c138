using System;
using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 윈도우 이동 이벤트의 EventArgs를 제공한다.
    /// </summary>
    public class WindowMoveEventArgs : EventArgs
    {
        /// <summary>
        /// Set only through the constructor, so the values stay as given.
        /// </summary>
        private Point handleDownPoint;
        private MouseEventArgs mouseEventData;

        /// <summary>
        /// 이벤트를 발생시킨 마우스다운의 위치를 가져온다.
        /// </summary>
        public Point HandleDownPoint { get { return this.handleDownPoint; } private set { this.handleDownPoint = value; } }

        /// <summary>
        /// 발생중인 이벤트의 원천 eventargs를 가져온다.
        /// </summary>
        public MouseEventArgs MouseEventData { get { return this.mouseEventData; } private set { this.mouseEventData = value; } }

        public WindowMoveEventArgs(Point handleDownPoint, MouseEventArgs eventData)
        {
            this.handleDownPoint = handleDownPoint;
            this.MouseEventData = eventData;
        }
    }
}
