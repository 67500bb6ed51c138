/*
 * Defines the integer set IDs that name slide actions and the item IDs that name the values
 * carried with each action. HNC set IDs add small offsets to HnOApiConst.HW_ACTION_SETID_BEGIN.
 * HSL set IDs add offsets to HSLSETID_ACTION_BEGIN, which lies 4096 below that base, so the two
 * groups cannot overlap while HSL offsets stay under 4096; the largest used here is 223. Item IDs
 * add offsets to HnOApiConst.HW_ACTION_ITEMID_BEGIN and restart near that base for each set, so
 * one number recurs across many sets and must be read together with its set ID. Every member is a
 * public const int, so each value is fixed at compile time and copied into every assembly that
 * uses it.
 */
using System;

namespace Hsl.Define
{
	/// <summary>
	/// 슬라이드 객체의 Set, Item ID 정의 클래스
	/// </summary>
	public static class HslActSetID
	{
        #region CoeGn 전용
        /// 범위표시자
        public const int HNCSETID_ACTION_BEGIN = HnOApiConst.HW_ACTION_SETID_BEGIN;
        /// <summary>
        /// Upper range marker for HNC set IDs, taken straight from HnOApiConst. The HNCSETID_
        /// constants below add offsets of 1 to 13 to the begin value, so the room for further
        /// offsets is bounded by the distance between the two HnOApiConst values.
        /// </summary>
        public const int HNCSETID_ACTION_END = HnOApiConst.HW_ACTION_SETID_END;

        // item id
        public const int HNCITID_ACTION_BEGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// <summary>
        /// Upper range marker for item IDs. The largest offset any constant in this class adds to
        /// HW_ACTION_ITEMID_BEGIN is 32, used by HSLITID_DOCUMENT_INFO_APP_VERSION.
        /// </summary>
        public const int HNCITID_ACTION_END = HnOApiConst.HW_ACTION_ITEMID_END;
        #endregion
        #region 공통 범위표시자, 사용하지 말 것
        /// <summary>
        /// A fixed literal rather than a value derived from HnOApiConst, so it keeps its value even
        /// if the HnOApiConst bases move. The region heading marks it as a shared range marker that
        /// is not to be used as an action ID.
        /// </summary>
        public const int HSLITID_COEGN_BEGIN = 16384;
        #endregion

        #region Search TAB (16384 ~ 20479)사전내게임솔 이 범위의 SetID는 App 전용AP
        /// 주소검색(우편검색) 실행 여부: True면 주소검색 창, False면 우편검색(새주소)검색 창으로 동작
		/// ItemID: HNCITID_ADDRESS_SEARCHWORD, HNCITID_ADDRESS_ADDRESS, HNCITID_ADDRESS_POST, HNCITID_ADDRESS_ETCADDRESS, HNCITID_ADDRESS_OPTION
		public const int HNCSETID_SEARCHADDRESS = HnOApiConst.HW_ACTION_SETID_BEGIN + 1;
        /// 외국어 변환 실행 여부: ItemID: HNCITID_FOREIGN_SEARCHWORD, HNCITID_FOREIGN_CONVWORD, HNCITID_FOREIGN_HANGUL, HNCITID_FOREIGN_OPTION
        public const int HNCSETID_SEARCHFOREIGN = HnOApiConst.HW_ACTION_SETID_BEGIN + 2;
        /// 로마자표기용으로 사용: ItemID: HNCITID_ROME_OPTION, HNCITID_ROME_HANSTRING, HNCITID_ROME_ROMESTRING
        public const int HNCSETID_CHANGEROME = HnOApiConst.HW_ACTION_SETID_BEGIN + 3;
        /// 로마자표기법을 사용자 DB로 사용함: ItemID: HNCITID_ROME_OPTION, HNCITID_ROME_HANSTRING, HNCITID_ROME_ROMESTRING
        public const int HNCSETID_CHANGEROMEUSER = HnOApiConst.HW_ACTION_SETID_BEGIN + 4;
        #endregion
        #region Insert TAB
        /// 사진넣기
        public const int HNCSETID_INSERT_PICTURE_PROPERTY_DLG = HnOApiConst.HW_ACTION_SETID_BEGIN + 5;
        /// 트위터 업로드 액션
        public const int HNCSETID_TWITTER_UPLOAD = HnOApiConst.HW_ACTION_SETID_BEGIN + 6;
        /// <summary>
        /// Alias with the same value as HNCSETID_TWITTER_UPLOAD, HW_ACTION_SETID_BEGIN + 6, so a
        /// comparison against either name matches the same action. Because C# rejects duplicate
        /// constant labels, the two names cannot both appear as case labels in one switch.
        /// </summary>
        public const int HNCSETID_SNS_ACTION = HNCSETID_TWITTER_UPLOAD;
        #endregion
        #region Tool TAB
        /// 전역설정
        public const int HNCSETID_GLOBAL_SETTING = HnOApiConst.HW_ACTION_SETID_BEGIN + 7;
        /// 1click 포토에디터 이미지 삽입
        public const int HNCSETID_EZPHOTOLITE_ACTION = HnOApiConst.HW_ACTION_SETID_BEGIN + 9;
        /// PDF converter
        public const int HNCSETID_PDFCONVERTER_ACTION = HnOApiConst.HW_ACTION_SETID_BEGIN + 10;
        /// TalretecOLE.EditObject을 이용한 개체 끼워 넣기
        public const int HNCSETID_INSERTOLE_ACTION = HnOApiConst.HW_ACTION_SETID_BEGIN + 11;
        /// 습관성 딴지
        public const int HNCSETID_DOCUMENTSECURITY = HnOApiConst.HW_ACTION_SETID_BEGIN + 12;
        /// PDF 보안 설정
        public const int HNCSETID_PDF_SECURITY_ACTION = HnOApiConst.HW_ACTION_SETID_BEGIN + 13;
        #endregion
        #region Address Item ID(28673 ~ 28678)
        /// 주소사전 검색 단어
        public const int HNCITID_ADDRESS_SEARCHWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// 주소사전 그 외 주소들
        public const int HNCITID_ADDRESS_ADDRESS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// 주소사전 우편번호정보
        public const int HNCITID_ADDRESS_POST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// 주소사전 기타 주소정보
        public const int HNCITID_ADDRESS_ETCADDRESS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        /// 주소 변환 옵션
        public const int HNCITID_ADDRESS_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        /// 로마자표기
        public const int HNCITID_ADDRESS_ISCHANGEROME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        #endregion

        #region /* SETID_SEARCH */
        #region /* SETID_SEARCHFOREIGN */
        /// Foreign
        public const int HNCITID_FOREIGNCHANGE_BEGIN = HnOApiConst.HW_ACTION_SETID_BEGIN;
        /// Foreign검색단어
        public const int HNCITID_FOREIGN_SEARCHWORD = HNCITID_FOREIGNCHANGE_BEGIN + 1;
        /// Foreign 영어단어
        public const int HNCITID_FOREIGN_CONVWORD = HNCITID_FOREIGNCHANGE_BEGIN + 2;
        /// Foreign 한글단어
        public const int HNCITID_FOREIGN_HANGUL = HNCITID_FOREIGNCHANGE_BEGIN + 3;
        /// Foreign 옵션
        public const int HNCITID_FOREIGN_OPTION = HNCITID_FOREIGNCHANGE_BEGIN + 4;
        #endregion

        #region /* SETID_CHANGEROME */
        /// <summary>
        /// First of the three ROME items shared by HNCSETID_CHANGEROME and HNCSETID_CHANGEROMEUSER,
        /// which is why the same constants serve both sets. Its offset 1 equals that of
        /// HNCITID_ADDRESS_SEARCHWORD and every other offset-1 item, so a handler has to check the
        /// set ID before deciding which meaning this number has.
        /// </summary>
        public const int HNCITID_ROME_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// 입력된 한글 단어
        public const int HNCITID_ROME_HANSTRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// 로마자표기법으로 변환된 스트링
        public const int HNCITID_ROME_ROMESTRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #endregion /* SETID_SEARCH */

        #region /* SETID_INSERT */
        #region /* SETID_INSERT_PICTURE_PROPERTY_DLG */
        /// 사진넣기에서 선택된 사진들의 경로와 파일명 리스트ㅇ
        public const int HNCITID_INSERT_PICTURE_PATH_NAMES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// 사진넣기 사진 문서 삽입 여부 확인
        public const int HNCITID_INSERT_PICTURE_EMBED = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion
        #region /* SETID_TWITTER_UPLOAD */
        /// <summary>
        /// First item of the upload set named by HNCSETID_TWITTER_UPLOAD and its alias
        /// HNCSETID_SNS_ACTION. The set's items run from offset 1 here to offset 8 at
        /// HNCITID_SNS_TYPE: the image and document paths sit at 2 and 3, and their upload methods
        /// sit at 5 and 4, in reverse order.
        /// </summary>
        public const int HNCITID_TWITTER_UPLOAD_MESSAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// 전송될 이미지 파일 경로
        public const int HNCITID_TWITTER_UPLOAD_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// 전송될 문서 파일 경로
        public const int HNCITID_TWITTER_UPLOAD_DOC_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// document upload method
        public const int HNCITID_TWITTER_UPLOAD_DOC_METHOD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        /// image upload method
        public const int HNCITID_TWITTER_UPLOAD_IMAGE_METHOD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        /// User Index
        public const int HNCITID_TWITTER_USER_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        /// User Password
        public const int HNCITID_TWITTER_USER_PASSWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        /// <summary>
        /// Offset 8 closes the upload item list. It lives under the same set ID as the twitter
        /// items, which matches HNCSETID_SNS_ACTION reusing the twitter set ID instead of taking a
        /// value of its own.
        /// </summary>
        public const int HNCITID_SNS_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion
        #endregion

        #region /* SETID_TOOL */
        /// 전역설정
        public const int HNCITID_GLOBAL_SETTING_SUPPORT_LANG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #region SETID_BRAILLE_APP
        /// 점자 변환 옵션.
        public const int HNCITID_BRAILLE_APP_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        /// 점자변환 사용 타입
        public const int HNCITID_BRAILLE_CONVERT_TYPE_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        ///점자 문자 크기
        public const int HNCITID_BRAILLE_CHAR_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        ///글꼴이름
        public const int HNCITID_BRAILLE_FONTFACE_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        ///글꼴서식
        public const int HNCITID_BRAILLE_FONTFACE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        /// 줄당 문자 종럭
        public const int HNCITID_BRAILLE_LINE_CHAR_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        /// 줄 수.
        public const int HNCITID_BRAILLE_LINE_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        ///줄 간격.
        public const int HNCITID_BRAILLE_LINE_SPACING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        ///줄당 문자 수.
        public const int HNCITID_BRAILLE_CHAR_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        /// 문자 간격
        public const int HNCITID_BRAILLE_CHAR_SPACING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        ///용지 타입.
        public const int HNCITID_BRAILLE_PAPER_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        ///용지 목록.
        public const int HNCITID_BRAILLE_PAPER_LIST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        #endregion
        #region SETID_INSERT_IMAGE
        /// 화면캡처 이미지
        /// Bitmap
        public const int HNCSETID_INSERT_SCREENSHOT_IMAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// 스캔 이미지
        public const int HNCSETID_INSERTSCANIMAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion
        #region HNCSETID_SCREENSHOTIMAGE
        /// 드래그
        public const int HNCTID_IMAGE_CREATE_ON_DRAG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// Bitmap
        public const int HNCTID_IMAGE_BITMAP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion
        #region SETID_SCREENSHOT_IMAGE
        public const int HNCSETID_SCREENSHOTIMAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion
        #region SETID_INSERT_IMAGE
        /// 개체 넣기에 대한 정보
        public const int HNCTID_IMAGE_EMBED = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        /// <summary>
        /// Follows HNCTID_IMAGE_EMBED at offset 6 in the same insert-image region. Like every item
        /// ID here, its value is distinct only within its set, since other sets also use offset 7.
        /// </summary>
        public const int HNCTID_IMAGE_CREATE_TREAT_AS_CHAR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion
        #endregion

