using System;
using Talretec.Controls;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    /// <summary>
    /// Sends one text box margin as a float. The item is chosen by action id: 33937..33940 map to
    /// items 16396..16399.
    /// </summary>
    class TextBoxMarginBaseActor : HslNumberEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);

            int item = 0;
            switch (this.ActionId)
            {
                case 33937:
                    item = 16396;
                    break;
                case 33938:
                    item = 16397;
                    break;
                case 33939:
                    item = 16398;
                    break;
                case 33940:
                    item = 16399;
                    break;
                default:
                    // Any other action id returns null, and no margin is sent.
                    return null;
            }

            set.SetFloat(item, 10, Convert.ToSingle(value));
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
