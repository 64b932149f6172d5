/*
 * Static helpers for drawing. They derive 3D shade colors from a base color, map a value in [min,
 * max] onto a pixel distance, and format number strings by swapping the decimal point and
 * shortening exponent notation. The decimal-point character comes from DrawSetting.deciPointType.
 */
using System;

namespace MelviRix.Platform
{
    public class DrawHelper
    {
        public static void GetShadeColor(PColor color, out PColor light, out PColor dark)
        {
            // Light adds 63 per channel, capped at 255; dark is the capped light minus 127,
            // floored at 0. Example: (200,100,10) gives light (255,163,73) and dark (128,36,0).
            int r = color.R + 63;
            int g = color.G + 63;
            int b = color.B + 63;
			
            if (r > 255)
            {
                r = 255;
            }
            if (g > 255)
            {
                g = 255;
            }
            if (b > 255)
            {
                b = 255;
            }
			
            light = new PColor(255, r, g, b);
			
            r -= 127;
            g -= 127;
            b -= 127;
			
            if (r < 0)
            {
                r = 0;
            }
            if (g < 0)
            {
                g = 0;
            }
            if (b < 0)
            {
                b = 0;
            }
			
            dark = new PColor(255, r, g, b);
        }
		
        public static double GetPositionFromMin(int distance, double min, double max, double value)
        {
            double position = 0;
            if (max != min)
            {
                // Rounds half up: distance 100, min 0, max 10 and value 2.5 give floor(25.5) = 25;
                // equal min and max return 0.
                position = System.Math.Floor((value- min)/ (max- min) * distance + 0.5);
            }
			
            return position;
        }
		
        public static double GetPositionFromMax(int distance, double min, double max, double value)
        {
            double position = 0;
            if (max != min)
            {
                // Measured from the max end: the same input, value 2.5 between 0 and 10 over 100,
                // gives floor(75.5) = 75.
                position = System.Math.Floor((value- max)/ (min- max) * distance + 0.5);
            }
			
            return position;
        }
		
        public static void ChangeDecimalPoint(ref string str)
        {
            ChangeDecimalPoint(DrawSetting.deciPointType, ref str);
        }
		
        public static void ChangeDecimalPoint(DeciPointType type, ref string str)
        {
            // Every occurrence is replaced, not only the decimal point; a type with no case here
            // leaves str unchanged.
            switch (type)
            {
				
            case DeciPointType.Dot:
                str = str.Replace(',', '.');
                break;
            case DeciPointType.Comma:
                str = str.Replace('.', ',');
                break;
            }
        }
		
        public static void ShortenExponentString(ref string str)
        {
            str = str.TrimStart();
		
            // 统一转换为大写之后处理
            str = str.ToUpper();
			
            // 去掉开始的0
            int p;
            if ((p = str.IndexOf('E')) >= 0)
            {
                // Any character after E other than '+' is skipped as a sign, then at most two
                // leading exponent zeros are removed: "1.5E+005" becomes "1.5E5" and "1.5e-005"
                // becomes "1.5E-5".
                p++;
                if (str[p] == '+')
                {
                    str = str.Remove(p, 1);
                }
                else
                {
                    p++;
                }
				
                if (str[p] == '0')
                {
                    str = str.Remove(p, 1);
                    if (p < str.Length && str[p] == '0')
                    {
                        str = str.Remove(p, 1);
                    }
                }
            }
        }
		
        public static void ShortenExponentStringA(ref string str)
        {
            ShortenExponentString(ref str);
			
            // 去掉小数部分的0
            char deciPoint = (DrawSetting.deciPointType == DeciPointType.Dot) 
                ? '.'
                    : ',';
            int deciPointPos = str.IndexOf(deciPoint);
            int ePos = str.IndexOf('E') -1;
            if ((deciPointPos >= 0) &&
                (ePos >= 0) &&
                (deciPointPos < ePos))
            {
                // Walks back from the digit before E and stops at the first nonzero digit;
                // removing from the end keeps lower indices valid. "2.500E5" becomes "2.5E5", and
                // "2.000E5" loses the point too, giving "2E5".
                for (int i = ePos; i >= deciPointPos; i--)
                {
                    if ((str[i] != '0') &&
                        (str[i] != deciPoint))
                    {
                        break;
                    }
                    str = str.Remove(i, 1);
                }
            }
        }
    }
}