        #region /* SETID_EZPHOTOLITE_ACTION */
        /// 이미지 패스.
        public const int HNCITID_EZPHOTOLITE_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// Second item of HNCSETID_EZPHOTOLITE_ACTION, after the image path at offset 1. As with
        /// the other HNC item lists, numbering starts at offset 1 rather than at the bare item
        /// base.
        /// </summary>
        public const int HNCITID_EZPHOTOLITE_APP_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region /* SETID_PDFCONVERTER_ACTION */
        /// <summary>
        /// Items of HNCSETID_PDFCONVERTER_ACTION take offsets 1 to 4 in declaration order. The PDF
        /// path comes first and the document path second, so code that fills both paths must keep
        /// these two offsets distinct and not swap them.
        /// </summary>
        public const int HNCITID_PDFCONVERTER_PDF_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HNCITID_PDFCONVERTER_DOCUMENT_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// <summary>
        /// Offset 3, the converter result. It shares its value with HNCITID_ADDRESS_POST and every
        /// other offset-3 item, so it is meaningful only under the converter set ID; the popup
        /// warning item then closes the list at offset 4.
        /// </summary>
        public const int HNCITID_PDFCONVERTER_RESULT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HNCITID_PDFCONVERTER_POPUP_WARNING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion /* SETID_PDFCONVERTER_ACTION */

        #region /* SETID_INSERTOLE_ACTION */
        // Selection Type
        public const int HNCITID_INSERTOLE_SELECTION_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // File path
        public const int HNCITID_INSERTOLE_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // clsid
        public const int HNCITID_INSERTOLE_CLSID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        // drawAspect
        public const int HNCITID_INSERTOLE_DRAW_ASPECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        // icon path
        public const int HNCITID_INSERTOLE_ICON_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        // icon width
        public const int HNCITID_INSERTOLE_ICON_MM = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        // icon xExt
        public const int HNCITID_INSERTOLE_ICON_XEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        // icon yExt
        public const int HNCITID_INSERTOLE_ICON_YEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        // exclude clsid
        public const int HNCITID_INSERTOLE_EXCLUDE_CLSID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        // clipboard format ( cf_objectdescriptor의 경우 아래와 같이 사용 가능 )
        public const int HNCITID_INSERTOLE_CLIPBOARD_FORMAT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        #endregion /* SETID_INSERTOLE_ACTION */

        #region /* SETID_DOCUMENTSECURITY */
        // level
        public const int HNCITID_DOCUMENT_SECURITY_LEVEL = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion /* SETID_DOCUMENTSECURITY */

        #region /* SETID_PDF_SECURITY_ACTION */
        // source path
        public const int HNCITID_PDF_SECURITY_SOURCE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // destination path
        public const int HNCITID_PDF_SECURITY_DESTINATION_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // source password
        public const int HNCITID_PDF_SECURITY_SOURCE_PASSWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        // user password
        public const int HNCITID_PDF_SECURITY_USER_PASSWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        // owner password
        public const int HNCITID_PDF_SECURITY_OWNER_PASSWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        // permissions
        public const int HNCITID_PDF_SECURITY_PERMISSIONS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        // level
        public const int HNCITID_PDF_SECURITY_LEVEL = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        /// <summary>
        /// Offset 8 ends the HNCSETID_PDF_SECURITY_ACTION list, which starts with the source path
        /// at 1 and the destination path at 2. The source, user and owner passwords follow at 3, 4
        /// and 5, ahead of the permissions at 6 and the level at 7.
        /// </summary>
        public const int HNCITID_PDF_SECURITY_AUTHENTICATION_MODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion /* SETID_PDF_SECURITY_ACTION */

        /// <summary>
        /// 일반 슬라이드의 ActionSetId입니다. ( 12288 ~ 16383까지 )
        /// </summary>
        #region 일반문서용 AP, 적극 사용 권장, 12288 ~ 16383 
        /// SETID 값을 정리하고 범위표시자 대체합니다.
        public const int HSLSETID_ACTION_BEGIN = HnOApiConst.HW_ACTION_SETID_BEGIN - 4096;

        /// <summary>
        /// 액션실행에 대한 ItemId ( 28672 ~ 32767까지 ) 
        /// </summary>
        public const int HSLITID_ACTION_BEGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN;

        #region SETID_UI_INDEX : UI의 열림닫힘에 대한 대한 정보
    	/// <summary>
    	/// Offset 1 from HSLSETID_ACTION_BEGIN, which is HW_ACTION_SETID_BEGIN - 4096 + 1, or 4095
    	/// below the HNC base. From here on, the HSL item lists begin at the bare item base, offset
    	/// 0, while the HNC lists above begin at offset 1.
    	/// </summary>
    	public const int HSLSETID_UI_INDEX = HSLSETID_ACTION_BEGIN + 1;
        /// ItemID: HSLITID_GROUP_INDEX, HSLITID_ITEM_INDEX
		public const int HSLITID_GROUP_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// <summary>
        /// Offset 1, following HSLITID_GROUP_INDEX at the bare base. A UI position under
        /// HSLSETID_UI_INDEX is therefore sent as two separate items, a group index and an item
        /// index.
        /// </summary>
        public const int HSLITID_ITEM_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_COMMNET_CLIPBOARD : 목차 TextFile 만들기

	    /// <summary>
	    /// Offset 2. The set carries a single item, the string at the bare item base declared next.
	    /// </summary>
	    public const int HSLSETID_COMMENT_CLIPBOARD = HSLSETID_ACTION_BEGIN + 2;
        public const int HSLITID_COMMENT_CLIPARD_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_INSERT_LAYOUT_OBJECT : 라운드 래이아웃 오브젝트 삽입에 대한 정보
        /// <summary>
        /// Offset 3. The three items that follow spell out offsets 0, 1 and 2; the explicit + 0
        /// yields the same value as the bare base used by other sets.
        /// </summary>
        public const int HSLSETID_INSERT_LAYOUT_OBJECT = HSLSETID_ACTION_BEGIN + 3;

        public const int HSLITID_INSERT_LAYOUT_OBJECT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 0;
        public const int HSLITID_INSERT_LAYOUT_OBJECT_DIRECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// Offset 2 is the inserter flag, carried beside the object type at 0 and the direction at
        /// 1.
        /// </summary>
        public const int HSLITID_INSERT_LAYOUT_OBJECT_IS_INSERTER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        /// <summary>
        /// Click/Touch시 실행
        /// </summary>
        #region SETID_PATH_INFO : path name에 대한 정보
        /// Click or Touch 시 실행
        public const int HSLSETID_PATH_INFO = HSLSETID_ACTION_BEGIN + 4;
        /// <summary>
        /// Items of HSLSETID_PATH_INFO run from offset 0 to 5. This one has the same value as every
        /// other item at the bare base, such as HSLITID_GROUP_INDEX, so the set ID alone tells them
        /// apart.
        /// </summary>
        public const int HSLITID_PATH_NAMES = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_READ_ONLY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// Offset 2. Together with read-only at 1, embed at 3, show-only at 4 and launcher at 5, it
        /// forms a run of option items after the path names at 0.
        /// </summary>
        public const int HSLITID_FILE_CLONE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_EMBED = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_SHOW_ONLY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ISLAUNCHER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_DASH_STYLE, ITEMID_DASH_STYLE : DashStyle 에 대한 정보
    	/// <summary>
    	/// Offset 5. The set has one item, at the bare base, that carries the dash style.
    	/// </summary>
    	public const int HSLSETID_DASH_STYLE = HSLSETID_ACTION_BEGIN + 5;
        public const int HSLITID_DASH_STYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_ARROW, ITME_ARROW : Arrow Style 에 대한 정보
        /// <summary>
        /// Offset 6. The four items that follow pair the two line ends: the start end uses offsets
        /// 0 and 2 for style and size, and the end end uses offsets 1 and 3, so the style and size
        /// of one end are always two apart.
        /// </summary>
        public const int HSLSETID_ARROW = HSLSETID_ACTION_BEGIN + 6;
        public const int HSLITID_ST_ARROW = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ED_ARROW = HnOApiConst.HW_ACTION_ITEMID_BEGIN+1;
        public const int HSLITID_ST_ARROW_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN+2;
        public const int HSLITID_ED_ARROW_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN+3;
        #endregion

        #region SETID_ALIGN, : 정렬에 대한 정보
        /// <summary>
        /// Offset 7. It carries one alignment style item; the alignment reference is a separate
        /// set, HSLSETID_ALIGN_MODE, at offset 8.
        /// </summary>
        public const int HSLSETID_ALIGN = HSLSETID_ACTION_BEGIN + 7;
    	public const int HSLITID_ALIGN_STYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_ALIGN_MODE: 정렬기준에 대한 정보
        public const int HSLSETID_ALIGN_MODE = HSLSETID_ACTION_BEGIN + 8;
    	public const int HSLITID_ALIGN_MODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_ORDER : 순서바꿈에 대한 정보
        /// <summary>
        /// Offset 9. An order change carries a style at the bare base and an offset at base + 1.
        /// </summary>
        public const int HSLSETID_ORDER = HSLSETID_ACTION_BEGIN + 9;
    	public const int HSLITID_ORDER_STYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ORDER_OFFSET = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_MULTIMEDIA_OPEN : 멀티미디어 열기에 대한 정보
        /// <summary>
        /// Offset 10. The summary above HSLITID_MULTIMEDIA_OPEN_FILENAME lists thirteen values, and
        /// they follow the same order as offsets 0 to 12.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA_OPEN = HSLSETID_ACTION_BEGIN + 10;
        /// <summary>
        /// 사용할 멀티미디어파일이름(string)
        /// 멀티미디어링크파일이름(string)
        /// ClickBy  ---Click Touch ( TalretecEnum.ClickTouch )
        /// MediaType ----  미디어 종류 Enum  ( TalretecEnum.MediaType )
        /// X
        /// Y
        /// Width
        /// Height
        /// pageptr
        /// shapeptr
        /// 사용할 멀티미디어파일이름(string)
        /// ImageFilePath ( 레이아웃에서 지정한 문서보기 이미지 경로 )
        /// ApplyPlaceHolder( 레이아웃에서 지정한 개체틀에 적용하기 여부 )
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_FILENAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// <summary>
        /// Offset 1, the link file name, which is the second entry of that summary list.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_LINKFILE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// Click or touch origin, as TalretecEnum.ClickTouch.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_CLICKBY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// <summary>
        /// Media kind, as TalretecEnum.MediaType.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_MEDIA_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// <summary>
        /// Offsets 4 to 7 give the placement as an origin and a size (X, Y, width and height).
        /// HSLSETID_MULTIMEDIA describes its box by four edges instead.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_MULTIMEDIA_OPEN_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_MULTIMEDIA_OPEN_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_MULTIMEDIA_OPEN_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        /// <summary>
        /// Offsets 8 and 9 are the page pointer and shape pointer entries of the summary. They are
        /// passed as item values under this set, not as separate sets.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_MULTIMEDIA_OPEN_SHAPE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        /// <summary>
        /// Offset 10 matches the second, repeated file name entry in the summary list, which sits
        /// between the shape pointer and the image path.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_FILENAME2 = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_MULTIMEDIA_OPEN_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        /// <summary>
        /// Offset 12, the last summary entry, is the placeholder flag.
        /// HSLITID_INSERT_IMAGE_APPLY_PLACEHOLDER has the same name stem but sits at offset 5 under
        /// HSLSETID_INSERT_IMAGE.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_OPEN_APPLY_PLACEHOLDER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        #endregion

