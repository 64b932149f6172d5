/*
 * Implements the DrawIF drawing interface for Windows Forms by turning each call into
 * System.Drawing calls on a Graphics. Nearly every public method receives the context as a plain
 * object and does nothing unless it is a Graphics; DrawBitmap instead checks only for null and
 * hands the work to the bitmap. PColor values become GDI+ colours through GetColor, and fonts come
 * from FontManager through GetFont, which falls back to the configured default name. The
 * text-fitting methods run a binary search over font sizes, measuring each candidate with
 * MeasureString. The only state kept between calls is the stack used by SaveState and
 * RestoreState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MelviRix.Platform
{
	/// <summary>
	/// Windows Forms 用の描画クラス
	/// </summary>
	internal class WFDrawer : DrawIF
	{
		/// <summary>
		/// 描画コンテキストの状態の保存
		/// </summary>
		public void SaveState(object dc)
		{
			// When dc is not a Graphics, nothing is pushed, so a later RestoreState on a Graphics
			// would pop a state saved for some other call.
			Graphics g = dc as Graphics;
			if (g != null)
			{
				GraphicsState state = g.Save();
				dcStates.Push(state);
			}
		}
		
		/// <summary>
		/// 描画コンテキストの状態の復元
		/// </summary>
		public void RestoreState(object dc)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// Calls must pair with SaveState in last-in, first-out order; popping an empty
				// stack throws InvalidOperationException.
				GraphicsState state = dcStates.Pop();
				if (state != null)
				{
					g.Restore(state);
				}
			}
		}
		
		/// <summary>
		/// One stack serves every context passed in, so saves and restores must nest across all of
		/// them, not per Graphics.
		/// </summary>
		private Stack<GraphicsState> dcStates = new Stack<GraphicsState>();

		/// <summary>
		/// クリッピング領域を設定する。
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		public void Clip(object dc, Rectangle rect)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// 設定されているクリッピング領域の取得
				RectangleF clipArea = g.ClipBounds;
				Rectangle clipRect = new Rectangle((int)clipArea.Left, (int)clipArea.Top, (int)clipArea.Width, (int)clipArea.Height);
				// 新たな領域とのIntersect(共通部分)を取り、クリッピング
				clipRect.Intersect(rect);
				// SetClip replaces the clip with the intersected rectangle, which is why the
				// intersection must come first.
				g.SetClip(clipRect);
			}
		}

		// 文字列のサイズの取得
		public Size MeasureString(object dc, string text, int fontSize, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			Graphics g = dc as Graphics;
			// A context that is not a Graphics yields a 10 by 10 size instead of a measurement.
			SizeF size = new SizeF(10, 10);
			if (g != null)
			{
				Font f = GetFont(fontSize, fontStyle, fontName);
				size = g.MeasureString(text, f);
			}
			// Both dimensions are truncated, so a measured 41.9 by 15.3 comes back as 41 by 15.
			return new Size((int)size.Width, (int)size.Height);
		}
		#region 水平・垂直ラインの描画
		/// <summary>
		/// 直線を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="point01"></param>
		/// <param name="point02"></param>
		/// <param name="color"></param>
		public void DrawLine(object dc, Point point01, Point point02, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					g.DrawLine(pen, point01, point02);
				}
			}
		}
		/// <summary>
		/// 矢印付き直線を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="point01"></param>
		/// <param name="point02"></param>
		/// <param name="color"></param>
		public void DrawArrowLine(object dc, Point point01, Point point02, PColor color, LineTypes lineType=LineTypes.Solid, LineArrow arrow=LineArrow.Both)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					switch (lineType)
					{
						case LineTypes.Dot:
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
							break;
						case LineTypes.Dash:
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							break;
						case LineTypes.LongDash:
							// Dash lengths scale with the pen width; at width 1 this gives 5-pixel
							// dashes with 2-pixel gaps.
							float[] pattern = new float[] { 5, 2 };
							pen.DashPattern = pattern;
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
							break;
						default:
							pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
							break;

					}
					// The cap's width and height are relative to the pen width, so a wider pen
					// draws a larger arrowhead.
					AdjustableArrowCap cap = new AdjustableArrowCap(5, 5);
					// Values other than Begin, End and Both leave both caps unset and draw a plain
					// line.
					switch (arrow)
					{
						case LineArrow.Begin:
							pen.CustomStartCap = cap;
							break;
						case LineArrow.End:
							pen.CustomEndCap = cap;
							break;
						case LineArrow.Both:
							pen.CustomStartCap = cap;
							pen.CustomEndCap = cap;
							break;
					}
					g.DrawLine(pen, point01, point02);
				}
			}
		}
		public void DrawSingleArrowLine(object dc, Point point01, Point point02, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					AdjustableArrowCap cap = new AdjustableArrowCap(5, 5);
					// Only the end at point02 gets the arrowhead; the line is always solid.
					pen.CustomEndCap = cap;
					g.DrawLine(pen, point01, point02);
				}
			}
		}
		public void DrawDotLine(object dc, Point point01, Point point02, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					g.DrawLine(pen, point01, point02);
				}
			}
		}
		/// <summary>
		/// 太さがあるラインを臨時で描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="color"></param>
		public void DrawLine(object dc, Rectangle rect, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(color.A, color.R, color.G, color.B)))
				{
					Pen pen = new Pen(brush);
					float[] dashValues = { 1, 1 };
					if (rect.Height > 0)
					{
						// Both divisions are integer divisions: a height of 1 gives 2 and 4, a
						// height of 2 gives 1 and 2, and any height of 3 or more gives 0 and 0.
						dashValues[0] = 2 / rect.Height;
						dashValues[1] = 4 / rect.Height;
					}
					// Zero or smaller values are raised to 1, so any height of 3 or more ends up
					// with the pattern 1, 1, measured in multiples of the pen width.
					dashValues[0] = dashValues[0] > 1 ? dashValues[0] : 1;
					dashValues[1] = dashValues[1] > 1 ? dashValues[1] : 1;
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
					pen.DashPattern = dashValues;
					// The pen is as wide as the rectangle is tall, and the line runs along its
					// vertical middle, so the stroke covers the rectangle from Left to Right.
					pen.Width = rect.Height;
					g.DrawLine(pen, new Point(rect.Left, (rect.Top + rect.Bottom) / 2), new Point(rect.Right, (rect.Top + rect.Bottom) / 2));
				}
			}
		}
		/// <summary>
		/// 複数の点をつなぐ線を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="points"></param>
		/// <param name="color"></param>
		public void DrawLines(object dc, Point[] points, PColor color)
		{
			// Delegates to the overload below with a solid style.
			DrawLines(dc, points, DashStyle.Solid, color);
		}
		public void DrawLines(object dc, Point[] points, DashStyle style, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					// The style is passed to the GDI+ pen through a cast.
					pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)style;
					g.DrawLines(pen, points);
				}
			}
		}
		/// <summary>
		/// 水平線を引く
		/// </summary>
		public void DrawHorizontalLines(object dc, Rectangle location, double min, double max, double grid, DashStyle style, PColor color)
		{
			// Bottom - 1 makes y1 the last pixel row inside the rectangle, so the inclusive range
			// check below keeps every line within location.
			DrawHorizontalLines(dc, location.Left, location.Top, location.Right, location.Bottom - 1, min, max, grid, style, color);
		}
		public void DrawHorizontalLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, DashStyle style, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color), 1.0f))
				{
					pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)style;
					// 水平線を描く
					int height = y1 - y0;
					// Two extra steps cover the grid line at or below min and the one past max.
					// For example, min 10, max 110 and grid 30 give Ceiling(3.33) + 2 = 6 lines.
					int count = (int)Math.Ceiling((max - min) / grid) + 2;	// 上下の余白を考慮
					// Rounds min down to a multiple of grid so the lines sit on round values; for
					// min 10 and grid 30 the offset is 0, giving values 0, 30, 60, 90, 120 and
					// 150.
					double offset = Math.Floor(min / grid) * grid;
					for (int index = 0; index < count; index++)
					{
						// 値段を求める
						double value = grid * index + offset;
						// The value is turned into a pixel offset inside the height with
						// DrawHelper.GetPositionFromMax, then shifted by y0.
						int y = y0 + (int)DrawHelper.GetPositionFromMax(height, min, max, value);
						// Lines whose position falls outside y0..y1, such as the extra steps
						// beyond the range, are skipped.
						if (y >= y0 && y <= y1)
						{
							g.DrawLine(pen, x0, y, x1, y);
						}
					}
				}
			}
		}
		/// <summary>
		/// 垂直線を引く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="location"></param>
		/// <param name="min"></param>
		/// <param name="max"></param>
		/// <param name="grid"></param>
		public void DrawVerticalLines(object dc, Rectangle location, double min, double max, double grid, DashStyle style, PColor color)
		{
			// Right - 1 makes x1 the last pixel column inside the rectangle, matching the
			// inclusive range check below.
			DrawVerticalLines(dc, location.Left, location.Top, location.Right - 1, location.Bottom, min, max, grid, style, color);
		}
		public void DrawVerticalLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, DashStyle style, PColor color)
		{
			if (dc is Graphics)
			{
				using (Pen pen = new Pen(GetColor(color), 1.0f))
				{
					pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)style;
					// 垂直線を描く
					int width = x1 - x0;
					// The same count and offset rule as for the horizontal lines, applied to the
					// horizontal axis.
					int count = (int)Math.Ceiling((max - min) / grid) + 2;	// 上下の余白を考慮
					double offset = Math.Floor(min / grid) * grid;
					for (int index = 0; index < count; index++)
					{
						// 値段を求める
						double value = grid * index + offset;
						// Unlike the horizontal version, the offset comes from
						// DrawHelper.GetPositionFromMin before being added to x0.
						int x = x0 + (int)DrawHelper.GetPositionFromMin(width, min, max, value);
						if (x >= x0 && x <= x1)
						{
							((Graphics)dc).DrawLine(pen, x, y0, x, y1);
						}
					}
				}
			}
		}
		/// <summary>
		/// Draws the same vertical grid positions as DrawVerticalLines, but each line is a filled
		/// rectangle one pixel wide rather than a pen stroke, and no dash style applies.
		/// </summary>
		public void DrawVerticalSolidLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// 垂直線を描く
				int width = x1 - x0;
				int count = (int)Math.Ceiling((max - min) / grid) + 2;	// 上下の余白を考慮
				double offset = Math.Floor(min / grid) * grid;
				// Only X and Width change inside the loop; the top and the height y1 - y0 are
				// fixed here.
				Rectangle rect = new Rectangle(0, y0, 0, y1 - y0);
				for (int index = 0; index < count; index++)
				{
					// 値段を求める
					double value = grid * index + offset;
					int x = x0 + (int)DrawHelper.GetPositionFromMin(width, min, max, value);
					if (x >= x0 && x <= x1)
					{
						rect.X = x;
						rect.Width = 1;

						using (SolidBrush brush = new SolidBrush(GetColor(color)))
						{
							g.FillRectangle(brush, rect);
						}
					}
				}
			}
		}
		#endregion

		#region 矩形の描画
		/// <summary>
		/// 影付きの四角を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="border"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="right"></param>
		/// <param name="bottom"></param>
		public void DrawShadowedRect(object dc, Rectangle rect, int border, PColor left, PColor top, PColor right, PColor bottom)
		{
			Graphics g = dc as Graphics;
			// A border of zero or less draws nothing.
			if (g != null && border > 0)
			{
				// The side strips stop border pixels above the bottom and the bottom strip runs
				// the full width, so the bottom colour owns both lower corners. For rect
				// (0,0,100,50) and border 2: left (0,0,2,48), top (2,0,96,2), right (98,0,2,48),
				// bottom (0,48,100,2).
				Rectangle leftArea = new Rectangle(rect.Left, rect.Top, border, rect.Height - border);
				// The top strip leaves out the corner squares, which belong to the left and right
				// strips.
				Rectangle topArea = new Rectangle(rect.Left + border, rect.Top, rect.Width - border * 2, border);
				Rectangle rightArea = new Rectangle(rect.Right - border, rect.Top, border, rect.Height - border);
				Rectangle bottomArea = new Rectangle(rect.Left, rect.Bottom - border, rect.Width, border);

				using (SolidBrush br = new SolidBrush(GetColor(left)))
				{
					g.FillRectangle(br, leftArea);
				}
				using (SolidBrush br = new SolidBrush(GetColor(top)))
				{
					g.FillRectangle(br, topArea);
				}
				using (SolidBrush br = new SolidBrush(GetColor(right)))
				{
					g.FillRectangle(br, rightArea);
				}
				using (SolidBrush br = new SolidBrush(GetColor(bottom)))
				{
					g.FillRectangle(br, bottomArea);
				}
			}
		}
		/// <summary>
		/// 影付きの四角を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="border"></param>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		public void DrawShadowedRect(object dc, Rectangle rect, int border, PColor top, PColor bottom)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// Top is used for the left and top edges and bottom for the right and bottom
				// edges, giving a raised or sunken look.
				Pen tp = new Pen(GetColor(top));
				Pen bp = new Pen(GetColor(bottom));
				tp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				bp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				int x0 = rect.Left;
				int y0 = rect.Top;
				int x1 = rect.Right;
				int y1 = rect.Bottom;
				// Each pass draws a one-pixel frame and moves one pixel inwards, so border passes
				// build a border pixels wide. For rect (0,0,10,10) and border 2, the first frame
				// runs from 0 to 9 and the second from 1 to 8.
				for (int index = 0; index < border; index++)
				{
					// Right and Bottom lie just outside the rectangle, so they are reduced before
					// drawing to reach the last pixel inside.
					x1--;
					y1--;

					g.DrawLine(tp, x0, y1, x0, y0);
					g.DrawLine(tp, x0, y0, x1, y0);
					g.DrawLine(bp, x1, y0, x1, y1);
					g.DrawLine(bp, x1, y1, x0, y1);
					
					x0++;
					y0++;
				}
				tp.Dispose();
				bp.Dispose();
			}
		}
		/// <summary>
		/// 影付きの四角を描く。
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="border"></param>
		/// <param name="back"></param>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		public void FillShadowedRect(object dc, Rectangle rect, int border, PColor back, PColor top, PColor bottom)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush fore = new SolidBrush(GetColor(back)))
				{
					// The background is filled first so the shadow edges drawn next stay on top.
					g.FillRectangle(fore, rect);
				}
				DrawShadowedRect(dc, rect, border, top, bottom);
			}
		}
		/// <summary>
		/// 通常の四角を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="color"></param>
		/// <param name="rect"></param>
		public void DrawRectangle(object dc, PColor color, Rectangle rect, int lineSize = 1)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color), lineSize))
				{
					g.DrawRectangle(pen, rect);
				}
			}
		}
		/// <summary>
		/// 四角内部を塗りつぶす
		/// </summary>
		/// <param name="color"></param>
		/// <param name="rect"></param>
		public void FillRectangle(object dc, PColor color, Rectangle rect)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					g.FillRectangle(brush, rect);
				}
			}
		}
		/// <summary>
		/// rect = DesplayArea
		/// point = 中心点（マウスカーソル位置）
		/// x = 半径  x  y =半径
		/// color1 = 指定部分の塗りつぶし色
		/// color2 = 範囲外の塗りつぶし色
		///   
		/// </summary>
		public void FillRectangle(object dc, Rectangle rect,Point point,int x,int y, PColor color1,PColor[] color2)
		{
			System.Drawing.Graphics g = dc as System.Drawing.Graphics;
			if (g != null)
			{
				//マウス中心から半径分の表示エリアを取る
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				// The ellipse has radii x and y around point, so its bounding box is 2x by 2y.
				path.AddEllipse(point.X - x , point.Y - y , x * 2 , y * 2 );
				using (System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush( path ))
				{
					//指定部分の塗りつぶし色
					System.Drawing.Color pc1 = GetColor(color1);
					// The gradient starts from color1 at the centre of the ellipse.
					brush.CenterColor = pc1;

					//エリア範囲外の塗りつぶし色
					System.Drawing.Color[] pc2 = new System.Drawing.Color[color2.Length];
					for (int i = 0; i < color2.Length; i++)
					{
						pc2[i] = GetColor(color2[i]);
					}
					// The colours in color2 are assigned to the points around the edge of the
					// ellipse path.
					brush.SurroundColors = pc2;

					// The whole rect is filled with the brush, so the gradient stays centred on
					// point wherever it sits inside rect.
					g.FillRectangle(brush, rect);
				}
				path.Dispose();
			}
		}
		// 四角内部を縞で塗りつぶす
		public void FillHalftoneRectangle(object dc, Rectangle rect, PColor fore, PColor back, bool reverse)
		{
			// Reverse swaps the two colours, so the checker pattern can be drawn in either phase.
			if (reverse)
			{
				PColor tmp = fore;
				fore = back;
				back = tmp;
			}
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// Percent50 alternates foreground and background pixels in an even checker
				// pattern.
				using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, GetColor(fore), GetColor(back)))
				{
					g.FillRectangle(brush, rect);
				}
			}
		}
		/// <summary>
		/// 角が丸い四角を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="color"></param>
		/// <param name="lineSize"></param>
		public void DrawRoundRectangle(object dc, Rectangle rect, PColor color, int lineSize)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// The antialias mode stays set on the Graphics after this method returns; callers
				// that need the previous mode can wrap the call in SaveState and RestoreState.
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				using (Pen pen = new Pen(GetColor(color), lineSize))
				{
					// The corner radius is fixed at 5 pixels whatever the size of rect.
					g.DrawPath(pen, GetRoundRectangle(rect, 5));
				}
			}
		}
		/// <summary>
		/// 影つきの角が丸い四角を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="border"></param>
		/// <param name="back"></param>
		/// <param name="top"></param>
		/// <param name="bottom"></param>
		public void FillRoundShadowedRectangle(object dc, Rectangle rect, int border, PColor back, PColor top, PColor bottom)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				using (SolidBrush brush = new SolidBrush(GetColor(top)))
				{
					// The upper-left piece starts at 135 degrees on the lower-left corner arc and
					// ends at 315 degrees on the upper-right corner arc, and the lower-right piece
					// covers the rest, so together they fill the whole rounded shape.
					g.FillPath(brush, GetRoundRectangleTopLeft(rect, 5));
				}
				using (SolidBrush brush = new SolidBrush(GetColor(bottom)))
				{
					g.FillPath(brush, GetRoundRectangleBottomRight(rect, 5));
				}
				using (SolidBrush brush = new SolidBrush(GetColor(back)))
				{
					// rect is a copy, so shrinking it here does not touch the caller's value; the
					// inset background covers the middle and leaves a band border pixels wide in
					// the two shadow colours.
					rect.Inflate(-border, -border);
					g.FillPath(brush, GetRoundRectangle(rect, 5));
				}
			}
		}
		#endregion

		#region ポリゴンの描画
		/// <summary>
		/// 多角形の輪郭を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="color"></param>
		/// <param name="points"></param>
		/// <param name="lineSize"></param>
		public void DrawPolygon(object dc, PColor color, Point[] points,int lineSize = 1)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color),lineSize))
				{
					g.DrawPolygon(pen, points);
				}
			}
		}
		/// <summary>
		/// 多角形を塗りつぶす。
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="color"></param>
		/// <param name="points"></param>
		public void FillPolygon(object dc, PColor color, Point[] points)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					g.FillPolygon(brush, points);
				}
			}
		}
		/// <summary>
		/// 扇型を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="startAngle"></param>
		/// <param name="sweepAngle"></param>
		/// <param name="color"></param>
		public void FillPie(object dc, Rectangle rect, float startAngle, float sweepAngle, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					g.FillPie(brush, rect, startAngle, sweepAngle);
				}
			}
		}
		#endregion

		#region 楕円の描画
		/// <summary>
		/// 楕円を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="color"></param>
		public void DrawEllipse(object dc, Rectangle rect, PColor color ,int lineSize = 1)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color),lineSize))
				{
					g.DrawEllipse(pen, rect);
				}
			}
		}
		/// <summary>
		/// 楕円内部を塗りつぶす
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="colors"></param>
		/// <param name="positions"></param>
		public void FillEllipse(object dc, Rectangle rect, PColor[] colors, float[] positions)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				// An empty colors array makes the indexing below throw.
				int count = colors.Length;
				Color[] winColors = new Color[count];
				for (int index = 0; index < count; index++)
				{
					winColors[index] = Color.FromArgb(colors[index].A, colors[index].R, colors[index].G, colors[index].B);
				}

				// The vertical gradient runs from the rectangle's top to its bottom, using the
				// first and last colours as end points.
				using (LinearGradientBrush br = new LinearGradientBrush(rect, winColors[0], winColors[count - 1], LinearGradientMode.Vertical))
				{
					ColorBlend blend = new ColorBlend(count);
					blend.Colors = winColors;
					// GDI+ expects positions to match colors in length and to start at 0 and end
					// at 1; the blend then replaces the two-colour gradient.
					blend.Positions = positions;
					br.InterpolationColors = blend;
					g.FillEllipse(br, rect);
				}
			}
		}
		/// <summary>
		/// 楕円内部を塗りつぶす。
		/// </summary>
		/// <param name="color"></param>
		/// <param name="rect"></param>
		public void FillEllipse(object dc, Rectangle rect, PColor color)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					g.FillEllipse(brush, rect);
				}
			}
		}
		#endregion

		#region 円の描画
		/// <summary>
		/// 円弧を描く
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="color"></param>
		public void DrawArc(object dc, Rectangle rect, float startAngle, float sweepAngle, PColor color, float lineWidth = 1)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (Pen pen = new Pen(GetColor(color)))
				{
					pen.Width = lineWidth;
					// A rectangle with no width or height is skipped, so nothing is drawn for it.
					if (rect.Width > 0 && rect.Height > 0)
					{
						g.DrawArc(pen, rect, startAngle, sweepAngle);
					}
				}
			}
		}
		#endregion
		#region テキスト
		public void DrawText(object dc, int x, int y, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					// The cast maps by numeric value, so Alignment must keep the order of
					// StringAlignment: Near, Center, Far.
					format.Alignment = (StringAlignment)align;
					// With a point as anchor, the alignment is measured from x: Center centres the
					// text on x and Far ends it at x.
					g.DrawString(text, GetFont(fontSize, FontStyle.Normal, fontName), brush, x, y, format);
				}
			}
		}
		public void DrawText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					format.Alignment = (StringAlignment)align;
					g.DrawString(text, GetFont(fontSize, FontStyle.Normal, fontName), brush, rect, format);
				}
			}
		}

		public void DrawVText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					format.Alignment = (StringAlignment)align;
					// DirectionVertical lays the characters out top to bottom, unlike
					// DrawMinSuitableVText, which rotates the whole drawing.
					format.FormatFlags = StringFormatFlags.DirectionVertical;
					g.DrawString(text, GetFont(fontSize, FontStyle.Normal, fontName), brush, rect, format);
				}
			}
		}

		private Font GetFont(int fontSize, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			if (fontName == null)
			{
				// A null name falls back to the font name in DrawSetting; an empty string is
				// passed on as given.
				fontName = DrawSetting.fontName;
			}
			return FontManager.Manager.AllocFont(fontName, fontSize, fontStyle);
		}

		// サイズ取得
		public int CaclSuitableFontSize(object dc, Rectangle rect, string text, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			// The fitted size is truncated to int and then raised to DrawSetting.fontMinSize when
			// smaller.
			int size = (int)GetSuitableFont(dc, rect, text, fontStyle, fontName).Size;
			if (size < DrawSetting.fontMinSize)
			{
				size = DrawSetting.fontMinSize;
			}
			return size;
		}

		//テキストの適切な大きさを取得
		private Font GetSuitableFont(object dc, Rectangle rect, string label, FontStyle fontStyle,string fontName = null)
		{
			// This minimum-size font is what comes back when rect has no area.
			Font st_font = GetFont(DrawSetting.fontMinSize, fontStyle, fontName);
			
			if (rect.Width > 0 && rect.Height > 0)
			{
				// Binary search for the largest size whose measured text fits strictly inside
				// rect, with min holding the best size that fits and max the size at or above
				// which none does. The rectangle height is the starting upper bound and is never
				// measured itself.
				int min = 1;
				int max = rect.Height;
				int mid = (min + max) / 2;
				do
				{
					st_font = GetFont(mid, fontStyle, fontName);
					Size size = MeasureString(dc, label, mid, fontStyle, fontName);
					// For a 100 by 20 rectangle: 10 fits (min 10), 15 fails (max 15), 12 fits, 13
					// fits, 14 fails, and the loop stops with min 13 and max 14, so mid ends as
					// 13.
					if (size.Width < rect.Width && size.Height < rect.Height)
					{
						min = mid;
					}
					else
					{
						max = mid;
					}
					mid = (min + max) / 2;
				} while (Math.Abs(min - max) >= 2);
				// Guards against a zero size, which a font cannot have; in that case the minimum
				// size is used.
				if (mid > 0)
				{
					st_font = GetFont(mid, fontStyle, fontName);
				}
				else
				{
					st_font = GetFont(DrawSetting.fontMinSize, fontStyle, fontName);
				}
			}
			return st_font;
		}
		/// <summary>
		/// テキストのサイズを取得して描画する。
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="rect"></param>
		/// <param name="text"></param>
		/// <param name="color"></param>
		/// <param name="align"></param>
		/// <param name="fontStyle"></param>
		/// <param name="fontName"></param>
		public void DrawSuitableText(object dc, Rectangle rect, string text, PColor color, Alignment align = Alignment.Center, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					format.Alignment = (StringAlignment)align;
					format.LineAlignment = StringAlignment.Center;

					// The font size is fitted to the whole rect, so a long label gets a smaller
					// font and a short one grows up to the rectangle height.
					Font f = GetSuitableFont(dc, rect, text, fontStyle, fontName);
					g.DrawString(text, f, brush, rect, format);
				}
			}
		}
		#endregion

		/// <summary>
		/// 画像を描画する
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="bitmap"></param>
		/// <param name="dstRect"></param>
		/// <param name="srcRect"></param>
		public void DrawBitmap(object dc, PBitmap bitmap, Rectangle dstRect, Rectangle srcRect)
		{
			if (dc != null)
			{
				// Drawing is left to the bitmap, which receives the untyped context together with
				// both rectangles.
				bitmap.DrawBitmap(dc, dstRect, srcRect);
			}
		}

		/// <summary>
		/// 領域に収まる大きさ（fontSize を上限とする）でテキストを描画する。
		/// </summary>
		public void DrawMinSuitableText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					format.Alignment = (StringAlignment)align;
					format.LineAlignment = StringAlignment.Center;

					Font f = GetSuitableFont(dc, rect, text, fontStyle, fontName);
					// The fitted size is only allowed to shrink: fontSize is the upper limit, so a
					// short label in a tall box keeps fontSize.
					if (f.Size > fontSize)
					{
						f = GetFont(fontSize, fontStyle, fontName);
					}
					g.DrawString(text, f, brush, rect, format);
				}
			}
		}

		/// <summary>
		/// 領域に収まる大きさ（fontSize を上限とする）でテキストを90度回転して描画する。
		/// </summary>
		public void DrawMinSuitableVText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, FontStyle fontStyle = FontStyle.Normal, string fontName = null)
		{
			Graphics g = dc as Graphics;
			if (g != null)
			{
				using (SolidBrush brush = new SolidBrush(GetColor(color)))
				{
					StringFormat format = new StringFormat();
					format.Alignment = (StringAlignment)align;

					// 回転後の領域（幅と高さを入れ替える）でサイズを求める
					Rectangle rotated = new Rectangle(rect.Left, rect.Top, rect.Height, rect.Width);
					Font f = GetSuitableFont(dc, rotated, text, fontStyle, fontName);
					if (f.Size > fontSize)
					{
						f = GetFont(fontSize, fontStyle, fontName);
					}

					// The transform is saved and restored locally, so the rotation does not leak
					// into later drawing.
					GraphicsState state = g.Save();
					// Moving the origin to the centre of rect makes the rotation turn the text
					// about that centre; rotating by 90 degrees turns it clockwise on screen.
					g.TranslateTransform(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
					g.RotateTransform(90);
					// The swapped rectangle is centred on the new origin. For rect (10,20,40,100)
					// the origin moves to (30,70) and the text box is (-50,-20,100,40).
					g.DrawString(text, f, brush, new Rectangle(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width), format);
					g.Restore(state);
				}
			}
		}

		#region 角の丸いRectangle
		/// <summary>
		/// 角が丸い四角のGraphicsPathを取得する（丸部分は半径rの1/4円×４）
		/// </summary>
		private static GraphicsPath GetRoundRectangle(Rectangle rect, int r)
		{
			// Each corner arc is a quarter of the circle that fits in a d by d square at that
			// corner; the straight edges join the arcs at distance r from the corners.
			int d = 2 * r;
			GraphicsPath gp = new GraphicsPath();
			gp.AddLine(new Point(rect.X + r, rect.Y), new Point(rect.Right - r, rect.Y));
			// GDI+ angles are measured clockwise from the positive x axis, so 270 to 360 is the
			// upper-right quarter, 0 to 90 the lower-right, and so on.
			gp.AddArc(new Rectangle(rect.Right - d, rect.Y, d, d), 270, 90);
			gp.AddLine(new Point(rect.Right, rect.Y + r), new Point(rect.Right, rect.Bottom - r));
			gp.AddArc(new Rectangle(rect.Right - d, rect.Bottom - d, d, d), 0, 90);
			gp.AddLine(new Point(rect.Right - r, rect.Bottom), new Point(rect.X + r, rect.Bottom));
			gp.AddArc(new Rectangle(rect.X, rect.Bottom - d, d, d), 90, 90);
			gp.AddLine(new Point(rect.X, rect.Bottom - r), new Point(rect.X, rect.Y + r));
			gp.AddArc(new Rectangle(rect.X, rect.Y, d, d), 180, 90);
			return gp;
		}
		/// <summary>
		/// 左上から右に向かって丸い弧を描いた図形を返す
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		private static GraphicsPath GetRoundRectangleTopLeft(Rectangle rect, int r)
		{
			int d = 2 * r;
			GraphicsPath gp = new GraphicsPath();
			// Starts half way round the lower-left corner arc and ends half way round the
			// upper-right one; CloseFigure then joins the two ends with a straight diagonal.
			gp.AddArc(new Rectangle(rect.X, rect.Bottom - d, d, d), 135, 45);
			gp.AddLine(new Point(rect.X, rect.Bottom - r), new Point(rect.X, rect.Y + r));
			gp.AddArc(new Rectangle(rect.X, rect.Y, d, d), 180, 90);
			gp.AddLine(new Point(rect.X + r, rect.Y), new Point(rect.Right - r, rect.Y));
			gp.AddArc(new Rectangle(rect.Right - d, rect.Y, d, d), 270, 45);
			gp.CloseFigure();
			return gp;
		}
		/// <summary>
		/// 右上から右下へ向かって丸い弧を描いた図形を返す
		/// </summary>
		/// <param name="rect"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		private static GraphicsPath GetRoundRectangleBottomRight(Rectangle rect, int r)
		{
			int d = 2 * r;
			GraphicsPath gp = new GraphicsPath();
			// The complement of the upper-left shape: it runs from 315 degrees on the upper-right
			// arc round to 135 degrees on the lower-left arc, and the same diagonal closes it.
			gp.AddArc(new Rectangle(rect.Right - d, rect.Y, d, d), 315, 45);
			gp.AddLine(new Point(rect.Right, rect.Y + r), new Point(rect.Right, rect.Bottom - r));
			gp.AddArc(new Rectangle(rect.Right - d, rect.Bottom - d, d, d), 0, 90);
			gp.AddLine(new Point(rect.Right - r, rect.Bottom), new Point(rect.X + r, rect.Bottom));
			gp.AddArc(new Rectangle(rect.X, rect.Bottom - d, d, d), 90, 45);
			gp.CloseFigure();
			return gp;
		}
		#endregion
		
		#region Private functions
		/// <summary>
		/// Color に変換する
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		private Color GetColor(PColor color)
		{
			// Copies alpha and the three colour channels unchanged into a GDI+ Color.
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}
		#endregion  
	}
}
