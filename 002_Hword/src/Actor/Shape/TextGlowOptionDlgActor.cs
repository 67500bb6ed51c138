/*
 * Points the object-property workspace base at the text-effect sheet index and the
 * IDC_TextEffect_Glow zone id.
 */
using Talretec.Foundation.Interface;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGlowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        #region Constructor & Destructor

        public TextGlowOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertySheet.kSHEET_TEXT_EFFECT;
            ZoneId = "IDC_TextEffect_Glow";
        }

        #endregion
    }

}