        #region SETID_MULTIMEDIA : 멀티미디어에 대한 정보
        /// <summary>
        /// Offset 11. Its items run from 0 to 10 and describe a media type and path, a box, a scale
        /// mode, and trim and fade settings.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA = HSLSETID_ACTION_BEGIN + 11;
        public const int HSLITID_MULTIMEDIA_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_MULTIMEDIA_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// Offsets 2 to 5 give the box as four edges. Width is right minus left and height is
        /// bottom minus top, so left 10 with right 110 spans 100.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_LEFT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_MULTIMEDIA_TOP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_MULTIMEDIA_RIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_MULTIMEDIA_BOTTOM = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_MULTIMEDIA_SCALE_MODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        /// <summary>
        /// Offsets 7 and 8 bound the trimmed part of the media. HSLSETID_TRIM_MEDIA carries start
        /// and end time items of its own at offsets 0 and 1.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_TRIM_START = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_MULTIMEDIA_TRIM_END = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        /// <summary>
        /// Offsets 9 and 10 close the list with fade-in and fade-out. HSLSETID_MEDIA_FADE_IN_OUT,
        /// at set offset 89, carries a single fade time item instead.
        /// </summary>
        public const int HSLITID_MULTIMEDIA_FADE_IN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_MULTIMEDIA_FADE_OUT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        #endregion

        #region SETID_SHAPE_TYPE :셰이프타입에 대한 정보
        /// <summary>
        /// Offset 12, with one shape type item at the bare base. HSLSETID_INSERT_SHAPE also has a
        /// type item at the bare base, so the two numbers are equal and the set ID decides which
        /// one is meant.
        /// </summary>
        public const int HSLSETID_SHAPE_TYPE = HSLSETID_ACTION_BEGIN + 12;
        public const int HSLITID_SHAPE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_MASTER_NAME 마스터 이름에 대한 정보.
        /// <summary>
        /// Offset 13. The items go from a master flag at 0 to a single name at 1, a name list at 2
        /// and a page pointer at 3.
        /// </summary>
        public const int HSLSETID_MASTER_NAME = HSLSETID_ACTION_BEGIN + 13;
        public const int HSLITID_IS_MASTER = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_MASTER_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_MASTER_NAMES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_MASTER_NAME_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_ADD_TABLE
        /// <summary>
        /// 표 삽입에 대한 정보.
        /// ItemID: HSLITID_ADD_TABLE_ROWCOUNT, HSLITID_ADD_TABLE_COLCOUNT, HSLITID_ADD_TABLE_PAGE_PTR
        ///                , HSLITID_ADD_TABLE_X, HSLITID_ADD_TABLE_Y, HSLITID_ADD_TABLE_WIDTH, HSLITID_ADD_TABLE_HEIGHT
        ///                , HSLITID_ADD_TABLE_IS_TEXTEDIT, HSLITID_ADD_TABLE_SHAPE_PTR
        /// </summary>
        public const int HSLSETID_ADD_TABLE = HSLSETID_ACTION_BEGIN + 14;
        /// <summary>
        /// The nine items keep the order given in the summary above, offsets 0 to 8: row and column
        /// counts, page pointer, X, Y, width, height, text-edit flag and shape pointer.
        /// </summary>
        public const int HSLITID_ADD_TABLE_ROWCOUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ADD_TABLE_COLCOUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ADD_TABLE_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ADD_TABLE_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ADD_TABLE_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ADD_TABLE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_ADD_TABLE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_ADD_TABLE_IS_TEXTEDIT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_ADD_TABLE_SHAPE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion

        #region SETID_ROW_COL
        /// <summary>
        /// 표 행, 열 설정에 대한 정보
        /// </summary>
        public const int HSLSETID_ROW_COL = HSLSETID_ACTION_BEGIN + 15;
        /// <summary>
        /// HSLSETID_ROW_COL starts with the row and column counts at offsets 0 and 1, the same
        /// offsets HSLSETID_ADD_TABLE uses for its counts. Code that reads the counts can use one
        /// pair of offsets for both sets.
        /// </summary>
        public const int HSLITID_ROW_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_COL_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ROW_CHECK = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_COL_CHECK = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        /// <summary>
        /// Offsets 5 to 7 close the set with the selected cell count, the selected row count and
        /// the selected column count.
        /// </summary>
        public const int HSLITID_SELECT_CELL_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_SELECT_CELLROW_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_SELECT_CELLCOL_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion

        #region SETID_PAGEINFO : 슬라이드 사이즈 등의 페이지 정보들
        /// <summary>
        /// Offset 16, page information. Items 0 to 7 cover the category, width and height, the
        /// slide direction, the handout-and-note direction, a start number, and two size flags.
        /// </summary>
        public const int HSLSETID_PAGEINFO = HSLSETID_ACTION_BEGIN + 16;
        public const int HSLITID_PAGE_CATEGORY = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_PAGE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_PAGE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_SLIDE_PAGE_DIRECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_HANDOUT_NOTE_PAGE_DIRECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_SLIDE_PAGE_START_NUMBER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        /// <summary>
        /// Offsets 6 and 7 are flags. HSLSETID_SLIDE_SIZE carries width, height and a fit flag at
        /// offsets 1, 2 and 3, so the fit flag sits at 7 here but at 3 there.
        /// </summary>
        public const int HSLITID_SET_DEFAULT_PAPER_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_IS_FIT_PAGE_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion

        #region SETID_THEMEFONT : 테마 폰트 정보
        /// <summary>
        /// Offset 17. After the font name at 0, the items come as major and minor pairs: EA at 1
        /// and 2, LATIN at 3 and 4, and CS at 5 and 6. Each major is at an odd offset and its minor
        /// is at the next one.
        /// </summary>
        public const int HSLSETID_THEMEFONT = HSLSETID_ACTION_BEGIN + 17;
        public const int HSLITID_THEME_FONT_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_THEME_FONT_EA_MAJOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_THEME_FONT_EA_MINOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_THEME_FONT_LATIN_MAJOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_THEME_FONT_LATIN_MINOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_THEME_FONT_CS_MAJOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_THEME_FONT_CS_MINOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;

        #endregion

        #region SETID_DOCUMENT_INFO : TabView의 문서정보 DocumentProperty
		/// 문서정보
		/// DocumentProperty 에서 얻어온 정보들
		/// ItemID: HSLITID_DOCUMENT_INFO_FILE_PATH, HSLITID_DOCUMENT_INFO_DOC_VERSION
		///           HSLITID_DOCUMENT_INFO_TITLE, HSLITID_DOCUMENT_INFO_SUBJECT, HSLITID_DOCUMENT_INFO_WRITER
		///           HSLITID_DOCUMENT_INFO_ADMIN, HSLITID_DOCUMENT_INFO_COMPANY, HSLITID_DOCUMENT_INFO_CATEGORY
		///           HSLITID_DOCUMENT_INFO_KEYWORD, HSLITID_DOCUMENT_INFO_MEMO,HSLITID_DOCUMENT_INFO_CREATE_DATE
		///           HSLITID_DOCUMENT_INFO_MODIFY_DATE, HSLITID_DOCUMENT_INFO_LAST_MODIFIED_BY, HSLITID_DOCUMENT_INFO_SLIDE_PAGE
		///           HSLITID_DOCUMENT_INFO_HIDE_SLIDE_PAGE, HSLITID_DOCUMENT_INFO_WORD, HSLITID_DOCUMENT_INFO_PARA
		///           HSLITID_DOCUMENT_INFO_MEMO_OBJECT, HSLITID_DOCUMENT_INFO_MEDIA_OBJECT, HSLITID_DOCUMENT_INFO_SLIDE_NOTE
	    public const int HSLSETID_DOCUMENT_INFO = HSLSETID_ACTION_BEGIN + 18;
        /// <summary>
        /// The comment above HSLSETID_DOCUMENT_INFO lists twenty items, and they take offsets 0 to
        /// 19 in that order. The items at offsets 20 to 32 come after that list and are not named
        /// in it.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_DOCUMENT_INFO_DOC_VERSION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_DOCUMENT_INFO_TITLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_DOCUMENT_INFO_SUBJECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_DOCUMENT_INFO_WRITER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_DOCUMENT_INFO_ADMIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_DOCUMENT_INFO_COMPANY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_DOCUMENT_INFO_CATEGORY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_DOCUMENT_INFO_KEYWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_DOCUMENT_INFO_MEMO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        /// <summary>
        /// Offsets 10 to 12 hold the created date, the modified date and the last modified by.
        /// Offsets 13 and 14 then carry the slide page and hidden slide page items.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CREATE_DATE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_DOCUMENT_INFO_MODIFY_DATE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        public const int HSLITID_DOCUMENT_INFO_LAST_MODIFIED_BY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        public const int HSLITID_DOCUMENT_INFO_SLIDE_PAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 13;
        public const int HSLITID_DOCUMENT_INFO_HIDE_SLIDE_PAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 14;
        public const int HSLITID_DOCUMENT_INFO_WORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 15;
        public const int HSLITID_DOCUMENT_INFO_PARA = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 16;
        public const int HSLITID_DOCUMENT_INFO_MEMO_OBJECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 17;
        public const int HSLITID_DOCUMENT_INFO_MEDIA_OBJECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 18;
        public const int HSLITID_DOCUMENT_INFO_SLIDE_NOTE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 19;
        public const int HSLITID_DOCUMENT_INFO_OUTLINE_CONTENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 20;
        /// <summary>
        /// Offsets 21 to 24 describe the CCL setting. HSLSETID_CCLMARK uses the same stems at other
        /// offsets (commercial and modify are 0 and 1 there, 22 and 23 here), so a value cannot be
        /// moved between the two sets by reusing its item ID.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CCL_DOCUMENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 21; // enum Value type
        public const int HSLITID_DOCUMENT_INFO_CCL_COMMERCIAL = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 22; // enum Value type
        public const int HSLITID_DOCUMENT_INFO_CCL_MODIFY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 23;     // enum Value type
        public const int HSLITID_DOCUMENT_INFO_CCL_NATIONALCODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 24; // string
        /// <summary>
        /// Offsets 25 to 28 repeat the CCL run for KOGL. HSLSETID_KOGLMARK numbers its commercial
        /// and modify items 0 and 1, not 26 and 27.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_KOGL_DOCUMENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 25; // enum Value type
        public const int HSLITID_DOCUMENT_INFO_KOGL_COMMERCIAL = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 26; // enum Value type
        public const int HSLITID_DOCUMENT_INFO_KOGL_MODIFY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 27;     // enum Value type
        public const int HSLITID_DOCUMENT_INFO_KOGL_LASTSETTING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 28; // enum Value type
        /// <summary>
        /// Offsets 29 and 30 carry name lists for the themes and the slide pages.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_THEME_NAMES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 29;
        public const int HSLITID_DOCUMENT_INFO_SLIDE_PAGE_NAMES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 30;
        /// <summary>
        /// Offset 31 is a name item that pairs with the string code item at 24, much as
        /// HSLITID_CCLMARK_LICENSE_COUNTRY_NAME pairs with the country item in HSLSETID_CCLMARK.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_CCL_NATIONAL_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 31;
        /// <summary>
        /// Offset 32, the highest offset that any item in this class adds to
        /// HW_ACTION_ITEMID_BEGIN.
        /// </summary>
        public const int HSLITID_DOCUMENT_INFO_APP_VERSION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 32;
        #endregion

