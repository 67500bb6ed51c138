/*
 * Fills the source-language combo from the translate manager only once, then selects the language
 * last saved under "Document" by the recent manager.
 */
using System;

using Talretec.Controls;
using static Talretec.Controls.Data;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSDocumentLanguageUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            string[] languages = frame.FrameProxy.GetTranslateManager().GetDocumentLanguage();

            // A null array disables the combo. An empty array adds nothing and sets SelectedIndex
            // to 0 on an empty combo.
            if (languages == null)
            {
                combo.IsEnabled = false;
                return;
            }

            // A combo that already has items returns here, so later updates keep the user's
            // current selection.
            if (combo.Count != 0)
                return;
            //장담온 최종 사용 언어 가져옴
            string lastDocLanguage = HwordApp.RecentManager.LoadTranslateLanguage("Document"); //원본 언어
            int iIndex = 0;
            foreach (string language in languages)
            {
                combo.Add(new Data(language));
                // A null or empty saved value, or no match, keeps index 0. If the saved language
                // appears more than once, the last match wins.
                if(lastDocLanguage != null && lastDocLanguage.Length > 0 && language.Equals(lastDocLanguage))
                {
                    iIndex = combo.Count - 1;
                }
            }

            combo.SelectedIndex = iIndex;
        }
    }
}
