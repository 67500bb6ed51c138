/*
 * Makes the base updater enable its item only when the ".xls" association's executable is named
 * "table".
 */
namespace Hword.Updater.File
{
    internal class HCellTypeDocumentUpdater : TypeDocumentBaseUpdater
    {
        public HCellTypeDocumentUpdater()
        {
            DocType = ".xls";
            fileName = "Table".ToLower();
        }
    }
}
