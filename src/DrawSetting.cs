/*
 * Global drawing defaults held in static fields: a font name with four size steps, the
 * decimal-point style read by DrawHelper, and date and month formats. Changing them affects every
 * later reader.
 */
using System;

namespace MelviRix.Platform
{
    public class DrawSetting
    {
        public DrawSetting()
        {
        }
		
        public static System.String fontName = "宋体";
        public static int fontMinSize = 4;
        public static int fontSmallSize = 8;
        public static int fontNormalSize = 12;
        public static int fontBigSize = 16;

        public static DeciPointType deciPointType = DeciPointType.Dot;
        public static DateFormat DateFormat = DateFormat.YMD;
        public static MonthFormat MonthFormat = MonthFormat.Digital;
    }
}
