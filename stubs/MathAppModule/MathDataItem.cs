// Stand-in for the equation engine's data items (MathAppModule): where the equation travels in the parameter set of a CMathDataSet.
namespace MathAppModule
{
    /// <summary>
    /// Item ids of the parameter set that a host hands the editor inside its CMathDataSet.
    /// The numbers are the stand-in's own.
    /// </summary>
    public static class MathDataItem
    {
        /// <summary>
        /// Text: the equation script. Read when the editor opens (an equation to edit), written
        /// when it closes through "insert".
        /// </summary>
        public const int Script = 0x6000;

        /// <summary>
        /// Int: 1 when the editor closed through "insert" (the script is to be put in the
        /// document), 0 when it was closed without it.
        /// </summary>
        public const int Result = 0x6001;
    }
}
