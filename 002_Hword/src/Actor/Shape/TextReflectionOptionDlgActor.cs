/*
 * Points the workspace base at the text-effect sheet index and the IDC_TextEffect_Reflection zone
 * id.
 */
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionOptionDlgActor : ObjectPropertyWorkspaceBaseActor
    {
        public TextReflectionOptionDlgActor()
        {
            TabIndex = (int)ObjectPropertySheet.kSHEET_TEXT_EFFECT;
            ZoneId = "IDC_TextEffect_Reflection";
        }
    }
}
