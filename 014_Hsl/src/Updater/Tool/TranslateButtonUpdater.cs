/*
 * Updaters for translation commands. The translate button is always hidden along with its
 * separator, and it is enabled only for certain active layout types of a loaded frame. Translating
 * text requires a text selection in the current frame's marker, outside one view style.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;

using HslAppModule;


namespace Hsl.Updater.Tool
{
    class TranslateButtonUpdater : HslUpdater, IOptionalVisibility
    {
        #region IOptionalVisibility Members

        public bool IsVisible(Widget widget)
        {
            // Returns false unconditionally, so OnVisible always hides the button and its
            // separator.
            return false;
        }
        #endregion

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (!IsVisible(widget))
            { 
                widget.Visibility = AttrType.Visibility.Hidden;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }

            ITalretecView separator = widget.Parent.Find("IDC_TranslateButtonSeparator", false);
            if (separator != null)
            {
                separator.Visibility = widget.Visibility;
            }
        }

        /// <summary>
        /// Returns false as soon as any prerequisite fails: the base check, a current frame, a
        /// loaded frame or a layout manager. Then the active layout type decides: 1, 3, 4, 5, 6 and
        /// 8 enable the button, while 2, 7 or any other value disables it.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            if (!frame.IsLoaded)
                return false;
            if (frame.LayoutManager == null)
                return false;
            switch (frame.LayoutManager.GetActiveLayoutType())
            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                    return true;
                default:
                    return false;
            }
        }
        protected override string GetDRMCommandName()
        {
            return "TranslateButton";
        }
    }

    class TranslateSlideUpdater : HslUpdater
    {
    }

    class TranslateTextUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Active view style 7 disables the command before the selection is checked.
            if (frame.FrameProxy.GetActiveViewStyle() == 7)
            {
                return false;
            }

            HslMarker marker = frame.GetMarker();
            if (marker == null)
                return false;

            // Enabled only when the marker reports that the selection is text.
            if (!marker.IsSelectionText())
                return false;

            return true;
        }
    }

    class SelectTranslationLanguageUpdater : HslUpdater
    {
    }
}
