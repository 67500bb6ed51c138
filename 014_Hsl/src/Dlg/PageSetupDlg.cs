/*
 * Runs the page setup dialog: a paper-type combo, width and height spins, slide and handout
 * orientation radios, a start number and a default-size check, all bound to one parameter set. The
 * nested PaperSizeMap holds a fixed size for each paper type. Picking a type writes its size into
 * the spins, and switching the slide orientation swaps width and height. Editing the spins sets
 * the orientation, then finds the matching paper type or falls back to the user type. Each handler
 * raises its public event first, then reads the set and rebinds the controls it changed so they
 * show the new values, and each orientation group shows one of two images.
 */
using System;

using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System.Collections.Generic;
using TalretecParameterSetModule;

namespace Hsl.Dlg
{
    // 페이지 설정 대화 상자
    internal sealed class PageSetupDlg : ParameterSetDlg
    {
        /// <summary>
        /// Key of the user-defined paper type, which is the last map entry. UpdatePaperType falls
        /// back to this type when no entry matches the spins, and SetPaperSize leaves the spin
        /// values alone for it.
        /// </summary>
        private const int m_UserType = 13;

        #region 삽화 준비상태 이벤트
        /// <summary>
        /// Each event is raised with null arguments at the start of its handler, before the set is
        /// read.
        /// </summary>
        public event System.Windows.RoutedEventHandler SelectDocType;
        public event System.Windows.RoutedEventHandler SelectSlideDirection;
        public event System.Windows.RoutedEventHandler SelectHandOutDirection;
        public event System.Windows.RoutedEventHandler SelectPaperSizeSpin;
        #endregion

        
        #region 용지규격
        #region 용지 크기
        /// <summary>
        /// A plain width and height pair; the values come straight from the map or the spins, with
        /// no unit conversion in this class.
        /// </summary>
        public sealed class PaperSize
        {
            public PaperSize(int width, int height)
            {
                Width  = width;
                Height = height;
            }
            public int Width  { get; set; }
            public int Height { get; set; }
        }

        public class PaperSizeMap
        {
            /// <summary>
            /// Static and filled once by the static constructor, so every dialog instance shares
            /// it. Keys run from 0 to 13 without gaps, which UpdatePaperType relies on when it
            /// loops from 0 to GetCount() - 1.
            /// </summary>
            private static Dictionary<int, PaperSize> paperSizeMap = new Dictionary<int, PaperSize>();

            static PaperSizeMap()
            {
                // Every stored size is wider than it is tall, so an entry as stored is the
                // horizontal size and Find swaps it for vertical. Types 0, 4, 11 and the user type
                // share the same size.
                Add(0 , 9144000   , 6858000);
                Add(1 , 9144000   , 5143500);
                Add(2 , 9144000   , 5715000);
                Add(3 , 12192000  , 6858000);
                Add(4 , 9144000   , 6858000);
                Add(5 , 12179300  , 9134475);
                Add(6 , 12801600  , 9601200);
                Add(7 , 9906000   , 6858000);
                Add(8 , 10826750  , 8120063);
                Add(9 , 7169150   , 5376863);
                Add(10, 10287000  , 6858000);
                Add(11, 9144000   , 6858000);
                Add(12, 7315200   , 914400 );
                Add(m_UserType, 9144000   , 6858000);
            }

            private static void Add(int paperType, int width, int height)
            {
                // A repeated key is ignored, so the first size added for a type is the one kept.
                if (paperSizeMap.ContainsKey(paperType))
                    return;

                paperSizeMap[paperType] = new PaperSize(width, height);
            }

            /// <summary>
            /// For vertical, returns a new object with the two values swapped; for example, type 1
            /// gives 5143500 by 9144000. For horizontal, returns the stored instance itself. An
            /// unknown type gives null.
            /// </summary>
            public static PaperSize Find(int paperType, bool isVertical)
            {
                if (paperSizeMap.TryGetValue(paperType, out PaperSize paperSize))
                {
                    if (isVertical)
                        return new PaperSize(paperSize.Height, paperSize.Width);
                    else
                        return paperSize;
                }
                return null;
            }

