// Stand-in for the equation engine's gallery helper (MathAppModule): preset counts, captions and pictures for the editor's galleries.
using System;
using System.Drawing;

namespace MathAppModule
{
    public class MathEditorUIHelper
    {
        /// <summary>
        /// Number of presets in a gallery's group (the gallery named by its command's action id);
        /// 0 when the engine has none there.
        /// </summary>
        public int GetMathPresetItemCount(int actionId, int groupIndex)
        {
            return Math.Max(0, MathPresets.Count(actionId, groupIndex));
        }

        /// <summary>
        /// Number of items of a list the engine fills; -1 when the engine does not know the list
        /// (the list then keeps what it has).
        /// </summary>
        public int GetItemCount(int actionId, int groupIndex)
        {
            return MathPresets.Count(actionId, groupIndex);
        }

        /// <summary>
        /// The galleries insert a preset and keep no selection.
        /// </summary>
        public int GetSelectedItemIndex(int actionId, int groupIndex)
        {
            return -1;
        }

        /// <summary>
        /// The preset's script, shown as the item's caption; empty for an unknown item.
        /// </summary>
        public string GetItemName(int ctrlId, int groupIndex, int itemIndex)
        {
            return MathPresets.Get(ctrlId, groupIndex, itemIndex) ?? string.Empty;
        }

        /// <summary>
        /// A picture of the preset (its script written out, no equation layout), as a GDI bitmap
        /// handle of the asked size; IntPtr.Zero for an unknown item or an empty size.
        /// </summary>
        public IntPtr GetDrawItem(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
        {
            string script = MathPresets.Get(ctrlId, groupIndex, itemIndex);
            if (script == null || imageWidth <= 0 || imageHeight <= 0)
            {
                return IntPtr.Zero;
            }

            using (Bitmap bitmap = new Bitmap(imageWidth, imageHeight))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font("Cambria Math", Math.Max(6f, Math.Min(imageHeight / 4f, 14f)), GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.Clear(Color.White);
                graphics.DrawString(script, font, Brushes.Black, new RectangleF(0, 0, imageWidth, imageHeight), format);
                return bitmap.GetHbitmap();
            }
        }
    }
}
