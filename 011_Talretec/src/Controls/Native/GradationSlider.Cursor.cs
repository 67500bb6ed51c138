/*
 * Loads each of the three slider cursors from a .cur file in the skin cursor folder the first time
 * it is requested and caches it in a static field. The cache is shared by every caller, so the
 * path manager passed on the first request for a type decides the file used from then on. None
 * returns null.
 */
using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    internal sealed class GradationSliderCursor
    {
        private static Cursor AddCursor;
        private static Cursor DeleteCursor;
        private static Cursor MoveCursor;
        public static Cursor GetCursor(Manager.PathManager pathManager, CursorType type)
        {
            if (type == CursorType.Add)
            {
                if (AddCursor == null)
                {
                    // The file name is appended directly, so SkinCursorPath must already end with
                    // a directory separator.
                    AddCursor = new Cursor(pathManager.SkinCursorPath + "add.cur");
                }
                return AddCursor;
            }
            else if (type == CursorType.Delete)
            {
                if (DeleteCursor == null)
                {
                    DeleteCursor = new Cursor(pathManager.SkinCursorPath + "delete.cur");
                }
                return DeleteCursor;
            }
            else if (type == CursorType.Move)
            {
                if (MoveCursor == null)
                {
                    MoveCursor = new Cursor(pathManager.SkinCursorPath + "moveEW.cur");
                }
                return MoveCursor;
            }
            return null;
        }
        public enum CursorType
        {
            None,
            Add,
            Delete,
            Move,
        }
    }
}
