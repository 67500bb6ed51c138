namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크 데이터의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecData
    {
        /// <summary>
        /// 데이터의 출력 문자열을 지정합니다.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// 데이터의 활성화 상태를 지정합니다.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// [Do not use this] 데이터의 추가 정보를 제공합니다.
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// Declared directly rather than through IDisposable, so using statements cannot be applied
        /// to this type.
        /// </summary>
        void Dispose();

        /// <summary>
        /// 데이터에 할당된 이미지의 객체를 가져옵니다.(ITalretecData의 ImageSource는 DLL 리소스명과 매칭됩니다.)
        /// </summary>
        /// <returns>데이터의 이미지 객체를 반환합니다.</returns>
        ITalretecImage GetImage();

        /// <summary>
        /// 데이터에 할당할 이미지의 객체를 지정합니다.(ITalretecData의 ImageSource는 DLL 리소스명과 매칭됩니다.)
        /// </summary>
        void SetImage(ITalretecImage image);
    }
}
