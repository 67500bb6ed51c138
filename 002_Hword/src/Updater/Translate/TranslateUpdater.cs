/*
 * Base updater for the translation menu items. OnUpdate enables a MenuItemBase only when the
 * translate manager reports that translation of translateReserveType is possible. OnVisible
 * applies Visibility.ONLY because IsVisible returns false. Subclasses differ only in the reserve
 * type their constructor stores: document, paragraph or selected text. TranslateButtonUpdater
 * keeps the default of 0.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using static Talretec.Controls.Data;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hword.Updater.Translate
{
    class TranslateUpdater : HwordFrameUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Values are passed to CanTranslation as ints. NONE is 0 and the others count up from it,
        /// so DOCUMENT is 1, PARAGRAPH 2 and SELECTED_TEXT 3.
        /// </summary>
        public enum TranslateReserveType
        {
            TRANSLATE_RESERVE_TYPE_NONE = 0,
            TRANSLATE_RESERVE_TYPE_DOCUMENT,
            TRANSLATE_RESERVE_TYPE_PARAGRAPH,
            TRANSLATE_RESERVE_TYPE_SELECTED_TEXT,
        };
        /// <summary>
        /// Stored as an int, so subclass constructors cast the enum member before assigning it.
        /// </summary>
        public int translateReserveType = 0;
        protected override void OnUpdate(Widget widget, int flag)
        {
            MenuItemBase widgetMenu = widget as MenuItemBase;
            if (widgetMenu == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;
                        
            // 여기서는 예약이 가능한지 체크한다. 
            widgetMenu.IsEnabled = frame.FrameProxy.GetTranslateManager().CanTranslation(translateReserveType);
        }

        public bool IsVisible(Widget widget)
        {
            return false;
        }

        /// <summary>
        /// Only ever assigns Visibility.ONLY. Because IsVisible is false for any widget, that
        /// assignment runs on each call.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (!IsVisible(widget))
            {//보이지 않음.
                widget.Visibility = AttrType.Visibility.ONLY;
            }//if(!IsVisible(widget))
        }
    }

    class TranslateButtonUpdater : TranslateUpdater
    {
    }

    class TranslateDocUpdater : TranslateUpdater
    {
        public TranslateDocUpdater()
        {
            translateReserveType = (int)TranslateReserveType.TRANSLATE_RESERVE_TYPE_DOCUMENT;
        }
    }

    class TranslateParaUpdater : TranslateUpdater
    {
        public TranslateParaUpdater()
        {
            translateReserveType = (int)TranslateReserveType.TRANSLATE_RESERVE_TYPE_PARAGRAPH;
        }
    }

    class TranslateTextUpdater : TranslateUpdater
    {
        public TranslateTextUpdater()
        {
            translateReserveType = (int)TranslateReserveType.TRANSLATE_RESERVE_TYPE_SELECTED_TEXT;
        }
    }
}
