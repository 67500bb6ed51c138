/*
 * Runs a parameter-set dialog where the user chooses one of the three VerticalStatusType states
 * through a Remove button and a line-fix checkbox, and shows a preview image. OnInitDialog fills
 * the read-only text box from the set and hooks the handlers. It then has UpdateComponent read
 * ID_VerticalStatus, set the widgets and normalize the set before the first preview is built. Each
 * checkbox change writes both IDC_CheckLineFix and ID_VerticalStatus into the shared Set and
 * redraws. Remove writes NONE and closes through OnOK. The preview receives whatever the
 * ToEngineSet handler returns for the current Set, so a handler is expected to be attached before
 * initialization.
 */
namespace Hword.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Frame;
    using Talretec.Frame.UxXml;
    using Talretec.Office.Dlg;
    using TalretecParameterSetModule;
    using System;

    public class ChangeTextDirectionDlg : ParameterSetDlg
    {
        public enum SetId
        {
            Main = 0,
        }

        /// <summary>
        /// Values stored under ID_VerticalStatus: 0 none, 1 plain and 2 compressed. The checkbox
        /// maps checked to 2 and unchecked to 1.
        /// </summary>
        public enum VerticalStatusType
        {
            NONE = 0,
            VERTICAL,
            VERTICAL_COMPRESS
        }

        /// <summary>
        /// Integer keys into the parameter set. ID_VerticalStatus has no widget and lives only in
        /// the set.
        /// </summary>
        public enum ItemId
        {
            None = -1,
            IDC_ChangeText = 0,
            IDC_CheckLineFix,
            IDC_Remove,

            ID_VerticalStatus,
        }

        /// <summary>
        /// Turns the dialog's set into the set handed to the preview widget. The widget keeps the
        /// returned object and disposes the one it held before.
        /// </summary>
        public event Func<TalretecParameterSet, TalretecParameterSet> ToEngineSet;

        private bool disposed = false;

        public ChangeTextDirectionDlg(Talretec.Controls.Engine engine) :
            base(engine, "hword_change_asian_vertical_dlg.xml")
        {
        }

        /// <summary>
        /// The disposed flag turns repeat calls into no-ops. Event teardown runs only on the
        /// explicit disposing path and happens before the base releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);

            disposed = true;
        }

        private void UnregisterEvent()
        {
            ToEngineSet.Dispose();
        }

        /// <summary>
        /// Order matters here. Widgets are found and hooked first, UpdateComponent then normalizes
        /// the status in the set, and only then is the preview built from that set. Passing true
        /// skips InvalidateVisual on this first pass.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.InitComponent();

            this.UpdateComponent();

            this.DrawAsianVerticalPreview(true);
        }

        private void InitComponent()
        {
            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_ChangeText", true) as Talretec.Controls.Widgets.Edit;
            if (editText != null)
            {
                // The text comes from string slot SetId.Main, which is 0, the same key as
                // ItemId.IDC_ChangeText.
                editText.Text = Set.GetString((int)SetId.Main);
            }

            Talretec.Controls.Widgets.DialogButton removeButton = this.Find("IDC_Remove", true) as Talretec.Controls.Widgets.DialogButton;
            if (removeButton != null)
            {
                removeButton.Commanding += OnRemove_Commanding;
            }

            Talretec.Controls.Widgets.Check lineFixCheckBox = this.Find("IDC_CheckLineFix", true) as Talretec.Controls.Widgets.Check;
            if (lineFixCheckBox != null)
            {
                lineFixCheckBox.Commanding += OnSelectLineFix_Commanding;
            }
        }

        /// <summary>
        /// Focuses OK, disables the text box, then maps the stored status onto the checkbox and
        /// Remove button. A missing status counts as NONE. NONE is rewritten into the set as status
        /// 2 with line-fix 1 and leaves Remove disabled. A status other than 0, 1 or 2 leaves the
        /// widgets and the set untouched.
        /// </summary>
        private void UpdateComponent()
        {
            Talretec.Controls.Widgets.DialogButton okButton = this.Find("IDC_Ok", true) as Talretec.Controls.Widgets.DialogButton;
            if (okButton != null)
            {
                okButton.Focus();
            }

            Talretec.Controls.Widgets.Edit editText = this.Find("IDC_ChangeText", true) as Talretec.Controls.Widgets.Edit;
            if (editText != null)
            {
                editText.IsEnabled = false;
            }

            Talretec.Controls.Widgets.DialogButton removeButton = this.Find("IDC_Remove", true) as Talretec.Controls.Widgets.DialogButton;
            Talretec.Controls.Widgets.Check lineFixCheckBox = this.Find("IDC_CheckLineFix", true) as Talretec.Controls.Widgets.Check;
            // Both widgets are needed for the mapping. If either is missing, the set keeps
            // whatever status it came in with.
            if (removeButton == null || lineFixCheckBox == null) 
                return;

            int status = 0;
            if (Set.ItemExist((int)ItemId.ID_VerticalStatus))
            {
                status = Set.GetInt((int)ItemId.ID_VerticalStatus);
            }

            if (status == (int)VerticalStatusType.NONE)
            {
                removeButton.IsEnabled = false;
                lineFixCheckBox.IsChecked = true;
                Set.SetInt((int)ItemId.IDC_CheckLineFix, 6, 1);
                Set.SetInt((int)ItemId.ID_VerticalStatus, 6, 2);

            }
            else if (status == (int)VerticalStatusType.VERTICAL)
            {
                lineFixCheckBox.IsChecked = false;
                Set.SetInt((int)ItemId.IDC_CheckLineFix, 6, 0);
                Set.SetInt((int)ItemId.ID_VerticalStatus, 6, 1);
            }
            else if (status == (int)VerticalStatusType.VERTICAL_COMPRESS)
            {
                lineFixCheckBox.IsChecked = true;
                Set.SetInt((int)ItemId.IDC_CheckLineFix, 6, 1);
                Set.SetInt((int)ItemId.ID_VerticalStatus, 6, 2);
            }
        }

        /// <summary>
        /// Writes NONE (0) and confirms, so the caller receives status 0 instead of the 1 or 2 the
        /// checkbox would produce.
        /// </summary>
        private void OnRemove_Commanding(object sender, EventArgs e)
        {
            Set.SetInt((int)ItemId.ID_VerticalStatus, 6, (int)VerticalStatusType.NONE);

            OnOK();
        }

        /// <summary>
        /// Keeps the two items in step: checked gives line-fix 1 and status 2, unchecked gives 0
        /// and 1. The preview is then rebuilt with init false so it repaints.
        /// </summary>
        private void OnSelectLineFix_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Check lineFixCheckBox = this.Find("IDC_CheckLineFix", true) as Talretec.Controls.Widgets.Check;

            if (lineFixCheckBox != null)
            {
                if (lineFixCheckBox.IsChecked == true)
                {
                    Set.SetInt((int)ItemId.IDC_CheckLineFix, 6, 1);
                    Set.SetInt((int)ItemId.ID_VerticalStatus, 6, (int)VerticalStatusType.VERTICAL_COMPRESS);
                }
                else
                {
                    Set.SetInt((int)ItemId.IDC_CheckLineFix, 6, 0);
                    Set.SetInt((int)ItemId.ID_VerticalStatus, 6, (int)VerticalStatusType.VERTICAL);
                }
            }

            this.DrawAsianVerticalPreview(false);
        }

        protected override void OnOK()
        {
            base.OnOK();
        }

        /// <summary>
        /// Does nothing when the layout has no preview widget with this id.
        /// </summary>
        private void DrawAsianVerticalPreview(bool init = false)
        {
            ChangeTextDirectionDlgPreview preview = this.Find("IDC_Preview_ChangeAsianVertical", true) as ChangeTextDirectionDlgPreview;
            if (preview != null)
            {
                preview.Set = ToEngineSet(Set);

                if (!init)
                {
                    preview.InvalidateVisual();
                }
            }
        }
    }
}
