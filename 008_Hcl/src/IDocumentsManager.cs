/*
 * Adapters that answer marker, book and sheet queries by forwarding them to the running app
 * instance and its proxies.
 */
using System.Collections.Generic;
using HclAppModule;
using HclEngineWrapper;

namespace Hcl
{
    public class HclCurrentMakerGetter : ICurrentMakerGetter
    {
        /// <summary>
        /// Returns null when the app has no current document, otherwise the marker from its frame
        /// proxy.
        /// </summary>
        public HclMarker GetCurrentMarker()
        {
            if (HclApp.Instance.Current != null)
            {
                HclMarker pMarker = HclApp.Instance.Current.FrameProxy.GetMarker();

                return pMarker;
            }

            return null;
        }
    }

    public class HclDocumentsManager : IDocumentsManager
    {
        /// <summary>
        /// Passes the count and the filled list straight through from the app proxy.
        /// </summary>
        public int GetBookList(List<KeyValuePair<string, uint>> books)
        {
            return HclApp.Instance.AppProxy.GetBookList(books);
        }

        public int GetSheetList(int bookIdx, List<string> sheets)
        {
            return HclApp.Instance.AppProxy.GetSheetList(bookIdx, sheets);
        }

        public int GetSheetIndex(int bookIdx, string sheetName)
        {
            return HclApp.Instance.AppProxy.GetSheetIndex(bookIdx, sheetName);
        }
    }
}
