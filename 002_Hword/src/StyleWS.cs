/*
 * A workspace item that, whenever its size changes, looks up the style list control and, if it
 * exists, calls Update(-1) on it.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword
{
    public class StyleWS : Talretec.Controls.Views.WorkspaceItem
    {
        public StyleWS() : base(HwordApp.ControlEngine)
        {
        }

        public override void NotifySizeChanged()
        {
            List list = this.Find("IDC_WS_StyleList", true) as Talretec.Controls.Widgets.List;
            if (list != null)
                list.Update(-1);
        }

    }

}
