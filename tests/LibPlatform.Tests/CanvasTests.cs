/*
 * Tests CanvasContainer wrapped around a WinForms UserControl, and TimerManager, by reading
 * callbacks, control state and pixels. The canvas tests cover resize and paint callbacks, a back
 * buffer drawn and then flushed to a target Graphics, draw-context creation and cursor mapping.
 * The timer test has no form. It relies on Pump to run Application.DoEvents on the test thread so
 * Forms timer ticks get delivered.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MelviRix.Platform;
using Xunit;

// UserControl・Form・Forms Timer は Mono では並列に動かせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LibPlatform.Tests
{
	public class CanvasTests
	{
		[Fact]
		public void ResizeReportsSizeAndPaintHandsGraphics()
		{
			using (UserControl control = new UserControl())
			{
				CanvasContainer canvas = new CanvasContainer(control);
				Size reported = Size.Empty;
				// The callback has already run when control.Size is set below, since the assertion
				// follows with no message pumping.
				canvas.OnSizeChangedEvent = (w, h) => reported = new Size(w, h);
				// Paint fills the whole canvas rectangle red, so the centre pixel (60,40) of the
				// 120x80 snapshot must read red.
				canvas.OnPaintEvent = dc => Drawer.DrawIF.FillRectangle(dc, PColor.Red, canvas.Rect);
				control.Size = new Size(120, 80);
				Assert.Equal(new Size(120, 80), reported);
				Assert.Equal(new Rectangle(0, 0, 120, 80), canvas.Rect);

				using (Bitmap bmp = new Bitmap(120, 80))
				{
					// DrawToBitmap runs the control's paint path without showing the control on
					// screen.
					control.DrawToBitmap(bmp, canvas.Rect);
					Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(60, 40).ToArgb());
				}
			}
		}

		[Fact]
		public void BackBufferReachesTargetOnFlush()
		{
			using (UserControl control = new UserControl())
			using (Bitmap target = new Bitmap(100, 100))
			using (Graphics g = Graphics.FromImage(target))
			{
				CanvasContainer canvas = new CanvasContainer(control);
				Rectangle rect = new Rectangle(0, 0, 100, 100);
				// Drawing through the returned back context lands in the back image, not in g,
				// until Flush.
				object back = canvas.AllocBackContext(g, rect);
				Drawer.DrawIF.FillRectangle(back, PColor.White, rect);
				Drawer.DrawIF.FillRectangle(back, PColor.Blue, new Rectangle(0, 0, 10, 10));
				// Copies the 10x10 blue corner of the back image to (50,50) inside that same
				// image, so (55,55) turns blue there.
				canvas.BitBltBack(50, 50, new Rectangle(0, 0, 10, 10));
				Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)canvas.GetBackImage()).GetPixel(55, 55).ToArgb());
				// A new Bitmap is fully transparent, so its ToArgb is 0 until Flush writes into
				// it.
				Assert.Equal(0, target.GetPixel(55, 55).ToArgb());

				// Flush copies the whole back image onto g over rect, carrying both the white fill
				// and the blitted blue square.
				canvas.Flush(g, rect);
				Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(55, 55).ToArgb());
				Assert.Equal(Color.White.ToArgb(), target.GetPixel(30, 30).ToArgb());
				canvas.FreeBackContext();
				Assert.Null(canvas.GetBackImage());
			}
		}

		[Fact]
		public void DrawContextAndCursor()
		{
			using (UserControl control = new UserControl())
			{
				CanvasContainer canvas = new CanvasContainer(control);
				// Each context from CreateDrawContext is a Graphics and is handed back through
				// DeleteDrawContext.
				object dc = canvas.CreateDrawContext();
				Assert.IsAssignableFrom<Graphics>(dc);
				canvas.DeleteDrawContext(dc);

				canvas.SetCursor(CursorType.SizeWE);
				Assert.Equal(Cursors.SizeWE, control.Cursor);
			}
		}

		[Fact]
		public void TimerTicksWithItsIdUntilKilled()
		{
			TimerManager manager = new TimerManager();
			int ticks = 0, lastId = 0;
			manager.OnTimer = id => { ticks++; lastId = id; };
			// Timer 7 runs at 10 ms and timer 1 at 1000 ms, so the first tick that ends the pump
			// should come from 7.
			manager.SetTimer(1, 1000);
			manager.SetTimer(7, 10);
			Pump(() => ticks > 0, 2000);
			Assert.Equal(7, lastId);

			manager.KillTimer(7);
			manager.KillTimer(1);
			// This short pump drains any tick queued before the kills; after the snapshot, a 200
			// ms pump must add none.
			Pump(() => false, 50);
			int killedAt = ticks;
			Pump(() => false, 200);
			Assert.Equal(killedAt, ticks);
		}

		/// <summary>
		/// Runs the Forms message loop in 5 ms steps until done returns true or the time limit
		/// passes; a timeout returns silently, so callers assert afterwards.
		/// </summary>
		private static void Pump(Func<bool> done, int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}
	}
}
