/*
 * Draws with the shared DrawIF onto a 400x300 bitmap cleared to white, then reads pixels back to
 * check clipping, lines, grids, rectangles, shadows, polygons, ellipses, text and bitmaps. xUnit
 * builds a fresh instance for each test, so every test starts on a white bitmap, and Dispose frees
 * the Graphics before the bitmap. At, Is, Blank, Ink and the counters flush g before reading. Is
 * needs an exact ARGB match, so antialiased edge pixels never count as a colour, while Ink counts
 * any non-white pixel.
 */
using System;
using System.Drawing;
using MelviRix.Platform;
using Xunit;

namespace LibPlatform.Tests
{
	public class DrawTests : IDisposable
	{
		private readonly DrawIF drawer = Drawer.DrawIF;
		private readonly Bitmap bmp = new Bitmap(400, 300);
		private readonly Graphics g;

		public DrawTests()
		{
			// The white clear lets Blank and Ink treat any non-white pixel as drawn.
			g = Graphics.FromImage(bmp);
			g.Clear(Color.White);
		}

		public void Dispose()
		{
			g.Dispose();
			bmp.Dispose();
		}

		[Fact]
		public void ClipLeavesOutsideUntouchedUntilRestore()
		{
			// RestoreState below undoes both clips at once.
			drawer.SaveState(g);
			drawer.Clip(g, new Rectangle(0, 0, 50, 50));
			// The second clip intersects the first, so only the 25..50 square takes the red fill.
			drawer.Clip(g, new Rectangle(25, 25, 50, 50));
			drawer.FillRectangle(g, PColor.Red, new Rectangle(0, 0, 100, 100));
			Assert.Equal(Rectangle.FromLTRB(25, 25, 50, 50), Ink(new Rectangle(0, 0, 100, 100)));
			drawer.RestoreState(g);
			// The clip is gone after the restore, so blue lands at (75,75), outside the old clip.
			drawer.FillRectangle(g, PColor.Blue, new Rectangle(60, 60, 40, 40));
			Assert.True(Is(75, 75, PColor.Blue));
		}

		[Fact]
		public void LinesCarryColourAndDashedOnesHaveGaps()
		{
			drawer.DrawLine(g, new Point(10, 10), new Point(110, 10), PColor.Red);
			// A one-pixel line from x 10 to 110 inclusive covers exactly 101 red pixels.
			Assert.Equal(101, CountRow(10, 10, 110, PColor.Red));
			drawer.DrawDotLine(g, new Point(10, 20), new Point(110, 20), PColor.Red);
			// The dotted line must have gaps, leaving between 20 and 80 of the 101 pixels red.
			Assert.InRange(CountRow(20, 10, 110, PColor.Red), 20, 80);
			drawer.DrawArrowLine(g, new Point(10, 30), new Point(110, 30), PColor.Blue, LineTypes.Dash, LineArrow.None);
			Assert.InRange(CountRow(30, 10, 110, PColor.Blue), 20, 90);
			drawer.DrawLines(g, new Point[] { new Point(10, 50), new Point(60, 50), new Point(60, 90) }, PColor.Green);
			Assert.True(Is(30, 50, PColor.Green) && Is(60, 70, PColor.Green));

			// 矢印は線の外側にも描かれる
			drawer.DrawArrowLine(g, new Point(150, 20), new Point(250, 20), PColor.Blue);
			drawer.DrawSingleArrowLine(g, new Point(150, 60), new Point(250, 60), PColor.Blue);
			// Rows 12 to 17 above each line catch arrowhead wings. The double arrow has them at
			// both ends, the single arrow only at its end point.
			Assert.NotEqual(Rectangle.Empty, Ink(new Rectangle(150, 12, 10, 6)));
			Assert.NotEqual(Rectangle.Empty, Ink(new Rectangle(240, 12, 10, 6)));
			Assert.Equal(Rectangle.Empty, Ink(new Rectangle(150, 52, 10, 6)));
			Assert.NotEqual(Rectangle.Empty, Ink(new Rectangle(240, 52, 10, 6)));

			// 太さのある破線
			drawer.DrawLine(g, new Rectangle(10, 200, 100, 10), PColor.Blue);
			Assert.InRange(CountColumn(Ink(new Rectangle(10, 190, 100, 30)).Left, 190, 220, PColor.Blue), 9, 11);
			Assert.InRange(CountRow(205, 10, 110, PColor.Blue), 20, 90);
		}

