/*
 * Converts between the engine's text-to-table parameters and the dialog's fields. ToDlgSet fills
 * rows and columns, with defaults of 5 and 2. It folds the engine's single column-width code into
 * a width method, a user width and a window-width flag, and maps the delimiter string to one of
 * four choices. ToEngineSet reverses each of these mappings. The two negative constants are codes
 * in engine item 514; any other value there means a user width held in item 515.
 */
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    /// <summary>
    /// 표로 만들기 대화상자 액터
    /// </summary>
    internal class TextToTableDlgActor : HwordDlgActor
    {
        /// <summary>
        /// 액터의 파라메터셋을 dlg 파라메터셋으로 변환하는 Convert 객체를 생성한다
        /// </summary>
        /// <returns>생성된 Convert 객체</returns>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new TextToTableDlgParameterSetConvert(0, SetId);
        }

        /// <summary>
        /// 표로 만들기 대화상자 파라미터셋 변환 클래스
        /// </summary>
        class TextToTableDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// DialogBaseSet에서 열 너비가 고정(창 너비에 맞춤)인지 확인하기 위한 값
            /// </summary>
            public const int COLUMN_WIDTH_FIXED = -(1);

            /// <summary>
            /// DialogBaseSet에서 열 너비가 자동(내용에 맞춤)인지 확인하기 위한 값
            /// </summary>
            public const int AUTO_FIT_ON_PAGE = -(2);

            /// <summary>
            /// 대화상자 파라미터셋 아이디
            /// </summary>
            private int dlgSetId;

            /// <summary>
            /// TalretecEngine에 넘어갈 셋 아이디
            /// </summary>
            private int engineSetId;

            /// <summary>
            /// 대화상자 파라미터셋 변환 클래스을 생성한다.
            /// </summary>
            /// <param name="dlgSetId">대화상자 셋 ID</param>
            /// <param name="engineSetId">컨트롤 엔진 셋 ID</param>
            public TextToTableDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// 컨트롤 엔진셋 파라미터를 대화상자 셋 파라미터에 할당한다.
            /// </summary>
            /// <param name="engineSet">컨트롤 엔진 셋</param>
            /// <returns>대화상자 파라미터셋</returns>
            public TalretecParameterSetModule.TalretecParameterSet ToDlgSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
            {
                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(dlgSetId);

                // Missing engine items fall back to 5 rows and 2 columns. The dialog always
                // receives both values.
                int rowCount = 5; // default 5;
                if (engineSet.ItemExist(512))
                {
                    rowCount = engineSet.GetInt(512);
                }
                set.SetInt(0, 9, rowCount);

                int colCount = 2; // default 2;
                if (engineSet.ItemExist(513))
                {
                    colCount = engineSet.GetInt(513);
                }
                set.SetInt(1, 9, colCount);

                int inputType = 0;
                int userContentWidth = 0;
                bool windowContentWidth = false;
                // Example: 514 = -1 gives method 0 with the window flag set, and 514 = -2 gives
                // method 1. Any other value, such as 0, gives method 0 with the width read from
                // 515. When 514 is missing, the method is 0 and both width fields are 0.
                if (engineSet.ItemExist(514))
                {
                    inputType = engineSet.GetInt(514);
                    if (inputType == COLUMN_WIDTH_FIXED)
                    {
                        windowContentWidth = true;
                        inputType = 0;
                    }
                    else if (inputType == AUTO_FIT_ON_PAGE)
                    {
                        inputType = 1;
                    }
                    else
                    {
                        userContentWidth = engineSet.GetInt(515);
                        inputType = 0;
                    }
                }

                set.SetInt(2, 4, inputType); // 열 너비 방법
                set.SetInt(4, 9, userContentWidth); // 사용자 내용이 너비
                set.SetInt(3, 5, windowContentWidth ? 1 : 0); // 창 너비

                int delimiter = 0;
                // Newline, tab and comma map to choices 0, 1 and 2. Any other non-empty string
                // becomes choice 3 and is kept as text. A null or empty string also gives choice
                // 0.
                string customDelimiter = engineSet.GetString(517);
                if (customDelimiter != null && customDelimiter.Length > 0)
                {
                    if (customDelimiter.Equals("\n"))
                    {
                        delimiter = 0;
                    }
                    else if (customDelimiter.Equals("\t"))
                    {
                        delimiter = 1;
                    }
                    else if (customDelimiter.Equals(","))
                    {
                        delimiter = 2;
                    }
                    else
                    {
                        delimiter = 3;
                    }
                }
                set.SetInt(5, 4, delimiter);
                // Item 6 holds the custom text only for choice 3. For every other choice it gets
                // "-".
                set.SetString(6, delimiter == 3 ? customDelimiter : "-");

                return set;
            }

            /// <summary>
            /// 대화상자 파라미터셋의 파라미터를 컨트롤 엔진셋 파라미터에 할당한다.
            /// </summary>
            /// <param name="dlgSet">대화상자 파라미터셋</param>
            /// <returns>컨트롤 엔진셋</returns>
            public TalretecParameterSetModule.TalretecParameterSet ToEngineSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
            {
                TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(engineSetId);

                int rowCount = dlgSet.GetInt(0);
                set.SetInt(512, 9, rowCount);

                int colCount = dlgSet.GetInt(1);
                set.SetInt(513, 9, colCount);

                // Method 0 becomes -1 when the window flag is 1, or carries the user width from
                // item 4 otherwise. Any other method becomes AUTO_FIT_ON_PAGE with width 0, so
                // method 1 gives 514 = -2 and 515 = 0. This mirrors the codes that ToDlgSet reads.
                int inputType = dlgSet.GetInt(2);
                if (inputType == 0)
                {
                    int userContentWidth = 0;
                    bool windowContentWidth = dlgSet.GetInt(3) == 1;
                    if (windowContentWidth)
                    {
                        inputType = COLUMN_WIDTH_FIXED;
                    }
                    else
                    {
                        userContentWidth = dlgSet.GetInt(4);
                        inputType = 0;
                    }

                    // Item 515 is always written, and it is 0 whenever the window width is chosen.
                    set.SetInt(515, 4, userContentWidth);
                    set.SetInt(514, 4, inputType);
                }
                else
                {
                    set.SetInt(515, 4, 0);
                    set.SetInt(514, 4, AUTO_FIT_ON_PAGE);
                }

                // Choices 0 to 2 restore the fixed newline, tab and comma strings. Any other
                // value, including 3, sends the text from item 6 as the delimiter.
                int delimiter = dlgSet.GetInt(5);
                if (delimiter == 0)
                {
                    set.SetString(517, "\n");
                }
                else if (delimiter == 1)
                {
                    set.SetString(517, "\t");
                }
                else if (delimiter == 2)
                {
                    set.SetString(517, ",");
                }
                else
                {
                    set.SetString(517, dlgSet.GetString(6));
                }

                return set;
            }
        }
    }
}
