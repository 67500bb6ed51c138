/*
 * Makes the base updater enable its item only when the ".ppt" association's executable is named
 * "brief".
 */
namespace Hword.Updater.File
{
    internal class HShowTypeDocumentUpdater : TypeDocumentBaseUpdater
    {
        public HShowTypeDocumentUpdater()
        {
            DocType = ".ppt";
            fileName = "Brief".ToLower();
        }
    }
}
