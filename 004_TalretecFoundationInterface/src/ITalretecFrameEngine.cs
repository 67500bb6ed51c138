namespace Talretec.Foundation.Interface
{
    using System.Collections.Generic;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// 프레임워크의 기본 엔진 기능을 제공합니다.
    /// </summary>
    public interface ITalretecFrameEngine
    {
        /// <summary>
        /// Identification of the host application and its active culture, read-only for add-ins.
        /// </summary>
        string AppName { get; }
        string AppVersion { get; }
        string CultureName { get; }

        /// <summary>
        /// 워크스페이스 항목의 출력상태를 가져옵니다.
        /// </summary>
        /// <param name="id">워크스페이스 항목의 ID 범위 내 상수 값을 의미합니다.</param>
        /// <returns>Visibility 상태를 반환합니다.</returns>
        AttrType.Visibility GetWorkspaceItemVisibility(string id);

        /// <summary>
        /// 워크스페이스 항목에 대한 출력상태를 설정합니다.
        /// </summary>
        /// <param name="id">워크스페이스 항목의 ID 범위 내 상수 값을 의미합니다.</param>
        /// <param name="visibility">워크스페이스 항목의 Visibility 상태를 지정합니다.</param>
        void SetWorkspaceItemVisibility(string id, AttrType.Visibility visibility);

        /// <summary>
        /// 대화상자 인스턴스를 가져옵니다.
        /// </summary>
        /// <param name="id">대화상자의 식별자를 의미합니다.</param>
        /// <returns>대화상자에 대한 ITalretecDialog 참조 값을 반환합니다.</returns>
        ITalretecDialog GetDialog(string id);

        /// <summary>
        /// 컨텍스트 메뉴 인스턴스를 가져옵니다.
        /// </summary>
        /// <param name="id">컨텍스트 메뉴의 식별자를 의미합니다.</param>
        /// <returns>컨텍스트 메뉴에 대한 ITalretecContextMenu 참조 값을 반환합니다.</returns>
        ITalretecContextMenu GetContextMenu(string id);

        /// <summary>
        /// 프레임에 메시지를 출력합니다.
        /// </summary>
        /// <param name="message">출력할 메시지를 지정합니다.</param>
        void ShowToast(string message);

        /// <summary>
        /// Data Source를 생성합니다.
        /// </summary>
        /// <returns> ITalretecDataSource 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecDataSource CreateDataSource();

        /// <summary>
        /// Data를 생성합니다.
        /// </summary>
        /// <returns> ITalretecData 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecData CreateData(string caption = null, ITalretecImage image = null, object tag = null);

        /// <summary>
        /// ITalretecImage를 생성합니다.
        /// </summary>
        /// <returns> ITalretecImage 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecImage CreateImage(BitmapSource source);

        /// <summary>
        /// 이미지 경로를 가진 ITalretecImage를 생성합니다.
        /// </summary>
        /// <param name="path">이미지 경로</param>
        /// <returns>ITalretecImage 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecImage GetImageByPath(string path);

        /// <summary>
        /// 이미지 이름을 가진 ITalretecImage를 생성합니다.
        /// </summary>
        /// <param name="name">이미지 이름</param>
        /// <returns>ITalretecImage 인스턴스를 생성하여 반환합니다. </returns>
        ITalretecImage GetImageByName(string name);

        /// <summary>
        /// 커맨드를 가져옵니다.
        /// </summary>
        /// <param name="commandName">커멘드 식별자를 지정합니다.</param>
        /// <returns>Save/As 등의 저장을 위한 커맨드를 말한다 ex) AppGetCommand("FILE_SAVEAS")</returns>
        ITalretecCommand GetCommand(string commandName);

        /// <summary>
        /// 지정한 커맨드를 실행합니다.
        /// </summary>
        /// <param name="command">실행할 커맨드를 지정합니다.(Command는 App에 실제 정의되어 있는 명령어만 사용해야 한다.)</param>
        bool ExecuteCommand(ITalretecCommand command);

        /// <summary>
        /// 지정한 커맨드에 대응하는 단축키를 반환합니다.
        /// </summary>
        /// <param name="commandName">검색할 커맨드 명칭을 지정합니다.</param>
        /// <returns>지정한 커맨드와 매칭되는 모든 단축키를 문자열 리스트로 반환합니다.</returns>
        IList<string> GetShortcuts(string commandName);

        /// <summary>
        /// JSON 형태의 String 인스턴스를 App프레임웍으로 전달합니다.
        /// </summary>
        /// <param name="data">JSON 형태의 String 인스턴스를 지정합니다.</param>
        string SendDataToApp(string data);

        /// <summary>
        /// JSON 형태의 String 인스턴스를 App프레임웍으로 전달합니다.
        /// </summary>
        /// <param name="data">JSON 형태의 String 인스턴스를 지정합니다.</param>
        /// <param name="targetFrameId">데이터를 전송할 App 프레임 ID를 지정합니다.(기본값은 null)</param>
        string SendDataToApp(string data, string targetFrameId);

        /// <summary>
        /// 프레임워크에서 Theme에 정의된 리소스 오브젝트를 가져옵니다.
        /// </summary>
        /// <param name="key">리소스 키를 지정합니다.</param>
        object GetSkinDicObject(string key);
    }
}
