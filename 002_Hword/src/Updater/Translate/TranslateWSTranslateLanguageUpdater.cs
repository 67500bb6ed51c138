/*
 * Disables the target-language combo while it has no items. This updater never sets IsEnabled to
 * true and never adds items, so a combo with entries keeps whatever enabled state it already has.
 */
using Talretec.Controls;
using static Talretec.Controls.Data;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSTranslateLanguageUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
                return;

            if (combo.Count == 0)
            {
                // 지원하는 언어가 없다면 콤보 비활성화.
                combo.IsEnabled = false;
            }

        }
    }
}
