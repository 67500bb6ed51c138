/*
 * Adds edit and Korean input commands to context menus and runs them on the control the menu was
 * opened for, through one shared instance built by the static constructor. Start must run first:
 * it stores the engine and the site, and each public entry point that checks IsStarted does
 * nothing until then. CreateMenu loads the menu items and hooks their Commanding events.
 * ChangeMenuMode sets the items' enabled and visible states before the menu shows, and each
 * handler walks up the menu's parents to find the target control. Clipboard-style items go through
 * WPF ApplicationCommands, while the symbol and Hanja items open dialogs through the site and
 * write the chosen text back into the control's selection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
    public class EditExt : IDisposable
    {
        #region static members
        /// <summary>
        /// The single shared instance, built once by the static constructor and exposed through
        /// Instance.
        /// </summary>
        private static readonly EditExt s_Instance;
        #endregion static members

        #region members
        /// <summary>
        /// Result codes compared with what site.OpenHanjaDlg returns. CmdNormal with non-empty text
        /// means a choice was accepted and applied. In DoHanjaDlgSelection, CmdReturnBusu and
        /// CmdCharacterNotSelected pick their own branches, and any other result, or CmdNormal with
        /// empty text, ends that method as a cancel.
        /// </summary>
        private const int CmdNormal = 1;
        private const int CmdReturnBusu = 14750;
        private const int CmdCharacterNotSelected = 20491;

        /// <summary>
        /// Guards Dispose so that the second and later calls do nothing.
        /// </summary>
        private bool disposed = false;
        private bool started = false;

        /// <summary>
        /// Both are set by Start. The engine provides the menu manager, framework options, strings
        /// and message boxes, and the site opens the dialogs and performs the dictionary lookups
        /// used by the Hanja methods.
        /// </summary>
        private Engine engine = null;
        private IEditExtSite site = null;

        #endregion members

        #region constructors
        public static EditExt Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// A static constructor runs once before the type is first used, so Instance never returns
        /// null.
        /// </summary>
        static EditExt()
        {
            s_Instance = new EditExt();
        }

        /// <summary>
        /// Private so that no other instance can be created.
        /// </summary>
        private EditExt()
        {
        }
        #endregion constructors

        #region public methods
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clears the references to engine and site; the flag makes repeated calls harmless.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                engine = null;
                site = null;
            }

            disposed = true;
        }

        public bool IsStarted { get => started; private set => started = value; }

        /// <summary>
        /// Stores the engine and site used by every later call and marks the instance started;
        /// calling it again replaces both.
        /// </summary>
        public void Start(Engine engine, IEditExtSite site)
        {
            this.engine = engine;
            this.site = site;

            IsStarted = true;
        }

        /// <summary>
        /// ContextMenu를 생성합니다.
        /// </summary>
        /// <returns>확장처리된 ContextMenu</returns>
        public ContextMenu CreateMenu()
        {
            // Without Start there is no engine to build the menu with, so null comes back. The
            // overload below is what loads and wires the edit items.
            if (!IsStarted)
                return null;

            return new ContextMenu(engine);
        }

        /// <summary>
        /// ContextMenu를 확장처리합니다.
        /// </summary>
        /// <param name="contextMenu">확장할 ContextMenu</param>
        /// <returns>확장처리된 ContextMenu</returns>
        public ContextMenu CreateMenu(ContextMenu contextMenu)
        {
            if (!IsStarted)
                return null;

            // When a menu manager exists, loads the item definitions registered under IDC_EditExt
            // into the given menu; the items are then looked up by id below.
            if (engine.ContextMenuManager != null)
                engine.ContextMenuManager.Load(contextMenu, "IDC_EditExt", false);

            if (contextMenu == null)
                return null;

            Button button = null;

            // Each item is found by id and hooked only if it exists and is a Button, so a menu
            // without an item just lacks that command. Handlers are added with +=, so running this
            // method twice on the same menu attaches each handler twice and the command runs twice
            // per click.
            button = contextMenu.Find("IDC_EditExtUndo", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(undo_Commanding);

            button = contextMenu.Find("IDC_EditExtCut", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(cut_Commanding);

            button = contextMenu.Find("IDC_EditExtCopy", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(copy_Commanding);

            button = contextMenu.Find("IDC_EditExtPaste", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(paste_Commanding);

            button = contextMenu.Find("IDC_EditExtDelete", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(delete_Commanding);

            button = contextMenu.Find("IDC_EditExtSelectAll", false) as Button;
            if (button != null)
                button.Commanding += new EventHandler(selectAll_Commanding);

            button = contextMenu.Find("IDC_EditExtSymbolDlg", false) as Button;
            if (button != null)
            {
                // The dialog items are marked with an ellipsis and given a shortcut text alongside
                // their handler.
                button.IsElipsis = true;
                button.Commanding += new EventHandler(symbolDlg_Commanding);
                button.Shortcut = "Ctrl+F10";
            }

            button = contextMenu.Find("IDC_EditExtHanjaDlg", false) as Button;
            if (button != null)
            {
                button.IsElipsis = true;
                button.Commanding += new EventHandler(hanjaDlg_Commanding);
                button.Shortcut = "F9";
            }

            button = contextMenu.Find("IDC_EditExtHanjaBusuDlg", false) as Button;
            if (button != null)
            {
                button.IsElipsis = true;
                button.Commanding += new EventHandler(hanjaBusuDlg_Commanding);
                button.Shortcut = "Ctrl+F9";
            }

            button = contextMenu.Find("IDC_EditExtHanjaMeanDlg", false) as Button;
            if (button != null)
            {
                button.IsElipsis = true;
                button.Commanding += new EventHandler(hanjaMeanDlg_Commanding);
                button.Shortcut = "Ctrl+Shift+F9";
            }

            return contextMenu;
        }

        /// <summary>
        /// 한자 입력 다이얼로그 실행 후에 결과값을 적용합니다.
        /// </summary>
        /// <param name="menuable">ContextMenu를 적용한 컨트롤</param>
        /// <param name="style">한자입력 옵션</param>
        public void DoHanjaDlg(IContextMenuable menuable, HanjaDlgStyle style)
        {
            // OnceByDic goes through the bool overload, so a non-empty selection still takes the
            // selection path. A style not listed in the switch does nothing.
            if (!IsStarted)
                return;

            switch (style)
            {
                case HanjaDlgStyle.OnceByDic:
                    DoHanjaDlg(menuable);
                    break;

                case HanjaDlgStyle.ContEachChar:
                    DoHanjaDlgContEachChar(menuable);
                    break;

                case HanjaDlgStyle.ContByDic:
                    DoHanjaDlgContByDic(menuable);
                    break;
            }
        }

        /// <summary>
        /// 마우스 우측버튼 클릭시 ContextMenu를 특수상황에 맞게 변경합니다.
        /// </summary>
        /// <param name="menuable">ContextMenu를 적용한 컨트롤</param>
        /// <param name="menu">실행된 ContextMenu</param>
        /// <param name="menuStyle">입력가능 옵션</param>
        public void ChangeMenuMode(IContextMenuable menuable, ref ContextMenu menu, ContextMenuStyle menuStyle = ContextMenuStyle.Normal)
        {
            if (!IsStarted)
                return;


            // For each edit item, the enabled state comes from the matching WPF command's
            // CanExecute, with the item's native object as parameter and the target control's
            // element as target. When the item is missing or no target control is found, its
            // enabled state is left as it was.
            ITalretecView view = null;
            FrameworkElement element = null;

            //Undo 활성화 조건 변경
            view = menu.Find("IDC_EditExtUndo", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.Undo.CanExecute((view as View).GetNativeImpl(), element);

            //Cut 활성화 조건 변경
            view = menu.Find("IDC_EditExtCut", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.Cut.CanExecute((view as View).GetNativeImpl(), element);

            //Copy 활성화 조건 변경
            view = menu.Find("IDC_EditExtCopy", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.Copy.CanExecute((view as View).GetNativeImpl(), element);

            //Paste 활성화 조건 변경
            view = menu.Find("IDC_EditExtPaste", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.Paste.CanExecute((view as View).GetNativeImpl(), element);

            //Delete 활성화 조건 변경
            view = menu.Find("IDC_EditExtDelete", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.Cut.CanExecute((view as View).GetNativeImpl(), element);

            //SelectAll 활성화 조건 변경
            view = menu.Find("IDC_EditExtSelectAll", false);
            element = GetTargetFrameworkElement(view);
            if (element != null)
                view.IsEnabled = System.Windows.Input.ApplicationCommands.SelectAll.CanExecute((view as View).GetNativeImpl(), element);

            //EditExt 항목의 Visible 대상 여부 판단
            bool isVisibleForEditExt = true;
            // The extension items are hidden for read-only or numeric controls and for the
            // OnlyEdit and Password styles. The Normal style on an editable, non-numeric control
            // shows them.
            if (!menuable.IsEditable || menuable.IsNumeric || menuStyle == ContextMenuStyle.OnlyEdit || menuStyle == ContextMenuStyle.Password)
                isVisibleForEditExt = false;

            //Visible 변경
            int count = menu.Items.Count;
            for (int index = menu.FindIndexById("IDC_EditExtSection"); index < count; ++index)
            {
                view = menu.GetAt(index);
                view.Visibility = isVisibleForEditExt ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 기본 기호  다이얼로그를 실행하고 사용자가 선택한 항목을 반영합니다.
        /// </summary>
        /// <param name="menuable">ContextMenu를 적용한 컨트롤</param>
        public void DoSymbolDlg(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            // The current selection is passed to the symbol dialog, and its length is subtracted
            // below because the chosen symbol replaces it.
            var selectedText = menuable.SelectedText;
            var symbolText = site.OpenSymbolDlg(selectedText);

            if (!string.IsNullOrEmpty(symbolText))
            {
                bool isOverText = false;

                // A MaxLength of zero or less means no limit, so the symbol goes in whole. When
                // the text is already longer than MaxLength, nothing is inserted.
                if (menuable.MaxLength <= 0)
                {
                    isOverText = true;
                }
                else if (menuable.Text.Length <= menuable.MaxLength)
                {
                    var newLength = menuable.Text.Length + symbolText.Length - selectedText.Length;
                    // Example: MaxLength 10 and Text length 8 with 2 selected, plus a symbol of 3,
                    // give newLength 9, which fits, so the full symbol replaces the selection.
                    if (newLength <= menuable.MaxLength)
                    {
                        isOverText = true;
                    }
                    else
                    {
                        // The symbol text is cut to fit. Example: MaxLength 10, Text 9, selection
                        // 0, symbol length 3 gives newLength 12 and diffcount 2, so 1 character goes
                        // in. If diffcount is at least the symbol length, nothing fits and nothing
                        // is inserted.
                        var diffcount = newLength - menuable.MaxLength;
                        if (diffcount < symbolText.Length)
                        {
                            symbolText = symbolText.Substring(0, symbolText.Length - diffcount);
                            isOverText = true;
                        }
                    }
                }

                if (isOverText)
                {
                    menuable.SelectedText = symbolText;
                    menuable.Select(menuable.SelectionStart + menuable.SelectionLength, 0);//콤보박스의 경우, 선택된 텍스트의 끝으로 커서를 이동
                }
            }
        }

        /// <summary>
        /// 유니코드 한자 입력 다이얼로그를 실행합니다.
        /// </summary>
        /// <param name="menuable">ContextMenu를 적용한 컨트롤</param>
        /// <param name="useFormat">사용자 설정 옵션 사용여부</param>
        public void DoHanjaDlg(IContextMenuable menuable, bool useFormat = false)
        {
            // A non-empty selection is converted word by word by DoHanjaDlgSelection. With only a
            // caret, the word ending at the caret goes to DoHanjaDlgOnceByDic. Both of those check
            // IsStarted themselves.
            int selectionLength = menuable.SelectionLength;
            int selectionStart = menuable.SelectionStart;
            int selectionEnd = selectionStart + selectionLength;

            // Hanja conversion is turned off under the TalroTo and LightSize framework options.
            if (engine.Framework.IsOption("TalroTo") || engine.Framework.IsOption("LightSize"))
                return;

            if (selectionStart < selectionEnd)
            {
                DoHanjaDlgSelection(menuable, useFormat);
            }
            else
            {
                DoHanjaDlgOnceByDic(menuable);
            }
        }
        public void DoHanjaBusuDlg(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            // An empty or null result from the dialog leaves the text unchanged.
            var result = site.OpenHanjaBusuDlg();

            if (!string.IsNullOrEmpty(result))
            {
                menuable.SelectedText = result;
                menuable.Select(menuable.SelectionStart + menuable.SelectionLength, 0);//콤보박스의 경우, 선택된 텍스트의 끝으로 커서를 이동
            }
        }
        public void DoHanjaMeanDlg(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            // Same flow as DoHanjaBusuDlg, with the text coming from site.OpenHanjaMeanDlg.
            var result = site.OpenHanjaMeanDlg();

            if (!string.IsNullOrEmpty(result))
            {
                menuable.SelectedText = result;
                menuable.Select(menuable.SelectionStart + menuable.SelectionLength, 0);//콤보박스의 경우, 선택된 텍스트의 끝으로 커서를 이동
            }
        }

        /// <summary>
        /// 한글입력기의 언어 설정 정보를 반환합니다.
        /// </summary>
        /// <returns>한/영 상태</returns>
        public int GetHimLang()
        {
            // Returns -1 when no site has been set by Start.
            if (site != null)
                return site.GetHimLang();

            return -1;
        }

        /// <summary>
        /// 한글입력기의 자판 설정 정보를 반환합니다.
        /// </summary>
        /// <returns>2벌식 or 3벌식</returns>
        public int GetHimKeyboard()
        {
            // Also -1 when there is no site.
            if (site != null)
                return site.GetHimKeyboard();

            return -1;
        }


        /// <summary>
        /// data가 source의 prefix인지 판단
        /// </summary>
        /// <param name="data">prefix에 대한 변수</param>
        /// <param name="source">prefix 비교하는 대상</param>
        /// <returns>data가 source의 prefix라면 true, 아니면 false</returns>
        public bool IsTypingPrefix(string data, string source)
        {
            // Without a site, nothing counts as a prefix.
            if (site != null)
                return site.IsTypingPrefix(data, source);
            else
                return false;
        }

        /// <summary>
        /// 문자가 한글인지 판단합니다.
        /// </summary>
        public static bool IsHangul(char code)
        {
            // The inclusive range U+AC00 to U+D7A3 is the Unicode Hangul Syllables block of
            // precomposed syllables, so single jamo fall outside it.
            if (0xAC00 <= code && code <= 0xD7A3)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 문자가 한글 자모인지 판단합니다.
        /// </summary>
        public static bool IsJamo(char code)
        {
            // U+3131 to U+314E are the Hangul Compatibility Jamo consonants from ㄱ to ㅎ. The
            // compatibility vowels start at U+314F and fall outside this range.
            if (0x3131 <= code && code <= 0x314E)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 문자가 한자인지 판단합니다.
        /// </summary>
        public static bool IsHanja(char code)
        {
            // A character in any of the three inclusive ranges counts. The first range starts at
            // CJK Unified Ideographs Extension A and runs into the CJK Unified Ideographs block,
            // and the last is the CJK Compatibility Ideographs block.
            if ((0x3400 <= code && code <= 0x9FAF) ||
                (0xA700 <= code && code <= 0xAA2A) ||
                (0xF900 <= code && code <= 0xFA2F))
                return true;
            else
                return false;
        }
        #endregion public methods

        #region private method

        /// <summary>
        /// Walks up the Parent chain from a menu item. At each ContextMenu ancestor, the menu's
        /// CommandTarget is used if it is an IContextMenuable, otherwise its ContextMenuableTarget.
        /// When neither is set, the search continues with that menu's parent, and reaching a view
        /// with no parent gives null. The recursion goes as deep as submenus are nested.
        /// </summary>
        Controls.Widgets.IContextMenuable GetCommandTarget(ITalretecView view)
        {
            if (view.Parent == null)
                return null;

            IContextMenuable target = null;
            if (view.Parent is Controls.Views.ContextMenu)
            {
                var ctxMenu = view.Parent as Controls.Views.ContextMenu;
                target = ctxMenu.CommandTarget as IContextMenuable;
                if (target != null)
                    return target;

                target = ctxMenu.ContextMenuableTarget;
                if (target != null)
                    return target;
            }

            return GetCommandTarget(view.Parent);
        }

        /// <summary>
        /// Turns a menu item into the WPF element that ApplicationCommands need as a target. A null
        /// at any step means no command runs and no enabled state changes.
        /// </summary>
        FrameworkElement GetTargetFrameworkElement(ITalretecView view)
        {
            if (view == null)
                return null;

            var ctxMenuable = GetCommandTarget(view);
            if (ctxMenuable == null)
                return null;

            return ctxMenuable.GetNativeCommandTarget();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Runs the Hanja dialog for each word in the selection, replaces accepted readings in
        /// place, and finally restores the original selection. Positions are kept as offsets.
        /// paraStartPos is a paragraph's start within the selection, and wordStartPos and
        /// prevWordStartPos are a word's start and end within its paragraph. paraGap adds up how
        /// much longer replacements made the text, so later words are still addressed correctly
        /// after earlier ones grow.
        /// </summary>
        void DoHanjaDlgSelection(IContextMenuable menuable, bool useFormat)
        {
            if (!IsStarted)
                return;

            int selectionLength = menuable.SelectionLength;
            int selectionStart = menuable.SelectionStart;
            string selectedText = menuable.SelectedText;

            if (string.IsNullOrEmpty(selectedText))
                return;

            string hangult = "";


            //enter를 기준으로 문단나눌어 처리
            int paraStartPos = -1;
            int prevParaStartPos = -1;
            int paraGap = 0;

            //초기에는 false
            //단어가 존재할 경우 true;
            bool IsExistHanjaWord = false;

            // Splitting on CRLF keeps empty strings, so each paragraph starts at the previous end
            // plus 2 for the line break. Example: in "AB\r\n\r\nCD" the paragraphs start at 0, 4
            // and 6.
            var selectedTextPara = selectedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            foreach (var para in selectedTextPara)
            {
                if (paraStartPos == -1)
                {
                    paraStartPos = 0;
                }
                else
                {
                    paraStartPos = prevParaStartPos + 2;
                }
                if (string.IsNullOrEmpty(para))
                {
                    prevParaStartPos = paraStartPos;
                    continue;
                }
                prevParaStartPos = paraStartPos + para.Length;

                //공백, tab, newpage 기준으로 문장을 나누어 각 단어에 대해 처리
                int wordStartPos = -1;
                int prevWordStartPos = -1;
                bool isStart = true;

                // Words are split on single spaces, tabs and line feeds with empty entries kept,
                // so each word starts one past the previous end. Example: in "ab  cd" the entries
                // start at 0, 3 (empty) and 4.
                var selectedTextWord = para.Split(new char[] { ' ', '\t', '\n' });

                foreach (var word in selectedTextWord)
                {
                    if (isStart)
                    {
                        isStart = false;
                        wordStartPos = 0;
                    }
                    else
                    {
                        wordStartPos = prevWordStartPos + 1;
                    }

                    if (string.IsNullOrEmpty(word))
                    {
                        prevWordStartPos = wordStartPos;
                        continue;
                    }

                    prevWordStartPos = wordStartPos + word.Length;
                    hangult = "";
                    // A word is processed only when site.ConvertHanjaToHangul does not report all
                    // of its characters; otherwise it is left as is. From here on, hangult holds
                    // the part of the word still to be matched and targetText holds the part
                    // passed to the dictionary search.
                    if (site.ConvertHanjaToHangul(ref hangult, word) != word.Length)
                    {

                        int temp = 0;
                        hangult = word;

                        string refinedWord = "";
                        int refineCount = 0;
                        string inputStr = "";

                        while (!string.IsNullOrEmpty(hangult))
                        {
                            string targetText = hangult;
                            temp = site.SearchMatchSelectionWord(ref hangult, targetText);
                            if (0 < temp)
                            {
                                char[] tempword = targetText.ToCharArray();
                                var code = tempword[tempword.GetLength(0) - 1];
                                // When the matched text ends with a lone consonant, only the last
                                // character of the word is replaced. The result goes at the word's
                                // end minus one and the caret lands after it. The method then
                                // returns at once, even on cancel, so the final reselect and the
                                // not-found message are skipped.
                                if (IsHangul(code) == false && IsJamo(code) == true)
                                {
                                    // 단어의 마지막 글자가 한글이 아닌 자음,모음이면
                                    // 단일 자음/모음에 대한 유니코드 목록 표시

                                    inputStr = code.ToString();
                                    if (site.OpenHanjaDlg(ref hangult, inputStr, false, false, false) == CmdNormal && !string.IsNullOrEmpty(hangult))
                                    {
                                        // 결과값 적용
                                        menuable.Select(selectionStart + paraGap + paraStartPos + prevWordStartPos - 1, 1);
                                        menuable.SetSelectedText(hangult);
                                        menuable.Select(selectionStart + paraGap + paraStartPos + prevWordStartPos, 0);
                                    }
                                    //모음하고만 매칭되는 경우 단어가 아닌 글자이고
                                    //매칭된 모음 유니코드 리스트에서 취소되면 그냥 종료
                                    return;
                                }
                                else
                                {
                                    // A single remaining character that does not end in a
                                    // consonant cannot be shortened further, so matching for this
                                    // word stops.
                                    if (1 >= targetText.Length)
                                    {
                                        break;
                                    }
                                    //단어가 완성되지 않고, 마지막 부분에서만 매칭되는 경우 처리방법
                                    //ex) matchedWord : 행복 targetText : 행ㅃ, targetText를 원하는 단어로 바꾸면서 매칭시킨다.
                                    //matchedWord : 행복 targetText : 행, 행 -> 행ㅅ으로 변경 매칭없음, 
                                    //테스트시 2언어이상 매칭되는 경우는 있지만 3언어이상 매칭되는 경우는 발견 안됨(현재로선 불필요
                                    //2개 이상의 언어가 매칭되는 경우 ㅎㅂㄱㄷㄴㄹㅁㅅㅇㅈㅊㅋㅌㅍㅎ중한개이상매칭되어야함
                                    int refineTemp = 0;
                                    inputStr = targetText;
                                    // targetText is trimmed from the end while the search still
                                    // reports a positive value. If that holds all the way down to
                                    // one character, the first character of the original text is
                                    // dropped and matching restarts on the rest. Otherwise temp is
                                    // derived from the trimmed length, the original length and the
                                    // last search value.
                                    while (1 < targetText.Length)
                                    {
                                        targetText = targetText.Remove(targetText.Length - 1, 1);
                                        refineTemp = site.SearchMatchSelectionWord(ref hangult, targetText);
                                        if (0 >= refineTemp)
                                        {
                                            break;
                                        }
                                    }
                                    if (0 < refineTemp)
                                    {
                                        inputStr = inputStr.Remove(0, 1);
                                        hangult = inputStr;
                                        if (string.IsNullOrEmpty(hangult))
                                        {
                                            break;
                                        }
                                        continue;
                                    }
                                    temp = targetText.Length - inputStr.Length + refineTemp;
                                }
                            }
                            else if (temp == 0)
                            {
                                // With a search result of exactly zero, temp is the length
                                // difference between what the search left in hangult and the text
                                // that was searched.
                                temp = hangult.Length - targetText.Length;
                            }

                            // Outside a refine run, temp becomes a start within the paragraph by
                            // counting back from the word's end. Example: a word ending at 8 with
                            // temp 0 and a 3-character hangult gives 5, the word's start. Negative
                            // results are clamped to 0, and the dialog then gets the text the
                            // search left in hangult.
                            if (refinedWord.Length <= 0)
                            {
                                temp = temp + prevWordStartPos - hangult.Length;
                                if (temp < 0)
                                {
                                    temp = 0;
                                }
                                targetText = hangult;
                            }

                            inputStr = "";
                            // The result code picks the next step. CmdReturnBusu starts a refine
                            // run over targetText one character at a time. CmdCharacterNotSelected
                            // counts as found without changing text. An accepted non-empty result
                            // replaces text, and anything else restores the selection and ends.
                            int dlgResult = site.OpenHanjaDlg(ref hangult, targetText, false, useFormat, true);
                            if (dlgResult == CmdReturnBusu)
                            {
                                refinedWord = targetText;
                                refineCount = 0;
                                IsExistHanjaWord = true;
                                // hangult keeps only its first character, so the next round
                                // searches a single character.
                                hangult = hangult.Remove(1);
                            }
                            else
                            {
                                if (dlgResult == CmdCharacterNotSelected)
                                {
                                    IsExistHanjaWord = true;
                                }
                                else if (dlgResult == CmdNormal && !string.IsNullOrEmpty(hangult))
                                {
                                    // The replaced range starts at the selection start plus
                                    // paraGap, the match offset, the characters already stepped
                                    // over in a refine run, and the paragraph start. Only growth
                                    // is added to paraGap; a shorter replacement adds nothing.
                                    menuable.Select(
                                    selectionStart + paraGap + temp + refineCount + paraStartPos, targetText.Length); // 결과값 대체하여 적용
                                    if (0 < hangult.Length - menuable.SelectedText.Length)
                                    {
                                        paraGap += hangult.Length - menuable.SelectedText.Length;
                                    }
                                    menuable.SelectedText = hangult;
                                    IsExistHanjaWord = true;
                                }
                                else
                                {
                                    // 취소 클릭시 함수 종료
                                    menuable.Select(selectionStart, selectionLength);
                                    return;
                                }

                                int refineLength = -1;

                                // During a refine run, the next character of refinedWord becomes
                                // targetText and refineCount advances. A non-positive search
                                // continues the loop on that character, while a positive one ends
                                // matching for this word.
                                if (refinedWord != null && 0 < refinedWord.Length && refineCount < refinedWord.Length)
                                {
                                    refinedWord = refinedWord.Remove(0, 1);
                                    if (1 < refinedWord.Length)
                                    {
                                        targetText = (refinedWord.Remove(1));
                                    }
                                    else if (1 == refinedWord.Length)
                                    {
                                        targetText = refinedWord;
                                    }

                                    refineCount++;
                                    if (0 >= site.SearchMatchSelectionWord(ref hangult, targetText))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }

                                }
                                else if (0 < refineCount)
                                {
                                    // After a refine run, the consumed length covers the
                                    // characters stepped through plus one, and the run's state is
                                    // reset.
                                    refineLength = temp - wordStartPos + (refineCount + 1);
                                    refineCount = 0;
                                    refinedWord = "";
                                }
                                else
                                {
                                    // Otherwise the consumed length runs from the word start to
                                    // the end of the replaced text. Example: in "ABCDE" with word
                                    // start 0, temp 0 and a targetText of length 2, this gives 2,
                                    // leaving "CDE" to match next.
                                    refineLength = temp - wordStartPos + targetText.Length;
                                }

                                // When the whole word has been consumed, the rest is empty and
                                // processing moves on to the next word.
                                targetText = word.Length < refineLength ? "" : word.Substring(refineLength);

                                if (string.IsNullOrEmpty(targetText))
                                {
                                    break;
                                }

                                hangult = targetText;
                            }
                        }
                    }
                }
            }

            // The flag stays false only when no dialog in the whole selection ended with
            // CmdReturnBusu, CmdCharacterNotSelected or an accepted result, and that case shows
            // the not-found message.
            if (IsExistHanjaWord == false)
            {
                MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), engine.StringManager.GetString("IDS_ConvertHanjaErrorTitle"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
            }
            // 함수 수행 시 영역을 변경하지 않는 기본 동작 처리를 위해 원래의 선택영역을 다시 선택함
            menuable.Select(selectionStart, selectionLength);
        }

        /// <summary>
        /// Converts the word that ends at the caret. It tries site.ConvertHanjaToHangul first. When
        /// that yields nothing, it looks the word up and offers the Hanja dialog for the reading
        /// found.
        /// </summary>
        void DoHanjaDlgOnceByDic(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            string allText = menuable.Text;
            int selectionLength = menuable.SelectionLength;
            int selectionStart = menuable.SelectionStart;
            int selectionEnd = selectionStart + selectionLength;

            // The range is checked first so that the Substring calls below stay inside the text;
            // the catch handles any remaining out-of-range case by doing nothing.
            if (allText == null || allText == System.String.Empty || allText.Length < selectionEnd || selectionStart < 0 || selectionEnd < 0 || selectionEnd < selectionStart)
                return;

            string inputStr = "";
            try
            {
                string tempStr = allText.Substring(0, selectionEnd);

                if (!string.IsNullOrEmpty(tempStr))
                {
                    // The word reaches back to the last space, tab or line feed before the caret,
                    // and the delimiter at that index is part of inputStr. Example: in "abc def"
                    // with the caret at 7 the index is 3 and inputStr is " def"; with no delimiter
                    // the word starts at 0.
                    selectionStart = tempStr.LastIndexOfAny(new char[] { ' ', '\t', '\n' });

                    if (selectionStart < 0)
                        selectionStart = 0;
                }

                inputStr = allText.Substring(selectionStart, selectionEnd - selectionStart);
                if (string.IsNullOrEmpty(inputStr))
                    return;
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }

            //한글 입력시
            string hangult = "";
            // freq is how many characters before the caret the conversion covers. They are
            // replaced by hangult and the caret is set to the old selectionEnd. Example: a caret
            // at 7 with freq 2 replaces positions 5 and 6.
            int freq = site.ConvertHanjaToHangul(ref hangult, inputStr);
            if (0 < freq && !string.IsNullOrEmpty(hangult))
            {
                menuable.Select(selectionEnd - freq, freq);
                menuable.SelectedText = hangult;
                menuable.Select(selectionEnd, 0);
                return;
            }

            //한자 입력시
            int temp = 0;
            hangult = "";
            temp = site.SearchMatchWord(ref hangult, inputStr);
            if (0 < temp)
            {
                // A positive search result gives the not-found message, except when the word ends
                // in a lone consonant. Then the single-letter dialog may replace the character
                // before the caret, and a cancel that leaves hangult equal to that letter returns
                // quietly.
                char[] tempword = inputStr.ToCharArray();
                var code = tempword[tempword.GetLength(0) - 1];
                if (IsHangul(code) == false && IsJamo(code) == true)
                {
                    // 단어의 마지막 글자가 한글이 아닌 자음,모음이면
                    // 단일 자음/모음에 대한 유니코드 목록 표시

                    inputStr = code.ToString();
                    hangult = "";
                    if (site.OpenHanjaDlg(ref hangult, inputStr, false, false, false) == CmdNormal && !string.IsNullOrEmpty(hangult))
                    {
                        // 결과값 적용
                        menuable.Select(selectionEnd - 1, 1);
                        menuable.SetSelectedText(hangult);
                        menuable.Select(selectionEnd, 0);
                        return;
                    }
                    else if (hangult == inputStr)
                    {
                        //모음하고만 매칭되는 경우 단어가 아닌 글자이고
                        //매칭된 모음 유니코드 리스트에서 취소되면 그냥 종료
                        return;
                    }
                }

                MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), engine.StringManager.GetString("IDS_ConvertHanjaErrorTitle"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                return;
            }

            // 한자 변환 결과의 한글을 넣어줌
            temp = selectionEnd + temp - hangult.Length;

            // temp is the replacement start, counted back from the caret by the reading's length,
            // and negative starts are clamped to 0. Example: a caret at 10, a search value of 0
            // and a 2-character reading give 8.
            if (temp < 0)
                temp = 0;

            inputStr = hangult;
            hangult = "";
            // On acceptance, the text from temp to the caret is replaced and the caret goes one
            // past the end of the inserted text. A cancel or an empty result changes nothing.
            if (site.OpenHanjaDlg(ref hangult, inputStr, false, false, false) == CmdNormal && !string.IsNullOrEmpty(hangult))
            {
                // 결과값을 적용하여 해당 위치 선택
                menuable.Select(temp, selectionEnd - temp);
                menuable.SelectedText = hangult;

                if (!string.IsNullOrEmpty(hangult))
                {
                    menuable.Select(temp + hangult.Length + 1, 0);
                }
            }
        }

        /// <summary>
        /// Walks the text one character at a time from the start. Characters that
        /// site.ConvertHanjaToHangul handles are skipped. For the others, the dictionary reading is
        /// looked up and offered in the Hanja dialog. The run stops at a character with no reading,
        /// at a positive search result that does not end in a consonant, or at a cancel.
        /// </summary>
        void DoHanjaDlgContEachChar(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            string allText = menuable.Text;

            if (string.IsNullOrEmpty(allText))
                return;

            string hanguls = "";
            string inputStr = "";

            for (int i = 0; i < allText.Length; i++)
            {
                inputStr = allText.Substring(i, 1);

                if (string.IsNullOrEmpty(inputStr))
                    continue;

                hanguls = "";
                int res = site.ConvertHanjaToHangul(ref hanguls, inputStr);

                if (0 >= res || string.IsNullOrEmpty(hanguls))
                {
                    hanguls = "";
                    int temp = site.SearchMatchWord(ref hanguls, inputStr);

                    if (string.IsNullOrEmpty(hanguls))
                    {
                        MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), engine.StringManager.GetString("IDS_ConvertHanjaErrorTitle"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                        return;
                    }

                    // A positive search result is accepted only when the reading ends in a lone
                    // consonant, which takes one off temp. Otherwise an information message with
                    // an empty title ends the run.
                    if (0 < temp)
                    {
                        char[] tempword = hanguls.ToCharArray();
                        var code = tempword[tempword.GetLength(0) - 1];
                        if (IsHangul(code) == false && IsJamo(code) == true)
                        {
                            // 단어의 마지막 글자가 한글이 아닌 자음,모음이면
                            // 단일 자음/모음에 대한 유니코드 목록을 출력하므로 1 뺀다.
                            temp -= 1;
                        }
                        else
                        {
                            MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), "", MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);
                            return;
                        }

                    }

                    // 한자 변환 결과의 한글을 넣어줌  
                    temp = temp + i + 1 - hanguls.Length;

                    if (temp < 0)
                        temp = 0;

                    inputStr = hanguls;
                    hanguls = "";
                    // An accepted result is written over the text starting at the current index,
                    // and the caret moves just past that index. A cancel or an empty result ends
                    // the loop.
                    if (site.OpenHanjaDlg(ref hanguls, inputStr, false, false, false) == CmdNormal && !string.IsNullOrEmpty(hanguls))
                    {
                        menuable.Select(i, hanguls.Length);
                        menuable.SelectedText = hanguls;
                        menuable.Select(i + 1, 0);
                    }
                    else
                        break;
                }
            }
        }

        /// <summary>
        /// Splits the whole text on spaces, tabs and line feeds. For each token that
        /// site.ConvertHanjaToHangul does not fully cover, it offers dictionary readings in the
        /// Hanja dialog piece by piece. Any cancel, empty result or positive search result ends the
        /// whole method.
        /// </summary>
        void DoHanjaDlgContByDic(IContextMenuable menuable)
        {
            if (!IsStarted)
                return;

            string allText = menuable.Text;

            if (string.IsNullOrEmpty(allText))
                return;

            int paraStartPos = -1;
            int prevParaStartPos = -1;

            //한자 유니코드 변환 결과 : hangul -> 대상 한자, inputStr -> 입력 한글
            string hangul = "";
            string inputStr = "";

            //공백, tab, newpage 기준으로 단어를 나누어 처리
            var texts = allText.Split(new char[] { ' ', '\t', '\n' });

            foreach (var text in texts)
            {
                // Empty entries are kept, so each token starts one past the previous end, and
                // prevParaStartPos ends up as the token's end. Example: in "ab cd" the tokens
                // start at 0 and 3.
                paraStartPos = prevParaStartPos + 1;

                if (string.IsNullOrEmpty(text))
                {
                    prevParaStartPos = paraStartPos;
                    continue;
                }

                prevParaStartPos = paraStartPos + text.Length;

                //단어에 대해서 변환시 일괄변환
                hangul = "";
                int uniConvertResult = site.ConvertHanjaToHangul(ref hangul, text);
                //한글이 아닌 경우에만 진행
                if (uniConvertResult != (text.Length))
                {
                    int freq = 0;
                    hangul = "";

                    // 완전한 일치 단어가 있는지 여부부터 우선 검사
                    freq = site.SearchMatchWord(ref hangul, text);

                    // A positive search result shows the not-found message and stops processing
                    // the rest of the text.
                    if (0 < freq)
                    {
                        MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), engine.StringManager.GetString("IDS_ConvertHanjaErrorTitle"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                        return;
                    }

                    // 한자 변환 결과의 한글을 넣어줌  
                    freq = freq + prevParaStartPos - hangul.Length;

                    // freq is now the start of the reading, counted back from the token's end by
                    // the reading's length and clamped to 0. Example: a token from 4 to 9 with a
                    // search value of 0 and a 2-character reading gives 7.
                    if (freq < 0)
                        freq = 0;

                    while (!string.IsNullOrEmpty(hangul))
                    {
                        inputStr = hangul;
                        hangul = "";
                        // An accepted result replaces hangul.Length characters at freq, using the
                        // new text's length, and puts the caret at the token's end.
                        if (site.OpenHanjaDlg(ref hangul, inputStr, false, false, false) == CmdNormal && !string.IsNullOrEmpty(hangul))
                        {
                            menuable.Select(freq, hangul.Length);
                            menuable.SelectedText = hangul;
                            menuable.Select(prevParaStartPos, 0);
                        }
                        else
                            return;

                        // refineLength is how far into the token the replaced part reaches,
                        // measured from the token start. Continuing the example, 7 - 4 + 2 = 5
                        // reaches the end of the 5-character token, so the loop ends.
                        int refineLength = freq - paraStartPos + inputStr.Length;

                        inputStr = text.Length < refineLength ? "" : text.Substring(refineLength);

                        if (string.IsNullOrEmpty(inputStr))
                        {
                            break;
                        }

                        // The rest of the token is looked up and placed the same way as the first
                        // part.
                        freq = site.SearchMatchWord(ref hangul, inputStr);

                        if (0 < freq)
                        {
                            MessageBox.Show(engine, engine.StringManager.GetString("IDS_HANJA_FIND_ERR"), engine.StringManager.GetString("IDS_ConvertHanjaErrorTitle"), MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                            return;
                        }

                        // 한자 변환 결과의 한글을 넣어줌
                        freq = freq + prevParaStartPos - hangul.Length;

                        if (freq < 0)
                            freq = 0;
                    }
                }
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Runs the WPF Undo command on the target control's element, with the menu item's native
        /// object as parameter; nothing runs when no target is found.
        /// </summary>
        void undo_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var element = GetTargetFrameworkElement(view);
            if (element != null)
                System.Windows.Input.ApplicationCommands.Undo.Execute((view as View).GetNativeImpl(), element);
        }

        /// <summary>
        /// Cut, Copy, Paste and SelectAll below follow the same pattern, each with its own
        /// ApplicationCommands entry.
        /// </summary>
        void cut_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var element = GetTargetFrameworkElement(view);
            if (element != null)
                System.Windows.Input.ApplicationCommands.Cut.Execute((view as View).GetNativeImpl(), element);
        }

        void copy_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var element = GetTargetFrameworkElement(view);
            if (element != null)
                System.Windows.Input.ApplicationCommands.Copy.Execute((view as View).GetNativeImpl(), element);
        }

        void paste_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var element = GetTargetFrameworkElement(view);
            if (element != null)
                System.Windows.Input.ApplicationCommands.Paste.Execute((view as View).GetNativeImpl(), element);
        }

        /// <summary>
        /// Delete does not use a WPF command; it sets the target control's selected text to an
        /// empty string.
        /// </summary>
        void delete_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            if (GetCommandTarget(view) == null)
                return;

            GetCommandTarget(view).SelectedText = "";
        }

        void selectAll_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var element = GetTargetFrameworkElement(view);
            if (element != null)
                System.Windows.Input.ApplicationCommands.SelectAll.Execute((view as View).GetNativeImpl(), element);
        }

        /// <summary>
        /// The dialog handlers resolve the target control the same way and pass it to the matching
        /// Do method; a menu item without a target control does nothing.
        /// </summary>
        void symbolDlg_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var menuable = GetCommandTarget(view);
            if (menuable != null)
                DoSymbolDlg(menuable);
        }

        void hanjaDlg_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var menuable = GetCommandTarget(view);
            // The bool overload is called with useFormat left false.
            if (menuable != null)
                DoHanjaDlg(menuable);
        }

        void hanjaBusuDlg_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var menuable = GetCommandTarget(view);
            if (menuable != null)
                DoHanjaBusuDlg(menuable);
        }

        void hanjaMeanDlg_Commanding(object sender, EventArgs e)
        {
            var view = sender as View;
            if (view == null)
                return;

            var menuable = GetCommandTarget(view);
            if (menuable != null)
                DoHanjaMeanDlg(menuable);
        }
        #endregion EventHandler
    }
}
