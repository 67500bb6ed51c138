using HclAppModule;

namespace Hcl.Widgets
{
    /// <summary>
    /// The smart tag the program gives the engine (HclApp.CreateSmartTag): the paste and fill
    /// options button beside the cells. The engine calls none of its members yet.
    /// </summary>
    public sealed class HclSmartTag : IHclSmartTagSiteCli
    {
    }
}
