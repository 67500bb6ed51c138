/*
 * Runs the ruby text dialog, where each entry pairs a base text with its guide text. On init, the
 * entries and the alignment, spacing, font and size are read from the dialog's parameter set and
 * kept twice: once as a working copy and once as an original for Reset. Then one row of two edits
 * is built for each entry, with at least ITEM_MINCOUNT rows. Edits, buttons and the scroll bar
 * change the working entries. After each change, UpdateControlState refreshes the rows and button
 * states, and DrawPreviewText writes the visible entries and current settings into the set and
 * hands a converted copy to the preview. OnOK writes every entry back before closing.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Foundation;
using Talretec.Controls;
using Talretec.Controls.Native;


namespace Hword.Dlg
{
    /// <summary>
    /// 添加拼音对话框类，继承自ParameterSetDlg
    /// </summary>
    internal sealed partial class RubyTextDlg : ParameterSetDlg
    {

        public enum SetId
        {
            Main
        }

        /// <summary>
        /// Members from ID_BASE_TEXT onward are item keys in the dialog's set and in each entry's
        /// set, so their order fixes the numbers the engine sees.
        /// </summary>
        public enum ItemId
        {
            IDC_Fit = 0,
            IDC_Spacing,
            IDC_FontName,
            IDC_Size,
            IDC_Bind,
            IDC_OneByOne,
            IDC_DeleteRubyText,
            IDC_ResetRubyText,
            IDC_Preview_RubyText,		/* 添加拼音预览控件 */		
            IDC_EditLinear,				/* 文本添加拼音编辑框 */
            IDC_Scroll,					/* 滚动条 */
            ID_BASE_TEXT,				/* 拼音前文字 */
            ID_GUIDE_TEXT,				/* 拼音后文字 */
            ID_FONT_NAME,				/* 拼音字体 */
            ID_FONT_SIZE,				/* 拼音字号 */
            ID_ALIGN,					/* 拼音对齐方式 */
            ID_SPACE,					/* 行间距 */
            ID_TEXT_ITEM,				/* 拼音简单属性结构 */
            ID_TEXT_ARRAY,				/* 所有拼音简单属性Array */
            ID_TEXT_COUNT				/* 拼音个数 */
        }

        private const int ITEM_MINCOUNT = 5;							/* 显示拼音编辑框最小个数 */
        private const int ITEM_MAXCOUNT = 30;							/* 显示拼音编辑框最大个数 */
        /// <summary>
        /// This limit is compared against the running total of all base text lengths, not against
        /// one entry. For example, entries of 20 and 10 characters reach 30 and disable Bind.
        /// </summary>
        private const int TEXT_MAX_LENGTH = 30;						    /* 文本字符串最大长度 */
        private const float POINT_RATIO = 72.0f;					    /* 磅值转换比率 */

        //添加拼音信息
        private struct RubyText
        {
            /// <summary>
            /// UpdateControlState reads both strings with Length, so they are expected to be
            /// non-null for every live entry.
            /// </summary>
            public string baseText;
            public string guideText;
        }	
        /// <summary>
        /// This array is always sized ITEM_MAXCOUNT when the set holds a text array, so Bind,
        /// OneByOne and Reset can rewrite slots past the current count. Only the first
        /// mRubyTextInfoCount entries are live.
        /// </summary>
        private RubyText[] mRubyTextInfo;								/* 拼音信息 */
        private int mRubyTextInfoCount;									/* 拼音数组个数 */
        /// <summary>
        /// UpdateControlState fills this with the edit shown in each live row. The TextChanged
        /// handlers search it to learn which entry an edit belongs to.
        /// </summary>
        private Edit[] mEditTexts;							            /* 解析出的所有文本框 */
        private Edit[] mEditRubyTexts;								    /* 解析出的所有拼音框 */	
        /// <summary>
        /// Holds the larger of the entry count and ITEM_MINCOUNT. Rows past the live count stay
        /// disabled and empty.
        /// </summary>
        private int mItemCount;                                         /* 显示的文本框的个数 */
        /// <summary>
        /// First entry passed to the preview. It is set from the scroll offset and added to each
        /// preview index.
        /// </summary>
        private int mScrollIndex;                                       /* 滚动条位置 */

        /// <summary>
        /// These fields are a snapshot taken in InitRubyInfo and are read only by Reset and by the
        /// initial control values.
        /// </summary>
        private RubyText[] mOriRubyTextInfo;                            /* 原始拼音信息 */
        private int mOriRubyTextInfoCount;                              /* 原始拼音数组个数 */
        private int mOriAlign;											/* 原始拼音对齐方式 */
        private float mOriSpacing;										/* 原始拼音行间距 */
        private string mOriFontName;								    /* 原始拼音字体 */
        private float mOriFontSize;										/* 原始拼音字号 */


        /// <summary>
        /// DrawPreviewText calls this to turn the dialog's set into the set the preview draws. The
        /// result is handed to the preview, which disposes it on the next assignment or on Dispose.
        /// A handler must be attached before any preview draw, since the event is invoked without a
        /// null check.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        public RubyTextDlg(Talretec.Controls.Engine engine) : base(engine, "hword_ruby_text_dlg.xml") { }

        protected override void OnInitDialog()
        {
            // InitRubyInfo must run first, because InitComponent reads the entry count and the
            // original values. UpdateControlState must run last, because it needs the rows built
            // and the edit arrays allocated.
            base.OnInitDialog();

            InitRubyInfo();	// 初始化拼音信息

            // 初始化对话框
            InitComponent();

            // 初始化对话框控件状态
            UpdateControlState();
        }

        // 初始化拼音信息
        private void InitRubyInfo()
        {
            // Entries are read only when the set holds a text array. Alignment, spacing, font and
            // size are each read only if present; otherwise the fields keep their defaults of 0 or
            // null.
            if (Set.ItemExist((int)ItemId.ID_TEXT_ARRAY))
            {
                TalretecParameterArray paraArray = Set.GetItemArray((int)ItemId.ID_TEXT_ARRAY);
                mRubyTextInfoCount = paraArray.GetCount();
                // Entries past ITEM_MAXCOUNT are dropped. For example, an array of 35 entries
                // gives a count of 30, and OnOK later writes back only those 30.
                if (mRubyTextInfoCount > ITEM_MAXCOUNT)
                {								// 设置最大个数为30个
                    mRubyTextInfoCount = ITEM_MAXCOUNT;
                }
                mOriRubyTextInfoCount = mRubyTextInfoCount;
                mOriRubyTextInfo = new RubyText[mOriRubyTextInfoCount];
                mRubyTextInfo = new RubyText[ITEM_MAXCOUNT];
                for (int i = 0; i < mRubyTextInfoCount; i++)
                {
                    // Each entry set is disposed as soon as its two strings have been copied into
                    // both arrays.
                    TalretecParameterSet paraSet = paraArray.GetItemSet(i);
                    int baseText = (int)ItemId.ID_BASE_TEXT;
                    int guideText = (int)ItemId.ID_GUIDE_TEXT;
                    mOriRubyTextInfo[i].baseText = paraSet.GetString(baseText);
                    mOriRubyTextInfo[i].guideText = paraSet.GetString(guideText);

                    mRubyTextInfo[i].baseText = paraSet.GetString(baseText);
                    mRubyTextInfo[i].guideText = paraSet.GetString(guideText);
                    paraSet.Dispose();
                    paraSet = null;

                }

                mEditTexts = new Edit[mRubyTextInfoCount];
                mEditRubyTexts = new Edit[mRubyTextInfoCount];
                // The count stored in the set is overwritten with the capped value.
                Set.SetInt((int)ItemId.ID_TEXT_COUNT,
                           5,
                           mRubyTextInfoCount);
                paraArray.Dispose();
                paraArray = null;
            }
            if (Set.ItemExist((int)ItemId.ID_ALIGN))
            {
                mOriAlign = Set.GetInt((int)ItemId.ID_ALIGN);	// 对齐方式
            }
            if (Set.ItemExist((int)ItemId.ID_SPACE))
            {
                mOriSpacing = Set.GetFloat((int)ItemId.ID_SPACE);			// 行间距
            }
            if (Set.ItemExist((int)ItemId.ID_FONT_NAME))
            {
                mOriFontName = Set.GetString((int)ItemId.ID_FONT_NAME);	// 字体
            }
            if (Set.ItemExist((int)ItemId.ID_FONT_SIZE))
            {
                mOriFontSize = Set.GetFloat((int)ItemId.ID_FONT_SIZE);		// 字号
            }
        }

        // 创建子项view
        private Linear CreateItem(int index)
        {
            // create Linear class
            Linear item = Linear.Create(HwordApp.ControlEngine);
            item.Width = -2;
            item.Vert = false;

            // create Edit class
            Edit s1 = Edit.Create(HwordApp.ControlEngine);
            // Ids are IDC_Text<n> and IDC_RubyText<n>, with n starting at 1. Every later Find of a
            // row uses these names, so changing the scheme here means changing those lookups too.
            s1.Id = "IDC_Text" + index; 
            s1.Width = -2;
            item.Add(s1);

            // create Edit class
            Edit e2 = Edit.Create(HwordApp.ControlEngine);
            e2.Id = "IDC_RubyText" + index;
            e2.Width = -2;
            item.Add(e2);

            return item;
        }

        /// <summary>
        /// Builds a row of edits for each entry (at least ITEM_MINCOUNT rows), lists the frame's
        /// fonts, shows the original alignment, spacing, font and size, and hooks the handlers.
        /// </summary>
        private void InitComponent()
        {
            // For example, 3 entries give 5 rows and 8 entries give 8 rows.
            mItemCount = mRubyTextInfoCount > ITEM_MINCOUNT ? mRubyTextInfoCount : ITEM_MINCOUNT;
            Linear editLinear = Find("IDC_EditLinear", true) as Linear;
            for (int i = 0; i < mItemCount; i++)
            {
                if (editLinear != null)
                {
                    // The row is added before the lookups below, which then find its two edits by
                    // id.
                    editLinear.Add(CreateItem(i + 1));
                }
                Edit textEdit = Find("IDC_Text" + (i + 1), true) as Edit;
                if (textEdit != null)
                {
                    // Only base-text edits get the KeyDown filter; guide-text edits accept any
                    // key.
                    textEdit.TextChanged += OnEditText_TextChanged;
                    textEdit.KeyDown += OnEditText_KeyDown;
                }
                Edit rubyText = Find("IDC_RubyText" + (i + 1), true) as Edit;
                if (rubyText != null)
                {
                    rubyText.TextChanged += OnEditRubyText_TextChanged;
                }
            }

            Combo fit = Find("IDC_Fit", true) as Combo;
            if (fit != null)
            {
                // The stored alignment value is used directly as the combo index.
                fit.SelectedIndex = mOriAlign;
                fit.Commanding += OnChangeRuby_Commanding;
            }
            Spin spacing = Find("IDC_Spacing", true) as Spin;
            if (spacing != null)
            {
                spacing.Value = mOriSpacing;
                spacing.Commanding += OnChangeRuby_Commanding;
            }
            Combo fontName = Find("IDC_FontName", true) as Combo;
            if (fontName != null)
            {
                foreach (string name in HwordFrameManager.Instance.ActiveFrame.GetFontList())
                {
                    fontName.Add(new Data(name));
                }
                // The font whose caption equals the original font name is selected. With no match,
                // the selection is left untouched.
                for (int i = 0; i < fontName.Count; i++)
                {
                    if (fontName.GetItemAt(i).Caption == mOriFontName)
                    {
                        fontName.SelectedIndex = i;
                        break;
                    }
                }
                fontName.Commanding += OnChangeRuby_Commanding;
            }
            Spin fontSize = Find("IDC_Size", true) as Spin;
            if (fontSize != null)
            {
                fontSize.Value = mOriFontSize;
                fontSize.Commanding += OnChangeRuby_Commanding;
            }

            HookButton("IDC_Bind", OnClickBind_Commanding);
            HookButton("IDC_OneByOne", OnClickOneByOne_Commanding);
            HookButton("IDC_DeleteRubyText", OnClickDeleteRubyText_Commanding);
            HookButton("IDC_ResetRubyText", OnClickReset_Commanding);

            Scroll scroll = Find("IDC_Scroll", true) as Scroll;
            if (scroll != null)
            {
                scroll.ScrollChanged += OnScroll_ScrollChanged;
            }
        }

        /// <summary>
        /// A button that is not found is skipped, so its handler is simply not attached.
        /// </summary>
        private void HookButton(string id, EventHandler handler)
        {
            Talretec.Controls.Widgets.Button button = Find(id, true) as Talretec.Controls.Widgets.Button;
            if (button != null)
            {
                button.Commanding += handler;
            }
        }

        // 更新对话框控件状态
        private void UpdateControlState()
        {
            // Row i (counting from 0) maps to entry i. Live rows are enabled, take the entry's
            // text and record their edit in mEditTexts; the remaining rows are disabled and
            // cleared.
            for (int i = 0; i < mItemCount; i++)
            {
                Edit editTexts = Find("IDC_Text" + (i + 1), true) as Edit;
                if (editTexts != null)
                {
                    if (i < mRubyTextInfoCount)
                    {
                        editTexts.IsEnabled = true;
                        editTexts.Text = mRubyTextInfo[i].baseText;
                        mEditTexts[i] = editTexts;
                    }
                    else
                    {
                        editTexts.IsEnabled = false;
                        editTexts.Text = "";
                    }
                }
            }
            for (int i = 0; i < mItemCount; i++)
            {
                Edit editRubyTexts = Find("IDC_RubyText" + (i + 1), true) as Edit;
                if (editRubyTexts != null)
                {
                    if (i < mRubyTextInfoCount)
                    {
                        editRubyTexts.IsEnabled = true;
                        editRubyTexts.Text = mRubyTextInfo[i].guideText;
                        mEditRubyTexts[i] = editRubyTexts;
                    }
                    else
                    {
                        editRubyTexts.IsEnabled = false;
                        editRubyTexts.Text = "";
                    }
                }
            }
            // The buttons start with Bind on and OneByOne and Delete off. The loop and the checks
            // after it then change these states as the entries require.
            Talretec.Controls.Widgets.Button bindBtn = Find("IDC_Bind", true) as Talretec.Controls.Widgets.Button;
            bindBtn.IsEnabled = true;
            Talretec.Controls.Widgets.Button oneByOneBtn = Find("IDC_OneByOne", true) as Talretec.Controls.Widgets.Button;
            oneByOneBtn.IsEnabled = false;
            Talretec.Controls.Widgets.Button deleteRubyTextBtn = Find("IDC_DeleteRubyText", true) as Talretec.Controls.Widgets.Button;
            deleteRubyTextBtn.IsEnabled = false;
            // 判断状态
            int wordCount = 0;
            // OneByOne needs some base text longer than one character, and Delete needs some
            // non-empty guide text. For example, entries ab and c with no guide text turn OneByOne
            // on, keep Delete off, and leave Bind on, since the total length of 3 is under 30.
            for (int i = 0; i < mRubyTextInfoCount; i++)
            {
                if (mRubyTextInfo[i].baseText.Length > 1)
                {
                    oneByOneBtn.IsEnabled = true;
                }
                if (mRubyTextInfo[i].guideText.Length > 0)
                {
                    deleteRubyTextBtn.IsEnabled = true;
                }
                wordCount += mRubyTextInfo[i].baseText.Length;
                if (wordCount >= TEXT_MAX_LENGTH)
                {	// 字数30禁止绑定
                    bindBtn.IsEnabled = false;
                }
            }
            // These checks come after the loop, so they override whatever it set.
            if (mRubyTextInfoCount == ITEM_MAXCOUNT)
            {	// 拼音行数30禁止按字注音
                oneByOneBtn.IsEnabled = false;
            }
            if (mRubyTextInfoCount == 1)
            {	// 只有一行文本禁止绑定
                bindBtn.IsEnabled = false;
            }
        }

        /**
		 * 绘制拼音预览效果。
		 */
        private void DrawPreviewText()
        {
            // At most ITEM_MINCOUNT entries are previewed, starting at mScrollIndex. For example,
            // with 8 entries and mScrollIndex 2, the preview gets entries 2 to 6.
            int count = mRubyTextInfoCount > ITEM_MINCOUNT ? ITEM_MINCOUNT : mRubyTextInfoCount;
            TalretecParameterArray rubyArray = new TalretecParameterArray(count);
            int baseText = (int)ItemId.ID_BASE_TEXT;
            int guideText = (int)ItemId.ID_GUIDE_TEXT;
            for (int i = 0; i < count; i++)
            {
                TalretecParameterSet paraSet = new TalretecParameterSet((int)ItemId.ID_TEXT_ITEM);
                paraSet.SetString(baseText, mRubyTextInfo[i + mScrollIndex].baseText);
                paraSet.SetString(guideText, mRubyTextInfo[i + mScrollIndex].guideText);
                rubyArray.SetItemSet(i, paraSet);
                paraSet.Dispose();
                paraSet = null;
            }
            // This replaces the set's text array and count with the preview window only. OnOK
            // rewrites the full list before closing.
            Set.SetInt((int)ItemId.ID_TEXT_COUNT, 5, count);
            Set.SetItemArray((int)(ItemId.ID_TEXT_ARRAY), rubyArray);
            rubyArray.Dispose();
            rubyArray = null;

            // 修改预览属性
            Combo fit = Find("IDC_Fit", true) as Combo;
            // The current control values, not the originals, go into the set, so the preview shows
            // changes that are not yet confirmed.
            int selectFit = fit.SelectedIndex;
            Set.SetInt((int)ItemId.ID_ALIGN, 5, selectFit);

            Spin spacing = Find("IDC_Spacing", true) as Spin;
            float soacingValue = (float)spacing.Value;
            Set.SetFloat((int)ItemId.ID_SPACE, 10, soacingValue);

            Combo fontName = Find("IDC_FontName", true) as Combo;
            // The caption of the selected font item is stored as the font name.
            ITalretecData item = fontName.GetItemAt(fontName.SelectedIndex);
            string strFontName = item.Caption;
            Set.SetString((int)ItemId.ID_FONT_NAME, strFontName);

            Spin fontSize = Find("IDC_Size", true) as Spin;
            float sizeValue = (float)fontSize.Value;
            Set.SetFloat((int)ItemId.ID_FONT_SIZE, 10, sizeValue);

            // 重绘预览框
            RubyTextPreview preview = Find("IDC_Preview_RubyText", true) as RubyTextPreview;
            if (preview != null)
            {
                // Assigning to preview.Set disposes the set from the previous draw.
                preview.Set = ToEngineSet(Set);
                preview.InvalidateVisual();	// 重绘
            }
        }

        private void OnEditText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The entry index is found by comparing the sender with the edits that
            // UpdateControlState recorded in mEditTexts.
            Edit edit = sender as Edit;
            int i;
            for (i = 0; i < mRubyTextInfoCount; i++)
            {
                if (mEditTexts[i] == edit)
                {
                    break;
                }
            }
            mRubyTextInfo[i].baseText = edit.Text;

            // 若编辑框内容为空，停用确定按钮
            Talretec.Controls.Widgets.DialogButton okBtn = Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;
            // The OK state follows every base-text entry, not only the edit just changed.
            bool hasEmptyText = false;
            for (int j = 0; j < mRubyTextInfoCount; j++)
            {
                if (mRubyTextInfo[j].baseText.Length == 0)
                {
                    hasEmptyText = true;
                }
            }
            if (hasEmptyText)
            {
                okBtn.IsEnabled = false;
            }
            else
            {
                okBtn.IsEnabled = true;
            }
            // Buttons and the preview are refreshed after every keystroke, so they always follow
            // the edited text.
            UpdateControlState();
            DrawPreviewText();
        }
        private void OnEditText_KeyDown(object sender, KeyEventArgs e)
        {
            // Selected keys are swallowed: OemQuestion or D1 with Shift, OemPeriod, OemPipe or
            // OemComma without Shift, OemSemicolon in any case, and D0 or D9 with Shift. Every
            // other key passes through.
            bool isHandled = false;
            Key key = e.GetRealKey();
            // Bit 0 of KeyStates is the Down flag, so holding either Shift key makes isShift true.
            bool isShift = (((byte)Keyboard.GetKeyStates(Key.LeftShift) & 0x01) +
                  ((byte)Keyboard.GetKeyStates(Key.RightShift) & 0x01)) > 0;
            if ((key == Key.OemQuestion || key == Key.D1) && isShift)
            {
                isHandled = true;
            }
            else if ((key == Key.OemPeriod
                     || key == Key.OemPipe
                     || key == Key.OemComma) && !isShift)
            {
                isHandled = true;
            }
            else if (key == Key.OemSemicolon)
            {
                isHandled = true;
            }
            else if ((key == Key.D0 || key == Key.D9) && isShift)
            {
                isHandled = true;
            }
            e.Handled = isHandled;
        }
        private void OnEditRubyText_TextChanged(object sender, TextChangedEventArgs e)
        {
            Edit edit = sender as Edit;
            int i;
            // This is the same lookup as for base text, but it searches mEditRubyTexts.
            for (i = 0; i < mRubyTextInfoCount; i++)
            {
                if (mEditRubyTexts[i] == edit)
                {
                    break;
                }
            }
            mRubyTextInfo[i].guideText = edit.Text;
            UpdateControlState();
            DrawPreviewText();
        }

        /**
		 * 单击IDC_Bind（绑定）按钮。
		 */
        private void OnClickBind_Commanding(object sender, EventArgs e)
        {
            // Merges all entries into the first one by concatenating the base texts and the guide
            // texts in order. For example, ab/x and c/y become abc/xy. The count drops to 1, and
            // later slots keep their old strings but lie past the count.
            string baseText = "", strGuideText = "";
            for (int i = 0; i < mRubyTextInfoCount; i++)
            {
                baseText += mRubyTextInfo[i].baseText;
                strGuideText += mRubyTextInfo[i].guideText;
            }
            mRubyTextInfo[0].baseText = baseText;
            mRubyTextInfo[0].guideText = strGuideText;
            mRubyTextInfoCount = 1;
            UpdateControlState();
            DrawPreviewText();
        }

        /**
		 * 单击IDC_OneByOne（按字注音）按钮。
		 */
        private void OnClickOneByOne_Commanding(object sender, EventArgs e)
        {
            // Every entry is split into single characters, and each entry's guide text stays on
            // its first character. One slot is kept for each later entry, so when the slots run
            // out the last piece of an entry holds its remaining characters.
            RubyText[] oriInfo = new RubyText[mRubyTextInfoCount];
            Array.Copy(mRubyTextInfo, oriInfo, mRubyTextInfoCount);
            int baseTextCount = 0;
            for (int j = 0; j < oriInfo.Length; j++)
            {
                string baseText = oriInfo[j].baseText;
                // The pieces for an entry are capped by the slots left, minus one slot reserved
                // for each later entry, and at least one piece is kept. For example, entries ab
                // and cde give 2 and then 3 pieces. With 29 slots used and a last entry xyz, the
                // cap is 30 - 29 - 0 = 1, so that slot holds xyz whole. An empty base text still
                // yields one empty entry.
                int pieces = Math.Max(1, Math.Min(baseText.Length, ITEM_MAXCOUNT - baseTextCount - (oriInfo.Length - j - 1)));
                for (int i = 0; i < pieces; i++)
                {
                    // Each new entry holds one character, except a last piece that takes the rest.
                    mRubyTextInfo[baseTextCount].baseText = i < pieces - 1 ? baseText.Substring(i, 1) : baseText.Substring(i);
                    // The other pieces are cleared, as they may hold stale data from earlier entries.
                    mRubyTextInfo[baseTextCount].guideText = i == 0 ? oriInfo[j].guideText : "";
                    baseTextCount++;
                }
            }
            mRubyTextInfoCount = baseTextCount;
            // Fresh edit arrays are sized to the new count, and UpdateControlState fills them from
            // the rows.
            mEditTexts = new Edit[mRubyTextInfoCount];
            mEditRubyTexts = new Edit[mRubyTextInfoCount];
            UpdateControlState();
            DrawPreviewText();
        }

        /**
		 * 单击IDC_DeleteRubyText（删除拼音）按钮。
		 */
        private void OnClickDeleteRubyText_Commanding(object sender, EventArgs e)
        {
            // Only guide texts are cleared; the base texts and the count stay as they are.
            for (int i = 0; i < mRubyTextInfoCount; i++)
            {
                mRubyTextInfo[i].guideText = "";
            }
            UpdateControlState();
            DrawPreviewText();
        }

        /**
		 * 单击IDC_ResetRubyText(重置）按钮。
		 */
        private void OnClickReset_Commanding(object sender, EventArgs e)
        {
            // 拼音对齐方式
            Combo fit = Find("IDC_Fit", true) as Combo;
            // Controls are restored before the entries, so the DrawPreviewText call at the end
            // reads the restored control values.
            if (fit != null)
            {
                fit.SelectedIndex = mOriAlign;
            }

            // 拼音行间距
            Talretec.Controls.Widgets.Spin spacing = Find("IDC_Spacing", true) as Talretec.Controls.Widgets.Spin;
            if (spacing != null)
            {
                spacing.Value = mOriSpacing;
            }

            // 拼音字体
            Combo fontName = Find("IDC_FontName", true) as Combo;
            if (fontName != null)
            {
                int index = fontName.GetItemIndex(mOriFontName);
                // A font name that is not in the list falls back to the first font.
                index = index == -1 ? 0 : index;
                fontName.SelectedIndex = index;
            }

            // 拼音字号
            Talretec.Controls.Widgets.Spin fontSize = Find("IDC_Size", true) as Talretec.Controls.Widgets.Spin;
            if (fontSize != null)
            {
                fontSize.Value = mOriFontSize;
            }

            // 拼音信息
            for (int i = 0; i < mRubyTextInfo.Length; i++)
            {
                // All ITEM_MAXCOUNT slots are rewritten: originals in front and empty strings
                // after, so no entry left by Bind or OneByOne remains past the original count.
                if (i < mOriRubyTextInfoCount)
                {
                    mRubyTextInfo[i].baseText = mOriRubyTextInfo[i].baseText;
                    mRubyTextInfo[i].guideText = mOriRubyTextInfo[i].guideText;
                }
                else
                {
                    mRubyTextInfo[i].baseText = "";
                    mRubyTextInfo[i].guideText = "";
                }
            }
            mRubyTextInfoCount = mOriRubyTextInfoCount;
            // Resize keeps the edits already recorded, and UpdateControlState then refreshes every
            // live row.
            Array.Resize(ref mEditTexts, mRubyTextInfoCount);
            Array.Resize(ref mEditRubyTexts, mRubyTextInfoCount);
            UpdateControlState();
            DrawPreviewText();
        }

        /**
		* 单击 预览界面 对齐方式、间距、字体、字号、时响应。
		*/
        private void OnChangeRuby_Commanding(object sender, EventArgs e)
        {
            DrawPreviewText();
        }

        /**
		 * IDC_Scroll 滚动
		 */
        private void OnScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only steps of exactly 16 or -16 at a nonzero offset are handled; other changes leave
            // mScrollIndex and the preview as they were. The offset is moved 31 from where it
            // stood before the step, and the index is the new offset divided by 31. For example,
            // after a +16 step to offset 16, the new offset is 16 - 16 + 31 = 31 and mScrollIndex
            // becomes 1.
            ScrollImpl scrollView = sender as ScrollImpl;
            double yPos_last = scrollView.VerticalOffset;
            if (yPos_last != 0d)
            {
                if (e.VerticalChange == 16 || e.VerticalChange == -16)
                {
                    double val = e.VerticalChange;
                    double afterOff = 0d;
                    int scrollMovement = 31;
                    if (val > 0)
                    {
                        afterOff = yPos_last - val + scrollMovement;
                        scrollView.ScrollToVerticalOffset(afterOff);
                    }
                    else if (val < 0)
                    {
                        afterOff = yPos_last - val - scrollMovement;
                        scrollView.ScrollToVerticalOffset(afterOff);
                    }
                    else
                    {
                        afterOff = yPos_last;
                    }
                    mScrollIndex = (int)(afterOff / scrollMovement);
                    DrawPreviewText();
                }
            }
        }


        // 点击“确定”
        protected override void OnOK()
        {
            // Writes every live entry, not only the previewed window, and the full count into the
            // set, replacing what DrawPreviewText stored. base.OnOK runs last, once the set holds
            // the final list.
            int baseText = (int)ItemId.ID_BASE_TEXT;
            int guideText = (int)ItemId.ID_GUIDE_TEXT;
            TalretecParameterArray rubyArray = new TalretecParameterArray(mRubyTextInfoCount);
            for (int i = 0; i < mRubyTextInfoCount; i++)
            {
                TalretecParameterSet paraSet = new TalretecParameterSet((int)ItemId.ID_TEXT_ITEM);
                paraSet.SetString(baseText, mRubyTextInfo[i].baseText);
                paraSet.SetString(guideText, mRubyTextInfo[i].guideText);
                rubyArray.SetItemSet(i, paraSet);
                paraSet.Dispose();
                paraSet = null;
            }
            Set.SetItemArray((int)(ItemId.ID_TEXT_ARRAY), rubyArray);
            rubyArray.Dispose();
            rubyArray = null;
            Set.SetInt((int)ItemId.ID_TEXT_COUNT, 5, mRubyTextInfoCount);
            base.OnOK();
        }
    }
}
