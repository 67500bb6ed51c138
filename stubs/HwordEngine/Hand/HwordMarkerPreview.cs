// Stand-in for the engine's preview renderer: no document renderer is rebuilt here, so the previews get no bitmap (IntPtr.Zero).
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

        public IntPtr DrawPreviewStyle(TalretecParameterSet set, int width, int height, bool isPreset, string presetText)
        {
            return IntPtr.Zero;
        }

        public IntPtr DrawPreviewMultistageList(TalretecParameterSet set, int width, int height, int level)
        {
            return IntPtr.Zero;
        }
    }
}