        #region SETID_DESIGN_FILE : 문서 보기 이미지 정보
        /// <summary>
        /// Offset 19. It carries a path at 0 and page pointers at 1, so one path item travels with
        /// a list of pages.
        /// </summary>
        public const int HSLSETID_DESIGN_FILE = HSLSETID_ACTION_BEGIN + 19;
        public const int HSLITID_DESIGN_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_DESIGN_FILE_PAGE_PTRS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_CCLMARK : CCL마크 정보 얻기
        /// <summary>
        /// Offset 20. Its six items run from 0 to 5, and the country name at 5 is the string form
        /// that sits beside the country item at 2.
        /// </summary>
        public const int HSLSETID_CCLMARK = HSLSETID_ACTION_BEGIN + 20;
        /// enum
        public const int HSLITID_CCLMARK_PERMIT_COMMERCIAL = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// enum
        public const int HSLITID_CCLMARK_PERMIT_MODIFY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// enum
        public const int HSLITID_CCLMARK_LICENSE_COUNTRY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// enum
        public const int HSLITID_CCLMARK_SHOW_IMAGE_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// enum
        public const int HSLITID_CCLMARK_IMAGE_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        /// string
        public const int HSLITID_CCLMARK_LICENSE_COUNTRY_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_CONVERT_TO_HANGUL
        /// <summary>
        /// Offset 21. It has two items, the hanja input at 0 and HSLITID_CONVERT_TO_HANGUL_GU at 1.
        /// </summary>
        public const int HSLSETID_CONVERT_TO_HANGUL = HSLSETID_ACTION_BEGIN + 21;

        public const int HSLITID_CONVERT_TO_HANGUL_HANJA = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_CONVERT_TO_HANGUL_GU = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_INSERT_SYMBOL
        /// <summary>
        /// Offset 22. The symbol string, font face and selected code string take offsets 0 to 2;
        /// HSLSETID_RECENT_CODE, at offset 34, carries a separate code string.
        /// </summary>
        public const int HSLSETID_INSERT_SYMBOL = HSLSETID_ACTION_BEGIN + 22;

        public const int HSLITID_SYMBOL_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_FONT_TYPEFACE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_SELECTED_CODE_STR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_ALIGN_SHAPE_SPACE
        /// <summary>
        /// Offset 23. X and Y sit at 0 and 1, followed by a horizontal flag, a same-spacing flag
        /// and a position at 2 to 4.
        /// </summary>
        public const int HSLSETID_ALIGN_SHAPE_SPACE = HSLSETID_ACTION_BEGIN + 23;

        public const int HSLITID_ALIGN_SHAPE_SPACE_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ALIGN_SHAPE_SPACE_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ALIGN_SHAPE_SPACE_HORIZ = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ALIGN_SHAPE_SPACE_SAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ALIGN_SHAPE_SPACE_POSITION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_INSERT_CLIPART
        /// <summary>
        /// Offset 24, with one clipart path item.
        /// </summary>
        public const int HSLSETID_INSERT_CLIPART = HSLSETID_ACTION_BEGIN + 24;

        public const int HSLITID_INSERT_CLIPART_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_HTML_SAVE_OPTION
        /// <summary>
        /// Offset 25. Its eight option items run from 0 to 7, from the slide type through the range
        /// to a total page count.
        /// </summary>
        public const int HSLSETID_HTML_SAVE_OPTION = HSLSETID_ACTION_BEGIN + 25;

        public const int HSLITID_HTML_OPTION_SLIDE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_HTML_OPTION_RANGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// <summary>
        /// A range choice at offset 1 is followed by its text form at offset 2.
        /// </summary>
        public const int HSLITID_HTML_OPTION_RANGE_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_HTML_OPTION_SHOW_CONFIG_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_HTML_OPTION_FILE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_HTML_OPTION_SCREEN_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_HTML_OPTION_SHOWCONFIG_TITLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_HTML_OPTION_PAGE_TOTAL_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion

        #region SETID_HTML_SAVE_TITLE
        /// <summary>
        /// Offset 26, with a single title item at the bare base. HSLSETID_HTML_SAVE repeats a title
        /// item at its offset 1.
        /// </summary>
        public const int HSLSETID_HTML_SAVE_TITLE = HSLSETID_ACTION_BEGIN + 26;

        public const int HSLITID_HTML_SAVE_TITLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_HTML_SAVE_DATA
        /// <summary>
        /// Offset 27. It carries coordinates at 0 and 1, a direction at 2 and the current page at
        /// 3.
        /// </summary>
        public const int HSLSETID_HTML_SAVE_DATA = HSLSETID_ACTION_BEGIN + 27;

        public const int HSLITID_HTML_SAVE_DATA_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_HTML_SAVE_DATA_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_HTML_SAVE_DATA_DIRECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_HTML_SAVE_DATA_CURRENT_PAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_HTML_SAVE
        /// <summary>
        /// Offset 28. Its items at offsets 1, 2 and 3 (title, option and save data) carry the names
        /// of the three sets declared just above, at set offsets 26, 25 and 27. The path name is at
        /// 0 and a show configuration is at 4.
        /// </summary>
        public const int HSLSETID_HTML_SAVE = HSLSETID_ACTION_BEGIN + 28;

        public const int HSLITID_HTML_PATHNAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_HTML_TITLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_HTML_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_HTML_SAVE_DATA = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_HTML_SHOWCONFIG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_PARAGRAPH_GAP
        /// <summary>
        /// Offset 29. A changed flag at 0 comes before the line gap, top gap, bottom gap and align
        /// type at 1 to 4.
        /// </summary>
        public const int HSLSETID_PARAGRAPH_GAP = HSLSETID_ACTION_BEGIN + 29;

        public const int HSLITID_PARAGRAPH_CHANGEDFLAG = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_PARAGRAPH_LINEGAP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_PARAGRAPH_PARATOPGAP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_PARAGRAPH_PARABOTTOMGAP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_PARAGRAPH_ALIGN_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_SCREEN_ZOOM
        /// <summary>
        /// Offset 30. It has six items, from user focus at 0 to the presenter flag at 5;
        /// HSLSETID_STATUSBAR_STATE, at offset 86, has separate zoom items of its own.
        /// </summary>
        public const int HSLSETID_SCREEN_ZOOM = HSLSETID_ACTION_BEGIN + 30;

        public const int HSLITID_SCREEN_ZOOM_USERFOCUS = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SCREEN_ZOOM_ZOOMMODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_SCREEN_ZOOM_USERZOOM = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_SCREEN_ZOOM_VIEWSTYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_SCREEN_ZOOM_CUSTOM_DLG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_SCREEN_ZOOM_IS_PRESENTER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_LOBBY
        /// <summary>
        /// Offset 31. The style, show-again flag, path and theme index take offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_LOBBY = HSLSETID_ACTION_BEGIN + 31;

        public const int HSLITID_LOBBY_STYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_LOBBY_SHOW_AGAIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_LOBBY_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_LOBBY_THEMEINDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_SLIDE_LAYOUT_TYPE
        /// <summary>
        /// Offset 33, two above HSLSETID_LOBBY. A layout type, a page pointer and an insert index
        /// take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_SLIDE_LAYOUT_TYPE = HSLSETID_ACTION_BEGIN + 33;

        public const int HSLITID_LAYOUT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_LAYOUT_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_LAYOUT_INSERT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_RECENT_CODE
        /// <summary>
        /// Offset 34, with one recent code string at the bare base.
        /// </summary>
        public const int HSLSETID_RECENT_CODE = HSLSETID_ACTION_BEGIN + 34;

        public const int HSLITID_RECENT_CODE_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_SHOW_SYNC
        /// <summary>
        /// Offset 35. It has two items, HSLITID_SHOW_SYNC_ABSOULT at 0 and the quit-show flag at 1.
        /// </summary>
        public const int HSLSETID_SHOW_SYNC = HSLSETID_ACTION_BEGIN + 35;

        public const int HSLITID_SHOW_SYNC_ABSOULT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SHOW_SYNC_IS_QUIT_SHOW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_INSERT_IMAGE
        /// <summary>
        /// Offset 36. Its nine items at 0 to 8 are image info, X, Y, width, height, the placeholder
        /// flag, the page and shape pointers, and a multi-image option.
        /// </summary>
        public const int HSLSETID_INSERT_IMAGE = HSLSETID_ACTION_BEGIN + 36;

        public const int HSLITID_INSERT_IMAGE_INFO = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_IMAGE_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_IMAGE_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_IMAGE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_IMAGE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_IMAGE_APPLY_PLACEHOLDER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_IMAGE_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_IMAGE_SHAPE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        /// <summary>
        /// Offset 8 is the multi-image option. The separate set HSLSETID_INSERT_MULTI_IMAGE, at
        /// offset 43, carries a type and a count type for multi-image insertion.
        /// </summary>
        public const int HSLITID_INSERT_IMAGE_OPTION_MULTI_IMAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion

        #region SETID_SETUP_COPY_PROPERTY
        /// <summary>
        /// Offset 37, with one copy property text item.
        /// </summary>
        public const int HSLSETID_SETUP_COPY_PROPERTY = HSLSETID_ACTION_BEGIN + 37;

        public const int HSLITID_COPY_PROPERTY_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_CD_PACKAGE_INFO
        /// <summary>
        /// Offset 38. Its seven items at 0 to 6 are the package items, pointers to destroy, a
        /// link-file flag, a type, a password, a file name and a folder location.
        /// </summary>
        public const int HSLSETID_CD_PACKAGE_INFO = HSLSETID_ACTION_BEGIN + 38;

        public const int HSLITID_CD_PACKAGE_ITEMS = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_CD_PACKAGE_DESTROY_PTRS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_CD_PACKAGE_INCLUDE_LINK_FILE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_CD_PACKAGE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_CD_PACKAGE_PASSWORD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_CD_PACKAGE_FILE_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_CD_PACKAGE_FOLDER_LOCATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        #endregion

        #region SETID_RUN_SHOW_VIEWER
        /// <summary>
        /// Offset 40. It carries a path at 0 and, at 1, a flag whose name ties the viewer run to
        /// the CD package set at offset 38.
        /// </summary>
        public const int HSLSETID_RUN_SHOW_VIEWER = HSLSETID_ACTION_BEGIN + 40;

        public const int HSLITID_RUN_SHOW_VIEWER_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_RUN_SHOW_VIEWER_IS_CD_PACKAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_PRINT_COMMAND
        /// <summary>
        /// Offset 41. The file path, target, note line and color type take offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_PRINT_COMMAND = HSLSETID_ACTION_BEGIN + 41;

