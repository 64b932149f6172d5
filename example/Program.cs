/*
 * Opens a window whose client area is a single control, draws a chart scene into it on each paint,
 * and redraws whenever the timer advances a shared tick counter. The paint handler allocates a
 * back context over the canvas rectangle, draws into it, flushes it to the paint context, then
 * frees it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelviRix.Platform;

namespace Example
{
	/// <summary>
	/// LibPlatform の呼び出し側の例：CanvasContainer に DrawIF で描画する。
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "LibPlatform";
			form.ClientSize = new Size(400, 300);
			UserControl control = new UserControl();
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);

			DrawIF drawer = Drawer.DrawIF;
			CanvasContainer canvas = new CanvasContainer(control);
			int tick = 0;

			canvas.OnSizeChangedEvent = (width, height) => form.Text = "LibPlatform " + width + "x" + height;
			canvas.OnPaintEvent = dc =>
			{
				Rectangle rect = canvas.Rect;
				// With no area there is nothing to draw, so no back context is allocated.
				if (rect.Width <= 0 || rect.Height <= 0)
				{
					return;
				}
				object back = canvas.AllocBackContext(dc, rect);
				// Inset 20 on three sides, leaving 80 below for text; at 400x300 this gives
				// 360x200 at (20,20).
				Rectangle chart = new Rectangle(20, 20, rect.Width - 40, rect.Height - 100);
				drawer.FillShadowedRect(back, rect, 2, PColor.LightGray, PColor.White, PColor.DarkGray);
				drawer.FillRectangle(back, PColor.White, chart);
				drawer.DrawHorizontalLines(back, chart, 0, 100, 20, MelviRix.Platform.DashStyle.Dash, PColor.Gray);
				drawer.DrawVerticalLines(back, chart, 0, 100, 20, MelviRix.Platform.DashStyle.Dot, PColor.Gray);
				// The circle wraps inside the chart: tick 40 at width 360 gives 400 % 360 = 40, so
				// x = 60.
				int x = chart.Left + (tick * 10) % chart.Width;
				drawer.FillEllipse(back, new Rectangle(x - 15, chart.Top + chart.Height / 2 - 15, 30, 30), PColor.Orange);
				drawer.DrawLine(back, new Point(chart.Left, chart.Bottom), new Point(chart.Right, chart.Top), PColor.Blue);
				drawer.DrawRectangle(back, PColor.Black, chart);
				drawer.DrawSuitableText(back, new Rectangle(20, rect.Height - 70, rect.Width - 40, 50), "LibPlatform " + tick, PColor.Purple);
				// Flushing before freeing puts the drawing onto dc while the back context still
				// exists.
				canvas.Flush(dc, rect);
				canvas.FreeBackContext();
			};

			TimerManager timers = new TimerManager();
			timers.OnTimer = id =>
			{
				tick++;
				// The repaint reads the new tick, moving the circle and changing the text.
				control.Invalidate();
			};
			timers.SetTimer(1, 500);

			Application.Run(form);
		}
	}
}
