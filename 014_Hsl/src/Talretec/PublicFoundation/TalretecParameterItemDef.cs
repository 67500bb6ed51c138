namespace Talretec.PublicFoundation
{
    /// <summary>
    /// Item ids of the shape format parameter sets the text and picture updaters read: the fill
    /// set nested in a text set, the fill colour's transparency (0..1) and gradient brush inside
    /// it, and the lock-aspect-ratio flag of a size set.
    /// </summary>
    public static class TalretecParameterItemDef
    {
        public static class ParameterItemType
        {
            public const int PT_FILLSET = 0x0101;
            public const int PT_FILL_COLORTRANSPARENCY = 0x0102;
            public const int PT_FILL_GRADIENT_BRUSH = 0x0103;
            public const int PTNP_BOOLLOCKASPECTRATIO = 0x0201;
        }
    }
}