		[Fact]
		public void GridLinesAtEachValueInsideTheArea()
		{
			// Values 0..10 step 2 give six lines from top 10 to bottom-1 at 89, spaced 79/5 =
			// 15.8. So y = 10, 25.8→26, 41.6→42, 57.4→57, 73.2→73, 89.
			drawer.DrawHorizontalLines(g, new Rectangle(10, 10, 180, 80), 0, 10, 2, MelviRix.Platform.DashStyle.Dash, PColor.Blue);
			foreach (int y in new int[] { 10, 26, 42, 57, 73, 89 })
			{
				// Dashed, so only 60 to 170 of the 181 pixels in the row are blue.
				Assert.InRange(CountRow(y, 10, 190, PColor.Blue), 60, 170);
			}
			// The same rounding across x gives 10, 46, 82, 117, 153, 189 for spacing 179/5 = 35.8.
			drawer.DrawVerticalLines(g, new Rectangle(10, 110, 180, 80), 0, 10, 2, MelviRix.Platform.DashStyle.Dash, PColor.Blue);
			foreach (int x in new int[] { 10, 46, 82, 117, 153, 189 })
			{
				Assert.InRange(CountColumn(x, 110, 190, PColor.Blue), 30, 75);
			}
			Assert.True(Rectangle.FromLTRB(10, 10, 190, 190).Contains(Ink(new Rectangle(0, 0, 200, 300))));

			// Lines sit 36 apart from x 210 to 390. Each is solid over y 110..149, and the end y
			// of 150 is not drawn, as the Ink bounds show.
			drawer.DrawVerticalSolidLines(g, 210, 110, 390, 150, 0, 10, 2, PColor.Red);
			foreach (int x in new int[] { 210, 246, 282, 318, 354, 390 })
			{
				Assert.Equal(40, CountColumn(x, 110, 149, PColor.Red));
			}
			Assert.Equal(Rectangle.FromLTRB(210, 110, 391, 150), Ink(new Rectangle(200, 0, 200, 300)));
		}

		[Fact]
		public void RectanglesFillHalftoneAndGradient()
		{
			drawer.FillRectangle(g, PColor.Red, new Rectangle(10, 10, 50, 50));
			// The fill covers exactly the 50x50 rectangle and nothing around it.
			Assert.Equal(new Rectangle(10, 10, 50, 50), Ink(new Rectangle(0, 0, 80, 80)));
			drawer.DrawRectangle(g, PColor.Blue, new Rectangle(100, 10, 50, 50));
			// The outline's right edge lands at x + width = 150, one past the fill area's right
			// column.
			Assert.True(Is(100, 30, PColor.Blue) && Is(150, 30, PColor.Blue) && Blank(125, 35));

			// Halftone alternates per pixel in a checkerboard: neighbours differ and diagonals
			// match. Passing true shifts the phase, so (241,10) matches (200,10).
			drawer.FillHalftoneRectangle(g, new Rectangle(200, 10, 20, 20), PColor.Red, PColor.Blue, false);
			drawer.FillHalftoneRectangle(g, new Rectangle(240, 10, 20, 20), PColor.Red, PColor.Blue, true);
			Assert.NotEqual(At(200, 10), At(201, 10));
			Assert.Equal(At(200, 10), At(201, 11));
			Assert.Equal(At(200, 10), At(241, 10));
			Assert.NotEqual(At(200, 10), At(240, 10));

			// The rounded corner leaves (10,100) blank, while the straight parts of the edges are
			// drawn.
			drawer.DrawRoundRectangle(g, new Rectangle(10, 100, 60, 40), PColor.Green, 1);
			Assert.True(Blank(10, 100) && Blank(40, 120));
			Assert.False(Blank(40, 100) || Blank(10, 120));

			// Radial fill centred at (150,150) with radii 30: yellow at the centre, and 28 pixels
			// below it the pixel is already mostly blue.
			drawer.FillRectangle(g, new Rectangle(100, 100, 100, 100), new Point(150, 150), 30, 30, PColor.Yellow, new PColor[] { PColor.Blue });
			Color centre = At(150, 150), edge = At(150, 178);
			Assert.True(centre.R > 200 && centre.B < 50 && edge.B > 200 && edge.R < 50);
		}

