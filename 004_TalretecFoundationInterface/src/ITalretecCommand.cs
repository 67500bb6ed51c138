namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 프레임워크의 커맨드의 기본 기능을 제공합니다.
    /// </summary>
    public interface ITalretecCommand
    {
        /// <summary>
        /// Commands.xml 에 매핑된 문자열을 서술합니다.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 커맨드의 Caption 메시지를 지정합니다.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// 커맨드의 설명 메시지를 지정합니다.
        /// </summary>
        string Desc { get; }

        /// <summary>
        /// 커맨드에 할당할 Small 이미지 경로를 반환합니다.
        /// </summary>
        string SmallImage { get; }

        /// <summary>
        /// 커맨드에 할당할 Large 이미지 경로를 반환합니다.
        /// </summary>
        string LargeImage { get; }
    }
}
