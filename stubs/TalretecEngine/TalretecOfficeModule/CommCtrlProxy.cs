// Stand-in for the engine's server-link object (TalretecOfficeModule) that a presentation frame hands out for its document.
namespace TalretecOfficeModule
{
    public class CommCtrlProxy
    {
    }
}
