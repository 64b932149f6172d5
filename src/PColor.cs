/*
 * Holds a color as four int channels, alpha first, plus named opaque colors that are each built
 * fresh on every read.
 */
namespace MelviRix.Platform
{
    public struct PColor
    {
        /// <summary>
        /// Channels are public and mutable, and values outside 0 to 255 are kept as given with no
        /// range check.
        /// </summary>
        public int A, R, G, B;

        /// <summary>
        /// The three-channel form sets alpha to 255, fully opaque.
        /// </summary>
        public PColor(int r, int g, int b)
            : this(255, r, g, b)
        {
        }

        public PColor(int a, int r, int g, int b)
        {
            this.A = a;
            this.R = r;
            this.G = g;
            this.B = b;
        }

        public static PColor White
        {
            get
            {
                // Every named color passes alpha 255 first, then red, green and blue.
                return new PColor(255, 255, 255, 255);
            }
        }

		public static PColor Red
		{
			get
			{
				return new PColor(255, 255, 0, 0);
			}
		}

		public static PColor Green
		{
			get
			{
				return new PColor(255, 0, 255, 0);
			}
		}

		public static PColor Blue
		{
			get
			{
				return new PColor(255, 0, 0, 255);
			}
		}

        public static PColor LightBlue
        {
            get
            {
                return new PColor(255, 150, 150, 202);
            }
        }

		public static PColor Black
		{
			get
			{
				return new PColor(255, 0, 0, 0);
			}
		}

		public static PColor Gray
		{
			get
			{
				return new PColor(255, 192, 192, 192);
			}
		}

		public static PColor LightGray
		{
			get
			{
				return new PColor(255, 211, 211, 211);
			}
		}

		public static PColor DarkGray
		{
			get
			{
				return new PColor(255, 169, 169, 169);
			}
		}

		public static PColor Cyan
		{
			get
			{
				return new PColor(255, 0, 255, 255);
			}
		}

		public static PColor Yellow
		{
			get
			{
				return new PColor(255, 255, 255, 0);
			}
		}

		public static PColor Purple
		{
			get
			{
				return new PColor(255, 128, 0, 128);
			}
		}

		public static PColor Orange
		{
			get
			{
				return new PColor(255, 255, 165, 0);
			}
		}
    }
}
