// Stand-in for the presentation engine's parameter keys (HshowModule.Const): the items of the
// braille translation set the braille settings dialog edits, as keys that carry their data format.
using TalretecParameterSetModule;

namespace HshowModule
{
    public static class Const
    {
        public static class Brailletranslation
        {
            /// <summary>Kind of conversion (data format 5, unsigned).</summary>
            public static readonly ParameterKey Convert = new ParameterKey(0, 5);
            /// <summary>Braille code table (data format 5, unsigned).</summary>
            public static readonly ParameterKey BrailleCode = new ParameterKey(1, 5);
        }
    }
}
