using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HwordAppModule;
using Hword.Util;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class OutlineZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// Disabled without a base-object set or when line type item 614 equals 1; any other value
        /// leaves it enabled. The set is disposed before returning.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return false;

            TalretecParameterSet pParaSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
            if (pParaSet == null) return false;
            int nLineType = pParaSet.GetInt(614);
            bool bEnabled = true;
            if (nLineType == 1)
            {
                bEnabled = false;
            }
            
            pParaSet.Dispose();
            pParaSet = null;

            return bEnabled;
        }

        /// <summary>
        /// The header colour is read from the pen/brush parameter set.
        /// </summary>
        protected override ParameterType GetParameterType()
        {
            return ParameterType.eParaSetPenBrush;
        }
        
    }
}
