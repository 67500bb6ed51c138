using System;
using Talretec.Controls;

namespace Hsl.Util
{
    /// <summary>
    /// Converts between the document's logical units (dpi units per inch, e.g. 914400 EMU) and
    /// device pixels of the screen at a zoom: device = logical / dpi * screen dpi * zoom, with the
    /// screen's dpi 96 times the display scale (CoordinateUtil.DpiWidthFactor). Results are
    /// rounded to whole units.
    /// </summary>
    public static class HslRenderConverter
    {
        private const double PixelsPerInch = 96d;

        public static int LogicalToDevice(double logical, int dpi, double zoom)
        {
            if (dpi <= 0)
            {
                return 0;
            }
            return (int)Math.Round(logical / (double)dpi * ScreenDpi * zoom);
        }

        public static int DeviceToLogical(int device, int dpi, double zoom)
        {
            if (zoom <= 0)
            {
                return 0;
            }
            return (int)Math.Round(device * (double)dpi / (ScreenDpi * zoom));
        }

        private static double ScreenDpi
        {
            get
            {
                double factor = CoordinateUtil.DpiFactor(true);
                return PixelsPerInch * (factor > 0 ? factor : 1d);
            }
        }
    }
}
