/*
 * Enables the previous-history command only when a loaded frame is in one of the listed layouts
 * and the translate manager's previous temp path names an existing file. Unlike the other
 * translate updaters, it does not consult base.OnIsEnabled.
 */
namespace Hsl.Updater.Translate;

using System.IO;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Layout;

class TranslateWSPreviousHistoryUpdater : HslUpdater
{
    protected override bool OnIsEnabled()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        if (!frame.IsLoaded)
        {
            return false;
        }

        if (frame.LayoutManager == null)
        {
            return false;
        }

        switch (frame.LayoutManager.GetActiveLayoutType())
        {
         case HslLayoutManager.LayoutTypeWpMain:
         case HslLayoutManager.LayoutTypeExRecord:
         case 3:
         case 4:
         case 5:
         case 6:
            {
                // A listed layout only breaks out of the switch; the file check below still
                // decides the result.
                break;
            }
         default:
            {
                return false;
            }
        }

        var path = frame.FrameProxy.GetTranslateManager().GetPreviousTempPath();
        // A null or empty path disables the command without touching the file system.
        if (!string.IsNullOrEmpty(path))
        {
            if (File.Exists(path))
            {
                return true;
            }
        }

        return false;
    }
}
