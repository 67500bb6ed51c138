/*
 * Reads the application's command-line arguments into a command code and a set of option
 * properties for the caller to act on. The constructor calls Init to set defaults, then
 * ExecuteParsing walks the arguments in order. A '/' switch chooses the command, a '-' option is
 * read according to the command chosen so far, and any other argument fills a document ID, a
 * source path, a printer name or a destination. Because options are read against the current
 * command, a command switch has to come before its options. Switches this class does not match go
 * to the base CommandParser, and its ShellCommand then becomes the command code.
 */
using System;
using System.Collections.Generic;

namespace Hsl
{
    /// <summary>
    /// 명령행 인수에 대한 정의 및 처리를 담당하는 클래스.
    /// </summary>
    public sealed class HslCommandParser : Talretec.Static.CommandParser
    {
        /// <summary>
        /// Holds the command codes from 16 upward that this parser sets itself, plus HSL_ aliases
        /// that put the base-parser codes and the constants below into one enum, so HSL_OPENS
        /// equals CommandFileOpen (1) and HSL_EXIT equals Exit (17).
        /// </summary>
        public enum HslShellCommandType
        {
            /// <summary>Open문서 프레임없이</summary>
            // [root@localhost bin]# hshow /FileOpenNoFrame /f=/root/Downloads/sample/sample.ppt
            FileOpenNoFrame = 16,

            /// <summary>종료</summary>
            Exit = 17,

            /// <summary>미리보기 목록만 열기</summary>
            ViewerList = 18,

            /// <summary>슬라이드 쇼 옵션으로 슬라이드쇼 실행</summary>
            // [root@localhost bin]# hshow /slideshow /f=/root/Downloads/sample/sample_new.ppt 
            FileOpenSlideShow = 19,

            /// <summary>문서 내보내기 JSON</summary>
            ExportJson = 20,

            /// <summary>문서 가져오기 JSON</summary>
            ImportJson = 21,

            /// <summary>문서 내보내기 HTML</summary>
            ExportHtml = 22,

            /// <summary>문서 내보내기 이미지</summary>
            ExportImage = 23,

            /// <summary>문서 내보내기 텍스트</summary>
            ExportText = 24,

            /// <summary>문서 내보내기 PDF</summary>
            ExportPdf = 25,

            // The names HslApp's start-up switches use for the same codes: no command opens a new
            // document, file open opens the files listed (a new document when there are none),
            // and the base parser's codes for new, print, registration, OLE and automation.
            HSL_OPEN = 0,
            HSL_OPENS = CommandFileOpen,
            HSL_NEW = ShellCommandType.FileNew,
            HSL_PRINT = CommandPrint,
            HSL_PRINTTO = CommandPrintTo,
            HSL_EMBEDDED = CommandEmbedded,
            HSL_AUTOMATION = ShellCommandType.appAutomated,
            HSL_REGSERVER = ShellCommandType.AppRegister,
            HSL_UNREGSERVER = ShellCommandType.AppUnregister,
            HSL_EXIT = Exit,
            HSL_SHOW = FileOpenSlideShow,
            /// <summary>
            /// HSL_SILENTSHOW is the one alias with a value of its own, 26; none of the switches
            /// matched in ExecuteParsing assigns it.
            /// </summary>
            HSL_SILENTSHOW = 26,
            HSL_EXPORT_JSON = ExportJson,
            HSL_IMPORT_JSON = ImportJson,
            HSL_EXPORT_HTML = ExportHtml,
            HSL_EXPORT_IMAGE = ExportImage,
            HSL_EXPORT_TEXT = ExportText,
            HSL_EXPORT_PDF = ExportPdf,
        } // end enum HslShellCommandType

        /// <summary>
        /// Print layout chosen by the '-' print options: -s gives Slide, -p+N Handout, -pn+N
        /// HandoutNote, -n SlideNote and -m Outline; Init defaults it to Slide.
        /// </summary>
        public enum PrintType
        {
            /// <summary>슬라이드</summary>
            Slide = 1,

            /// <summary>유인물</summary>
            Handout = 2,

