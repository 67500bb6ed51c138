/*
 * Gives timeline controls their cursors by casting the integer type to
 * HslThumbnailViewCursor.CursorType and returning that cursor.
 */
using HslAppModule;
using Hsl.View;
using Hsl.Controls.Widget;
namespace Hsl.Updater.Workspace {
	internal class AnimationTimelineCtrlSite : ITimeLineCtrlSite
	{
        public System.Windows.Input.Cursor GetCursor(int type)
        {
            return HslThumbnailViewCursor.GetCursor((HslThumbnailViewCursor.CursorType)type);
        }
    }
}
