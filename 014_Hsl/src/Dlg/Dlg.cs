/*
 * Provides a comment workspace and a file open/save dialog. CommentWS finds its comment tree view
 * lazily and forwards edit, reload, hover and selection requests to it. When the workspace stops
 * being visible, it sends focus back to the editor, and it refreshes the framework on every
 * visibility change. NetfficeFileDlg picks a default file type, shows the password and save-option
 * buttons in Save mode, and enables them from the selected extension. Its save-option button
 * either runs a marker action or opens a configuration dialog, depending on that extension.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using HAppModule = HslAppModule;
using Talretec.Controls.Views;
using Hsl.Controls.Widget;
using HslCommentTreeView = Lannelia.Controls.Widget.LanneliaCommentTreeView;

namespace Hsl.Dlg
{
    public class CommentWS : WorkspaceItem
    {
        /// <summary>
        /// Passed to Framework.Update after every visibility change.
        /// </summary>
        private const int UpdateReadOnlyStatusFlag = 2048;

        private HslCommentTreeView mCommentTreeView;
        private HslCommentTreeView CommentTreeView
        {
            get
            {
                // The lookup result is cached. If Find returns null or a control of another type,
                // the as cast yields null and the search is repeated on the next access.
                if (mCommentTreeView == null)
                    mCommentTreeView = Find("IDC_CommentTreeView", true) as HslCommentTreeView;
                return mCommentTreeView;
            }
        }
        public CommentWS() : base(HslApp.ControlEngine)
        {
            this.VisibilityChanged += new EventHandler(CommentWS_VisibilityChanged);
        }

        private bool disposed;
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops. Removing a new delegate for the same
        /// method and target detaches the handler added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                this.VisibilityChanged -= new EventHandler(CommentWS_VisibilityChanged);
                if (mCommentTreeView != null)
                    mCommentTreeView = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void CommentWS_VisibilityChanged(object sender, EventArgs e)
        {
            HslFrame HslFrame = HslApp.Instance.Current;
            // The editor regains focus only when a frame is current and the workspace is not
            // visible. The framework update runs either way.
            if (HslFrame != null && this.VisibilityStatus != AttrType.Visibility.Visible)
            {
                HslFrame.SetFocusEditorView();
            }
            ((Framework)HslApp.Framework).Update(UpdateReadOnlyStatusFlag);
        }

        /// <summary>
        /// Each forwarding method silently does nothing when the tree view cannot be found.
        /// </summary>
        public void EditCommentItem()
        {
            if(CommentTreeView != null)
            {
                this.CommentTreeView.EditCommentItem();
            }
        }
        public void EditExitCommentItem()
        {
            if(CommentTreeView != null)
            {
                this.CommentTreeView.EditExitCommentItem();
            }
        }
        public void ReloadCommentWS()
        {
            if(CommentTreeView != null)
            {
                this.CommentTreeView.SetReloadFlag(true);
            }
        }
        public void NotifyFocusCommentWS(KeyValuePair<int, int> index)
        {
            // Hover and selection notices are dropped while the tree view reports an event lock.
            if (CommentTreeView != null && !this.CommentTreeView.IsEventLock)
            {
                this.CommentTreeView.HoverCommentIndex(index);
            }
        }
        public void NotifyActiveCommentWS(KeyValuePair<int, int> index)
        {
            if (CommentTreeView != null && !this.CommentTreeView.IsEventLock)
            {
                this.CommentTreeView.SelectionCommentIndex(index);
            }
        }
    }

    public class NetfficeFileDlg : CommonNetfficeFileDlg
    {
        /// <summary>
        /// Action id passed to HslActionManager.DoAction when the save-option button is pressed.
        /// </summary>
        private const int SaveOptionActionId = 53780;

        /// <summary>
        /// Set by OnChangedFileTypeComboIndex. OnSaveOptionButton reads it to choose between the
        /// marker action and the SaveConfigDlg actor.
        /// </summary>
        bool m_IsSaveOption;

        public NetfficeFileDlg(Engine engine, NetfficeDlgType type)
            : base(engine, type)
        {
            // Open dialogs preselect type index 1 and save dialogs index 0. OnInit applies the
            // choice.
            if (type == NetfficeDlgType.Open)
                defaultFileTypeIndex = 1;
            else
                defaultFileTypeIndex = 0;
        }

        public override void OnInit()
        {
            base.OnInit();
            
            SetFileTypeComboSelectedIndex(defaultFileTypeIndex);

            if (netfficeType == NetfficeDlgType.Save)
            {
                passwordButton.Visibility = AttrType.Visibility.Visible;
                saveOptionButton.Visibility = AttrType.Visibility.Visible;
            }
        }

        public override void OnSelectionChangedFileTypeCombo(Object sender, EventArgs e)
        {
            OnChangedFileTypeComboIndex();
        }

        public override void OnChangedFileTypeComboIndex()
        {
            if (netfficeType == NetfficeDlgType.Save)
            {
                bool bEncrypt = false, bSave = false, bExportPDF = false;
                // Reset before the empty-extension check, so an empty entry clears the flag but
                // leaves both buttons' enabled state unchanged.
                m_IsSaveOption = false;
                int fileTypeInedx = GetFileTypeComboSelectedIndex();
                string ext = GetSupportedExtList()[fileTypeInedx];
                if (string.IsNullOrEmpty(ext))
                    return;
                // The extension is the text after the first dot; for example, "*.pptx" gives
                // IndexOf 1 and Substring(2) is "pptx". With no dot, IndexOf is -1 and the whole
                // string is used.
                int indext = ext.IndexOf(".");
                string extString = ext.Substring(indext + 1);
                switch (extString.ToLower())
                {
                    case "show":
                        m_IsSaveOption = true;
                        bEncrypt = true;
                        bSave = true;
                        break;
                    case "hsdt":
                        bEncrypt = true;
                        bSave = true;
                        break;
                    case "hpt":
                        bEncrypt = true;
                        break;
                    case "ppt":
                    case "pptx":
                        m_IsSaveOption = true;
                        bSave = true;
                        break;
                    case "potx":
                    case "ppsx":
                        bSave = true;
                        break;
                    case "pdf":
                        bExportPDF = true;
                        break;
                    default:
                        break;
                }

                // Save option is enabled for show, ppt, pptx and pdf.
                if (saveOptionButton != null)
                    saveOptionButton.IsEnabled = m_IsSaveOption || bExportPDF;

                // Outside the root directory, password is enabled for show, hsdt, hpt, ppt, pptx,
                // potx and ppsx. It is never enabled for pdf or unlisted types.
                if (passwordButton != null)
                    passwordButton.IsEnabled = !IsRootDir && ((bEncrypt || bSave) && !bExportPDF);
            }
        }

        public override void OnPasswordButton()
        {
            string actor = "DocPasswordDlg";
            HslApp.ActorManager.Run(actor, null);
        }

        public override void OnSaveOptionButton()
        {
            HslFrame HslFrame = HslApp.Instance.Current;
            if (HslFrame != null)
            {
                HAppModule.HslMarker oMarker = HslFrame.GetMarker();
                if (oMarker != null)
                {
                    // A pdf selection leaves the flag false, so the marker action runs instead of
                    // the configuration dialog. Without a current frame or marker, the press does
                    // nothing.
                    if (m_IsSaveOption == false)
                    {
                        HAppModule.HslActionManager instance = HAppModule.HslActionManager.GetInstance();
                        instance.DoAction(oMarker, SaveOptionActionId);
                        return;
                    }

                    HslApp.ActorManager.Run("SaveConfigDlg", null);
                }
            }
        }
    }
}
