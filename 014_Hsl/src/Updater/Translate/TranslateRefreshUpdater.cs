/*
 * Enables translation refresh only after the base check passes. The current frame must also be
 * loaded, and the active layout must be WpMain, ExRecord, or one of the numeric types 3 to 6.
 */
namespace Hsl.Updater.Translate;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Layout;

internal class TranslateRefreshUpdater : HslUpdater
{
    /// 
    /// 사용 유무를 검사한다.
    ///             
    protected override bool OnIsEnabled()
    {
        if (!base.OnIsEnabled())
        {
            return false;
        }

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

        // Any layout type not listed falls through to the final false.
        switch (frame.LayoutManager.GetActiveLayoutType())
        {
         case HslLayoutManager.LayoutTypeWpMain:
         case HslLayoutManager.LayoutTypeExRecord:
         case 3:
         case 4:
         case 5:
         case 6:
            {
                return true;
            }
        }

        return false;
    }
}