		[Fact]
		public void ShadowedFramesColourEachEdge()
		{
			// Left red, top green, right blue, bottom yellow, each 3 pixels wide; the inside stays
			// unfilled.
			drawer.DrawShadowedRect(g, new Rectangle(10, 10, 60, 40), 3, PColor.Red, PColor.Green, PColor.Blue, PColor.Yellow);
			Assert.True(Is(11, 25, PColor.Red) && Is(40, 11, PColor.Green) && Is(68, 25, PColor.Blue) && Is(40, 48, PColor.Yellow));
			Assert.True(Blank(40, 25));

			// Left and top take the first colour, right and bottom the second. With width 2 the
			// right edge covers x 158..159, so 157 stays blank.
			drawer.DrawShadowedRect(g, new Rectangle(100, 10, 60, 40), 2, PColor.Red, PColor.Blue);
			Assert.True(Is(101, 25, PColor.Red) && Is(130, 11, PColor.Red) && Is(158, 25, PColor.Blue) && Is(130, 48, PColor.Blue));
			Assert.True(Blank(130, 25) && Blank(157, 25));

			// The fill variant paints the inside yellow inside the red top and blue bottom edges.
			drawer.FillShadowedRect(g, new Rectangle(200, 10, 60, 40), 2, PColor.Yellow, PColor.Red, PColor.Blue);
			Assert.True(Is(230, 30, PColor.Yellow) && Is(230, 10, PColor.Red) && Is(230, 49, PColor.Blue));

			drawer.FillRoundShadowedRectangle(g, new Rectangle(10, 100, 80, 50), 4, PColor.Yellow, PColor.Red, PColor.Blue);
			Assert.True(Is(50, 101, PColor.Red) && Is(50, 148, PColor.Blue) && Is(50, 125, PColor.Yellow));
		}

		[Fact]
		public void PolygonsAndPiesFillInsideOnly()
		{
			Point[] triangle = { new Point(10, 10), new Point(110, 10), new Point(10, 110) };
			// (30,30) lies inside the right triangle and (90,90) lies past its hypotenuse.
			drawer.FillPolygon(g, PColor.Red, triangle);
			Assert.True(Is(30, 30, PColor.Red) && Blank(90, 90));
			drawer.DrawPolygon(g, PColor.Blue, new Point[] { new Point(10, 150), new Point(110, 150), new Point(10, 250) });
			Assert.True(Is(60, 150, PColor.Blue) && Is(10, 200, PColor.Blue) && Blank(30, 170));
			// With GDI+ angles running clockwise from the x axis, 0..90 is the lower-right
			// quarter; the upper-left and lower-left test points stay blank.
			drawer.FillPie(g, new Rectangle(200, 10, 100, 100), 0, 90, PColor.Green);
			Assert.True(Is(270, 80, PColor.Green) && Blank(230, 30) && Blank(230, 80));
		}

