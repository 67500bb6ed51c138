/*
 * Reads the text flow type of the selected object's shape text from the object parameter set. It
 * casts that value to a text flow and hands it to an overridable hook that changes the widget's
 * alignment string. The base hook does nothing. The update stops quietly when the UI helper, the
 * shape text item or the flow type item is missing.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;
using HwordDefine;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class BaseVertAlignTopUpdater : HwordUpdater
    {
		/// <summary>
		/// Subclasses override this hook. The widget is passed by ref, so an override may replace
		/// the caller's reference.
		/// </summary>
		protected virtual void ChangeAlignString(ref Widget widget, HwordCoreDef.TextFlow flowIndex)
		{
        }
        
		protected override void OnUpdate(Widget widget, int flag)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null) return;
            using TalretecParameterSet paraSet = uiHelper.GetParameterSet(ParameterType.PARA_OBJECT, -1, -1);
            if (!paraSet.ItemExist(HwordDefine.Default.ParameterName.NAME_SHAPE_TEXT_VALUE)) return;
            using TalretecParameterSet setShapeText = paraSet.GetItemSet(HwordDefine.Default.ParameterName.NAME_SHAPE_TEXT_VALUE);
			if(!setShapeText.ItemExist(HwordDefine.Default.ParameterName.NAME_SHAPE_TEXT_FLOW_TYPE)) return;
			int nType = setShapeText.GetInt(HwordDefine.Default.ParameterName.NAME_SHAPE_TEXT_FLOW_TYPE);
            
			ChangeAlignString(ref widget, (HwordCoreDef.TextFlow)nType);
        }
    }
}
