// Stand-in for the word processor engine's managed HwordEngineModule module (called members only; Set…/Get… values kept in memory).
namespace HwordEngineModule
{
    public partial class HwordSetId
    {
    }
}

