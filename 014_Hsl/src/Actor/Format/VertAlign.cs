/*
 * Provides paragraph vertical-alignment actors. Each subclass pairs one of three action ids with a
 * centre flag. The default parameter set receives the mapped TextVAlignment in item 16385 and the
 * flag as 1 or 0 in item 16400. Top and bottom are swapped when the current text direction is
 * neither 0 nor Vert270.
 */
using TalretecParameterSetModule;

using Hsl.Define;
using Hsl.Dlg;
using HslAppModule;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
     class TextAlignVertBaseActor : HslActor
	{
		private int m_ActionID;
        private bool m_IsVertCenter;

		public TextAlignVertBaseActor(int actionID, bool isVertCenter) { m_ActionID = actionID; m_IsVertCenter = isVertCenter; }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			if( !base.OnGetDefault(ref set) ) return false;

            HslDef.TextVAlignment base_typing = GetAlignType();
            // The direction is queried twice from the current frame. When no frame or helper
            // exists it comes back as -1, which is neither 0 nor Vert270, so the swap still
            // happens: ParaTopActor then writes TextAlignBottom. TextAlignVCenter is never
            // swapped.
            if ((int)GetTextDirection() != 0 && GetTextDirection() != HslDef.TextVerticalType.TextVerticalType_Vert270)
            {
                if (HslDef.TextVAlignment.TextAlignTop == base_typing) base_typing = HslDef.TextVAlignment.TextAlignBottom;
                else if (HslDef.TextVAlignment.TextAlignBottom == base_typing) base_typing = HslDef.TextVAlignment.TextAlignTop;
            }

			set.SetInt(16385, 5, (int)base_typing );
			// The centre flag is the only difference between the plain and the Center variants.
			set.SetInt(16400, 5, m_IsVertCenter ? 1 : 0);
			return true;
		}

        private HslDef.TextVAlignment GetAlignType()
        {
            switch (m_ActionID)
            {
                case 33803: return HslDef.TextVAlignment.TextAlignTop;
                case 33804: return HslDef.TextVAlignment.TextAlignVCenter;
                case 33805: return HslDef.TextVAlignment.TextAlignBottom;
                // An unknown id is written as -1, and the top/bottom swap leaves it unchanged.
                default:return (HslDef.TextVAlignment)(-1);
            }
        }
        protected HslDef.TextVerticalType GetTextDirection()
        {
            HslFrame frame = HslApp.Instance.Current;
            // -1 signals that no frame or UI helper was available to ask.
            if (frame == null) return (HslDef.TextVerticalType)(-1);
            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null) return (HslDef.TextVerticalType)(-1);

            return (HslDef.TextVerticalType)helper.GetTextDirection();
        }
	}

    class ParaTopActor : TextAlignVertBaseActor
    {
        public ParaTopActor() : base(33803, false) { }
    }

    class ParaMiddleActor : TextAlignVertBaseActor
    {
        public ParaMiddleActor() : base(33804, false) { }
    }

    class ParaBottomActor : TextAlignVertBaseActor
    {
        public ParaBottomActor() : base(33805, false) { }
    }

    /// <summary>
    /// The Center variants reuse the same three ids with the flag set, so only item 16400 differs
    /// from ParaTopActor and its siblings.
    /// </summary>
    class ParaTopCenterActor : TextAlignVertBaseActor
    {
        public ParaTopCenterActor() : base(33803, true) { }
    }

    class ParaMiddleCenterActor : TextAlignVertBaseActor
    {
        public ParaMiddleCenterActor() : base(33804, true) { }
    }

    class ParaBottomCenterActor : TextAlignVertBaseActor
    {
        public ParaBottomCenterActor() : base(33805, true) { }
    }
}
