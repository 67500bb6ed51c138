/*
 * Points the workspace base at the text-effect sheet index and the IDC_TextEffect_Shadow zone id.
 */
using Talretec.Foundation.Interface;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextShadowOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextShadowOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertySheet.kSHEET_TEXT_EFFECT;
            ZoneId = "IDC_TextEffect_Shadow";
        }
    }
}
