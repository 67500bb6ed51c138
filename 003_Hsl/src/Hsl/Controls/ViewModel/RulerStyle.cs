namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// 스타일 쓰지 마시오.
    /// </summary>
    public enum RulerStyle
    {
        /// <summary>
        /// None is -1, so the default value zero of a RulerStyle field is Horz, not None.
        /// </summary>
        RulerStyleNone = -1,
        RulerStyleHorz = 0,
        RulerStyleVert = 1,
        RulerStyleCenter = 2
    }
}