            public static int GetCount()
            {
                return paperSizeMap.Count;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// None matches neither branch of SetDirectionImage, so passing it changes no image.
        /// </summary>
        private enum DirectionType
        {
            None = 0,
            Vertical,
            Horizontal
        }

        private enum SlideType
        {
            None = 0,
            Slide,
            Handout
        }

        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            None = -1,
            IDC_DocType = 0, // 글꼴
            IDC_Width,       // 가로
            IDC_Height,      // 세로
            IDC_SlideDirection,  // 슬라이드 용지 방향
            IDC_HandOutDirection, // 유인물 용지 방향
            IDC_SlidePageStartNumber, // 슬라이드 시작 번호
            IDC_SetDefaultPaperSize, // 이후 만드는 문서의 기본값으로 설정
        }

        // 프레젠테이션 용지 방향
        int CurPaperType { get; set; } // 현재 설정된 용지.

        #region 내장 이미지 
        /// <summary>
        /// Found in OnInitDialog and cleared in Dispose. SetDirectionImage does nothing for a group
        /// unless both of its labels were found.
        /// </summary>
        Talretec.Controls.Widgets.Label slideImageVert;
        Talretec.Controls.Widgets.Label slideImageHoriz;

        Talretec.Controls.Widgets.Label handoutImageVert;
        Talretec.Controls.Widgets.Label handoutImageHoriz;
        #endregion

        public PageSetupDlg(Engine engine) : base(engine, "hshow_page_setup_dlg.xml")
        {
        }

        /// <summary>
        /// Guards Dispose, so a second call neither unregisters the handlers again nor calls
        /// base.Dispose again.
        /// </summary>
        bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // 이벤트 핸들러 해지
                UnregisterEvent();

                slideImageVert = null;
                slideImageHoriz = null;

                handoutImageVert = null;
                handoutImageHoriz = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Releases the delegate fields; Dispose on an event also takes a field with no
            // handler (null).
            SelectDocType.Dispose();
            SelectSlideDirection.Dispose();
            SelectHandOutDirection.Dispose();
            SelectPaperSizeSpin.Dispose();
        }

        #region 대화 상자 초기화 및 조작
        // 대화 상자 초기화
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // 바인딩
            ITalretecSelectEditable docType = Find("IDC_DocType", true) as ITalretecSelectEditable;
            if (!(docType is null))
                Binder.BindSelect(docType, Set, (int)ItemId.IDC_DocType, 6);

            ITalretecNumberEditable width = Find("IDC_Width", true) as ITalretecNumberEditable;
            if (!(width is null))
                Binder.BindNumberEdit(width, Set, (int)ItemId.IDC_Width, 8);

            ITalretecNumberEditable height = Find("IDC_Height", true) as ITalretecNumberEditable;
            if (!(height is null))
                Binder.BindNumberEdit(height, Set, (int)ItemId.IDC_Height, 8);

            ITalretecSelectEditable slideDirection = Find("IDC_SlideDirection", true) as ITalretecSelectEditable;
            if (!(slideDirection is null))
                Binder.BindSelect(slideDirection, Set, (int)ItemId.IDC_SlideDirection, 6);

            ITalretecSelectEditable handoutDirection = Find("IDC_HandOutDirection", true) as ITalretecSelectEditable;
            if (!(handoutDirection is null))
                Binder.BindSelect(handoutDirection, Set, (int)ItemId.IDC_HandOutDirection, 6);

            ITalretecNumberEditable startSlideNo = Find("IDC_SlidePageStartNumber", true) as ITalretecNumberEditable;
            if (!(startSlideNo is null))
                Binder.BindNumberEdit(startSlideNo, Set, (int)ItemId.IDC_SlidePageStartNumber, 8);

            ITalretecCheckable setBasicPaperSize = Find("IDC_SetDefaultPaperSize", true) as ITalretecCheckable;
            if (!(setBasicPaperSize is null))
                Binder.BindCheck(setBasicPaperSize, Set, (int)ItemId.IDC_SetDefaultPaperSize, false);

            // 이벤트 핸들러 설정
            // 문서 크기
            (Find("IDC_DocType", true) as Combo).Commanding     += SlidePaperType_Commanding;

