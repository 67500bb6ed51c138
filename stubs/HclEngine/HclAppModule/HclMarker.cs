// Stand-in for the spreadsheet engine's managed face (HclAppModule): a frame's marker (its selection in the workbook).
namespace HclAppModule
{
    public sealed class HclMarker
    {
    }
}
