/*
 * Picks the text-direction button image to match the selection's current direction. The image size
 * family depends on the container: toolbox buttons get lg_ images and all others get sm_ images.
 * The direction comes from the UI helper, and an image fetched for a widget that is not a Button
 * is disposed, since nothing else takes it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ToggleTextDirectionUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            HslDef.TextVerticalType textDirection = GetTextDirection();
            string path;
            // Sets the size family: ToolBox gives the large lg_ set, while a null button or any
            // other container gives sm_.
            if (button != null && button.ContainerType == ContainerType.ToolBox)
                path = "lg_textdirection.png";
            else
                path = "sm_textdirection.png";

            switch (textDirection)
            {
                case HslDef.TextVerticalType.TextVerticalType_Horiz:
                    // In the toolbox, horizontal text keeps the generic lg_textdirection image,
                    // while other containers use the dedicated horizontal icon.
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirection.png" : "sm_textdirectionhorizontal.png";
                    break;

                case HslDef.TextVerticalType.TextVerticalType_EaVert:
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirectioneastasianvertical.png" : "sm_textdirectioneastasianvertical.png";
                    break;

                case HslDef.TextVerticalType.TextVerticalType_Vert:
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirectionvertical.png" : "sm_textdirectionvertical.png";
                    break;

                case HslDef.TextVerticalType.TextVerticalType_Vert270:
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirectionvertical270.png" : "sm_textdirectionvertical270.png";
                    break;

                case HslDef.TextVerticalType.TextVerticalType_WordArtVert:
                // Both word-art variants share one image, matching the single word-art entry in
                // the direction combo.
                case HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl:
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirectionwordartvertical.png" : "sm_textdirectionwordartvertical.png";
                    break;

                default:
                    // Any other value, including the NotVert fallback, uses the same images as
                    // horizontal.
                    path = (button != null && button.ContainerType == ContainerType.ToolBox) ?
                        "lg_textdirection.png" : "sm_textdirectionhorizontal.png";
                    break;
            }

            var image = HslApp.ImageManager.GetImage(path);
            if (button != null)
            {
                // The button takes the image, so it is not disposed on this path.
                button.Image = image;
            }
            else if (image != null)
            {
                // A widget that is not a Button cannot use the image, so it is disposed here.
                image.Dispose();
            }
        }

        /// <summary>
        /// Returns NotVert when the frame or helper is missing; otherwise it casts the helper's
        /// integer to the enum.
        /// </summary>
        private HslDef.TextVerticalType GetTextDirection()
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            var helper = frame.GetUIHelper();
            if (helper == null)
                return HslDef.TextVerticalType.TextVerticalType_NotVert;

            return (HslDef.TextVerticalType)helper.GetTextDirection();
        }
    }
}
