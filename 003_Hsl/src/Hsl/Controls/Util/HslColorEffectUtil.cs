using System;
using System.Windows.Media;

namespace Hsl.Controls.Util
{
	/// <summary>
	/// DrawingImage에 Color를 적용할 때 필요
	/// </summary>
	public sealed class HslColorEffectUtil
	{
		/// <summary>
		/// Works on ScR, ScG and ScB in 0 to 1 and leaves alpha alone. Tint 1 keeps the colour and
		/// tint 0 gives white.
		/// </summary>
		public static void ApplyTintToRgb(ref System.Windows.Media.Color color, double tint)
		{
			float linR = color.ScR;
			float linG = color.ScG;
			float linB = color.ScB;
            
            // convert R to linear RGB
            linR = (float)Math.Pow(linR, 2.3);
            
            // convert G to linear RGB
            linG = (float)Math.Pow(linG, 2.3);
            
            // convert B to linear RGB
            linB = (float)Math.Pow(linB, 2.3);
            
            // apply tint (in linear RGB)
            linR = (float)(1.0 - tint + linR * tint);
            // Example for tint 0.5 and ScR 0: 0 becomes 0.5, then 0.5^(1/2.3) is about 0.74. Tint
            // outside 0 to 1 is not clamped here.
            linG = (float)(1.0 - tint + linG * tint);
            linB = (float)(1.0 - tint + linB * tint);
            
            // convert R back to standard RGB
            linR = (float)Math.Pow(linR, 1 / 2.3f);
            
            // convert G back to standard RGB
            linG = (float)Math.Pow(linG, 1 / 2.3f);
            
            // convert B back to standard RGB
            linB = (float)Math.Pow(linB, 1 / 2.3f);

			color.ScR = linR;
			color.ScG = linG;
			color.ScB = linB;
		}

		public static void ApplyShadeToRgb(ref System.Windows.Media.Color color, double shade)
		{
			// scale RGB component by applying shade in gamma space (using monitor gamma value)
            double resultR = color.R * shade;
			// Example for R 200 and shade 0.5: 200 becomes 100, a ratio of 0.5. Then 0.5^(1/2.2)
			// is about 0.73, and 0.73 times 200 gives 145. Alpha is left alone.
			double resultG = color.G * shade;
			double resultB = color.B * shade;

            // Clamping keeps the scaled value in byte range, so a shade above 1 stops at 255.
            if (resultR < 0)
            {
                resultR = 0.0;
            }
            else if(255 < resultR)
            {
                resultR = 255;
            }

			if(resultG < 0)
			{
				resultG = 0.0;
			}
			else if(255 < resultG)
			{
				resultG = 255;
			}

			if(resultB < 0)
			{
				resultB = 0.0;
			}
			else if(255 < resultB)
			{
				resultB = 255;
			}

            resultR = Math.Round(resultR);
			resultG = Math.Round(resultG);
			resultB = Math.Round(resultB);

            // Each ratio is rebuilt against the original component. The byte cast truncates rather
            // than rounds.
            resultR /= color.R;
            resultR = Math.Pow(resultR, 1.0 / 2.2);
			color.R = (System.Byte)(resultR * color.R);

			resultG /= color.G;
			resultG = Math.Pow(resultG, 1.0 / 2.2);
			color.G = (System.Byte)(resultG * color.G);

			resultB /= color.B;
			resultB = Math.Pow(resultB, 1.0 / 2.2);
			color.B = (System.Byte)(resultB * color.B);
		}
	}
}
