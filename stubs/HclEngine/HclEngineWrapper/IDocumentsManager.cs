// Stand-in for the spreadsheet engine wrapper (HclEngineWrapper): how the wrapper asks the program for its open workbooks and their sheets.
using System.Collections.Generic;

namespace HclEngineWrapper
{
    public interface IDocumentsManager
    {
        int GetBookList(List<KeyValuePair<string, uint>> books);

        int GetSheetList(int bookIdx, List<string> sheets);

        int GetSheetIndex(int bookIdx, string sheetName);
    }
}
