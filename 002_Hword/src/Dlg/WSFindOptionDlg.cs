/*
 * Edits search options as a bit mask. FindOption holds HwordFindOption flags and Highlight a
 * separate flag; both are read into the checkboxes at init and rebuilt from them on OK. Controls
 * are located by id, their checks are loaded, and UpdateControlState applies the wildcard rule:
 * while Use wildcards is checked, match case, whole words, prefix, suffix and character width are
 * cleared and disabled. Every checkbox click reruns that rule, and the Default button resets to no
 * flags with highlighting on.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Talretec.Controls;
using System;
using TalretecControl = Talretec.Controls;

namespace Hword.Dlg
{
    public class WSFindOptionDlg : ParameterSetDlg
    {
        /// <summary>
        /// Each flag is a distinct power of two, so flags combine with OR and are tested with AND;
        /// for example, case sensitive (0x01) plus whole word (0x02) gives 0x03.
        /// </summary>
        private enum HwordFindOption
        {
            HWORD_FIND_OPTION_NONE = 0x00000000,
            HWORD_FIND_OPTION_CASESENSITIVE = 0x00000001,
            HWORD_FIND_OPTION_WHOLEWORDONLY = 0x00000002,
            HWORD_FIND_OPTION_USE_WILDCARDS = 0x00000004,
            HWORD_FIND_OPTION_MATCH_PREFIX = 0x00000008,
            HWORD_FIND_OPTION_MATCH_SUFFIX = 0x00000010,
            HWORD_FIND_OPTION_HALFFULLWIDTHFORM = 0x00000020,
            HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK = 0x00000040,
            HWORD_FIND_OPTION_IGORE_WHITESPACE = 0x00000080,
        };

        private Button defaultButton;
        private ITalretecCheckable matchCase;
        private ITalretecCheckable matchPrefix;
        private ITalretecCheckable ignoreSpacing;
        private ITalretecCheckable matchCharacterWidth;
        private ITalretecCheckable wholeWordsOnly;
        private ITalretecCheckable matchSuffix;
        private ITalretecCheckable wildeCards;
        private ITalretecCheckable ignorePunctuationMark;
        private ITalretecCheckable checkHighlight;
        #region 属性
        /// <summary>
        /// Combined HwordFindOption bits: read into the checkboxes at init and rebuilt on OK.
        /// </summary>
        public UInt32 FindOption { get; set; }
        /// <summary>
        /// State of the IDC_Highlight checkbox: read into it at init and written back on OK.
        /// </summary>
        public Boolean Highlight { get; set; }
        #endregion

        public WSFindOptionDlg(TalretecControl.Engine engine)
            : base(engine, "hword_ws_find_option_dlg.xml")
        { 
        }

        protected override void OnOK()
        {
            // Starts from zero so a box unchecked since the last show drops its bit. For example,
            // wildcards plus ignore whitespace gives 0x04 | 0x80 = 0x84.
            FindOption = (UInt32)HwordFindOption.HWORD_FIND_OPTION_NONE;
            // IsChecked is a nullable bool; comparing with true treats null as unchecked.
            if (wildeCards.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_USE_WILDCARDS;
            if (matchCase.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_CASESENSITIVE;
            if (matchPrefix.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_MATCH_PREFIX;
            if (ignoreSpacing.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_IGORE_WHITESPACE;
            if (matchCharacterWidth.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_HALFFULLWIDTHFORM;
            if (wholeWordsOnly.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_WHOLEWORDONLY;
            if (matchSuffix.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_MATCH_SUFFIX;
            if (ignorePunctuationMark.IsChecked == true)
                FindOption |= (UInt32)HwordFindOption.HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK;

            if (checkHighlight.IsChecked == true)
                Highlight = true;
            else
                Highlight = false;

            // Runs only after both properties are filled.
            base.OnOK();
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Order matters. The controls must be found before UpdateControlData writes their
            // checks, and UpdateControlState must come last so a stored wildcard flag disables the
            // conflicting boxes.
            InitComponent();

            this.UpdateControlData();
            this.UpdateControlState();
        }

        private void InitComponent()
        {
            // Ids are looked up exactly as written in the layout, including IDC_Defualt and
            // IDC_WildeCards.
            defaultButton = Find("IDC_Defualt", true) as Button;
            if (defaultButton != null)
                defaultButton.Commanding += this.Defualt_Commanding;

            matchCase = Find("IDC_MatchCase", true) as ITalretecCheckable;
            // Checkable controls are cast to ITalretecCommanding to subscribe; every option box,
            // Highlight included, reruns UpdateControlState on click.
            if (matchCase != null)
                (matchCase as ITalretecCommanding).Commanding += FindOption_Commanding;

            matchPrefix = Find("IDC_MatchPrefix", true) as ITalretecCheckable;
            if (matchPrefix != null)
                (matchPrefix as ITalretecCommanding).Commanding += FindOption_Commanding;

            ignoreSpacing = Find("IDC_IgnoreSpacing", true) as ITalretecCheckable;
            if (ignoreSpacing != null)
                (ignoreSpacing as ITalretecCommanding).Commanding += FindOption_Commanding;

            matchCharacterWidth = Find("IDC_MatchCharacterWidth", true) as ITalretecCheckable;
            if (matchCharacterWidth != null)
                (matchCharacterWidth as ITalretecCommanding).Commanding += FindOption_Commanding;

            wholeWordsOnly = Find("IDC_WholeWordsOnly", true) as ITalretecCheckable;
            if (wholeWordsOnly != null)
                (wholeWordsOnly as ITalretecCommanding).Commanding += FindOption_Commanding;

            matchSuffix = Find("IDC_MatchSuffix", true) as ITalretecCheckable;
            if (matchSuffix != null)
                (matchSuffix as ITalretecCommanding).Commanding += FindOption_Commanding;

            wildeCards = Find("IDC_WildeCards", true) as ITalretecCheckable;
            if (wildeCards != null)
                (wildeCards as ITalretecCommanding).Commanding += FindOption_Commanding;

            ignorePunctuationMark = Find("IDC_IgnorePunctuationMark", true) as ITalretecCheckable;
            if (ignorePunctuationMark != null)
                (ignorePunctuationMark as ITalretecCommanding).Commanding += FindOption_Commanding;

            checkHighlight = Find("IDC_Highlight", true) as ITalretecCheckable;
            if (checkHighlight != null)
                (checkHighlight as ITalretecCommanding).Commanding += FindOption_Commanding;
        }

        private void UpdateControlData()
        {
            // Each box is checked when its bit is set: FindOption 0x84 checks Use wildcards (0x04)
            // and Ignore whitespace (0x80) and clears the other six.
            wildeCards.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_USE_WILDCARDS)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_USE_WILDCARDS);

            matchCase.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_CASESENSITIVE)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_CASESENSITIVE);

            matchPrefix.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_MATCH_PREFIX)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_MATCH_PREFIX);

            ignoreSpacing.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_IGORE_WHITESPACE)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_IGORE_WHITESPACE);

            matchCharacterWidth.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_HALFFULLWIDTHFORM)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_HALFFULLWIDTHFORM);

            wholeWordsOnly.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_WHOLEWORDONLY)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_WHOLEWORDONLY);

            matchSuffix.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_MATCH_SUFFIX)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_MATCH_SUFFIX);

            ignorePunctuationMark.IsChecked = ((this.FindOption & (Int32)HwordFindOption.HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK)
                == (Int32)HwordFindOption.HWORD_FIND_OPTION_IGORE_PUNCTUATIONMARK);

            checkHighlight.IsChecked = this.Highlight;
        }

        private void Defualt_Commanding(Object sender, EventArgs e)
        {
            DefaultFindOption();
        }

        private void DefaultFindOption()
        {
            // Defaults are no flags with highlighting on. Because wildcards ends up unchecked, the
            // refresh re-enables every option box.
            FindOption = (UInt32)HwordFindOption.HWORD_FIND_OPTION_NONE;
            Highlight = true;

            this.UpdateControlData();
            this.UpdateControlState();
        }

        private void FindOption_Commanding(Object sender, EventArgs e)
        {
            this.UpdateControlState();
        }

        private void UpdateControlState()
        {
            // Wildcard matching excludes the five listed options, which are unchecked and disabled
            // so OnOK cannot set their bits. Ignore whitespace and ignore punctuation stay
            // available.
            if(wildeCards.IsChecked.Value)
            {
                matchCase.IsChecked = false;
                wholeWordsOnly.IsChecked = false;
                matchPrefix.IsChecked = false;
                matchSuffix.IsChecked = false;
                matchCharacterWidth.IsChecked = false;
                
                (matchCase as ITalretecCommanding).IsEnabled = false;
                (wholeWordsOnly as ITalretecCommanding).IsEnabled = false;
                (matchPrefix as ITalretecCommanding).IsEnabled = false;
                (matchSuffix as ITalretecCommanding).IsEnabled = false;
                (matchCharacterWidth as ITalretecCommanding).IsEnabled = false;
            }
            else
            {
                (matchCase as ITalretecCommanding).IsEnabled = true;
                (wholeWordsOnly as ITalretecCommanding).IsEnabled = true;
                (matchPrefix as ITalretecCommanding).IsEnabled = true;
                (matchSuffix as ITalretecCommanding).IsEnabled = true;
                (matchCharacterWidth as ITalretecCommanding).IsEnabled = true;
            }
        }
    }
}
