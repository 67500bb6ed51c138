/*
 * Converts between WPF Color and hue/saturation/luminance, wraps hue degrees and clamps ratios,
 * scales or shifts single channel ratios in a gamma space, and turns colors into hex text or a
 * 32-bit value. HslToRgb and RgbToHsl both wrap hue through ConstrainDegree. The only shared state
 * is the Random that PickRandomBrush creates lazily.
 */
using Talretec.Controls;
using System;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Util
{
    public class ColorUtil
    {
        /// <summary>
        /// ModulateRgb and OffsetRgb raise a 0..1 ratio to this power before scaling or shifting
        /// it, then take it back with _gamma, the reciprocal.
        /// </summary>
        private const float _inverseGamma = 2.3f;
        private const float _gamma = 1f / 2.3f;

        private static SolidColorBrush[] localBrushes = new[]
            {
                Brushes.Red,
                Brushes.Orange,
                Brushes.Yellow,
                Brushes.Green,
                Brushes.Blue,
                Brushes.Navy,
                Brushes.Purple,
                Brushes.LemonChiffon,
                Brushes.Aquamarine
            };

        private static Random rand;

        public static SolidColorBrush PickRandomBrush()
        {
            if (rand == null)
            {
                // Seeded with the array length, 9, so each run draws the same sequence of brushes.
                rand = new Random(localBrushes.Length);
            }
            int i = rand.Next(localBrushes.Length);
            return localBrushes[i];
        }

        /// <summary>
        /// Luminance is the mean of the largest and smallest channel, and hue is measured from the
        /// largest channel; alpha is ignored. Pure red (255,0,0) gives max 1, min 0, lum 0.5, sat
        /// 1/(2-1) = 1 and hue 0.
        /// </summary>
        public static void RgbToHsl(Color color, out float hueDegree, out float satRatio, out float lumRatio)
        {
            // Compute RGB ratio
            float rRatio = color.R / 255F;
            float gRatio = color.G / 255F;
            float bRatio = color.B / 255F;

            // Compute max and min of RGB value
            float min = Math.Min(rRatio, Math.Min(gRatio, bRatio));
            float max = Math.Max(rRatio, Math.Max(gRatio, bRatio));
            float delta = max - min;

            // Luminance
            lumRatio = (min + max) / 2F;

            // Saturation
            if (lumRatio > 0.0f && lumRatio < 1.0f)
            {
                // The divisor is the largest spread possible at this luminance, so sat stays in
                // 0..1; lum of exactly 0 or 1 takes the else branch and avoids dividing by zero.
                satRatio = delta / ((lumRatio < 0.5f) ? (2f * lumRatio) : (2f - 2f * lumRatio));
            }
            else
            {
                satRatio = 0.0f;
            }

            // Hue
            hueDegree = 0F;
            if (delta > 0F)
            {
                // The != guards settle ties between equal largest channels: for r = g > b only the
                // green branch runs, giving 2 + (b - r)/delta = 1, which becomes 60°.
                if (max == rRatio && max != gRatio)
                {
                    hueDegree = (gRatio - bRatio) / delta;
                }
                if (max == gRatio && max != bRatio)
                {
                    hueDegree = 2F + (bRatio - rRatio) / delta;
                }
                if (max == bRatio && max != rRatio)
                {
                    hueDegree = 4F + (rRatio - gRatio) / delta;
                }

                // The red branch can go negative, so the result is wrapped: r=1, g=0, b=0.5 gives
                // -0.5, then -30, then 330.
                hueDegree = ConstrainDegree(hueDegree * 60F);
            }
            else
            {
                hueDegree = 0.0f;
            }
        }

        /// <summary>
        /// satMod and lumMod scale the inputs, and each channel is clipped to 0..1 only at the end.
        /// Example: hue 0, sat 1, lum 0.5 gives an r ramp of 2, flattened to 1, diff0 = 2, then
        /// (1-0.5)*2 + 0 = 1, so (255,0,0).
        /// </summary>
        public static Color HslToRgb(float hueDegree, float satRatio, float lumRatio, byte alpha, float satMod = 1f, float lumMod = 1f)
        {
            // Constrain value
            float hue = ConstrainDegree(hueDegree);
            float sat = satRatio * satMod;
            float lum = lumRatio * lumMod;

            float rRatio = 0f;
            float gRatio = 0f;
            float bRatio = 0f;

            if (hue < 120)
            {
                rRatio = (120f - hue) / 60f;
                gRatio = hue / 60f;
                bRatio = 0f;
            }
            else if (hue < 240)
            {
                rRatio = 0f;
                gRatio = (240f - hue) / 60f;
                bRatio = (hue - 120f) / 60f;
            }
            else
            {
                rRatio = (hue - 240f) / 60f;
                gRatio = 0f;
                bRatio = (360f - hue) / 60f;
            }

            rRatio = Math.Min(rRatio, 1.0f);
            gRatio = Math.Min(gRatio, 1.0f);
            bRatio = Math.Min(bRatio, 1.0f);

            float diff0 = 2f * sat * rRatio + (1f - sat);
            float diff1 = 2f * sat * gRatio + (1f - sat);
            float diff2 = 2f * sat * bRatio + (1f - sat);

            if (lum < 0.5)
            {
                rRatio = lum * diff0;
                gRatio = lum * diff1;
                bRatio = lum * diff2;
            }
            else
            {
                rRatio = (1 - lum) * diff0 + 2 * lum - 1;
                gRatio = (1 - lum) * diff1 + 2 * lum - 1;
                bRatio = (1 - lum) * diff2 + 2 * lum - 1;
            }

            // Constrain ratio
            rRatio = ConstrainRatio(rRatio);
            gRatio = ConstrainRatio(gRatio);
            bRatio = ConstrainRatio(bRatio);

            // Return color
            return Color.FromArgb(alpha, (byte)Math.Round(rRatio * 255f), (byte)Math.Round(gRatio * 255f), (byte)Math.Round(bRatio * 255f));
        }

        public static float ConstrainDegree(float degree)
        {
            float minDegree = 0f;
            float maxDegree = 360f;

            // Constrain degree
            if (degree < minDegree || degree > maxDegree)
            {
                // Integer division removes whole turns: 400 becomes 40; -400 becomes -40, then
                // 320. Exactly 360 is returned unchanged.
                int offset = (int)degree / (int)maxDegree;
                degree -= (maxDegree * (float)offset);
                if (degree < minDegree)
                {
                    degree = maxDegree + degree;
                }
            }

            return degree;
        }

        public static float ConstrainRatio(float ratio)
        {
            return Math.Max(Math.Min(ratio, 1.0f), 0.0f);
        }

        public static float Clamp(float value, float low, float high)
        {
            return Math.Max(Math.Min((value), (high)), (low));
        }

        public static float ModulateRgb(float rgbRatio, float mod)
        {
            float ratio = Clamp(rgbRatio, 0f, 1f);

            // A negative mod counts as 0 and gives black. For 0.5 with mod 2: 0.5^2.3 ≈ 0.203,
            // times 2 ≈ 0.406, back ≈ 0.676.
            ratio = ((float)Math.Pow(ratio, _inverseGamma)) * (mod < 0 ? 0f : mod);

            return Math.Min(1, (float)Math.Pow(ratio, _gamma));
        }

        public static float OffsetRgb(float rgbRatio, float off)
        {
            float ratio = Clamp(rgbRatio, 0f, 1f);

            // The offset is added in gamma space and floored at 0; the result is capped at 1 on
            // return.
            ratio = Math.Max(0f, ((float)Math.Pow(ratio, _inverseGamma)) + off);

            return Math.Min(1, (float)Math.Pow(ratio, _gamma));
        }

        public static string ToHexColor(Color color)
        {
            // Gives six uppercase hex digits, RRGGBB, with no '#' and no alpha: (255,128,0) gives
            // "FF8000".
            return string.Format("{0}{1}{2}", color.R.ToString("X2"), color.G.ToString("X2"), color.B.ToString("X2"));
        }

        public static Color ConvertFromUInt32ToColor(uint color)
        {
            // BitConverter follows machine byte order; on little-endian the lowest byte is red and
            // the highest alpha, so 0xFF030201 gives A=255, R=1, G=2, B=3.
            byte[] bEnc = BitConverter.GetBytes(color);

            return Color.FromArgb(bEnc[3], bEnc[0], bEnc[1], bEnc[2]);
        }

        public static uint ConvertFromColorToUInt32(Color color)
        {
            return BitConverter.ToUInt32(new byte[] { color.R, color.G, color.B, color.A }, 0);
        }
    }
}