            // 슬라이드 방향
            (Find("IDC_SlideDirection", true) as Radio).Commanding += SlideDirection_Commanding;

            // 유인물 방향
            (Find("IDC_HandOutDirection", true) as Radio).Commanding += HandOutDirection_Commanding;

            // 수동 크기 설정
            (Find("IDC_Width", true) as Spin).Commanding += SetSpinSlideSize_Commanding;
            (Find("IDC_Height", true) as Spin).Commanding += SetSpinSlideSize_Commanding;

            #region 이미지 표시 준비 
            // Kept in fields because SetDirectionImage runs on every direction change, not only at
            // start-up.
            slideImageVert  = Find("IDC_SlideVerticalImage", true)    as Talretec.Controls.Widgets.Label;
            slideImageHoriz = Find("IDC_SlideHorizontalImage", true)  as Talretec.Controls.Widgets.Label;

            handoutImageVert  = Find("IDC_HandOutVerticalImage", true)     as Talretec.Controls.Widgets.Label;
            handoutImageHoriz = Find("IDC_HandOutHorizontalImage", true)   as Talretec.Controls.Widgets.Label;
            #endregion

            // An item value of 0 means vertical and any other value means horizontal, the same
            // rule the direction handlers use, so the first images match the set the dialog opened
            // with.
            SetDirectionImage((Set.GetUInt((int)ItemId.IDC_SlideDirection) == 0) ? DirectionType.Vertical : DirectionType.Horizontal, SlideType.Slide);
            SetDirectionImage((Set.GetUInt((int)ItemId.IDC_HandOutDirection) == 0) ? DirectionType.Vertical : DirectionType.Horizontal, SlideType.Handout);
        }

        #region 대화상자 이벤트
        // 문서 크기
        private void  SlidePaperType_Commanding(object sender, EventArgs e)
        {
            OnExecuteSlidePaperType(Set);
        }
        // 슬라이드 방향
        private void  SlideDirection_Commanding(object sender, EventArgs e)
        {
            OnExecuteSlideDirection(Set);
        }
        // 유인물 방향
        private void  HandOutDirection_Commanding(object sender, EventArgs e)
        {
            OnExecuteHandOutDirection(Set);
        }
       
        private void SetSpinSlideSize_Commanding(object sender, EventArgs e)
        {
            OnExecuteSetSpinSlideSizeType(Set);
        }

        // 테스트: 문서 크기
        private void OnExecuteSlidePaperType(TalretecParameterSet dlgSet)
        {
            SelectDocType?.Invoke(this, null);

            // The combo's bound item already holds the new selection here, and it is used as the
            // map key.
            var inSelRatio = dlgSet.GetUInt((int)ItemId.IDC_DocType);

            SetPaperSize(inSelRatio, dlgSet);
        }

        // 테스트: 슬라이드 방향
        private void OnExecuteSlideDirection(TalretecParameterSet dlgSet)
        {
            SelectSlideDirection?.Invoke(this, null);

            // SwapDirection runs before the image update, so the spins already fit the new
            // direction. For example, switching to 0 with 9144000 by 6858000 turns the spins into
            // 6858000 by 9144000.
            var inSelDirection = dlgSet.GetUInt((int)ItemId.IDC_SlideDirection);

            // 넓이와 높이 바꿔주기
            SwapDirection(inSelDirection, dlgSet);

            // 이미지 표시
            SetDirectionImage((inSelDirection == 0) ? DirectionType.Vertical : DirectionType.Horizontal, SlideType.Slide);
        }

        // 테스트: 유인물 방향
        private void OnExecuteHandOutDirection(TalretecParameterSet dlgSet)
        {
            SelectHandOutDirection?.Invoke(this, null);

            // The handout direction changes only the image; width and height are not touched.
            var inSelDirection = dlgSet.GetUInt((int)ItemId.IDC_HandOutDirection);

            // 이미지 표시
            SetDirectionImage((inSelDirection == 0) ? DirectionType.Vertical : DirectionType.Horizontal, SlideType.Handout);
        }

