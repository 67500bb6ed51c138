using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using System.Collections.Generic;

namespace Hsl.Dlg
{
    /// <summary>
    /// Download dialog for the presentation app, limited to the category ids passed as a
    /// comma-separated list in the constructor.
    /// </summary>
    public class HshowContentsDownloadDlg : ContentsDownloadDlg
    {
        /// <summary>
        /// The file of the first downloaded item, set when a download completes; empty while
        /// nothing was downloaded.
        /// </summary>
        public string savePath { get; private set; } = string.Empty;

        public HshowContentsDownloadDlg(Engine engine) : base(engine)
        {
			// Contents Service의 URL 설정
            SpecificUrl = DramezaAssetWrapper.GetCategoryUrl( engine, "4,5,7,55,101" );
		}

		override public void OnDownloadComplete(IList<DownloadInfo> items)
		{
			base.OnDownloadComplete(items);

			if (items == null || items.Count == 0)
			{
				return;
			}
			savePath = items[0].filePath ?? string.Empty;

			// Only the first item's category decides whether the new-document template list must
			// be refreshed.
			if( items[0].category == "HSHOW_FORM" )
			{
				CommonNewDocument.NeedUpdate = true;
			}
		}
    }
}
