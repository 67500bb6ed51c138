/*
 * Builds a Japanese business-letter greeting from three parts chosen in a dialog: a seasonal
 * phrase for a month, a greeting and a phrase of thanks. Each part has a list of stock phrases and
 * an edit box, and choosing a list item copies its caption into the edit box, where the user can
 * change it. The month combo picks which of twelve phrase arrays fills the month list, and it
 * starts on the current month. On OK the three edit texts are saved as application properties so
 * the next opening preselects them. Their concatenation is written to the Main slot of the
 * parameter set.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Dlg
{
    internal sealed class JapaneseGreetingsDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            None = -1,
            ID_GreetingText = 0, // 필요없어서 사용 안함.
        }

        /// <summary>
        /// Slot numbers in the dialog's parameter set; OnOK writes the joined greeting to Main, the
        /// only slot this class uses.
        /// </summary>
        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// The combo holds the month numbers "1" to "12", and its selected index, 0 to 11, indexes
        /// monthGreetings directly.
        /// </summary>
        Combo monthGreetingCombo;
        Edit monthGreetingEdit;
        List monthGreetingList;

        Edit greetingEdit;
        List greetingList;

        Edit appreciationEdit;
        List appreciationList;


        /// <summary>
        /// This is always the first entry of the month list; OnOK treats list index 0 as "no
        /// seasonal phrase" and leaves the month text out.
        /// </summary>
        String noneGreetings = "（なし）";
        /// <summary>
        /// Twelve phrase arrays, one per month with January at index 0, filled by
        /// InitMonthGreetings; every slot is null until then.
        /// </summary>
        String[][] monthGreetings = new String[12][];
        /// <summary>
        /// Stock phrases for the second part, added to greetingList in this order.
        /// </summary>
        String[] greetings = new String[]
        {
            "貴社ますますご盛栄のこととお慶び申し上げます。",
            "貴社ますますご清祥のこととお慶び申し上げます。",
            "貴社いよいよご清栄のこととお慶び申し上げます。",
            "貴社いよいよご清祥のこととお慶び申し上げます。",
            "貴社ますますご繁栄のこととお慶び申し上げます。",
            "貴社いよいよご隆盛のこととお慶び申し上げます。",
            "貴社ますます御隆昌にてお慶び申し上げます。",
            "貴店ますますご発展のこととお慶び申し上げます。",
            "貴行ますますご清栄のこととお慶び申し上げます。",
            "ますます御健勝のこととお慶び申し上げます。",
            "時下ますますご清祥の段、お慶び申し上げます。",
        };
        /// <summary>
        /// Stock phrases for the third part, added to appreciationList in this order.
        /// </summary>
        String[] appreciations = new String[]
        {
            "平素は格別のご高配を賜り、厚く御礼申し上げます。",
            "日頃は大変お世話になっております。",
            "平素は格別のお引き立てをいただき、厚く御礼申し上げます。",
            "平素は格別のお引き立てを賜り、ありがたく厚く御礼申し上げます。",
            "平素は当店を御利用いただき御厚情のほど、心より御礼申し上げます。",
            "毎々格別のご愛顧を賜り、厚く御礼申し上げます。",
            "平素はひとかたならぬ御愛顧を賜り、厚く御礼申し上げます。",
            "平素はひとかたならぬ御愛顧を賜り、ありがとうございます。",
            "平素は格別のご厚誼にあずかり、厚く御礼申し上げます。",
            "日頃は格別のお引き立てをいただき、ありがたく御礼申し上げます。",
            "毎度格別のお引き立てを賜り、厚く御礼申し上げます。",
        };

        public JapaneseGreetingsDlg(Engine engine)
            : base(engine, @"hword_japanese_greetings_dlg.xml")
        {
        }

        /// <summary>
        /// InitMonthGreetings must run before InitComponent, because InitComponent fills the month
        /// list from monthGreetings. An unfilled slot is null, so the foreach in
        /// ChangeMonthGreetings would throw a NullReferenceException.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitMonthGreetings();

            InitComponent();
        }

        void InitMonthGreetings()
        {
            // Index 0 is January. Each array is listed after the none entry, so phrase k of a
            // month shows at list index k + 1.
            this.monthGreetings[0] = new String[] 
            {
                "新春の候、",
                "初春の候、",
                "頌春の候、",
                "厳寒の候、",
                "厳冬の候、",
                "中冬の候、",
                "寒冷の候、",
                "麗春の候、",
                "大寒のみぎり、",
                "酷寒のみぎり、",
                "寒さ厳しき季節、",
            };

            this.monthGreetings[1] = new String[] 
            {
                "余寒の候、",
                "春寒の候、",
                "晩冬の候、",
                "向春の候、",
                "解氷の候、",
                "梅花の候、",
                "余寒なお厳しき折、",
            };

            this.monthGreetings[2] = new String[] 
            {
                "早春の候、",
                "春寒の候、",
                "孟春の候、",
                "春雨降りやまぬ候、",
                "浅春のみぎり、",
                "春寒しだいに緩むころ、",
                "冬の名残のまだ去りやらぬ時候、",
                "春光天地に満ちて快い時候、",
                "春分の季節、",
                "春色のなごやかな季節、",
            };

            this.monthGreetings[3] = new String[] 
    {
                "陽春の候、",
                "春暖の候、",
                "軽暖の候、",
                "麗春の候、",
                "春暖快適の候、",
                "桜花爛漫の候、",
                "花信相次ぐ候、",
                "春眠暁を覚えずの候、",
                "仲春四月、",
                "春たけなわの今日この頃、",
            };

            this.monthGreetings[4] = new String[] 
    {
                "新緑の候、",
                "薫風の候、",
                "初夏の候、",
                "立夏の候、",
                "暮春の候、",
                "老春の候、",
                "晩春の候、",
                "軽暑の候、",
                "惜春のみぎり、",
                "若葉の鮮やかな季節、",
            };

            this.monthGreetings[5] = new String[] 
    {
                "梅雨の候、",
                "初夏の候、",
                "短夜の候、",
                "五月雨の候、",
                "長雨の候、",
                "薄暑の候、",
                "向夏の候、",
                "麦秋の候、",
                "向暑のみぎり、",
                "若鮎おどる季節、",
            };

            this.monthGreetings[6] = new String[] 
    {
                "猛暑の候、",
                "酷暑の候、",
                "炎暑の候、",
                "盛夏の候、",
                "大暑の候、",
                "灼熱の候、",
                "炎熱のみぎり、",
                "甚暑のみぎり、",
                "三伏のみぎり、",
                "暑さ厳しき折から、",
            };

            this.monthGreetings[7] = new String[] 
    {
                "残暑の候、",
                "残炎の候、",
                "残夏の候、",
                "暮夏の候、",
                "季夏の候、",
                "新涼の候、",
                "秋暑厳しき候、",
                "晩夏のみぎり、",
                "処暑のみぎり、",
                "残暑厳しき折から、",
            };

            this.monthGreetings[8] = new String[] 
    {
                "初秋の候、",
                "仲秋の候、",
                "錦秋の候、",
                "寒露の候、",
                "黄葉の候、",
                "秋雨の候、",
                "金風の候、",
                "秋晴れの候、",
                "菊薫る候、",
                "秋たけなわの候、",
                "紅葉の季節、",
                "秋冷の心地よい季節、",
            };

            this.monthGreetings[9] = new String[] 
    {
                "秋冷の候、",
                "仲秋の候、",
                "錦秋の候、",
                "寒露の候、",
                "黄葉の候、",
                "秋雨の候、",
                "金風の候、",
                "秋晴れの候、",
                "菊薫る候、",
                "秋たけなわの候、",
                "紅葉の季節、",
                "秋冷の心地よい季節、",
            };

            this.monthGreetings[10] = new String[] 
    {
                "晩秋の候、",
                "暮秋の候、",
                "向寒の候、",
                "深冷の候、",
                "菊花の候、",
                "紅葉の候、",
                "初霜の候、",
                "氷雨の候、",
                "枯れ葉舞う季節、",
            };

            this.monthGreetings[11] = new String[] 
    {
                "寒冷の候、",
                "師走の候、",
                "初冬の候、",
                "寒気の候、",
                "霜気の候、",
                "霜寒の候、",
                "季冬の候、",
                "歳晩の候、",
                "歳末ご多忙の折、",
                "心せわしい年の暮れ、",
            };
        }

        /// <summary>
        /// Finds the controls by their layout ids, fills each list, wires its handler and restores
        /// the phrase remembered from the last OK. It then calls the list handler once directly so
        /// the edit box shows the initial selection. Each block is skipped when its list is not
        /// found.
        /// </summary>
        void InitComponent()
        {
            monthGreetingCombo = Find("IDC_COMBO_MonthGreeting", true) as Combo;
            if (monthGreetingCombo != null)
            {
                for (int i = 1; i <= 12; ++i)
                {
                    monthGreetingCombo.Add(new Data(i.ToString()));
                }

                // DateTime.Month runs from 1 to 12, so in March (3) the combo selects index 2, the
                // entry "3", and the month list shows monthGreetings[2].
                DateTime dt = DateTime.Now;
                monthGreetingCombo.SelectedIndex = dt.Month - 1;
                monthGreetingCombo.Commanding += MonthGreetingCombo_Commanding;
            }
            monthGreetingEdit = Find("IDC_EDIT_MonthGreeting", true) as Edit;
            monthGreetingList = Find("IDC_LIST_MonthGreeting", true) as List;
            if (monthGreetingList != null)
            {
                monthGreetingList.Commanding += MonthGreetingList_Commanding;

                // ChangeMonthGreetings reads monthGreetingCombo.SelectedIndex, so the combo must
                // already be found and filled above.
                ChangeMonthGreetings(); // 월에 따른 Greeting리스트 추가.
                String prevMonthGreeting = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_MonthGreeting);
                // GetFirstItemIndex gives -1 when the saved text is not in the list, and the
                // selection then falls back to index 0, the none entry.
                int findIndex = monthGreetingList.GetFirstItemIndex(prevMonthGreeting);
                monthGreetingList.SelectedIndex = (findIndex != -1) ? findIndex : 0;

                if (findIndex == -1 && prevMonthGreeting.Length > 0)
                {
                    monthGreetingList.Add(new Data(prevMonthGreeting));
                }

                MonthGreetingList_Commanding(null, null);
            }

            greetingEdit = Find("IDC_EDIT_Greeting", true) as Edit;
            greetingList = Find("IDC_LIST_Greeting", true) as List;
            if (greetingList != null)
            {
                foreach (string name in greetings)
                {
                    greetingList.Add(new Data(name));
                }
                greetingList.Commanding += GreetingList_Commanding;

                String prevGreeting = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_Greeting);
                int findIndex = greetingList.GetFirstItemIndex(prevGreeting);
                // Empty remembered text falls back to the first built-in phrase.
                greetingList.SelectedIndex = (findIndex != -1) ? findIndex : 0;

                // A remembered phrase the user typed is not a stock entry, so it is appended as a
                // new item and selected. An empty one is not added, which leaves the first phrase
                // selected.
                if (findIndex == -1 && prevGreeting.Length > 0)
                {
                    greetingList.Add(new Data(prevGreeting));
                    greetingList.SelectedIndex = greetingList.GetFirstItemIndex(prevGreeting);
                }

                // This direct call with null arguments only copies the chosen caption into the
                // edit box; the handler reads neither argument.
                GreetingList_Commanding(null, null);
            }

            appreciationEdit = Find("IDC_EDIT_Appreciation", true) as Edit;
            appreciationList = Find("IDC_LIST_Appreciation", true) as List;
            if (appreciationList != null)
            {
                foreach (string name in appreciations)
                {
                    appreciationList.Add(new Data(name));
                }
                appreciationList.Commanding += AppreciationList_Commanding;

                String prevAppreciation = HwordApp.Instance.EngineSiteProxy.GetProperty((uint)HwordApp.PropertyId.HPP_Appreciation);
                int findIndex = appreciationList.GetFirstItemIndex(prevAppreciation);
                appreciationList.SelectedIndex = (findIndex != -1) ? findIndex : 0;

                if (findIndex == -1 && prevAppreciation.Length > 0)
                {
                    appreciationList.Add(new Data(prevAppreciation));
                    appreciationList.SelectedIndex = appreciationList.GetFirstItemIndex(prevAppreciation);
                }

                AppreciationList_Commanding(null, null);
            }
        }

        /// <summary>
        /// The edit texts are saved rather than the list captions, so phrases the user typed are
        /// kept and offered again next time.
        /// </summary>
        protected override void OnOK()
        {
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)HwordApp.PropertyId.HPP_MonthGreeting, monthGreetingEdit.Text);
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)HwordApp.PropertyId.HPP_Greeting, greetingEdit.Text);
            HwordApp.Instance.EngineSiteProxy.SetProperty((uint)HwordApp.PropertyId.HPP_Appreciation, appreciationEdit.Text);

            String addGreetings;
            // The choice follows the list selection, not the month edit text, so with the none
            // entry selected any edited month text is dropped. For example, with greeting "A" and
            // appreciation "B" the result is "AB". With month text "M" at list index 3 the result
            // is "MAB".
            if (monthGreetingList.SelectedIndex == 0)
            {
                addGreetings = greetingEdit.Text + appreciationEdit.Text;
            }
            else
            {
                addGreetings = monthGreetingEdit.Text + greetingEdit.Text + appreciationEdit.Text;
            }
            Set.SetString((int)SetId.Main, addGreetings);

            base.OnOK();
        }

        /// <summary>
        /// Rebuilds the month list for the month chosen in the combo: the none entry first, then
        /// that month's phrases, with the selection reset to the none entry.
        /// </summary>
        void ChangeMonthGreetings()
        {
            monthGreetingList.Clear();

            // The combo holds exactly twelve items, so SelectedIndex 0 to 11 matches the twelve
            // monthGreetings slots.
            int selectedMonth = monthGreetingCombo.SelectedIndex;

            monthGreetingList.Add(new Data(noneGreetings));
            foreach (String name in monthGreetings[selectedMonth])
            {
                monthGreetingList.Add(new Data(name));
            }

            monthGreetingList.SelectedIndex = 0;
        }

        /// <summary>
        /// Changing the month discards the previous list and its selection; the month edit box is
        /// not rewritten here.
        /// </summary>
        void MonthGreetingCombo_Commanding(object sender, EventArgs e)
        {
            ChangeMonthGreetings();
        }

        /// <summary>
        /// Each list handler copies the selected caption into its edit box and selects all of it,
        /// so typing replaces the whole phrase.
        /// </summary>
        void MonthGreetingList_Commanding(object sender, EventArgs e)
        {
            monthGreetingEdit.Text = monthGreetingList.SelectedItem.Caption;
            monthGreetingEdit.SelectAll();
        }

        void GreetingList_Commanding(object sender, EventArgs e)
        {
            greetingEdit.Text = greetingList.SelectedItem.Caption;
            greetingEdit.SelectAll();
        }

        void AppreciationList_Commanding(object sender, EventArgs e)
        {
            appreciationEdit.Text = appreciationList.SelectedItem.Caption;
            appreciationEdit.SelectAll();
        }
    }
}
