// Stand-in for the spreadsheet engine wrapper (HclEngineWrapper): how the wrapper asks the program for the current frame's marker.
using HclAppModule;

namespace HclEngineWrapper
{
    public interface ICurrentMakerGetter
    {
        HclMarker GetCurrentMarker();
    }
}