        public const int HSLITID_PRINT_COMMAND_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_PRINT_COMMAND_TARGET = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_PRINT_COMMAND_NOTE_LINE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_PRINT_COMMAND_COLOR_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_PRINT_DOCUMENT
        /// <summary>
        /// Offset 42. Direct and PDF flags sit at 0 and 1, and a printer name sits at 2.
        /// </summary>
        public const int HSLSETID_PRINT_DOCUMENT = HSLSETID_ACTION_BEGIN + 42;

        public const int HSLITID_PRINT_DOCUMENT_ISDIRECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_PRINT_DOCUMENT_ISPDF = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_PRINT_DOCUMENT_PRINTER_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_INSERT_MULTI_IMAGE
        /// <summary>
        /// Offset 43. A type and a count type sit at 0 and 1.
        /// </summary>
        public const int HSLSETID_INSERT_MULTI_IMAGE = HSLSETID_ACTION_BEGIN + 43;

        public const int HSLITID_INSERT_MULTI_IMAGE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_MULTI_IMAGE_COUNT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_KOGLMARK : 공공누리 마크 정보 얻기
        /// <summary>
        /// Offset 53 is declared right after offset 43, so set offsets are not in numeric order
        /// through the file; check every HSLSETID_ constant before choosing a new offset. Its five
        /// items at 0 to 4 mirror HSLSETID_CCLMARK, with a language item at 2 where CCLMARK has a
        /// license country.
        /// </summary>
        public const int HSLSETID_KOGLMARK = HSLSETID_ACTION_BEGIN + 53;
        /// enum 
        public const int HSLITID_KOGLMARK_PERMIT_COMMERCIAL = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// enum
        public const int HSLITID_KOGLMARK_PERMIT_MODIFY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        /// enum
        public const int HSLITID_KOGLMARK_LANGUAGE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// enum
        public const int HSLITID_KOGLMARK_SHOW_IMAGE_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        /// enum
        public const int HSLITID_KOGLMARK_IMAGE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_AUTO_FILL : 자동 채우기
        /// <summary>
        /// Offset 55. It has a section at 0 and an item at 1.
        /// </summary>
        public const int HSLSETID_AUTO_FILL = HSLSETID_ACTION_BEGIN + 55;

        public const int HSLITID_AUTO_FILL_SECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_AUTO_FILL_ITEM = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_BRAILLE_CONVERT , 점자변환
        /// <summary>
        /// Offset 56. The code, font size and font name take offsets 0 to 2. These are separate
        /// from the HNC braille items above, which start at offset 1 under their own set.
        /// </summary>
        public const int HSLSETID_BRAILLE_CONVERT = HSLSETID_ACTION_BEGIN + 56;

        public const int HSLITID_BRAILLE_CONVERT_CODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_BRAILLE_CONVERT_FONT_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_BRAILLE_CONVERT_FONT_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_APPLY_THEME
        /// <summary>
        /// Offset 57. The file path, UI index, page pointers and a new-document flag take offsets 0
        /// to 3.
        /// </summary>
        public const int HSLSETID_APPLY_THEME = HSLSETID_ACTION_BEGIN + 57;

        public const int HSLITID_APPLY_THEME_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_APPLY_THEME_UI_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_APPLY_THEME_PAGE_PTRS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_APPLY_THEME_NEW_DOCUMENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_APPLY_BACKGROUND_STYLE
        /// <summary>
        /// Offset 58. It takes a single page pointer at 0 and a style index at 1, while the theme
        /// and theme-color sets take page pointer lists.
        /// </summary>
        public const int HSLSETID_APPLY_BACKGROUND_STYLE = HSLSETID_ACTION_BEGIN + 58;

        public const int HSLITID_APPLY_BACKGROUND_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_APPLY_BACKGROUND_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_APPLY_THEME_COLOR
        /// <summary>
        /// Offset 59. It carries a color scheme at 0 and page pointers at 1.
        /// </summary>
        public const int HSLSETID_APPLY_THEME_COLOR = HSLSETID_ACTION_BEGIN + 59;

        public const int HSLITID_APPLY_COLORSCHEME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_APPLY_THEME_COLOR_PAGE_PTRS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_INSERT_SLIDE_PAGE
        /// <summary>
        /// Offset 60. It carries an insert index at 0 and a layout pointer at 1.
        /// </summary>
        public const int HSLSETID_INSERT_SLIDE_PAGE = HSLSETID_ACTION_BEGIN + 60;

        public const int HSLITID_INSERT_SLIDE_PAGE_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_SLIDE_PAGE_LAYOUT_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_PAGE_NAME
        /// <summary>
        /// Offset 61. It carries a name at 0 and page pointers at 1.
        /// </summary>
        public const int HSLSETID_PAGE_NAME = HSLSETID_ACTION_BEGIN + 61;

        public const int HSLITID_PAGE_NAME =  HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_PAGE_NAME_PAGE_PTRS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_SHOW_BACKGROUND
        /// <summary>
        /// Offset 62. Its value item sits at the bare item base.
        /// </summary>
        public const int HSLSETID_SHOW_BACKGROUND = HSLSETID_ACTION_BEGIN + 62;

        public const int HSLITID_SHOW_BACKGROUND_VAL = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SHOW_BACKGROUND_PAGE_PTRS = HnOApiConst.HW_ACTION_SETID_BEGIN + 1;
        #endregion

        #region SETID_INSERT_SHAPE
        /// <summary>
        /// Offset 63. After the type at 0, the geometry runs from the page pointer at 2 through X,
        /// Y, width and height at 3 to 6. Width and height ratios, arrow flags and a selection flag
        /// follow, and the shape pointer closes the list at 12.
        /// </summary>
        public const int HSLSETID_INSERT_SHAPE = HSLSETID_ACTION_BEGIN + 63;

        public const int HSLITID_INSERT_SHAPE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_SHAPE_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_SHAPE_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_SHAPE_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4; 
        public const int HSLITID_INSERT_SHAPE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_SHAPE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        /// <summary>
        /// Offsets 7 and 8 give the size as ratios, beside the absolute width and height at 5 and
        /// 6.
        /// </summary>
        public const int HSLITID_INSERT_SHAPE_WIDTH_RATIO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_SHAPE_HEIGHT_RATIO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_INSERT_SHAPE_IS_START_ARROW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_INSERT_SHAPE_IS_END_ARROW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_INSERT_SHAPE_IS_SELECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        public const int HSLITID_INSERT_SHAPE_SHAPE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        #endregion

        #region SETID_INSERT_TEXT_OBJECT
        /// <summary>
        /// Offset 64. The page pointer, X, Y, width and height use offsets 2 to 6, exactly as in
        /// HSLSETID_INSERT_SHAPE, so geometry can be read at the same offsets for both sets. The
        /// editing flag and the shape pointer follow at 7 and 8.
        /// </summary>
        public const int HSLSETID_INSERT_TEXT_OBJECT = HSLSETID_ACTION_BEGIN + 64;

        public const int HSLITID_INSERT_TEXT_OBJECT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_TEXT_OBJECT_PAGE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_TEXT_OBJECT_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_TEXT_OBJECT_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_TEXT_OBJECT_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_TEXT_OBJECT_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_TEXT_OBJECT_EDITING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_TEXT_OBJECT_SHAPE_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion

        #region SETID_INSERT_LAYOUT
        /// <summary>
        /// Offset 65. The index, custom flag, master pointer, UI index and a flag for skipping the
        /// existence check take offsets 0 to 4.
        /// </summary>
        public const int HSLSETID_INSERT_LAYOUT = HSLSETID_ACTION_BEGIN + 65;

        public const int HSLITID_INSERT_LAYOUT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_LAYOUT_IS_CUSTOM = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_LAYOUT_MASTER_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_LAYOUT_UI_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_LAYOUT_NOT_CHECK_EXIST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_INSERT_CHART_GRID
        /// <summary>
        /// Offset 66. Row and column counts sit at 0 and 1, their label lists at 2 and 3, and the
        /// values at 4. A target column, row, string and type follow at 5 to 8.
        /// </summary>
        public const int HSLSETID_INSERT_CHART_GRID = HSLSETID_ACTION_BEGIN + 66;

        public const int HSLITID_INSERT_CHART_ROW_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_CHART_COLUMN_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_CHART_ROW_LABELS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_CHART_COLUMN_LABELS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_CHART_VALUES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_CHART_TARGET_COLUMN_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_CHART_TARGET_ROW_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_CHART_TARGET_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_CHART_TARGET_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        #endregion

        #region SETID_INSERT_ELLIPSE_SHAPE
        /// <summary>
        /// Offset 67. After the rectangle, degree and freedraw flag at 0 to 2, each optional style
        /// is a validity flag followed by its value: fill at 3 and 4, line color at 5 and 6, and
        /// line width at 7 and 8.
        /// </summary>
        public const int HSLSETID_INSERT_ELLIPSE_SHAPE = HSLSETID_ACTION_BEGIN + 67;

        public const int HSLITID_INSERT_ELLIPSE_SHAPE_RECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_DEGREE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_FREEDRAW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_FILL_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_FILL_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_IS_VALID_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_TEXT_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        /// <summary>
        /// Offset 10 holds the shape ID. The text color at 9 has no validity flag in front of it.
        /// </summary>
        public const int HSLITID_INSERT_ELLIPSE_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        #endregion

        #region SETID_INSERT_LINE_SHAPE
        /// <summary>
        /// Offset 68. Start and end points sit at 0 and 1, start and end flags at 2 and 3, and
        /// freedraw at 4. Line color uses the same flag-then-value pair as the ellipse set at 5 and
        /// 6, and line width at 7 and 8.
        /// </summary>
        public const int HSLSETID_INSERT_LINE_SHAPE = HSLSETID_ACTION_BEGIN + 68;

        public const int HSLITID_INSERT_LINE_START_POINT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_LINE_END_POINT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_LINE_IS_START = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_LINE_IS_END = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_LINE_IS_FREEDRAW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_LINE_IS_VALID_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_LINE_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_LINE_IS_VALID_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_LINE_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        /// <summary>
        /// Offset 9 holds the shape ID here. That is one lower than in the ellipse and polygon
        /// sets, because a line has no fill pair and no text color.
        /// </summary>
        public const int HSLITID_INSERT_LINE_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        #endregion

        #region SETID_INSERT_POLYGON_SHAPE
        /// <summary>
        /// Offset 69. The points arrive as two items, POINTS_X at 0 and POINTS_Y at 1, followed by
        /// the freedraw flag at 2.
        /// </summary>
        public const int HSLSETID_INSERT_POLYGON_SHAPE = HSLSETID_ACTION_BEGIN + 69;

        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_POLYGON_SHAPE_POINTS_IS_FREEDRAW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        /// <summary>
        /// Offsets 3 to 8 repeat the ellipse layout of validity flag then value for fill, line
        /// color and line width. The text color at 9 and the shape ID at 10 also match the ellipse
        /// offsets.
        /// </summary>
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_FILL_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_POLYGON_SHAPE_FILL_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_POLYGON_SHAPE_LINE_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_INSERT_POLYGON_SHAPE_IS_VALID_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_INSERT_POLYGON_SHAPE_LINE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_INSERT_POLYGON_SHAPE_TEXT_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_INSERT_POLYGON_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        #endregion


        #region SETID_INSERT_CHART_TITLE
        /// <summary>
        /// Offset 70. The content sits at 0, followed by the font name, size, bold, italic,
        /// underline and color at 1 to 6.
        /// </summary>
        public const int HSLSETID_INSERT_CHART_TITLE = HSLSETID_ACTION_BEGIN + 70;

