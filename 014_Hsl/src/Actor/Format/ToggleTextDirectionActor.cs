/*
 * Builds the default for a toggle that moves text to its next direction. OnGetDefault reads the
 * current direction from the UI helper, advances it, and writes it to item 16391. It returns true
 * in every case and does not call the base default.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class ToggleTextDirectionActor : HslActor
    {
        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            var type = (HslDef.TextVerticalType)this.GetTextDirection();
            // Vert270 steps to WordArtVertRtl, either word art value wraps to Horiz, and anything
            // else moves up one enum value. A missing frame or helper gives -1, which becomes 0.
            if (type == HslDef.TextVerticalType.TextVerticalType_Vert270)
            {
                type = HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl;
            }
            else if (type == HslDef.TextVerticalType.TextVerticalType_WordArtVert || type == HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl)
            {
                type = HslDef.TextVerticalType.TextVerticalType_Horiz;
            }
            else
            {
                type = type + 1;
            }

            set.SetInt(16391, 5, (int)type);

            return true;
        }
        private HslDef.TextVerticalType GetTextDirection()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return (HslDef.TextVerticalType)(-1);
            }

            HslUIHelper ui = frame.GetUIHelper();
            if (ui == null)
            {
                return (HslDef.TextVerticalType)(-1);
            }

            return (HslDef.TextVerticalType)ui.GetTextDirection();
        }

    }
}
