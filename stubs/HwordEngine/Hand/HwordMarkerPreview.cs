// Stand-in for the engine's preview renderer: no document renderer is rebuilt here, so the previews get no bitmap (IntPtr.Zero), but the style preview, which takes its bitmap unchecked, gets a blank one.
using System;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    public partial class HwordMarkerProxy
    {
        public IntPtr DrawPreviewBorders(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewPageBorder(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewColumns(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewAsianVertical(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewAsianCombine(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewParagraph(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewNumbering(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewBullet(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewShading(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewFont(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewCombineChars(TalretecParameterSet set, int width, int height)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewPageMargin(TalretecParameterSet set, int width, int height, int activeMargin, bool isDontCare)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// A blank white bitmap of the preview's size (at least one pixel each way); the caller
        /// deletes it.
        /// </summary>
        public IntPtr DrawPreviewStyle(TalretecParameterSet set, int width, int height, bool isPreset, string presetText)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Math.Max(1, width), Math.Max(1, height)))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.White);
                }
                return bitmap.GetHbitmap();
            }
        }

        public IntPtr DrawPreviewMultistageList(TalretecParameterSet set, int width, int height, int level)
        {
            return IntPtr.Zero;
        }
    }
}

namespace HwordAppModule
{
    public partial class HwordMarkerProxy
    {
        /// <summary>
        /// Keeps the paper settings as the user's default template (a copy, under the user
        /// template's path); the template document itself is not written.
        /// </summary>
        public void SetCustomPaper(TalretecParameterSet set, string templatePath, string templateDir, string userTemplatePath)
        {
            if (set == null)
            {
                return;
            }
            TalretecParameterSet copy = new TalretecParameterSet(set.GetSetID());
            set.Clone(copy);
            StandInState.Set(this, "Paper:" + userTemplatePath, copy);
        }

        /// <summary>
        /// The paper settings kept for the template; null when none were kept (no template
        /// document is read).
        /// </summary>
        public TalretecParameterSet GetDefaultPaper(TalretecParameterSet set, string templatePath, string templateDir)
        {
            TalretecParameterSet kept = StandInState.Get<TalretecParameterSet>(this, "Paper:" + templatePath);
            if (kept == null)
            {
                return null;
            }
            TalretecParameterSet copy = new TalretecParameterSet(kept.GetSetID());
            kept.Clone(copy);
            return copy;
        }
    }
}
