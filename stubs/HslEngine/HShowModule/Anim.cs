// Stand-in for the presentation engine's animation definitions (HShowModule.Anim): when an
// animation starts, as the timing set's enter type stores it.
namespace HShowModule
{
    public static class Anim
    {
        public enum HSHOW_ENTER_TYPE
        {
            /// <summary>On click.</summary>
            HSHOW_ENTER_TYPE_CLICK = 0,
            /// <summary>With the previous animation.</summary>
            HSHOW_ENTER_TYPE_WITH = 1,
            /// <summary>After the previous animation.</summary>
            HSHOW_ENTER_TYPE_AFTER = 2,
        }
    }
}