        public const int HSLITID_INSERT_CHART_TITLE_CONTENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_BOLD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_ITALIC = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_UNDERLINE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_INSERT_CHART_TITLE_FONT_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        #endregion

        #region SETID_DELETE_SHAPE
        /// <summary>
        /// Offset 71. It carries a page index at 0 and a shape ID at 1.
        /// </summary>
        public const int HSLSETID_DELETE_SHAPE = HSLSETID_ACTION_BEGIN + 71;

        public const int HSLITID_DELETE_SHAPE_PAGE_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_DELETE_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_UNDOREDO
        /// <summary>
        /// Offset 72, with one apply count item.
        /// </summary>
        public const int HSLSETID_UNDOREDO = HSLSETID_ACTION_BEGIN + 72;

        public const int HSLITID_UNDOREDO_APPLY_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_MULTIMEDIA_PLAY_PROPERTY
        /// <summary>
        /// Offset 73. The play type, hide flag and repeat flag take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_MULTIMEDIA_PLAY_PROPERTY = HSLSETID_ACTION_BEGIN + 73;

        public const int HSLITID_MULTIMEDIA_PLAY_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_MULTIMEDIA_HIDE_OBJECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_MULTIMEDIA_REPEAT_PLAY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_MEDIA_VOLUME
        /// <summary>
        /// Offset 74. It carries a shape ID at 0 and a value at 1, the same layout as
        /// HSLSETID_MEDIA_VOLUME_MUTE at 75, so both sets can be read with one pair of offsets.
        /// </summary>
        public const int HSLSETID_MEDIA_VOLUME = HSLSETID_ACTION_BEGIN + 74;

        public const int HSLITID_MEDIA_VOLUME_SHAPEID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_MEDIA_VOLUME_VALUE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_MEDIA_VOLUME_MUTE
        public const int HSLSETID_MEDIA_VOLUME_MUTE = HSLSETID_ACTION_BEGIN + 75;

        public const int HSLITID_MEDIA_VOLUME_MUTE_SHAPEID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_MEDIA_VOLUME_MUTE_VALUE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_SHOW_OPEN_MEDIA
        /// <summary>
        /// Offset 76. The shape ID, media type and path take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_SHOW_OPEN_MEDIA = HSLSETID_ACTION_BEGIN + 76;

        public const int HSLITID_SHOW_OPEN_MEDIA_SHAPEID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SHOW_OPEN_MEDIA_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_SHOW_OPEN_MEDIA_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_EDIT_DESIGN_FONT
        /// <summary>
        /// Offset 77. Its items, HSLITID_UI_INDEX and HSLITID_THEMEFONT, are item IDs at the base
        /// and base + 1. They are not the similarly named set IDs HSLSETID_UI_INDEX and
        /// HSLSETID_THEMEFONT, and their values differ from those.
        /// </summary>
        public const int HSLSETID_EDIT_DESIGN_FONT = HSLSETID_ACTION_BEGIN + 77;

        public const int HSLITID_UI_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_THEMEFONT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion
        #region SETID_COLORSET_EDIT
        /// <summary>
        /// Offset 78. It carries a color scheme index at 0 and the edited scheme at 1.
        /// </summary>
        public const int HSLSETID_COLORSET_EDIT = HSLSETID_ACTION_BEGIN + 78;

        public const int HSLITID_COLORSCHEME_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_EDIT_COLORSCHEME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        #endregion
        #region SETID_BACKGROUND_PROPERTY
        /// <summary>
        /// Offset 79. It carries the background property at 0 and HSLSITID_ORIGINAL_BACKGROUND at
        /// 1.
        /// </summary>
        public const int HSLSETID_BACKGROUND_PROPERTY = HSLSETID_ACTION_BEGIN + 79;

        public const int HSLITID_BACKGROUND_PROPERTY = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLSITID_ORIGINAL_BACKGROUND = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_SLIDE_SIZE
        /// <summary>
        /// Offset 80. The type, width, height and fit flag take offsets 0 to 3, a shorter form of
        /// the size items in HSLSETID_PAGEINFO.
        /// </summary>
        public const int HSLSETID_SLIDE_SIZE = HSLSETID_ACTION_BEGIN + 80;

        public const int HSLITID_SLIDE_SIZE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SLIDE_SIZE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_SLIDE_SIZE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_SLIDE_SIZE_IS_FIT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_TEXT_TRANSLATE
        /// <summary>
        /// Offset 81. It carries the translated text at 0 and a slides item at 1.
        /// </summary>
        public const int HSLSETID_TEXT_TRANSLATE = HSLSETID_ACTION_BEGIN + 81;

        public const int HSLITID_TEXT_TRANSLATE_TRANSTEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_TRANSLATE_SLIDES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_TEXT_CHANGE_CASE
        /// <summary>
        /// Offset 82, with one case type item.
        /// </summary>
        public const int HSLSETID_TEXT_CHANGE_CASE = HSLSETID_ACTION_BEGIN + 82;

        public const int HSLITID_TEXT_CHANGE_CASE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion


        #region SETID_ANIMATION_EVENT_AUDIO
        /// <summary>
        /// Offset 83. The start type and start-after time sit at 0 and 1, and the end type and
        /// slide number at 2 and 3. HSLSETID_ANIMATION_EVENT has an audio item with the same stem
        /// at its offset 11.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_AUDIO = HSLSETID_ACTION_BEGIN + 83;

        public const int HSLITID_ANIMATION_EVENT_AUDIO_START_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_AUDIO_START_AFTER_TIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_AUDIO_END_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_AUDIO_END_NUM_SLIDE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_TRANSLATE_SLIDE
        /// <summary>
        /// Offset 84. The items locate a text span by shape ID and name at 0 and 1, by paragraph
        /// index and start and end positions at 3 to 5, and by table row and column at 6 and 7. The
        /// result sits at 2.
        /// </summary>
        public const int HSLSETID_TRANSLATE_SLIDE = HSLSETID_ACTION_BEGIN + 84;

        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_TRANSLATE_SLIDE_RESULT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARAINDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARA_STARTPOS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_TRANSLATE_SLIDE_SHAPE_PARA_ENDPOS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_TRANSLATE_SLIDE_TABLE_ROW_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_TRANSLATE_SLIDE_TABLE_COL_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion

        #region SETID_TRANSLATE_COPY
        /// <summary>
        /// Offset 85, with one copy string item.
        /// </summary>
        public const int HSLSETID_TRANSLATE_COPY = HSLSETID_ACTION_BEGIN + 85;

        public const int HSLITID_TRANSLATE_COPY_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_STATUSBAR_STATE
        /// <summary>
        /// Offset 86. Its eight status bar items run from 0 to 7, from page info to an add-on
        /// count.
        /// </summary>
        public const int HSLSETID_STATUSBAR_STATE = HSLSETID_ACTION_BEGIN + 86;

        public const int HSLITID_STATUSBAR_PAGE_INFO = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_STATUSBAR_MASTER_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_STATUSBAR_VIEW_MODE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_STATUSBAR_ZOOM_FIT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_STATUSBAR_ZOOM_SLIDER = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_STATUSBAR_ZOOM_DLG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_STATUSBAR_SLIDE_NOTE_VIEW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_STATUSBAR_ADDON_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        #endregion

        #region SETID_INSERT_STRING
        /// <summary>
        /// Offset 87. Its one item, HSLITID_INSERT_STRING, sits at the item base and is a different
        /// number from the set ID that shares its stem.
        /// </summary>
        public const int HSLSETID_INSERT_STRING = HSLSETID_ACTION_BEGIN + 87;

        public const int HSLITID_INSERT_STRING = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_TRIM_MEDIA
        /// <summary>
        /// Offset 88. The start and end times sit at 0 and 1, the current time and duration at 2
        /// and 3, and the title and path at 4 and 5.
        /// </summary>
        public const int HSLSETID_TRIM_MEDIA = HSLSETID_ACTION_BEGIN + 88;

        public const int HSLITID_TRIM_MEDIA_START_TIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_TRIM_MEDIA_END_TIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_TRIM_MEDIA_CURRENT_TIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_TRIM_MEDIA_DURATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_TRIM_MEDIA_TITLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_TRIM_MEDIA_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_MEDIA_FADE_IN_OUT
        /// <summary>
        /// Offset 89, with one fade time item.
        /// </summary>
        public const int HSLSETID_MEDIA_FADE_IN_OUT = HSLSETID_ACTION_BEGIN + 89;

        public const int HSLITID_MEDIA_FADE_IN_OUT_TIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_SETUP_RECORD_SHOW
        /// <summary>
        /// Offset 90. Its ten items at 0 to 9 are camera quality, camera, mic, the camera and mic
        /// lists, width and height, quality, a create-movie flag and the movie path.
        /// </summary>
        public const int HSLSETID_SETUP_RECORD_SHOW = HSLSETID_ACTION_BEGIN + 90;

        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA_QUALITY = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_SETUP_RECORD_SHOW_MIC = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_SETUP_RECORD_SHOW_CAMERA_LIST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_SETUP_RECORD_SHOW_MIC_LIST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_SETUP_RECORD_SHOW_SIZE_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_SETUP_RECORD_SHOW_SIZE_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_SETUP_RECORD_SHOW_QUALITY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_SETUP_RECORD_SHOW_ISCREATEMOVIE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_SETUP_RECORD_SHOW_CREATEMOVIE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        #endregion

        #region frame ui index
        /// <summary>
        /// Offset 91 starts the frame UI sets at 91 to 94. Sets 91, 93 and 94 pair a value at 0
        /// with an option at 1, while 92 pairs a color with a none-color item.
        /// </summary>
        public const int HSLSETID_FRAME_UI_INDEX = HSLSETID_ACTION_BEGIN + 91;

        public const int HSLITID_FRAME_UI_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLSITID_UI_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        #endregion
        #region frame ui color
        public const int HSLSETID_FRAME_UI_COLOR = HSLSETID_ACTION_BEGIN + 92;

        public const int HSLITID_COLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLSITID_NONECOLOR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion
        #region frame ui combo
        public const int HSLSETID_FRAME_UI_COMBO = HSLSETID_ACTION_BEGIN + 93;

        public const int HSLSITID_COMBO_PTR = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLSITID_COMBO_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion
        #region frame ui list
        public const int HSLSETID_FRAME_UI_LIST = HSLSETID_ACTION_BEGIN + 94;

        public const int HSLITID_UI_LIST_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_LIST_OPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion
        #region monitor index
        /// <summary>
        /// Offset 95, with a single monitor item index.
        /// </summary>
        public const int HSLSETID_MONITOR_INDEX = HSLSETID_ACTION_BEGIN + 95;

        public const int HSLITID_MONITOR_ITEM_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        
        #endregion


        #region SETID_INSERT_DIAGRAM
        /// <summary>
        /// Offset 201 starts a block far above the monitor set's 95. It is still 4096 - 201 = 3895
        /// below HW_ACTION_SETID_BEGIN, so it stays clear of the HNC set IDs.
        /// </summary>
        public const int HSLSETID_INSERT_DIAGRAM_POINTS  = HSLSETID_ACTION_BEGIN + 201;
        public const int HSLITID_INSERT_DIAGRAM_POINTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 0;
        public const int HSLITID_INSERT_DIAGRAM_SELECT_POINT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        /// <summary>
        /// Offset 202. The model ID, parent ID and text body take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_INSERT_DIAGRAM_POINTMODEL = HSLSETID_ACTION_BEGIN + 202;
        public const int HSLITID_INSERT_DIAGRAM_MODEL_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 0;
        public const int HSLITID_INSERT_DIAGRAM_PARENT_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_INSERT_DIAGRAM_TEXTBODY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        #endregion

