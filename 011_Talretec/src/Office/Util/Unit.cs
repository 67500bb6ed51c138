namespace Talretec.Office.Util
{
    /// <summary>
    /// A logical unit, given by how many of it make one inch (Emu.Length for EMU).
    /// </summary>
    public sealed class Unit
    {
        public int Dpi { get; private set; }

        private Unit(int dpi)
        {
            Dpi = dpi;
        }

        public static Unit Create(int dpi)
        {
            return new Unit(dpi);
        }
    }

    /// <summary>
    /// English Metric Units.
    /// </summary>
    public static class Emu
    {
        /// <summary>
        /// EMU per inch, the dpi of a logical unit measured in EMU.
        /// </summary>
        public const int Length = OfficeDef.EMU_PER_INCH;
    }
}
