namespace Talretec.Foundation.Interface
{
    using System.Windows.Resources;

    /// <summary>
    /// 프레임워크의 버튼의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecButton : ITalretecWidget, ITalretecView, ITalretecSelectEditable, ITalretecSelectable, ITalretecCommanding
    {
        /// <summary>
        /// Sets the text shown on the button; GetCaption reads it back.
        /// </summary>
        void SetCaption(string caption);

        string GetCaption();

        /// <summary>
        /// 버튼에 할당할 이미지를 지정합니다.(SmallImage 는 DLL 리소스명과 매칭된다.)
        /// </summary>
        /// <param name="image">이미지를 지정합니다.</param>
        void SetImage(ITalretecImage image);

        /// <summary>
        /// 버튼에 할당된 이미지의 객체를 가져옵니다.
        /// </summary>
        /// <returns>버튼의 이미지 객체를 반환합니다.</returns>
        ITalretecImage GetImage();
    }
}