        #region SETID_USERCATALOG_ADD

        /// <summary>
        /// Offset 203. The name, path, UI index and hash take offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_USER_CATALOG_ADD = HSLSETID_ACTION_BEGIN + 203;
        public const int HSLITID_USER_CATALOG_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_USER_CATALOG_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_USER_CATALOG_UI_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_USER_CATALOG_HASH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;

        #endregion

        #region SETID_OUTLINETEXTFILE_CREATE
        public const int HSLITID_OUTLINETEXTFILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_JS_EXCHANGE_IMAGE
        /// <summary>
        /// 이미지 파일의 경로(PathName)
        /// </summary>
        public const int HSLSITID_JS_IMGTOOL_EXCHANGE_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        /// <summary>
        /// 이미지 파일의 형식( png, background)
        /// </summary>
        public const int HSLSITID_JS_IMGTOOL_EXCHANGE_IMAGE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        #endregion

        #region SETID_JS_CHANGE_DESIGNFILE_PREVIEW
        /// <summary>
        /// 파일의 형식( none, white, layout)
        /// </summary>
        public const int HSLSITID_JS_DESIGN_FILE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;

        #endregion

        #region SETID_ALBUM_LAYOUTINFO

        /// <summary>
        /// Offset 205. The six layout-object items follow the order given in the comment below: X,
        /// Y, width, height, angle and relative at 0 to 5.
        /// </summary>
        public const int HSLSETID_ALBUM_LAYOUTINFO = HSLSETID_ACTION_BEGIN + 205;
        //ITEMID: HSLITID_ALBUM_LAYOUT_OBJ_X, HSLITID_ALBUM_LAYOUT_OBJ_Y, HSLITID_ALBUM_LAYOUT_OBJ_WIDTH
        //          , HSLITID_ALBUM_LAYOUT_OBJ_HEIGHT, HSLITID_ALBUM_LAYOUT_OBJ_ANGLE, HSLITID_ALBUM_LAYOUT_OBJ_RELATIVE
        public const int HSLITID_ALBUM_LAYOUT_OBJ_X = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ALBUM_LAYOUT_OBJ_Y = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ALBUM_LAYOUT_OBJ_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ALBUM_LAYOUT_OBJ_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ALBUM_LAYOUT_OBJ_ANGLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ALBUM_LAYOUT_OBJ_RELATIVE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;

        #endregion

        #region SETID_ALBUM_IMAGE_LAYOUT

        /// <summary>
        /// Offset 206. It pairs the layout info at 0 with a frame image ID at 1.
        /// </summary>
        public const int HSLSETID_ALBUM_IMAGE_LAYOUT = HSLSETID_ACTION_BEGIN + 206;
        // HSLITID_ALBUM_LAYOUTINFO : void* TalretecAlbum : :TalretecAlbumLayoutInfo*
        public const int HSLITID_ALBUM_LAYOUTINFO = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_FRAME_IMAGE_ID : uint32_t TalretecAlbum:TalretecAlbumImage::Id
        public const int HSLITID_ALBUM_FRAME_IMAGE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN+1;

        #endregion

        #region SETID_ALBUM_IMAGE_MAPPINGINFO

        /// <summary>
        /// Offset 207. The layout index, image ID and image layout take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_ALBUM_MAPPINGINFO = HSLSETID_ACTION_BEGIN + 207;
        // HSLITID_MAPPINGINFO_LAYOUT_INDEX : uint32_t TalretecAlbum:TalretecAlbumImage::Id
        public const int HSLITID_MAPPINGINFO_LAYOUT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_MAPPINGINFO_IMAGE_ID : TalretecAlbumLayout*:TalretecAlbumLayout* Layout
        public const int HSLITID_ALBUM_MAPPINGINFO_IMAGE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_IMAGE_LAYOUT : TalretecAlbumImageLayout* TalretecAlbumLayoutInfo* TalretecAlbumLayout::InfoList
        public const int HSLITID_ALBUM_IMAGE_LAYOUT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;

        #endregion

        #region SETID_ALBUM_PAGE

        public const int HSLSETID_ALBUM_PAGE = HSLSETID_ACTION_BEGIN + 208;

        #endregion

        #region SETID_ALBUM_MODEL

        /// <summary>
        /// Offset 209. The page layout ID, index, background image path and mapping infos take
        /// offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_ALBUM_MODEL = HSLSETID_ACTION_BEGIN + 209;
        // HSLITID_ALBUM_PAGE_LAYOUT_ID : uint32_t TalretecAlbum:TalretecAlbumPageLayout::Id
        public const int HSLITID_ALBUM_PAGE_LAYOUT_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_PAGE_LAYOUT_INDEX : uint32_t TalretecAlbum:TalretecAlbumPageLayout::Index
        public const int HSLITID_ALBUM_PAGE_LAYOUT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_PAGE_BACKGROUND_IMAGE_PATH : std::wstring TalretecAlbum:TalretecAlbumPageLayout::BackgroundImagePath
        public const int HSLITID_ALBUM_PAGE_BACKGROUND_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // HSLITID_ALBUM_PAGE_MAPPINGINFOS : std::vector<TalretecAlbumLayoutInfo*> TalretecAlbum::TalretecAlbumPageLayout::layoutinfos
        public const int HSLITID_ALBUM_PAGE_MAPPINGINFOS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;

        public const int HSLITID_ALBUM_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ALBUM_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ALBUM_DESCRIPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ALBUM_PAGES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;

        #endregion

        #region SETID_ALBUM_PAGE_LAYOUT

        /// <summary>
        /// Offset 210. The background image path, image layouts and sticker layouts take offsets 0
        /// to 2.
        /// </summary>
        public const int HSLSETID_ALBUM_PAGE_LAYOUT = HSLSETID_ACTION_BEGIN + 210;
        public const int HSLITID_ALBUM_BACKGROUND_IMAGE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ALBUM_IMAGELAYOUTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ALBUM_STICKERLAYOUTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;

        #endregion

        #region SETID_ALBUM_ALBUMLAYOUT

        /// <summary>
        /// Offset 211. The ID, name and thumbnail path sit at 0 to 2, width and height at 3 and 4,
        /// and the page layouts at 5.
        /// </summary>
        public const int HSLSETID_ALBUM_ALBUMLAYOUT = HSLSETID_ACTION_BEGIN + 211;
        // HSLITID_ALBUM_ALBUMLAYOUT_ID : uint32_t TalretecAlbum::TalretecAlbumLayout::Id
        public const int HSLITID_ALBUM_ALBUMLAYOUT_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_ALBUMLAYOUT_NAME : std::wstring TalretecAlbum::TalretecAlbumLayout::Name
        public const int HSLITID_ALBUM_ALBUMLAYOUT_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_ALBUMLAYOUT_THUMBNAILIMAGEPATH : std::wstring TalretecAlbum::TalretecAlbumLayout::ThumbnailImagePath
        public const int HSLITID_ALBUM_ALBUMLAYOUT_THUMBNAILIMAGEPATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // HSLITID_ALBUM_ALBUMLAYOUT_WIDTH : float TalretecAlbum::TalretecAlbumLayout::Width
        public const int HSLITID_ALBUM_ALBUMLAYOUT_WIDTH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ALBUM_ALBUMLAYOUT_HEIGHT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ALBUM_ALBUMLAYOUT_PAGELAYOUTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_ALBUM_IMAGE

        /// <summary>
        /// Offset 212. The ID, source path, copy path and tags take offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_ALBUM_IMAGE = HSLSETID_ACTION_BEGIN + 212;
        // HSLITID_ALBUM_IMAGE_ID : uint32_t TalretecAlbum::TalretecAlbumImage::Id
        public const int HSLITID_ALBUM_IMAGE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_IMAGE_SOURCE_PATH : std::wstring TalretecAlbum::TalretecAlbumImage::SourcePath
        public const int HSLITID_ALBUM_IMAGE_SOURCE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_IMAGE_COPY_PATH : std::wstring TalretecAlbum::TalretecAlbumImage::CopyPath
        public const int HSLITID_ALBUM_IMAGE_COPY_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // HSLITID_ALBUM_IMAGE_TAGS : std::vector<std::wstring> TalretecAlbum::TalretecAlbumImage::Tags
        public const int HSLITID_ALBUM_IMAGE_TAGS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;

        #endregion

        #region SETID_ALBUM_FRAME_IMAGE

        /// <summary>
        /// Offset 213. The frame ID and source path sit at 0 and 1, and the four margins follow in
        /// left, top, right, bottom order at 2 to 5.
        /// </summary>
        public const int HSLSETID_ALBUM_FRAME_IMAGE = HSLSETID_ACTION_BEGIN + 213;
        // HSLITID_ALBUM_FRAMEIMAGE_ID : uint32_t TalretecAlbum::TalretecAlbumFrameImage::FrameId
        public const int HSLITID_ALBUM_FRAMEIMAGE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_FRAMEIMAGE_SOURCE_PATH : std::wstring TalretecAlbum::TalretecAlbumFrameImage::SourcePath
        public const int HSLITID_ALBUM_FRAMEIMAGE_SOURCE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_FRAMEIMAGE_LEFT_MARGIN : uint32 TalretecAlbum::TalretecAlbumFrameImage::LeftMargin
        public const int HSLITID_ALBUM_FRAMEIMAGE_LEFT_MARGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // HSLITID_ALBUM_FRAMEIMAGE_TOP_MARGIN : uint32 TalretecAlbum::TalretecAlbumFrameImage::TopMargin
        public const int HSLITID_ALBUM_FRAMEIMAGE_TOP_MARGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        // HSLITID_ALBUM_FRAMEIMAGE_RIGHT_MARGIN : uint32 TalretecAlbum::TalretecAlbumFrameImage::RightMargin
        public const int HSLITID_ALBUM_FRAMEIMAGE_RIGHT_MARGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        // HSLITID_ALBUM_FRAMEIMAGE_BOTTOM_MARGIN : uint32 TalretecAlbum::TalretecAlbumFrameImage::BottomMargin
        public const int HSLITID_ALBUM_FRAMEIMAGE_BOTTOM_MARGIN = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;

        #endregion

        #region SETID_ALBUM_CATALOG

        /// <summary>
        /// Offset 214, with one images item at the bare base.
        /// </summary>
        public const int HSLSETID_ALBUM_CATALOG = HSLSETID_ACTION_BEGIN + 214;
        // HSLITID_ALBUM_CATALOG_IMAGES : std::vector<TalretecAlbumImage*>	std::vector<TalretecAlbumImage*> TalretecAlbum;::TalretecAlbumCatalog::Images;
        public const int HSLITID_ALBUM_CATALOG_IMAGES = HnOApiConst.HW_ACTION_ITEMID_BEGIN;

        #endregion

