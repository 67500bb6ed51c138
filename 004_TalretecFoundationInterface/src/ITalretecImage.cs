namespace Talretec.Foundation.Interface
{
    using System.Windows.Media;

    /// <summary>
    /// 프레임워크에서 사용하는 image 정보 
    /// </summary>
    public interface ITalretecImage
    {
        /// <summary>
        /// Source may be replaced after creation; Width and Height are read-only and reported by
        /// the image.
        /// </summary>
        ImageSource Source { get; set; }

        double Width { get; }
        double Height { get; }

        /// <summary>
        /// 부가정보 
        /// </summary>
        object Tag { get; set; }

        /// <summary>
        /// UWP api 전송 가능 여부
        /// </summary>
        bool IsValid { get; set; }
    }
}
