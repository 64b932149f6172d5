/*
 * Tests DrawHelper's pure helpers: shade colours around a base colour, the pixel position of a
 * value on a min..max scale, and number text reformatted for the decimal separator and shortened
 * exponents. The last test changes the static DrawSetting.deciPointType and restores Dot in
 * finally, so later tests see the default.
 */
using MelviRix.Platform;
using Xunit;

namespace LibPlatform.Tests
{
	public class DrawHelperTests
	{
		[Fact]
		public void ShadeColorsClampLightAndDark()
		{
			PColor light, dark;
			// Light adds 63 per channel, with green clamped at 255; the dark blue channel clamps
			// at 0.
			DrawHelper.GetShadeColor(new PColor(100, 200, 10), out light, out dark);
			Assert.Equal(new PColor(163, 255, 73), light);
			Assert.Equal(new PColor(36, 128, 0), dark);
		}

		[Fact]
		public void PositionsRoundFromEitherEnd()
		{
			// 2.355 on 0..10 over 100 pixels is 23.55, which rounds to 24. From the max end, 2
			// lies (10-2)/10*100 = 80 away. An empty range (5..5) yields 0.
			Assert.Equal(24, DrawHelper.GetPositionFromMin(100, 0, 10, 2.355));
			Assert.Equal(80, DrawHelper.GetPositionFromMax(100, 0, 10, 2));
			Assert.Equal(0, DrawHelper.GetPositionFromMin(100, 5, 5, 7));
			Assert.Equal(0, DrawHelper.GetPositionFromMax(100, 5, 5, 7));
		}

		[Fact]
		public void NumberTextFollowsDecimalPointSetting()
		{
			string text = "1,5";
			DrawHelper.ChangeDecimalPoint(DeciPointType.Dot, ref text);
			Assert.Equal("1.5", text);

			text = " 1.500E+005";
			// Only the space, plus sign and exponent zeros go; the A variant also trims trailing
			// mantissa zeros and upper-cases e.
			DrawHelper.ShortenExponentString(ref text);
			Assert.Equal("1.500E5", text);
			text = "2.5e-003";
			DrawHelper.ShortenExponentStringA(ref text);
			Assert.Equal("2.5E-3", text);
			text = "1.500E+005";
			DrawHelper.ShortenExponentStringA(ref text);
			Assert.Equal("1.5E5", text);

			DrawSetting.deciPointType = DeciPointType.Comma;
			try
			{
				text = "1.500E+005";
				// This overload takes the separator from DrawSetting.deciPointType.
				DrawHelper.ChangeDecimalPoint(ref text);
				Assert.Equal("1,500E+005", text);
				DrawHelper.ShortenExponentStringA(ref text);
				Assert.Equal("1,5E5", text);
			}
			finally
			{
				DrawSetting.deciPointType = DeciPointType.Dot;
			}
		}
	}
}
