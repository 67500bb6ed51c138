/*
 * Provides font style actors such as bold, italic, underline and kumimoji. Each subclass passes a
 * fixed action id, and the base writes that id unchanged into item 16401 of the default parameter
 * set, after the base default has succeeded.
 */
using System.Windows;

using TalretecParameterSetModule;

using Talretec.Controls;

using Hsl.Define;
using Hsl.Dlg;

/////////////////////////////////////////////////////////////////////////////

namespace Hsl.Actor.Format
{
    class FontStyleBaseActor : HslActor
    {
        int m_ActionID;

        public FontStyleBaseActor(int actionID)
        {
            m_ActionID = actionID;
        }

        protected override bool OnGetDefault(ref TalretecParameterSet set)
        {
            // If the base default fails, false is returned and item 16401 is not written.
            if (!base.OnGetDefault(ref set)) return false;
            // The stored id itself is the value, so for BoldActor, item 16401 becomes 33814.
            set.SetInt(16401, 5, m_ActionID);
            return true;
        }
    }

    class BoldActor : FontStyleBaseActor
    {
        public BoldActor() : base(33814) { }
    }

    class ItalicActor : FontStyleBaseActor
    {
        public ItalicActor() : base(33815) { }
    }

    class UnderlineActor : FontStyleBaseActor
    {
        public UnderlineActor() : base(33816) { }
    }

    class StrikeOutActor : FontStyleBaseActor
    {
        public StrikeOutActor() : base(33818) { }
    }

    /// <summary>
    /// Shadow uses 33817, which sits between Underline's 33816 and StrikeOut's 33818; the ids do
    /// not follow the class order.
    /// </summary>
    class TextShadowActor : FontStyleBaseActor
    {
        public TextShadowActor() 
            : base(33817)
        { }
    }

    class TextEmbossActor : FontStyleBaseActor
    {
        public TextEmbossActor()
            : base(33819)
        { }
    }

    /// <summary>
    /// Kumimoji's id, 33912, lies outside the 33814 to 33819 range that the other styles use.
    /// </summary>
    class SetKumimojiActor : FontStyleBaseActor
    {
        public SetKumimojiActor() : base(33912) { }
    } 

}
