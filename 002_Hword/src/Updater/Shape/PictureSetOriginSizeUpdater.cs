/*
 * Enables the widget only when a picture is selected and the object's status item equals the
 * original state. A missing status item counts as 0. Any other selection or state disables the
 * widget.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class PictureSetOriginSizeUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordMarkerProxy markerProxy = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (markerProxy.GetSelectionType() == SelectionType.SEL_PICTURE)
            {
                HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
                TalretecParameterSet objSet = uiHelper.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);
                int nObjectState = 0;
                if (objSet.ItemExist(HwordDefine.Default.ParameterName.NAME_OBJ_STATUS))
                    nObjectState = objSet.GetUInt(HwordDefine.Default.ParameterName.NAME_OBJ_STATUS);
                // The early return keeps the disabling statement at the end from overriding this
                // enable.
                if (nObjectState == (int)HwordCoreDef.ObjectState.OBJ_STATE_ORIGINAL)
                {
                    (widget as Talretec.Controls.Views.View).IsEnabled = true;
                    return;
                }
            }
            (widget as Talretec.Controls.Views.View).IsEnabled = false;
        }
    }
}
