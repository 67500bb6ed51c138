using Talretec.Office.Util;

namespace Hcl
{
    /// <summary>
    /// The spreadsheet's recent files, window positions and settings: the office programs' common
    /// recent store, kept under the program's own section.
    /// </summary>
    public class HclRecentManager : OfficeRecentManager
    {
    }
}
