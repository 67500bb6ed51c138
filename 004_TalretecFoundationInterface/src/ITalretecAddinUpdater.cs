namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// Add-in hook that refreshes a widget's state; unlike the actor it returns nothing.
    /// </summary>
    public interface ITalretecAddinUpdater : IDisposable
    {
        /// <summary>
        /// 부가기능 Updater의 고유 기능을 실행합니다.
        /// </summary>
        /// <param name="sender">부가기능의 요청 위젯을 지정합니다.</param>
        /// <param name="frameEngine">프레임워크 엔진의 인스턴스를 지정합니다.</param>
        void Update(ITalretecWidget sender, ITalretecFrameEngine frameEngine, TalretecAddinBase addinMain);
    }
}
