/*
 * Adds a save-and-open check box to the file save dialog. It is enabled only while the selected
 * file type contains "*.pdf", and its last state is kept in engine site property 135.
 * EnableSaveOption must run first: it adds the check from the stored state and subscribes to
 * TypeChanged. GetSaveAndOpen reads the result and stores it as the next default, and Dispose
 * removes the subscription.
 */
using System;
using TalretecBaseModule;

namespace Hword.Dlg
{
    public sealed class HwordFileSaveDialog : ExplorerStyleFileDlg
    {
        private const uint SaveAndOpenPropertyKey = 135;

        public HwordFileSaveDialog()
            : base(DIALOG_TYPE.SAVE, HwordApp.Framework)
        {
            IsSavePerPage = false;
        }

        /// <summary>
        /// Guards Dispose so the event is unsubscribed and the base disposed only once.
        /// </summary>
        private bool disposed = false;


        protected override void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        public enum Control
        {
            SaveAndOpen = 3
        }

        public bool GetSaveAndOpen()
        {
            // A disabled check counts as false even when it is ticked, so a non-PDF save never
            // reports save-and-open.
            bool ret = (GetControlState((uint)Control.SaveAndOpen) == CTRL_STATE.ENABLED) ? GetCheckButtonState((uint)Control.SaveAndOpen) : false;
            // Writing the value back makes the current choice the initial state next time.
            HwordApp.Instance.EngineSiteProxy.SetProperty(SaveAndOpenPropertyKey, ret);
            return ret;
        }

        public bool IsSavePerPage { get; set; }

        private void UnregisterEvent()
        {
            this.TypeChanged -= this.HwordFileSaveDialog_TypeChanged;
        }

        public bool EnableSaveOption()
        {
            string caption = HwordApp.StringManager.GetString("IDS_SaveAndOpen", false);

            bool save_and_open = true;//默认
            // save_and_open stays true when the property supplies no value.
            HwordApp.Instance.EngineSiteProxy.GetProperty(SaveAndOpenPropertyKey, ref save_and_open);
            AddCheck((uint)Control.SaveAndOpen, caption, save_and_open);

            this.TypeChanged += new TypeChangedHandler(this.HwordFileSaveDialog_TypeChanged);
            return true;
        }

        private void HwordFileSaveDialog_TypeChanged(object sender, TypeChangedEventArgs e)
        {
            string type = GetSelectedFileType();
            // Matches on the filter text, so only a type whose pattern contains "*.pdf" enables
            // the check.
            if (type.Contains("*.pdf"))
            {
                SetControlState((uint)Control.SaveAndOpen, CTRL_STATE.ENABLED);
            }
            else
            {
                SetControlState((uint)Control.SaveAndOpen, CTRL_STATE.DISABLED);
            }
        }
    }

}
