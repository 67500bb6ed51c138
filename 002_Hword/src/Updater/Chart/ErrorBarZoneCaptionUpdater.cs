/*
 * Titles the error bar zone by direction and also declares the two select updaters for the
 * direction and end style items. The caption comes from item 40961 of the active frame's error bar
 * option set. A missing item leaves the caption unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class ErrorBarZoneCaptionUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_ErrorBarOption);
            if (ps == null)
                return;

            if (ps.ItemExist(40961) == false)
            {
                ps.Dispose();
                ps = null;

                return;
            }

            int direction = ps.GetUInt(40961);
            string caption = string.Empty;
            // Only 0 gives the horizontal caption; any other stored value, such as 1, gives the
            // vertical one.
            if (direction == 0)
                caption = HwordApp.StringManager.GetString("IDS_HorizontalErrorBar");
            else
                caption = HwordApp.StringManager.GetString("IDS_VerticalErrorBar");

            ps.Dispose();
            ps = null;

            // If the string lookup returns an empty string, the zone keeps its current caption.
            if (widget != null && !string.IsNullOrEmpty(caption))
                (widget as Zone).Caption = caption;
        }
    }

    /// <summary>
    /// The select reads its index straight from item 40968; ErrorBarEndStyleUpdater does the same
    /// with 40962.
    /// </summary>
    internal class ErrorBarDirectionUpdater : ErrorBarStyleUpdater
    {
        public ErrorBarDirectionUpdater() :
            base(40968)
        {
        }
    }

    internal class ErrorBarEndStyleUpdater : ErrorBarStyleUpdater
    {
        public ErrorBarEndStyleUpdater() :
            base(40962)
        {
        }
    }
}
