// Stand-in for the word processor engine's managed HwordAppModule.Actor module (called members only; Set…/Get… values kept in memory).
namespace HwordAppModule.Actor
{
    public partial class SetupPaperDlg
    {
        public static object getActivePage()
        {
            return default(object);
        }
    }
    public partial class TextFlow
    {
    }
}

