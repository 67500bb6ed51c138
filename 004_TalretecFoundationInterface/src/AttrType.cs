namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// Negative size values act as sizing modes rather than pixel sizes, so real sizes must be zero
    /// or positive to avoid clashing with them.
    /// </summary>
    public static class AttrType
    {
        /// <summary>
        /// 위젯의 높이 또는 너비 크기지정에 사용됩니다.
        /// 만일 위젯의 높이가 이 값을 가지면 부모 컨테이너의 수직방향 너비와 동일한 크기를 갖습니다.
        /// </summary>
        public const int s_Fill = -2;

        /// <summary>
        /// 위젯의 높이 또는 너비 크기지정에 사용됩니다.
        /// 위젯의 높이 또는 너비가 이 값을 가지면 겉보기상 가장 보기좋은 크기를 갖는다.
        /// </summary>
        public const int s_Fit = -1;

        //////////////////////////////////////////////////////////////////////////
        // Attribute Types

        /// <summary>
        /// 위젯의 화면 정렬 상태를 나타냅니다.
        /// </summary>
        public enum Dock
        {
            /// <summary>
            /// 위젯의 Dock 위치가 정의되지 않았습니다.
            /// </summary>
            None,

            /// <summary>
            /// 위젯의 Dock 위치를 좌측으로 정의합니다.
            /// </summary>
            Left,

            /// <summary>
            /// 위젯의 Dock 위치를 우측으로 정의합니다.
            /// </summary>
            Right,

            /// <summary>
            /// Both sides, left and right.
            /// </summary>
            All,

            /// <summary>
            /// 위젯의 Dock 위치를 하단으로 정의합니다.
            /// </summary>
            Bottom
        };

        /// <summary>
        /// 위젯의 가로축 정렬 위치를 나타냅니다.
        /// </summary>
        public enum HorizAlign
        {
            /// <summary>
            /// 위젯의 가로축 Align 방식이 정의되지 않았음을 나타냅니다.
            /// </summary>
            None,

            /// <summary>
            /// 위젯의 가로축 Align 방식을 좌측이라고 정의합니다.
            /// </summary>
            Left,

            /// <summary>
            /// 위젯의 가로축 Align 방식을 해당영역의 정중앙이라고 정의합니다.
            /// </summary>
            Center,

            /// <summary>
            /// 위젯의 가로축 Align 방식을 우측이라고 정의합니다.
            /// </summary>
            Right
        };

        /// <summary>
        /// 위젯의 세로축 정렬 위치를 나타냅니다.
        /// </summary>
        public enum VertAlign
        {
            /// <summary>
            /// 위젯의 세로축 Align 방식이 정의되지 않았음을 나타냅니다.
            /// </summary>
            None,

            /// <summary>
            /// 위젯의 세로축 Align 방식을 상단이라고 정의합니다.
            /// </summary>
            Top,

            /// <summary>
            /// 위젯의 세로축 Align 방식을 중앙이라고 정의합니다.
            /// </summary>
            Middle,

            /// <summary>
            /// 위젯의 세로축 Align 방식을 하단이라고 정의합니다.
            /// </summary>
            Bottom,

            // The name the frame loaders and controls use for Middle.
            Center = Middle
        };

        /// <summary>
        /// 위젯의 화면 출력 상태를 나타냅니다.
        /// </summary>
        public enum Visibility
        {
            /// <summary>
            /// 위젯의 화면 출력 상태가 정의되지 않았음을 나타냅니다.
            /// </summary>
            None,

            /// <summary>
            /// 위젯의 출력 상태를 Show 로 정의합니다.
            /// </summary>
            Show,

            /// <summary>
            /// 위젯의 출력 상태를 Hide 로 정의합니다.
            /// </summary>
            Hide,

            /// <summary>
            /// 위젯의 출력 상태를 Collapse 로 정의합니다.
            /// </summary>
            Collapse,

            // The WPF-style names the controls use for Show, Hide and Collapse.
            Visible = Show,
            Hidden = Hide,
            Collapsed = Collapse,

            /// <summary>
            /// 위젯을 출력하되 사용할 수 없는 상태로 정의합니다.
            /// </summary>
            VisibleDisable = 4,

            /// <summary>
            /// 위젯을 이전 출력 상태로 되돌립니다.
            /// </summary>
            Restore,

            /// <summary>
            /// 패널을 최대 크기로 출력합니다.
            /// </summary>
            MAX,

            /// <summary>
            /// 패널만 단독으로 출력합니다.
            /// </summary>
            ONLY
        }
    }
}
