using System;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Converts between a document's logical units and physical units. A logical unit is given by
    /// its dots per inch (dpi); EMU are English Metric Units (914400 per inch), render pixels are
    /// 96 per inch, and DrawingML stores angles in 60000ths of a degree and ratios in 100000ths.
    /// </summary>
    public static class UnitConverter
    {
        private const double PointsPerInch = 72.0;
        private const double CmPerInch = 2.54;
        private const double PixelsPerInch = 96.0;
        private const double EmuPerDegree = 60000.0;
        private const double EmuPerRatio = 100000.0;

        public static int LogicalToEmu(double value, int dpi)
        {
            return Round(value * OfficeDef.EMU_PER_INCH / dpi);
        }

        public static int EmuToLogical(long emu, int dpi)
        {
            return Round((double)emu * dpi / OfficeDef.EMU_PER_INCH);
        }

        public static float LogicalToPt(double value, int dpi)
        {
            return (float)(value * PointsPerInch / dpi);
        }

        public static float PtToLogical(double pt, int dpi)
        {
            return (float)(pt * dpi / PointsPerInch);
        }

        public static float LogicalToCm(double value, int dpi)
        {
            return (float)(value * CmPerInch / dpi);
        }

        public static float CmToLogical(double cm, int dpi)
        {
            return (float)(cm * dpi / CmPerInch);
        }

        public static int PxToLogical(double px, int dpi)
        {
            return Round(px * dpi / PixelsPerInch);
        }

        public static float LogicalToRender(double value, int dpi)
        {
            return (float)(value * PixelsPerInch / dpi);
        }

        public static int DegreeToEmu(double degree)
        {
            return Round(degree * EmuPerDegree);
        }

        public static int RatioToEmu(double ratio)
        {
            return Round(ratio * EmuPerRatio);
        }

        private static int Round(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
