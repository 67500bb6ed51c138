/*
 * Shows the slide note button only in the WpMain and ExRecord layouts, and only when the
 * slide-note status bar option is on. The button is checked only when that option is on and the
 * layout manager reports the slide note text view as shown.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Layout;

internal class StatusBarViewSlideNoteUpdater : HslCheckableUpdater
{
    /// 
    /// 시각적 우선 순위 설정
    /// 
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // Any other layout collapses the button, whatever the status bar option says.
        switch (frame.LayoutManager.GetActiveLayoutType())
        {
         case HslLayoutManager.LayoutTypeWpMain:
         case HslLayoutManager.LayoutTypeExRecord:
            {
                if (frame.StatusBarState.IsStatusBarSlideNoteMenu)
                {
                    widget.Visibility = AttrType.Visibility.Visible;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Collapsed;
                }
                break;
            }
         default:
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                break;
            }
        }
    }

    protected override bool OnIsChecked()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        if (frame.StatusBarState.IsStatusBarSlideNoteMenu)
        {
            var layoutManager = frame.LayoutManager;
            // A missing layout manager reads as unchecked rather than failing.
            if (layoutManager == null)
            {
                return false;
            }

            return layoutManager.IsShowSlideNoteTextView();
        }

        return false;
    }
}
