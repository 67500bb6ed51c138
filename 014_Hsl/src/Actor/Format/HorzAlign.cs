/*
 * Provides paragraph horizontal-alignment actors. Each subclass hands the base one action id,
 * which GetAlignType maps to a TextHAlignment value. That value is written into item 16385 of the
 * default parameter set, but only after the base default succeeds.
 */
using TalretecParameterSetModule;

using Hsl.Define;
using Hsl.Dlg;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
     class TextAlignHorzBaseActor : HslActor
	{
		private int m_ActionID;

		public TextAlignHorzBaseActor(int actionID) { m_ActionID = actionID; }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			// If the base default fails, the set is left alone and false is returned.
			if( !base.OnGetDefault(ref set) ) return false;
			set.SetInt(16385, 5, (int)GetAlignType());
            return true;
		}

        private HslDef.TextHAlignment GetAlignType()
        {
            switch(m_ActionID)
            {
                case 33798: return HslDef.TextHAlignment.TextAlignLeft;
                case 33799: return HslDef.TextHAlignment.TextAlignHCenter;
                case 33800: return HslDef.TextHAlignment.TextAlignRight;
                case 33801: return HslDef.TextHAlignment.TextAlignShare;
                case 33802: return HslDef.TextHAlignment.TextAlignEven;
                // An unknown action id is written as -1 rather than rejected.
                default:return (HslDef.TextHAlignment)(-1);
            }
        }
	}

    class ParaLeftActor : TextAlignHorzBaseActor
    {
        public ParaLeftActor() : base(33798) { }
    }

    class ParaCenterActor : TextAlignHorzBaseActor
    {
        public ParaCenterActor() : base(33799) { }
    }

    class ParaRightActor : TextAlignHorzBaseActor
    {
        public ParaRightActor() : base(33800) { }
    }

    /// <summary>
    /// Id 33801 maps to TextAlignShare, and the next actor's 33802 maps to TextAlignEven.
    /// </summary>
    class ParaBothActor : TextAlignHorzBaseActor
    {
        public ParaBothActor() : base(33801) { }
    }

    class ParaDistributionActor : TextAlignHorzBaseActor
    {
        public ParaDistributionActor() : base(33802) { }
    }
}
