/*
 * Downloads content from a category-specific URL. When a download finishes it records the first
 * item's file path, and it flags CommonNewDocument for update when that item is an HWORD_FORM.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using HwordUIHelper = HwordAppModule.HwordUIHelper;

namespace Hword.Dlg
{
    public class HwordContentsDownloadDlg : ContentsDownloadDlg
    {
        /// <summary>
        /// The file of the first finished download; empty when nothing was downloaded.
        /// </summary>
        public string savePath { get; private set; } = string.Empty;

        public HwordContentsDownloadDlg(Engine engine)
           : base(engine)
        {
            // The category list string is passed to GetCategoryUrl exactly as written.
            this.SpecificUrl = DramezaAssetWrapper.GetCategoryUrl(engine,"2,5,7,55,101");
        }

        public override void OnDownloadComplete(IList<DownloadInfo> items)
        {
            base.OnDownloadComplete(items);
            // Only the first item's path and category are read. A null path is stored as an empty
            // string.
            savePath = items[0].filePath ?? string.Empty;
            string category = items[0].category;
            if (category == "HWORD_FORM")
            {
                CommonNewDocument.NeedUpdate = true;
            }
        }
    }
}
