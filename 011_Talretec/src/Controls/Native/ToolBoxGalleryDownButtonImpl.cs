using System.Windows;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The "more" button of a tool box gallery. Its submenu (the expanded gallery) is anchored on
    /// the gallery rather than on the small button: ButtonImpl's placement then opens it over the
    /// gallery (offset upward by the gallery's height) within the screen's working area.
    /// </summary>
    public sealed class ToolBoxGalleryDownButtonImpl : ButtonImpl
    {
        private ToolBoxGalleryImpl toolBoxGalleryImplRef;

        /// <summary>
        /// The gallery the button belongs to; set by ToolBoxGalleryDownButton, null when the
        /// gallery's native part is not a ToolBoxGalleryImpl (the popup then opens below the
        /// button as usual).
        /// </summary>
        public ToolBoxGalleryImpl ToolBoxGalleryImplRef
        {
            get { return this.toolBoxGalleryImplRef; }
            set
            {
                this.toolBoxGalleryImplRef = value;
                AnchorPopup();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AnchorPopup();
        }

        private void AnchorPopup()
        {
            Popup popup = GetTemplateChild("Popup") as Popup;
            if (popup != null)
                popup.PlacementTarget = this.toolBoxGalleryImplRef;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.toolBoxGalleryImplRef = null;

            base.Dispose(disposing);
        }
    }
}
