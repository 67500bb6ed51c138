// Stand-in for the spreadsheet engine's managed face (HclAppModule): the smart tag (paste and fill options) the program shows for the engine.
namespace HclAppModule
{
    public interface IHclSmartTagSiteCli
    {
    }
}
