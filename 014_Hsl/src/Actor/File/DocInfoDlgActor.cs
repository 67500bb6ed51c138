/*
 * Links a document-information dialog to engine parameters. OnCreateParameterSetConverter builds a
 * two-way mapping from dialog items 2, 5 and 13 through 40 to engine items in the 28672–28703
 * range, but only while the application has a current frame with a marker. OnUpdateDlgSet
 * separately writes the document's file path into dialog item 4, replacing a web path with a
 * temporary file path.
 */
using System.IO;

using Talretec.Office.Dlg;
using Talretec.Util;
using TalretecOfficeModule;
using PathUtil = Talretec.Office.Util.PathUtil;

namespace Hsl.Actor.File
{
    internal class DocInfoDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The converter is built first but is returned only after both checks below pass.
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            HslFrame frame = HslApp.Instance.Current;

            // With no current frame, null is returned and no item mapping is set up.
            if (frame == null)
            {
                return null;
            }

            // A frame without a marker is handled the same way as no frame.
            if (frame.GetMarker() == null)
            {
                return null;
            }

            //오브젝트 속성
            converter.Add(2, 1, 28672, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //문서이름
            converter.Add(5, 1, 28673, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //회사이름
            converter.Add(13, 1, 28674, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //주소
            converter.Add(14, 1, 28675, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //집전화
            converter.Add(15, 1, 28676, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //회사전화
            converter.Add(16, 1, 28677, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //팩스
            converter.Add(17, 1, 28678, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //이메일 주소
            converter.Add(18, 1, 28679, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //주제
            converter.Add(19, 1, 28680, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //저장우선순위
            converter.Add(20, 1, 28681, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //분류
            converter.Add(21, 1, 28682, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //형식
            converter.Add(22, 1, 28683, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //관리번호
            converter.Add(23, 1, 28684, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //내용
            converter.Add(24, 8, 28685, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //요약
            converter.Add(25, 8, 28686, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //요약일시
            converter.Add(26, 8, 28691, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //편집에 요한 시간
            converter.Add(27, 8, 28687, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //페이지
            converter.Add(28, 8, 28688, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //단어
            converter.Add(29, 8, 28689, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //문자
            converter.Add(30, 8, 28690, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //해쉬 아이템
            converter.Add(31, 32769, 28701, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //다른사람이 생성
            converter.Add(32, 32769, 28702, 32769, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //읽기 암호
            converter.Add(33, 6, 28693, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //쓰기 암호
            converter.Add(34, 8, 28694, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //읽기전용 권고
            converter.Add(35, 8, 28695, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //과제명
            converter.Add(36, 1, 28703, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //로그인 사용자만 열기
            converter.Add(37, 6, 28697, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //문서편집자소속정보
            converter.Add(38, 8, 28698, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //문서편집자부서정보
            converter.Add(39, 8, 28699, 8, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            //문서편집자닉네임정보
            converter.Add(40, 6, 28700, 6, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // Most pairs run in step (item 13 with 28674, item 25 with 28686). The exceptions are
            // item 26 with 28691, items 27–30 with 28687–28690, item 36 with 28703, and items
            // 37–40 with 28697–28700. Engine items 28692 and 28696 are never mapped, and dialog
            // items 0, 1, 3, 4 and 6–12 are left out. Items 31 and 32 use 32769 where the others
            // use 1, 6 or 8.
            return converter;
        } //OnCreateParameterSetConverter()

        /// <summary>
        /// Runs apart from the converter: it still returns early without a current frame, but it
        /// does not require a marker.
        /// </summary>
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            string filePath = frame.GetDocumentPath();

            // IsNullOrEmpty is tested first, so IsWebPath only sees a real path. A null or empty
            // path falls through and is written to item 4 unchanged.
            if (!string.IsNullOrEmpty(filePath) && Talretec.Util.PathUtil.IsWebPath(filePath))
            {
                // For a web path, item 4 receives whatever VfsConnecterProxy.GetTempFilePath
                // returns for it instead of the path itself.
                filePath = VfsConnecterProxy.GetTempFilePath(filePath);
            }

            dlgSet.SetString(4, filePath);
        } // OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
    } // class DocInfoDlgActor
} // namespace Hsl.Actor.File