		[Fact]
		public void EllipsesFillCentreAndGradientRunsDown()
		{
			// The bounding-box corner (12,12) lies outside the ellipse.
			drawer.FillEllipse(g, new Rectangle(10, 10, 100, 60), PColor.Red);
			Assert.True(Is(60, 40, PColor.Red) && Blank(12, 12));
			drawer.DrawEllipse(g, new Rectangle(120, 10, 100, 60), PColor.Blue);
			Assert.True(Blank(170, 40) && Blank(122, 12));
			// The outline reaches the box's top edge near the centre x of 170.
			Assert.NotEqual(Rectangle.Empty, Ink(new Rectangle(165, 8, 10, 4)));

			// Stops at 0 and 1 run a vertical red-to-blue gradient clipped to the ellipse; the
			// corner stays blank.
			drawer.FillEllipse(g, new Rectangle(10, 100, 100, 100), new PColor[] { PColor.Red, PColor.Blue }, new float[] { 0f, 1f });
			Color top = At(60, 105), bottom = At(60, 195);
			Assert.True(top.R > 200 && top.B < 50 && bottom.B > 200 && bottom.R < 50);
			Assert.True(Blank(12, 102));

			// The 0..90 arc with width 3 inks near 45° in the lower right, while the top of the
			// circle stays clear.
			drawer.DrawArc(g, new Rectangle(200, 100, 100, 100), 0, 90, PColor.Green, 3);
			Assert.NotEqual(Rectangle.Empty, Ink(new Rectangle(282, 182, 6, 6)));
			Assert.Equal(Rectangle.Empty, Ink(new Rectangle(240, 95, 20, 10)));
		}

		[Fact]
		public void TextMeasuresAndAlignmentMovesInk()
		{
			Assert.True(drawer.MeasureString(g, "iiiiii", 12).Width > drawer.MeasureString(g, "iii", 12).Width);
			// Mono の縦書きは Windows と配置が異なるため、縦に描かれたことだけを確かめる
			drawer.DrawVText(g, new Rectangle(0, 0, 40, 120), 12, "abc", PColor.Black, Alignment.Left);
			Rectangle vertical = Ink(new Rectangle(0, 0, 400, 300));
			Assert.True(vertical.Height > vertical.Width);
			g.Clear(Color.White);


			// At a point, Left starts the text at x, Right ends it at x (ink's exclusive right at
			// most 201), and the default centres it on x.
			drawer.DrawText(g, 200, 10, 12, "Left", PColor.Black, Alignment.Left);
			drawer.DrawText(g, 200, 40, 12, "Right", PColor.Black, Alignment.Right);
			drawer.DrawText(g, 200, 70, 12, "Centre", PColor.Black);
			Assert.True(Ink(new Rectangle(0, 5, 400, 25)).Left >= 200);
			Assert.True(Ink(new Rectangle(0, 35, 400, 25)).Right <= 201);
			Rectangle centre = Ink(new Rectangle(0, 65, 400, 25));
			Assert.True(centre.Left < 200 && centre.Right > 200);

			// In a box, alignment pushes the text to the box's left or right edge.
			drawer.DrawText(g, new Rectangle(0, 100, 400, 30), 12, "abc", PColor.Black, Alignment.Left);
			drawer.DrawText(g, new Rectangle(0, 140, 400, 30), 12, "abc", PColor.Black, Alignment.Right);
			Assert.True(Ink(new Rectangle(0, 100, 400, 30)).Right < 50);
			Assert.True(Ink(new Rectangle(0, 140, 400, 30)).Left > 350);
		}

		[Fact]
		public void SuitableTextFitsTheBoxInTheFontAsked()
		{
			const string mono = "DejaVu Sans Mono", text = "iiiiiiiiiiiiiiiiiiii";
			Rectangle box = new Rectangle(10, 250, 200, 40);
			// The chosen size stays above fontMinSize and the text measured at it fits the box. A
			// 3x3 box falls back to fontMinSize.
			int size = drawer.CaclSuitableFontSize(g, box, text, MelviRix.Platform.FontStyle.Normal, mono);
			Size measured = drawer.MeasureString(g, text, size, MelviRix.Platform.FontStyle.Normal, mono);
			Assert.True(size > DrawSetting.fontMinSize && measured.Width < box.Width && measured.Height < box.Height);
			Assert.Equal(DrawSetting.fontMinSize, drawer.CaclSuitableFontSize(g, new Rectangle(0, 0, 3, 3), text));

			// The drawn text stays inside the box and spans more than half its width.
			drawer.DrawSuitableText(g, box, text, PColor.Black, Alignment.Center, MelviRix.Platform.FontStyle.Normal, mono);
			Rectangle ink = Ink(new Rectangle(0, 0, 400, 300));
			Assert.True(box.Contains(ink) && ink.Width > box.Width / 2);
		}

