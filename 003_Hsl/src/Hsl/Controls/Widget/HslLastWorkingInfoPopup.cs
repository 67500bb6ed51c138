/*
 * A Popup whose child is a newly created HslLastWorkingInfoCtrl. It relays that control's
 * page-change and cursor-change events as its own ChangePage and ChangeCursor events, passing
 * sender and arguments through unchanged. Dispose unhooks the relays, detaches the child and
 * disposes the control.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Hsl.Controls.Widget
{
    public class HslLastWorkingInfoPopup : Popup, IDisposable
    {
        #region [ Fields ]
        /// <summary>
        /// Assigned in the constructor, where its events are hooked; Dispose later unhooks them
        /// from whatever this field then refers to.
        /// </summary>
        public HslLastWorkingInfoCtrl InfoCtrl;
        #endregion

        #region [ 이벤트 ]
        public event EventHandler ChangePage;
        public delegate void ChangeCursorHandler(object sender, HslChangeCursorEventArgs e);
        public event ChangeCursorHandler ChangeCursor;
        #endregion

        // Track whether Dispose has been called.
        private bool disposed = false;

        public HslLastWorkingInfoPopup()
        {
            InfoCtrl = new HslLastWorkingInfoCtrl();
            this.Child = InfoCtrl as UIElement;
            RegisterEvent();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed before InfoCtrl is disposed and nulled, since
                // UnregisterEvent dereferences it.
                UnregisterEvent();
                this.Child = null;
                if (InfoCtrl != null)
                {
                    InfoCtrl.Dispose();
                    InfoCtrl = null;
                }
            }

            disposed = true;
        }

        private void InfoCtrl_ClickChangePage(object sender, EventArgs e)
        {
            // Once wired, the control always sees this relay as a subscriber, so it marks the
            // release handled even when no ChangePage listener exists.
            if (ChangePage != null)
            {
                // 호출한곳 return
                ChangePage(sender, e);
            }
        }

        private void InfoCtrl_EnterChangeCursor(object sender, HslChangeCursorEventArgs e)
        {
            if (ChangeCursor != null)
            {
                // 호출한곳 return
                ChangeCursor(sender, e);
            }
        }

        private void RegisterEvent()
        {
            InfoCtrl.ClickChangePage += InfoCtrl_ClickChangePage;
            InfoCtrl.EnterChangeCursor += InfoCtrl_EnterChangeCursor;
        }

        private void UnregisterEvent()
        {
            InfoCtrl.ClickChangePage -= InfoCtrl_ClickChangePage;
            InfoCtrl.EnterChangeCursor -= InfoCtrl_EnterChangeCursor;
        }
    }
}
