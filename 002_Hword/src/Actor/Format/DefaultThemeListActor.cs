/*
 * Applies a built-in theme chosen from a list to the active frame through the marker's
 * ApplyThemeLibrary. It returns false and changes nothing when the event, active frame or list is
 * missing, or when no item is selected.
 */
using Talretec.Controls;

using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;


namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中内建主题List对应Actor
    /// </summary>
    internal class DefaultThemeListActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecSelectEditable list = args.Sender as ITalretecSelectEditable;
            if (list == null)
            {
                return false;
            }
            // err
            if (list.SelectedIndex == -1)
            {
                return false;
            }

            int index = list.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            // The category argument 0 is the only difference from the font and colour theme list
            // actors, which pass 1 and 2 with the same index.
            frame.Marker.ApplyThemeLibrary(frame.FrameProxy, 0, index);

            return true;
        }

        #endregion
    }
}
