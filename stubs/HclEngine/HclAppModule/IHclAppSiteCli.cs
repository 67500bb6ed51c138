// Stand-in for the spreadsheet engine's managed face (HclAppModule): the site the program hands the engine (HclAppProxy.SetSite).
namespace HclAppModule
{
    public interface IHclAppSiteCli
    {
        /// <summary>The smart tag (paste and fill options) the engine shows beside the cells.</summary>
        IHclSmartTagSiteCli CreateSmartTag();
    }
}