        // 테스트: 스핀으로 슬라이드 크기 변경
        private void OnExecuteSetSpinSlideSizeType(TalretecParameterSet dlgSet)
        {
            SelectPaperSizeSpin?.Invoke(this, null);

            if (!(Find("IDC_Width", true) is Spin spinSlideWidth))
                return;
             
            if (!(Find("IDC_Height", true) is Spin spinSlideHeight))
                return;

            // Wider than tall means horizontal (1); equal or taller means vertical (0), so a
            // square size counts as vertical. The direction is written before UpdatePaperType,
            // because that method reads it to orient the map sizes it compares against.
            if (spinSlideWidth.Value > spinSlideHeight.Value)
                dlgSet.SetUInt((int)ItemId.IDC_SlideDirection, 6, 1);
            else
                dlgSet.SetUInt((int)ItemId.IDC_SlideDirection, 6, 0);

            // 다시 slide 방향 바인딩
            Binder.BindSelect(Find("IDC_SlideDirection", true) as ITalretecSelectEditable, dlgSet, (int)ItemId.IDC_SlideDirection, 6);

            // 슬라이드 용지 규격 갱신
            UpdatePaperType((int)spinSlideWidth.Value, (int)spinSlideHeight.Value);
        }
        #endregion

        #region 대화 상자 조작 함수
        // 테스트: 문서 크기
        private bool SetPaperSize(int paperType, TalretecParameterSet dlgSet)
        {
            // The orientation comes from the current direction item, so the chosen type is laid
            // out in the orientation already selected. For example, type 1 with direction 0 gives
            // width 5143500 and height 9144000.
            bool isVertical = (Set.GetUInt((int)ItemId.IDC_SlideDirection) == 0);

            // 프레임 너비, 프레임 높이 불러오기
            var paperSize = PaperSizeMap.Find(paperType, isVertical);

            // An unknown type returns false and leaves the set unchanged; the caller ignores the
            // result.
            if(paperSize == null)
                return false;

            // 입력된 값을 표시된 용지 규격인덱스에 따라 조절
            var width  = paperSize.Width;
            var height = paperSize.Height;

            // 너비와 높이 설정
            if (dlgSet.GetUInt((int)ItemId.IDC_DocType) != m_UserType)
            {
                // Other types overwrite both spins with the map size; for the user type, the spins
                // keep what the user entered.
                dlgSet.SetUInt((int)ItemId.IDC_Width, 8, width);
                dlgSet.SetUInt((int)ItemId.IDC_Height, 8, height);

                // 바인딩
                Binder.BindNumberEdit(Find("IDC_Width", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Width, 8);
                Binder.BindNumberEdit(Find("IDC_Height", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Height, 8);
            }

            // width > height == 슬라이드 방향: 가로
            if (width > height)
            {
                // Since every map entry is wider than tall and was already oriented by the current
                // direction, this writes back the direction that was already selected, including
                // for the user type, and the rebinding only refreshes the radio.
                dlgSet.SetUInt((int)ItemId.IDC_SlideDirection, 6, 1);
                Binder.BindSelect(Find("IDC_SlideDirection", true) as ITalretecSelectEditable, dlgSet, (int)ItemId.IDC_SlideDirection, 6);
            }
            else // 슬라이드 방향: 세로
            {
                dlgSet.SetUInt((int)ItemId.IDC_SlideDirection, 6, 0);
                Binder.BindSelect(Find("IDC_SlideDirection", true) as ITalretecSelectEditable, dlgSet, (int)ItemId.IDC_SlideDirection, 6);
            }

            return true;
        }

        // 테스트: 스핀으로 용지 규격 설정 
        void UpdatePaperType(int width, int height)
        {
            bool isSame = false;

            // The spins are compared against map sizes turned to the current direction, so the
            // direction must be updated first, as the spin handler does.
            bool isVertical = (Set.GetUInt((int)ItemId.IDC_SlideDirection) == 0);

            // 방향이 변경되었다면, ㄴw와 h를 반전. 여기서는 먼저 현재 입력된 값을 비교 
            for (int i = 0; i < PaperSizeMap.GetCount(); i++)
            {
                // The loop takes the first match. Types 0, 4, 11 and 13 share one size, so a match
                // for that size always resolves to 0, and type 13 comes only from the fallback
                // below. For example, 6858000 wide by 9144000 high with direction 0 matches type
                // 0.
                var paperSize = PaperSizeMap.Find(i, isVertical);
                
                if (paperSize.Width == width && paperSize.Height == height)
                {
                    CurPaperType = i;
                    isSame = true;

                    break;
                }                
            }

            // 존재하지 않을 경우 사용자 정의로
            if (!isSame)
                CurPaperType = m_UserType;

            // The resolved type is stored in the set, and the combo is rebound so that it shows
            // the type.
            Set.SetUInt((int)ItemId.IDC_DocType, 6, CurPaperType);

            // 다시 바인딩
            Binder.BindSelect(Find("IDC_DocType", true) as ITalretecSelectEditable, Set, (int)ItemId.IDC_DocType, 6);
        }

        /// <summary>
        /// 슬라이드 방향 전환
        /// </summary>
        /// <param name="slideDirection">변경할 슬라이드 방향</param>
        /// <param name="dlgSet">대화 상자 값</param>
        private void SwapDirection(int slideDirection, TalretecParameterSet dlgSet)
        {
            // Swaps only when the spins disagree with the chosen direction: for 0, when width is
            // greater than height; for any other value, when height is greater than width. Equal
            // values never swap. For example, direction 1 with 6858000 by 9144000 becomes 9144000
            // by 6858000.
            var valW = dlgSet.GetUInt((int)ItemId.IDC_Width);
            var valH = dlgSet.GetUInt((int)ItemId.IDC_Height);

            // 수직 방향 선택
            if (slideDirection == 0)
            {
                if (valW <= valH)
                {
                    return;
                }

                // 넓이와 높이 맞바꿈
                dlgSet.SetUInt((int)ItemId.IDC_Width, 8, valH);
                dlgSet.SetUInt((int)ItemId.IDC_Height, 8, valW);

                // 다시 바인딩
                Binder.BindNumberEdit(Find("IDC_Width", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Width, 8);
                Binder.BindNumberEdit(Find("IDC_Height", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Height, 8);

            }
            // 수평 방향 선택
            else
            {
                if (valH <= valW)
                    return;

                // 넓이와 높이 맞바꿈
                dlgSet.SetUInt((int)ItemId.IDC_Width, 8, valH);
                dlgSet.SetUInt((int)ItemId.IDC_Height, 8, valW);

                // 다시 바인딩
                Binder.BindNumberEdit(Find("IDC_Width", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Width, 8);
                Binder.BindNumberEdit(Find("IDC_Height", true) as ITalretecNumberEditable, dlgSet, (int)ItemId.IDC_Height, 8);
            }
        }

        // 용지 크기
        private void SetDirectionImage(DirectionType directionType, SlideType type)
        {
            // Shows the label for the chosen direction and hides the other label of the same
            // group; the other group's images are not touched.
            switch (type)
            {
                // 슬라이드 방향 조정에 따라 표시. 이전에 표시된 이미지는 Hide
                case SlideType.Slide:
                    {
                        if (slideImageVert is null)
                            return;

                        if (slideImageHoriz is null)
                            return;

                        if (directionType == DirectionType.Vertical)
                        {
                            slideImageVert.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            slideImageHoriz.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                        }
                        else if (directionType == DirectionType.Horizontal)
                        {
                            slideImageHoriz.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            slideImageVert.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                        }
                        break;
                    }

                    // 유인물 방향 조정에 따라 표시. 이전에 표시된 이미지는 Hide
                case SlideType.Handout:
                    {
                        if(handoutImageVert is null)
                            return;

                        if (handoutImageHoriz is null)
                            return;

                        if (directionType == DirectionType.Vertical)
                        {
                            handoutImageVert.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            handoutImageHoriz.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                        }
                        else if (directionType == DirectionType.Horizontal)
                        {
                            handoutImageHoriz.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                            handoutImageVert.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
                        }
                        break;
                    }
            }
        }
        #endregion
    }
    #endregion
}
