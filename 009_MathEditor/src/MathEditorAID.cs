namespace MathEditor
{
    /// <summary>
    /// Summary description for MathEditorAID 대신 다국어에 적용되는 action ID로 대체하고자 할 때에 사용됩니다.
    /// </summary>
    internal class MathEditorAID
    {
             
        /// <summary>
        /// !!!!HNCAID_NS_XXX<- HNCAID_XXX로 대체하여 주십시요.
        /// </summary>
        public  const int HNCAID_MATH_INPUT_CODE_TABLE  = 0xD630;  //코드내입력

        /// <summary>
        /// Action IDs are matched by exact value in GetCommand, so each ID here must stay distinct
        /// from the others a command is bound to.
        /// </summary>
        public  const int HNCAID_MATH_EXIT              = 0xD61A;  //수식넣기를 종료한다
        public  const int HNCAID_MATH_CHANGE_EDITOR     = 0xD640;  //수식기기를 전환한다

        /// <summary>
        /// The text, size, zoom and helper IDs sit inside the math action range declared by
        /// HNCAID_MATH_TB_START and HNCAID_MATH_TB_END.
        /// </summary>
        public  const int HNCAID_MATH_TEXT_COLOR        = 0xD603;  //수식의 글자 색을 정한다
        public  const int HNCAID_MATH_TEXT_SIZE         = 0xD604;  //수식의 글자 크기를 정한다
        public  const int HNCAID_MATH_ZOOM_RATIO        = 0xD605;  //수식의 크기 배율을 정한다
        public  const int HNCAID_MATH_HELPER            = 0xD606;  //수식입력도움말(바로가기의 강세제거)

        /// <summary>
        /// HNCAID_MATH_INSERT_EQUATION_DEFAULT shares 0xD640 with HNCAID_MATH_CHANGE_EDITOR, so a
        /// lookup by this value cannot tell the two apart.
        /// </summary>
        public  const int HNCAID_MATH_INSERT_EQUATION_DEFAULT       =   0xD640; // default 로 설정되었을 때(입력템플릿)
        public  const int HNCAID_MATH_INSERT_EQUATION_SYMBOL        =   0xD641; // 기호
        public  const int HNCAID_MATH_INSERT_EQUATION_FRACTION      =   0xD642; // 분수
        public  const int HNCAID_MATH_INSERT_EQUATION_SCRIPT        =   0xD643; // 윗/밑첨자
        public  const int HNCAID_MATH_INSERT_EQUATION_RADICAL       =   0xD644; // 근호
        public  const int HNCAID_MATH_INSERT_EQUATION_INTEGRAL      =   0xD645; // 적분
        public  const int HNCAID_MATH_INSERT_EQUATION_LARGEOPERATOR =   0xD646; // 대형연산자
        public  const int HNCAID_MATH_INSERT_EQUATION_PARENTHESIS   =   0xD647; // 괄호
        public  const int HNCAID_MATH_INSERT_EQUATION_FUNCTION      =   0xD648; // 함수
        public  const int HNCAID_MATH_INSERT_EQUATION_ACCENT        =   0xD649; // 악센트
        public  const int HNCAID_MATH_INSERT_EQUATION_LIMITANDLOG   =   0xD64A; // 극한과로그
        public  const int HNCAID_MATH_INSERT_EQUATION_OPERATOR      =   0xD64B; // 연산자
        public  const int HNCAID_MATH_INSERT_EQUATION_MATRIX        =   0xD64C; // 행렬

        /// <summary>
        /// Each _UI ID is its non-UI counterpart plus 0x10, for example 0xD641 becomes 0xD651. Only
        /// the _UI set is bound to commands in MathEditorCommandManager.
        /// </summary>
        public const int HNCAID_MATH_INSERT_EQUATION_DEFAULT_UI = 0xD650; // default 로 설정되었을 때(입력템플릿)
        public const int HNCAID_MATH_INSERT_EQUATION_SYMBOL_UI  = 0xD651; // 기호
        public const int HNCAID_MATH_INSERT_EQUATION_FRACTION_UI = 0xD652; // 분수
        public const int HNCAID_MATH_INSERT_EQUATION_SCRIPT_UI  = 0xD653; // 윗/밑첨자
        public const int HNCAID_MATH_INSERT_EQUATION_RADICAL_UI = 0xD654; // 근호
        public const int HNCAID_MATH_INSERT_EQUATION_INTEGRAL_UI  = 0xD655; // 적분
        public const int HNCAID_MATH_INSERT_EQUATION_LARGEOPERATOR_UI = 0xD656; // 대형연산자
        public const int HNCAID_MATH_INSERT_EQUATION_PARENTHESIS_UI = 0xD657; // 괄호
        public const int HNCAID_MATH_INSERT_EQUATION_FUNCTION_UI = 0xD658; // 함수
        public const int HNCAID_MATH_INSERT_EQUATION_ACCENT_UI  = 0xD659; // 악센트
        public const int HNCAID_MATH_INSERT_EQUATION_LIMITANDLOG_UI = 0xD65A; // 극한과로그
        public const int HNCAID_MATH_INSERT_EQUATION_OPERATOR_UI  = 0xD65B; // 연산자
        public const int HNCAID_MATH_INSERT_EQUATION_MATRIX_UI  = 0xD65C; // 행렬

        /// <summary>
        /// Character shape IDs run from 0xd518 upward. 0xd51D is not defined between text colour
        /// and highlight.
        /// </summary>
        public  const int HNCAID_MATH_CHAR_SHAPE_BOLD       = 0xd518;    // 수식 굵은글씨
        public  const int HNCAID_MATH_CHAR_SHAPE_ITALIC     = 0xd519;    // 수식 기울임 꼴
        public  const int HNCAID_MATH_CHAR_SHAPE_UNDERLINE  = 0xd51A;    // 수식 밑줄 글씨
        public  const int HNCAID_MATH_CHAR_SHAPE_STRIKEOUT  = 0xd51B;    // 수식 취소선
        public  const int HNCAID_MATH_CHAR_SHAPE_TEXTCOLOR  = 0xd51C;    // 칠할때 사용하는거 맞음, 여기있어야함!

        public  const int HNCAID_MATH_CHAR_SHAPE_HIGHLIGHT  = 0xd51E;    // 수식 강조
        public  const int HNCAID_MATH_CHAR_SHAPE_TEXTSHADOW = 0xd51F;    // 수식 윤곽선

        public  const int HNCAID_MATH_PARA_SHAPE_ALIGN_LEFT     = 0xd520;   //수식 개체안에서 문단 왼쪽정렬
        public  const int HNCAID_MATH_PARA_SHAPE_ALIGN_CENTER   = 0xd521;   //수식 개체안에서 문단 가운데정렬
        public  const int HNCAID_MATH_PARA_SHAPE_ALIGN_RIGHT    = 0xd522;   //수식 개체안에서 문단 오른쪽정렬
        public  const int HNCAID_MATH_PARA_SHAPE_ALIGN_JUSTIFY  = 0xd523;

        /// <summary>
        /// Line spacing IDs run from 0xd524 to 0xd52A in the same order as the spacing values: 1,
        /// 1.15, 1.5, 2, 2.5, 3, then the option dialog.
        /// </summary>
        public  const int HNCAID_MATH_LINE_SPACING_1        = 0xd524;   // 수식 1배줄
        public  const int HNCAID_MATH_LINE_SPACING_115      = 0xd525;   // 수식 1.15배줄
        public  const int HNCAID_MATH_LINE_SPACING_15       = 0xd526;   // 수식 1.5배줄
        public  const int HNCAID_MATH_LINE_SPACING_2        = 0xd527;   // 수식 2배줄
        public  const int HNCAID_MATH_LINE_SPACING_25       = 0xd528;   // 수식 2.5배줄
        public  const int HNCAID_MATH_LINE_SPACING_3        = 0xd529;   // 수식 3배줄
        public  const int HNCAID_MATH_LINE_SPACING_OPTION   = 0xd52A;   // 수식 줄 간격(대화상자 띄우기)

        public  const int HNCAID_MATH_LINE_SPACING_FRONT    = 0xD580;   // 맨 앞으로 보내기

        public  const int HNCAID_MATH_LINE_SPACING_BACK     = 0xD581;   // 맨 뒤로 보내기


        public  const int HNCAID_MATH_CHAR_SHAPE_UNDERLINE_UI   =   0xD53F;

        /// <summary>
        /// Every HNCAID_MATH_ ID above falls within this inclusive range.
        /// </summary>
        public  const int HNCAID_MATH_TB_START  = 0xd500;  // 수식관련 액션 범위의 시작
        public  const int HNCAID_MATH_TB_END    = 0xd6ff;  // 수식관련 액션 범위의 끝

        /// <summary>
        /// The move IDs lie outside the math range.
        /// </summary>
        public const int HNCAID_MOVE_LEFT   = 0x83F8;
        public const int HNCAID_MOVE_RIGHT  = 0x83F9;
        public const int HNCAID_MOVE_UP     = 0x83FA;
        public const int HNCAID_MOVE_DOWN   = 0x83FB;


        public MathEditorAID ()
            : base ()
        {
        }
    }
}
