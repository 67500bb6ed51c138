using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HwordAppModule;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class ShapeLineZoneUpdater : HwordUpdater
    {
        /// <summary>
        /// Shown unless line type item 614 is 1, which matches the rule that disables the outline
        /// header colour. Without a base-object set it is left as it is.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return;

            TalretecParameterSet pParaSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
            if (pParaSet == null) return;
            int nLineType = pParaSet.GetInt(614);
            if (nLineType != 1)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            pParaSet.Dispose();
            pParaSet = null;
        }
    }
}