            /// <summary>유인물 + 노트</summary>
            HandoutNote = 3,

            /// <summary>슬라이드 + 노트</summary>
            SlideNote = 4,

            /// <summary>개요</summary>
            Outline = 5,
        } // end enum PrintType

        /// <summary>
        /// Print colour mode chosen by -c1, -c2 or -c3 through GetColorType; any other code falls
        /// back to Color, which is also the Init default.
        /// </summary>
        public enum PrintColorType
        {
            Color = 1, Gray = 2, BlackWhite = 3
        } // end PrintColorType

        #region Public Methods (4) 

        /// <summary>
        /// Calls Init so the properties start from their defaults and HslSourcePaths is an empty
        /// list before ExecuteParsing adds bare file arguments to it.
        /// </summary>
        public HslCommandParser()
        {
            Init();
        } // end HslCommandParser() 	

        /// <summary>
        /// Releases the source path list once; the disposed flag makes repeat calls return at once,
        /// and the base class is disposed after the list is cleared. After this, HslSourcePaths is
        /// null until Init runs again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (HslSourcePaths != null)
                {
                    HslSourcePaths.Clear();
                    HslSourcePaths = null;
                }
            } // end if

            base.Dispose(disposing);

            disposed = true;
        } // end Dispose()

        /// <summary>
        /// 명령행객체를 구문분석한다.
        /// </summary>
        /// <param name="args">구분인수</param>
        public override void ExecuteParsing(string[] args)
        {
            // Each parse starts from the file-open command (1), so bare arguments with no switch
            // in front of them are collected as files to open. Other properties are not reset
            // here; they keep what Init or an earlier parse left.
            HslShellCommand = CommandFileOpen;
            // Set by -docid so that the next bare argument is taken as DocID instead of as a path.
            bool isDocID = false;
            foreach (string tmpStr in args)
            {
                // Switches and options are matched on this lowercased copy, so /SlideShow and
                // /slideshow match the same case; values cut from it, such as s= and d= paths, are
                // lowercase too, while bare arguments keep their original case through tmpStr.
                string lowerArg = tmpStr.ToLower();
                if (lowerArg.Length == 0)
                {
                    continue;
                }

                // The first character decides the kind of argument: '/' chooses a command, '-'
                // sets an option, anything else is a value. A leading '/' is always read as a
                // switch, so the /f=path form in the examples above is handed to the base parser.
                switch (lowerArg[0])
                {
                    case '/':
                        {
                            string strCmd = lowerArg.Substring(1);
                            // ppt open
                            if (strCmd.Equals("o"))
                            {
                                HslShellCommand = CommandFileOpen;
                            }
                            else if (strCmd.Equals("slideshow"))
                            {
                                HslShellCommand = (int)HslShellCommandType.FileOpenSlideShow;
                            }
                            else if (strCmd.Equals("x"))
                            {
                                HslShellCommand = (int)HslShellCommandType.Exit;
                            }
                            else if (strCmd.Equals("l"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ViewerList;
                            }
                            else if (strCmd.Equals("doc2json"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ExportJson;
                            }
                            else if (strCmd.Equals("json2doc"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ImportJson;
                            }
                            else if (strCmd.Equals("doc2html"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ExportHtml;
                            }
                            else if (strCmd.Equals("doc2image"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ExportImage;
                            }
                            else if (strCmd.Equals("doc2text"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ExportText;
                            }
                            else if (strCmd.Equals("doc2pdf"))
                            {
                                HslShellCommand = (int)HslShellCommandType.ExportPdf;
                            }
                            else
                            {
                                // Unmatched switches, such as /fileopennoframe or /f=path, go to
                                // the base parser, and the command code becomes whatever
                                // ShellCommand it leaves; in this method that is the only way the
                                // print codes 2 and 3 are reached.
                                ParseCommandLineParam(strCmd);
                                HslShellCommand = (int)ShellCommand;
                            } // end if

                            break;
                        } // end scope
                    case '-':
                        {
                            string strCmd = lowerArg.Substring(1);
                            // Print options count only while the command is print (2) or print-to
                            // (3); the same option written before the print switch falls to the
                            // last branch instead.
                            if ((HslShellCommand == CommandPrint) ||
                                (HslShellCommand == CommandPrintTo))
                            {
                                if (strCmd.Equals("s"))
                                {
                                    PrintOption = PrintType.Slide;
                                }
                                else if (strCmd.StartsWith("pn+"))
                                {
                                    PrintOption = PrintType.HandoutNote;
                                    // Example: -pn+6 gives HandoutNote and, through GetPageCount,
                                    // a PrintPageCount of 5.
                                    PrintPageCount = GetPageCount(strCmd.Substring("pn+".Length));
                                }
                                else if (strCmd.StartsWith("p+"))
                                {
                                    PrintOption = PrintType.Handout;
                                    PrintPageCount = GetPageCount(strCmd.Substring("p+".Length));
                                }
                                else if (strCmd.StartsWith("n"))
                                {
                                    // This uses StartsWith, so any option beginning with n selects
                                    // SlideNote; the same holds for m and c below.
                                    PrintOption = PrintType.SlideNote;
                                }
                                else if (strCmd.StartsWith("m"))
                                {
                                    PrintOption = PrintType.Outline;
                                }
                                else if (strCmd.StartsWith("c"))
                                {
                                    // Example: -c2 passes "2" to GetColorType and gives Gray.
                                    ColorType = GetColorType(strCmd.Substring(1));
                                } // end if
                            }
                            else if (HslShellCommand == CommandExit)
                            {
                                // This branch tests code 5 (CommandExit), which differs from
                                // HslShellCommandType.Exit (17) set by /x.
                                if (strCmd.Equals("exit"))
                                {
                                    IsExit = true;
                                }
                            }
                            else if (HslShellCommand == (int)HslShellCommandType.ImportJson ||
                                HslShellCommand == (int)HslShellCommandType.ExportJson)
                            {
                                // -docid takes no value of its own; it arms isDocID so the next
                                // bare argument becomes DocID.
                                if (strCmd.Equals("docid"))
                                {
                                    isDocID = true;
                                }
                                else if (strCmd.Equals("db"))
                                {
                                    IsDB = true;
                                }
                                else if (strCmd.Equals("collection"))
                                {
                                    IsCollection = true;
                                }
                            }
                            else if (HslShellCommand == (int)HslShellCommandType.ExportHtml ||
                                HslShellCommand == (int)HslShellCommandType.ExportImage ||
                                HslShellCommand == (int)HslShellCommandType.ExportText ||
                                HslShellCommand == (int)HslShellCommandType.ExportPdf)
                            {
                                // Export options carry their values after '='; example: /doc2pdf
                                // -s=a.ppt -d=out gives HslSourcePath a.ppt and DestPath out.
                                if (strCmd.Equals("split"))
                                {
                                    IsSplit = true;
                                }
                                else if (strCmd.StartsWith("s=")) //원본
                                {
                                    string strPath = strCmd.Substring("s=".Length);
                                    HslSourcePath = strPath;
                                }
                                else if (strCmd.StartsWith("d=")) //대상위치
                                {
                                    string strPath = strCmd.Substring("d=".Length);
                                    DestPath = strPath;
                                }
                                else if (strCmd.StartsWith("t=")) //이미지 포멧
                                {
                                    string strPath = strCmd.Substring("t=".Length);
                                    ImageType = strPath;
                                }
                                else if (strCmd.StartsWith("w=")) //너비
                                {
                                    int outValue;
                                    // A value that is not an integer leaves the earlier width, 0
                                    // after Init; the same holds for height and resolution below.
                                    if (int.TryParse(strCmd.Substring("w=".Length), out outValue))
                                    {
                                        ImageWidth = outValue;
                                    }
                                }
                                else if (strCmd.StartsWith("h=")) //높이
                                {
                                    int outValue;
                                    if (int.TryParse(strCmd.Substring("h=".Length), out outValue))
                                    {
                                        ImageHeight = outValue;
                                    }
                                }
                                else if (strCmd.StartsWith("r=")) //해상도
                                {
                                    float outValue;
                                    // float.TryParse here reads the number with the current
                                    // culture's decimal separator.
                                    if (float.TryParse(strCmd.Substring("r=".Length), out outValue))
                                    {
                                        Resolution = outValue;
                                    }
                                }
                            }
                            else
                            {
                                // Reached for every other command code, including the default
                                // file-open (1) and the slide-show, exit and list codes set by '/'
                                // switches.
                                if (strCmd.Equals("autoplay"))
                                {
                                    IsAutoPlay = true;
                                }
                                else if (strCmd.Equals("test"))
                                {
                                    IsTestApp = true;
                                }
                                else if (strCmd.Equals("to"))
                                {
                                    // -to switches the command to print-to-file (13), and later
                                    // options then fall to this same branch again.
                                    HslShellCommand = CommandPrintToFile;
                                }
                                else
                                {
                                    // Other options go to the base parser as well, and the command
                                    // code is replaced by its ShellCommand, as in the '/' case.
                                    ParseCommandLineParam(strCmd);
                                    if (ShellCommand == ShellCommandType.appEmbedded &&
                                        HslShellCommand == CommandEmbedded)
                                    {
                                        HslShellCommand = CommandEmbedded;
                                    }

                                    HslShellCommand = (int)ShellCommand;
                                }
                            }
                            break;
                        } // end scope
                    default:
                        // Bare values are placed in priority order: a pending -docid value, then a
                        // file to open, then the first source path, then a printer name for
                        // print-to, then a destination for the JSON commands. Example: /doc2json
                        // -docid d1 in.ppt out.json sets DocID d1, HslSourcePath in.ppt and
                        // DestPath out.json.
                        if (isDocID)
                        {
                            DocID = tmpStr;
                            isDocID = false;
                        }
                        else if (HslShellCommand == CommandFileOpen)
                        {
                            HslSourcePaths.Add(tmpStr);
                            break;
                        }
                        else if (string.IsNullOrEmpty(HslSourcePath) == true)
                        {
                            // The source path is filled before the other slots, so for print-to
                            // the first bare value is the document and the second is the printer
                            // name.
                            HslSourcePath = tmpStr;
                        }
                        else if (HslShellCommand == CommandPrintTo)
                        {
                            // Only the first printer name is kept; later bare values in print-to
                            // mode are ignored.
                            if (string.IsNullOrEmpty(HslPrinterName) == true)
                            {
                                HslPrinterName = tmpStr;
                            }
                        }
                        else if (HslShellCommand == (int)HslShellCommandType.ImportJson ||
                            HslShellCommand == (int)HslShellCommandType.ExportJson)
                        {
                            // Each further bare value replaces DestPath, so the last one wins.
                            DestPath = tmpStr;
                        }
                        break;
                } // end switch
            } // end for
        } // end ExecuteParsing()

        /// <summary>
        /// 초기화 함수
        /// </summary>
        public void Init()
        {
            // Resets everything ExecuteParsing can set except DocID and ImageType, which keep
            // their current values (null on a new instance).
            HslShellCommand = 0;
            HslSourcePath = null;
            DestPath = null;
            // The printer name starts empty, not null; ExecuteParsing tests it with IsNullOrEmpty
            // either way.
            HslPrinterName = string.Empty;
            PrintOption = PrintType.Slide;
            PrintPageCount = 1;
            ColorType = PrintColorType.Color;
            IsAutoPlay = false;
            IsExit = false;
            IsTestApp = false;
            IsDB = false;
            IsCollection = false;
            IsSplit = false;

            ImageWidth = 0;
            ImageHeight = 0;
            Resolution = 0.0f;

            // A new list replaces any earlier one, so calling Init before a second parse also
            // drops the previous file list.
            HslSourcePaths = new List<string>();
        } // end Init()

        #endregion Public Methods 

        #region Private Methods (2) 

        /// <summary>
        /// Maps the pages-per-sheet text after p+ or pn+ to its position in the accepted list 1, 2,
        /// 3, 4, 6, 9, so "6" gives 5 and "9" gives 6; any other text, including an empty string,
        /// gives 1.
        /// </summary>
        private int GetPageCount(string pagesPerSheet)
        {
            if (pagesPerSheet.Equals("1"))
            {
                return 1;
            }
            else if (pagesPerSheet.Equals("2"))
            {
                return 2;
            }
            else if (pagesPerSheet.Equals("3"))
            {
                return 3;
            }
            else if (pagesPerSheet.Equals("4"))
            {
                return 4;
            }
            else if (pagesPerSheet.Equals("6"))
            {
                return 5;
            }
            else if (pagesPerSheet.Equals("9"))
            {
                return 6;
            }
            return 1;
        } // end GetPageCount()

        /// <summary>
        /// Maps "1", "2" and "3" to Color, Gray and BlackWhite; anything else, such as the empty
        /// string from a bare -c, gives Color.
        /// </summary>
        private PrintColorType GetColorType(string colorCode)
        {
            if (colorCode.Equals("1"))
            {
                return PrintColorType.Color;
            }
            else if (colorCode.Equals("2"))
            {
                return PrintColorType.Gray;
            }
            else if (colorCode.Equals("3"))
            {
                return PrintColorType.BlackWhite;
            }
            return PrintColorType.Color;
        } // end GetColorType()

        #endregion Private Methods 

        #region Private Fields (7) 

        // 기본 명령 코드
        private const int CommandFileOpen = 1;
        /// <summary>
        /// Base command codes compared against HslShellCommand; they share its int range with
        /// HslShellCommandType, whose own codes start at 16.
        /// </summary>
        private const int CommandPrint = 2;
        private const int CommandPrintTo = 3;
        private const int CommandExit = 5;
        private const int CommandEmbedded = 8;
        private const int CommandPrintToFile = 13;

        // Track whether Dispose has been called.
        private bool disposed;

        #endregion Private Fields 

        #region Properties (19) 

        /// <summary>
        /// 하슬명령어 코드
        /// </summary>
        public int HslShellCommand { get; private set; }

        /// <summary>
        /// 소스경로
        /// </summary>
        public string HslSourcePath { get; private set; }

        /// <summary>
        /// Every bare argument seen while the command is file open (1) is added here in order;
        /// Dispose clears the list and sets it to null.
        /// </summary>
        public List<string> HslSourcePaths { get; private set; }

        /// <summary>
        /// 대상경로
        /// </summary>
        public string DestPath { get; private set; }

        /// <summary>
        /// 프린터이름
        /// </summary>
        public string HslPrinterName { get; private set; }

        /// <summary>
        /// 인쇄옵션
        /// </summary>
        public PrintType PrintOption { get; private set; }

        /// <summary>
        /// 페이지 수
        /// </summary>
        public int PrintPageCount { get; private set; }

        /// <summary>
        /// 색상옵션
        /// </summary>
        public PrintColorType ColorType { get; private set; }

        /// <summary>
        /// 자동재생여부
        /// </summary>
        public bool IsAutoPlay { get; private set; }

        /// <summary>
        /// 종료여부
        /// </summary>
        public bool IsExit { get; private set; }

        /// <summary>
        /// 테스트 모드 여부
        /// </summary>
        public bool IsTestApp { get; private set; }

        /// <summary>
        /// 문서 ID
        /// </summary>
        public string DocID { get; private set; }

        /// <summary>
        /// 문서 db
        /// </summary>
        public bool IsDB { get; private set; }

        /// <summary>
        /// 컬렉션 문서
        /// </summary>
        public bool IsCollection { get; private set; }

        /// <summary>
        /// 분할 옵션
        /// </summary>
        public bool IsSplit { get; private set; }

        /// <summary>
        /// 이미지 포멧
        /// </summary>
        public string ImageType { get; private set; }

        /// <summary>
        /// 너비
        /// </summary>
        public int ImageWidth { get; private set; }

        /// <summary>
        /// 높이
        /// </summary>
        public int ImageHeight { get; private set; }

        /// <summary>
        /// 해상도
        /// </summary>
        public float Resolution { get; private set; }

        #endregion Properties 
    } // end class HslCommandParser
} // #end namespace Hsl
