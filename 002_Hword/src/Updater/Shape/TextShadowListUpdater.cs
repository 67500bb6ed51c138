/*
 * Highlights an entry in one of three shadow galleries. The UI helper returns a pair of shadow
 * kind and index. The index goes only to the gallery whose id matches that kind (outer, inner or
 * perspective), and every other gallery gets -1.
 */
using System.Collections.Generic;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowListUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            KeyValuePair<int, int> kvpIndex = uiHelper.GetSelctionIndex(AppModule.UIID.IDCS_TYPE_HIT_SHADOWEFFECT);

            int localIndex = kvpIndex.Key;
            int index = kvpIndex.Value;
            // For example, a pair of (inner kind, 5) yields 5 for IDC_InnerShadow and -1 for
            // IDC_OuterShadow or IDC_PerspectiveShadow.
            if (localIndex == (int)AppModule.ShadowEffect.OUTER_SHADOW && id == "IDC_OuterShadow")
            {
                return index;
            }
            else if (localIndex == (int)AppModule.ShadowEffect.INNER_SHADOW && id == "IDC_InnerShadow")
            {
                return index;
            }
            else if (localIndex == (int)AppModule.ShadowEffect.PERSPECTIVE_SHADOW && id == "IDC_PerspectiveShadow")
            {
                return index;
            }

            return -1;
        }
    }
}
