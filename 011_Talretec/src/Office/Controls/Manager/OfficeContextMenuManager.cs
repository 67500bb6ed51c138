using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// Context menu manager of the office programs: each program fills the numeric menu ids the
    /// engine asks for (OnInit) and adjusts the opened menus (OnModify).
    /// </summary>
    public class OfficeContextMenuManager : ContextMenuManager
    {
        public OfficeContextMenuManager(Talretec.Controls.Engine engine)
            : base(engine)
        {
        }
    }
}