		[Fact]
		public void MinSuitableTextStaysUnderFontSizeAndInTheBox()
		{
			// The size 10 is an upper bound, so the ink is no taller than "Min" measured at 10.
			drawer.DrawMinSuitableText(g, new Rectangle(10, 10, 200, 100), 10, "Min", PColor.Black);
			Assert.InRange(Ink(new Rectangle(0, 0, 240, 120)).Height, 1, drawer.MeasureString(g, "Min", 10).Height);

			Rectangle box = new Rectangle(250, 10, 40, 200);
			drawer.DrawMinSuitableVText(g, box, 30, "Vertical", PColor.Black);
			Rectangle ink = Ink(new Rectangle(220, 0, 180, 300));
			Assert.True(box.Contains(ink) && ink.Height > ink.Width);
		}

		[Fact]
		public void BitmapsLandInTheDestinationRect()
		{
			// A 20x10 bitmap made from g; drawing into it goes through DC() between GetDC and
			// ReleaseDC.
			PBitmap drawn = new PBitmap(g, 20, 10);
			Assert.Equal(new Size(20, 10), drawn.BitmapSize);
			drawn.GetDC();
			drawer.FillRectangle(drawn.DC(), PColor.Red, new Rectangle(0, 0, 20, 10));
			drawn.ReleaseDC();
			// The 20x10 source is stretched into the 40x20 destination, and the ink covers exactly
			// that rectangle.
			drawer.DrawBitmap(g, drawn, new Rectangle(100, 100, 40, 20), new Rectangle(0, 0, 20, 10));
			Assert.Equal(new Rectangle(100, 100, 40, 20), Ink(new Rectangle(50, 50, 150, 150)));
			drawn.ReleaseBitmap();
			Assert.Equal(Size.Empty, drawn.BitmapSize);

			// Loaded from an embedded resource by manifest name and drawn 1:1, covering 10..13 on
			// both axes.
			PBitmap embedded = new PBitmap("LibPlatform.Tests.red.png");
			embedded.DrawBitmap(g, new Rectangle(10, 10, 4, 4), new Rectangle(0, 0, 4, 4));
			Assert.True(Is(10, 10, PColor.Red) && Is(13, 13, PColor.Red) && Blank(14, 14));
		}

		private Color At(int x, int y)
		{
			// Flushing first makes queued GDI+ drawing reach the bitmap before the read.
			g.Flush();
			return bmp.GetPixel(x, y);
		}

		private bool Is(int x, int y, PColor c)
		{
			// ARGB integers are compared because Color equality also compares names.
			return At(x, y).ToArgb() == Color.FromArgb(c.A, c.R, c.G, c.B).ToArgb();
		}

		private bool Blank(int x, int y)
		{
			return Is(x, y, PColor.White);
		}

		// 範囲内で色が付いた画素の外接矩形
		private Rectangle Ink(Rectangle area)
		{
			g.Flush();
			// right stays -1 when nothing is found, giving Empty. Right and bottom are made
			// exclusive, so a single pixel at (5,7) gives (5,7,1,1).
			int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
			for (int y = area.Top; y < area.Bottom; y++)
			{
				for (int x = area.Left; x < area.Right; x++)
				{
					if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
					{
						left = Math.Min(left, x);
						top = Math.Min(top, y);
						right = Math.Max(right, x);
						bottom = Math.Max(bottom, y);
					}
				}
			}
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}

		private int CountColumn(int x, int y0, int y1, PColor c)
		{
			int count = 0;
			// Both ends are inclusive, so y0..y1 checks y1-y0+1 pixels.
			for (int y = y0; y <= y1; y++)
			{
				if (Is(x, y, c)) count++;
			}
			return count;
		}

		private int CountRow(int y, int x0, int x1, PColor c)
		{
			int count = 0;
			// Inclusive like CountColumn, so 10..110 checks 101 pixels.
			for (int x = x0; x <= x1; x++)
			{
				if (Is(x, y, c)) count++;
			}
			return count;
		}
	}
}
