namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// Add-in action invoked from a widget; the bool result reports whether the action ran.
    /// </summary>
    public interface ITalretecAddinActor : IDisposable
    {
        /// <summary>
        /// 부가기능 액션의 고유 기능을 실행합니다.
        /// </summary>
        /// <param name="sender">부가기능의 요청 위젯을 지정합니다.</param>
        /// <param name="frameEngine">프레임워크 엔진의 인스턴스를 지정합니다.</param>
        bool Run(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddinBase addinMain);
    }
}
