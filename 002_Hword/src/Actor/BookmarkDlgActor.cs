/*
 * Connects the bookmark dialog's add, delete and go-to buttons to the active frame's Marker.
 * OnInit runs the base setup first and then subscribes three handlers to the dialog held in Dlg.
 * Add and delete change both the dialog's name list and the document, while go-to only moves
 * within the document. Each handler ignores a sender that is not a BookmarkDlg.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hword.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor
{
    class BookmarkDlgActor : HwordDlgActor
    {
        protected override bool OnInit(HwordCommand command)
        {
            bool result = base.OnInit(command);

            // Once base.OnInit has run, Dlg must be a BookmarkDlg, because the cast throws
            // InvalidCastException otherwise.
            BookmarkDlg dlg = (BookmarkDlg)Dlg;
            dlg.OnAdd += new RoutedEventHandler(BookmarkDlg_OnAdd);
            dlg.OnDelete += new RoutedEventHandler(BookmarkDlg_OnDelete);
            dlg.OnGoto += new RoutedEventHandler(BookmarkDlg_OnGoto);

            return result;
        }

        void BookmarkDlg_OnAdd(object sender, RoutedEventArgs e)
        {
            var theDlg = sender as BookmarkDlg;
            if (theDlg != null)
            {
                string strBookmarkName = theDlg.BookmarkNameEdit.Text;

                // The name is appended with no image. When the name is empty, the selection step
                // below is skipped.
                theDlg.BookmarkNameList.Add(new Data(strBookmarkName, (ITalretecImage)null));
                if (!string.IsNullOrEmpty(strBookmarkName))
                {
                    int selIndex = theDlg.BookmarkNameList.GetFirstItemIndex(strBookmarkName);
                    // If the name cannot be found in the list, the first row is selected instead.
                    if (selIndex < 0)
                    {
                        selIndex = 0;
                    }

                    theDlg.BookmarkNameList.SelectedIndex = selIndex;
                }

                HwordFrameManager.Instance.ActiveFrame.Marker.InsertBookmark(strBookmarkName);
            }
        }

        void BookmarkDlg_OnDelete(object sender, RoutedEventArgs e)
        {
            var theDlg = sender as BookmarkDlg;
            if (theDlg != null)
            {
                HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
                string[] bookmarkNames = this.GetBookmarkNames(BookmarkDlg.IS_SORT_BY_NAME.Value, BookmarkDlg.IS_HIDDEN_BOOKMARK.Value);

                // The bookmark is removed from the document first and then from the list row at
                // the current SelectedIndex, which must still point at the selected name.
                if (theDlg.SelectedBookmarkName != null)
                {
                    frame.Marker.DeleteBookmark(theDlg.SelectedBookmarkName);
                    theDlg.BookmarkNameList.RemoveAt(theDlg.BookmarkNameList.SelectedIndex);
                }
            }
        }

        void BookmarkDlg_OnGoto(object sender, RoutedEventArgs e)
        {
            BookmarkDlg theDlg = sender as BookmarkDlg;
            if (theDlg != null && theDlg.SelectedBookmarkName != null)
            {
                HwordFrameManager.Instance.ActiveFrame.Marker.GotoBookmark(theDlg.SelectedBookmarkName);
            }
        }

        /// <summary>
        /// Reads the names from the application-level Marker rather than from the active frame's
        /// Marker.
        /// </summary>
        private string[] GetBookmarkNames(bool orderedByName, bool includeHiddenBookmark)
        {
            return HwordApp.Marker.GetBookmarkNames(orderedByName, includeHiddenBookmark);
        }
    }
}
