// Stand-in for the engine's watermark gallery: a pick from Layout > Water Mark gives the document the watermark of that gallery item (its text, colour and angle from the program's preview site, its language the program's), which the Watermark dialog's action then opens on.
using System;
using System.Globalization;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    /// <summary>
    /// What the engine asks of the program's watermark preview utility for a gallery item.
    /// </summary>
    public partial interface IHwordWaterMarkPreviewUtilSiteProxy
    {
        string GetText(int itemIndex);
        uint GetColor(int itemIndex);
        float GetRotation(int itemIndex);
    }

    public partial class HwordWaterMarkPreviewUtilProxy
    {
        /// <summary>
        /// The program's preview utility, registered once as the frame engine starts.
        /// </summary>
        internal static IHwordWaterMarkPreviewUtilSiteProxy Site { get; private set; }

        public void SetWaterMarkPreviewUtilSite(IHwordWaterMarkPreviewUtilSiteProxy site)
        {
            Site = site;
        }
    }

    public partial class HwordFrameProxy
    {
        /// <summary>
        /// A pick of the watermark gallery (WordDefine.ACT_BACKGROUND_VIEW_WATERMARK_SELECTED), with
        /// the group (item 0; the gallery has one) and the item (item 1).
        /// </summary>
        internal const int WaterMarkPickAction = 1;

        /// <summary>
        /// The Watermark dialog's action (WaterMarkDlg; the stand-in's own number).
        /// </summary>
        internal const int WaterMarkAction = 60670;

        /// <summary>
        /// The engine property that holds a text watermark's language (the Watermark dialog's
        /// language combo reads and writes it), and the languages that combo offers, by LCID, in
        /// its order (WaterMarkDlg's).
        /// </summary>
        internal const uint WaterMarkLanguageProperty = 118;
        private static readonly int[] WaterMarkLanguages = { 1043, 1031, 1049, 3082, 1025, 1033, 2057, 1040, 1041, 1028, 2052, 1046, 1045, 1036, 1042, 1066 };

        /// <summary>
        /// The language of the gallery's texts, the program's (its culture), as the Watermark
        /// dialog's language combo counts it; -1 for a culture the dialog doesn't offer.
        /// </summary>
        private static int GalleryLanguage()
        {
            try
            {
                return Array.IndexOf(WaterMarkLanguages, new CultureInfo(TalretecOfficeModule.PathUtil.ProgramCulture != null ? TalretecOfficeModule.PathUtil.ProgramCulture() : CultureInfo.CurrentUICulture.Name).LCID);
            }
            catch (CultureNotFoundException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Sets the document's watermark to the picked gallery item's: a text watermark (512 on,
        /// 513 off, as WaterMarkDlgActor's converter reads the dialog's text kind) with the item's
        /// text (516), colour (520, in the dialog's form: alpha, then blue, green, red) and angle
        /// (521), in the program's language (the engine's property 118). It becomes the set the
        /// Watermark dialog's action last ran with on the document.
        /// False without a document, a pick or the program's preview site.
        /// </summary>
        private bool PickWaterMark(TalretecParameterSet pick)
        {
            IHwordWaterMarkPreviewUtilSiteProxy site = HwordWaterMarkPreviewUtilProxy.Site;
            if (document == null || pick == null || site == null)
            {
                return false;
            }
            int item = pick.GetInt(1);
            uint argb = site.GetColor(item);
            TalretecParameterSet watermark = new TalretecParameterSet(ActionSets.Of(WaterMarkAction));
            watermark.SetInt(512, 5, 1);
            watermark.SetInt(513, 5, 0);
            watermark.SetString(516, site.GetText(item));
            watermark.SetInt(520, 4, unchecked((int)((argb & 0xFF00FF00) | (argb >> 16 & 0xFF) | (argb & 0xFF) << 16)));
            watermark.SetFloat(521, 10, site.GetRotation(item));
            new CHwordEngineSiteProxy().SetProperty(WaterMarkLanguageProperty, GalleryLanguage());
            return KeptAction(WaterMarkAction, document).Execute(watermark);
        }
    }
}