        #region SETID_ALBUM_LAYOUTS
        /// <summary>
        /// Offset 215. The frame images, album layouts and sticker images take offsets 0 to 2.
        /// </summary>
        public const int HSLSETID_ALBUM_LAYOUTS = HSLSETID_ACTION_BEGIN + 215;
        // HSLITID_ALBUM_FRAME_IMAGES : std::vector<TalretecAlbumFrameImage*>	std::vector<TalretecAlbumFrameImage*> TalretecAlbum::TalretecAlbumLayouts::FrameImages
        public const int HSLITID_ALBUM_FRAME_IMAGES = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_ALBUMLAYOUTS : std::vector<TalretecAlbumLayout*> TalretecAlbum::TalretecAlbumLayouts::AlbumLayouts
        public const int HSLITID_ALBUM_ALBUMLAYOUTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUM_STICKER_IMAGES : std::vector<TalretecAlbumStickerImage*>	std::vector<TalretecAlbumStickerImage*> TalretecAlbum::TalretecAlbumLayouts::StickerImages
        public const int HSLITID_ALBUM_STICKER_IMAGES = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
       
        #endregion

        #region SETID_ALBUM_MAKER
        /// <summary>
        /// Offset 216. Its three items name the model, the layouts and the catalog, the same stems
        /// as the sets at offsets 209, 215 and 214.
        /// </summary>
        public const int HSLSETID_ALBUM_MAKER = HSLSETID_ACTION_BEGIN + 216;
        // HSLITID_ALBUMMAKER_ALBUMMODEL : TalretecAlbumModel	TalretecAlbum::TalretecAlbumModel& TalretecAlbum::TalretecAlbumMaker::AlbumModel
        public const int HSLITID_ALBUMMAKER_ALBUMMODEL = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUMMAKER_LAYOUTS : TalretecAlbumLayouts	TalretecAlbum::TalretecAlbumLayouts& TalretecAlbum::TalretecAlbumMaker::Layouts
        public const int HSLITID_ALBUMMAKER_LAYOUTS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        // HSLITID_ALBUMMAKER_CATALOG : TalretecAlbumCatalog	TalretecAlbum::TalretecAlbumCatalog& TalretecAlbum::TalretecAlbumMaker::Catalog
        public const int HSLITID_ALBUMMAKER_CATALOG = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;

        #endregion

        #region SETID_INSERT_ALBUM
        /// <summary>
        /// Offset 220, with one album file path item.
        /// </summary>
        public const int HSLSETID_INSERT_ALBUM = HSLSETID_ACTION_BEGIN + 220;
        // HSLITID_ALBUM_FILE_PATH : 삽입할 앨범 문서 경로
        public const int HSLITID_ALBUM_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        #endregion

        #region SETID_ALBUM_STICKER_IMAGE

        /// <summary>
        /// Offset 221. It carries an ID and a source path at 0 and 1, the same two leading items as
        /// HSLSETID_ALBUM_IMAGE.
        /// </summary>
        public const int HSLSETID_ALBUM_STICKER_IMAGE = HSLSETID_ACTION_BEGIN + 221;
        // HSLITID_ALBUM_STICKERIMAGE_ID : uint32_t TalretecAlbum::TalretecAlbumStickerImage::Id
        public const int HSLITID_ALBUM_STICKERIMAGE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_STICKERIMAGE_SOURCE_PATH : std::wstring TalretecAlbum::TalretecAlbumStickerImage::SourcePath
        public const int HSLITID_ALBUM_STICKERIMAGE_SOURCE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        #endregion

        #region SETID_ALBUM_STICKER_LAYOUT

        /// <summary>
        /// Offset 222. It carries layout info at 0 and an ID at 1, the same two-item shape as
        /// HSLSETID_ALBUM_IMAGE_LAYOUT.
        /// </summary>
        public const int HSLSETID_ALBUM_STICKER_LAYOUT = HSLSETID_ACTION_BEGIN + 222;
        // HSLITID_ALBUM_STICKER_LAYOUT_INFO : void* TalretecAlbum : :TalretecAlbumLayoutInfo*
        public const int HSLITID_ALBUM_STICKER_LAYOUT_INFO = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        // HSLITID_ALBUM_STICKER_LAYOUT_ID : uint32_t TalretecAlbum:TalretecAlbumImage::Id
        public const int HSLITID_ALBUM_STICKER_LAYOUT_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;

        #endregion

        #region SETID_INSERT_COMMENT

        /// <summary>
        /// Offset 223, the highest HSL offset in the class. The parent author and parent comment
        /// indexes at 0 and 1 come before the text at 2.
        /// </summary>
        public const int HSLSETID_INSERT_COMMENT = HSLSETID_ACTION_BEGIN + 223;

        public const int HSLITID_COMMENT_PARENT_AUTHOR_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_COMMENT_PARENT_COMMENT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_COMMENT_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        // HSLITID_COMMENT_USER_INFO : ACTION에서 필요한 Info, 예: 작성자, 회사명
        public const int HSLITID_COMMENT_USER_INFO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_NARRATION
        /// <summary>
        /// Offset 51 is declared after offset 223, so the animation and narration sets from here to
        /// the end use offsets lower than those just above. The page index, file path, type and
        /// update flag take offsets 0 to 3.
        /// </summary>
        public const int HSLSETID_NARRATION = HSLSETID_ACTION_BEGIN + 51;

        public const int HSLITID_NARRATION_PAGE_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_NARRATION_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_NARRATION_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_NARRATION_IS_UPDATE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion

        #region SETID_AUDIO_RECORD
        /// <summary>
        /// Offset 52. It carries a name at 0 and a file path at 1.
        /// </summary>
        public const int HSLSETID_AUDIO_RECORD = HSLSETID_ACTION_BEGIN + 52;

        public const int HSLITID_AUDIO_RECORD_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_AUDIO_RECORD_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        #endregion

        #region SETID_ANIMATION_ETC
        /// <summary>
        /// Offset 39. Its eleven items at 0 to 10 mix flags such as text, group, modify, add and
        /// live preview with a command, a caption, a selection index, an item count and a shape ID.
        /// </summary>
        public const int HSLSETID_ANIMATION_ETC = HSLSETID_ACTION_BEGIN + 39;

        public const int HSLITID_ANIMATION_ETC_IS_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_ETC_IS_GROUP = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_ETC_PREVIEW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_ETC_CMD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_ETC_CAPTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ANIMATION_ETC_SELECT_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_ANIMATION_ETC_ITEM_COUNT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_ANIMATION_ETC_IS_MODIFY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_ANIMATION_ETC_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_ANIMATION_ETC_IS_ADD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_ANIMATION_ETC_IS_LIVEPREVIEW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        #endregion

        #region SETID_ANIMATION_EVENT
        /// <summary>
        /// Offset 49. Its items at 4, 5, 6 and 11 (effect, timing, text animation and audio) share
        /// name stems with the sets at offsets 44, 45, 46 and 83.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT = HSLSETID_ACTION_BEGIN + 49;

        public const int HSLITID_ANIMATION_EVENT_TYPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_IS_DISAPPEAR = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_MOTION_PATH_DESC = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_EVENT_EFFECT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ANIMATION_EVENT_TIMING = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_ANIMATION_EVENT_TEXT_ANIMATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_ANIMATION_EVENT_PRESET_CLASS = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_ANIMATION_EVENT_PRESET_SUBTYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_ANIMATION_EVENT_IS_STRAIGHTLINE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_ANIMATION_EVENT_IS_FREEPATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_ANIMATION_EVENT_AUDIO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;

        #endregion

        #region SETID_ANIMATION_EVENT_TIMING
        /// <summary>
        /// Offset 45. The click-by-shape flag at 9 comes just before the shape ID item at 10, and
        /// the reverse flag at 11 comes just before its enable item at 12.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_TIMING = HSLSETID_ACTION_BEGIN + 45;

        public const int HSLITID_ANIMATION_EVENT_TIMING_START_BY = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_TIMING_DELAY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_USE_PLAYTIME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_TIMING_DURATION_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_EVENT_TIMING_DURATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_SPEED = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REPEAT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_ANIMATION_EVENT_TIMING_REPEAT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_ANIMATION_EVENT_TIMING_REPEAT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_CLICK_BY_SHAPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_ANIMATION_EVENT_TIMING_CLICK_BY_SHAPE_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REVERSE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        public const int HSLITID_ANIMATION_EVENT_TIMING_IS_REVERSE_ENABLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        public const int HSLITID_ANIMATION_EVENT_PREVIEW = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 13;
        #endregion

        #region SETID_ANIMATION_EVENT_TEXT
        /// <summary>
        /// Offset 46. The paragraph build type sits at 0, followed by a fill-line flag, an auto
        /// flag with its value at 2 and 3, and label-shape and reverse flags.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_TEXT = HSLSETID_ACTION_BEGIN + 46;

        public const int HSLITID_ANIMATION_EVENT_TEXT_PARA_BUILD_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_FILL_LINE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_AUTO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_TEXT_AUTO = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_LABEL_SHAPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_REVERSE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        #endregion

        #region SETID_ANIMATION_EVENT_SOUND
        /// <summary>
        /// Offset 47. The sound type, index, file path, cache type and file name take offsets 0 to
        /// 4.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_SOUND = HSLSETID_ACTION_BEGIN + 47;

        public const int HSLITID_ANIMATION_EVENT_SOUND_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_SOUND_INDEX = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_SOUND_FILE_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_SOUND_CACHE_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_EVENT_SOUND_FILE_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        #endregion

        #region SETID_ANIMATION_EVENT_EFFECT
        /// <summary>
        /// Offset 44 has 24 items, from the effect type at the bare base to the rotation-path flags
        /// at 22 and 23. They cover direction, font, colors, text units, sound, opacity, scale and
        /// rotation.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_EFFECT = HSLSETID_ACTION_BEGIN + 44;

        public const int HSLITID_ANIMATION_EVENT_EFFECT_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_DIRECTION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_NAME = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_BOLD = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_ITALIC = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 4;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_STYLE_UNDERLINE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 5;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_SIZE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 6;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_FONT_SIZE_STYLE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 7;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_COLOR_FIRST = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 8;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_COLOR_SECOND = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 9;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_TEXT_ANIMATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 10;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 11;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT_DELAY_TYPE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 12;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_TEXT_UNIT_DELAY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 13;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SOUND = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 14;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_OPACITY = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 15;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SCALE = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 16;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_SCALE_TARGET = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 17;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_NEW_COLOR_FIRST = HnOApiConst.HW_ACTION_SETID_BEGIN + 18;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_NEW_COLOR_SECOND = HnOApiConst.HW_ACTION_SETID_BEGIN + 19;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_ROTATION = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 20;
        public const int HSLITID_ANIMATION_EVENT_TEXT_IS_EXIST_TEXT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 21;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_EXIST_ROT_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 22;
        public const int HSLITID_ANIMATION_EVENT_EFFECT_IS_ENABLE_ROT_PATH = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 23;
        #endregion

        #region SETID_ANIMATION_EVENT_ORDER
        /// <summary>
        /// Offset 48. It carries a direction flag at 0, a base event at 1, and source and target
        /// IDs at 2 and 3.
        /// </summary>
        public const int HSLSETID_ANIMATION_EVENT_ORDER = HSLSETID_ACTION_BEGIN + 48;

        public const int HSLITID_ANIMATION_EVENT_ORDER_IS_UP = HnOApiConst.HW_ACTION_ITEMID_BEGIN;
        public const int HSLITID_ANIMATION_EVENT_ORDER_BASE_EVENT = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 1;
        public const int HSLITID_ANIMATION_EVENT_ORDER_SOURCE_TN_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 2;
        public const int HSLITID_ANIMATION_EVENT_ORDER_TARGET_TN_ID = HnOApiConst.HW_ACTION_ITEMID_BEGIN + 3;
        #endregion
		#endregion
	}
}
