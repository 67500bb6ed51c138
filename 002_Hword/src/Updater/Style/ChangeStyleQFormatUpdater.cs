/*
 * Sets a menu item's caption to IDS_RemoveStyleGallay when the selected style is a quick-format
 * style, and to IDS_AddStyleGallay otherwise. The selected style index is read from the engine and
 * mapped to a local index through the frame's UI helper before the Marker is asked. With no active
 * frame, no UI helper or no selected style, the caption stays unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Text;

namespace Hword.Updater.Style
{
    internal class ChangeStyleQFormatUpdater : HwordUpdater
    {

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return;
            }

            int SeletedStyleIndex = -1;
            bool IsByWordStyle = true;
            // Property 112 is read first; any value above -1 is used with IsByWordStyle false.
            // Otherwise property 113 supplies the index and IsByWordStyle stays true. Example: 112
            // gives 4, so GetLocalStyleIndex(4, false); 112 gives -1 and 113 gives 7, so
            // GetLocalStyleIndex(7, true).
            HwordApp.Instance.EngineSiteProxy.GetProperty(112, ref SeletedStyleIndex);
            if (SeletedStyleIndex > -1)
                IsByWordStyle = false;
            else
                HwordApp.Instance.EngineSiteProxy.GetProperty(113, ref SeletedStyleIndex);

            HwordAppModule.HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();            
            // An index still at -1 after both reads means there is no style to look up.
            if (uiHelper == null || SeletedStyleIndex == -1)
                return;
            int styleIndex = uiHelper.GetLocalStyleIndex(SeletedStyleIndex, IsByWordStyle);

            MenuItemBase menu = widget as MenuItemBase;
            if (menu == null)
                return;

            StringBuilder menuText = new StringBuilder();
            bool IsQFormatStyle = frame.Marker.IsQFormatStyle(styleIndex);
            if (IsQFormatStyle)
                menu.Caption = HwordApp.StringManager.GetFormatString("IDS_RemoveStyleGallay");
            else
                menu.Caption = HwordApp.StringManager.GetFormatString("IDS_AddStyleGallay");
        }
    }
}
