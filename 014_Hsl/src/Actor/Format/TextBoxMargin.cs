/*
 * Builds the parameter set for one text box inset margin from an edited number. The base actor
 * picks the margin item from its ActionId, and the four subclasses add nothing, so the registered
 * action decides which side is set.
 */
using System;
using Talretec.Controls;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class TextBoxMarginBaseActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);

            int marginItem = 0;
            // Left, top, right and bottom actions map to items 16396 to 16399 in that order. Any
            // other action returns null, so no margin is set.
            switch (this.ActionId)
            {
                case HslAID.HSLAID_TEXT_INSET_MARGIN_LEFT:
                    marginItem = 16396;
                    break;
                case HslAID.HSLAID_TEXT_INSET_MARGIN_TOP:
                    marginItem = 16397;
                    break;
                case HslAID.HSLAID_TEXT_INSET_MARGIN_RIGHT:
                    marginItem = 16398;
                    break;
                case HslAID.HSLAID_TEXT_INSET_MARGIN_BOTTOM:
                    marginItem = 16399;
                    break;
                default:
                    return null;
            }

            set.SetFloat(marginItem, 10, Convert.ToSingle(value));
            return set;
        }
    }

    class TextBoxMarginLeftActor : TextBoxMarginBaseActor
    {
    }

    class TextBoxMarginTopActor : TextBoxMarginBaseActor
    {
    }

    class TextBoxMarginRightActor : TextBoxMarginBaseActor
    {
    }

    class TextBoxMarginBottomActor : TextBoxMarginBaseActor
    {
    }
}
