/*
 * Declares a drawing abstraction along with the option enums and callback signatures that go with
 * it. Each DrawIF method takes an untyped drawing context `dc` as its first argument. Colours are
 * passed as PColor, and geometry as System.Drawing Point, Rectangle and Size. Optional parameters
 * default to Center alignment, Normal font style and a null font name. The enums below supply
 * line, dash, text, font, date and mouse choices.
 */
using System;
using System.Drawing;

namespace MelviRix.Platform {
	#region Delegates
	/// <summary>
	/// These callback signatures carry raw ints. OnPaintHandler hands over its context as object,
	/// the same type every DrawIF member takes as `dc`, so a handler can pass it straight through.
	/// </summary>
	public delegate void OnSizeChangedHandler(int width, int height);
	public delegate void OnTimerHandler(int timerId);
	public delegate void OnPaintHandler(object drawContext);
	#endregion

	#region DrawIF
	/// <summary>
	/// Because `dc` is typed object, only the implementing class knows the context's concrete type;
	/// a wrong context type is not caught at compile time.
	/// </summary>
	public interface DrawIF {
		void		SaveState(object dc);
		void		RestoreState(object dc);

		void		Clip(object dc, Rectangle rect);
		/// <summary>
		/// C# bakes optional parameter defaults into each call site. Changing a default here or
		/// below therefore affects only callers that are recompiled.
		/// </summary>
		Size		MeasureString(object dc, string text, int fontSize, Platform.FontStyle fontStyle = Platform.FontStyle.Normal, string fontName = null);

		void		DrawLine(object dc, Point point01, Point point02, PColor color);
		/// <summary>
		/// With no style or arrow arguments, this draws a Solid line with arrows at Both ends.
		/// </summary>
		void		DrawArrowLine(object dc, Point point01, Point point02, PColor color, 
					LineTypes lineType = LineTypes.Solid, LineArrow arrow = LineArrow.Both);
		void		DrawSingleArrowLine(object dc, Point point01, Point point02, PColor color);
		void		DrawDotLine(object dc, Point point01, Point point02, PColor color);
		void		DrawLines(object dc, Point[] points, PColor color);
		/// <summary>
		/// This overload takes DashStyle, not LineTypes. The two enums share member names, but
		/// their numbers differ: Dot is 1 in LineTypes and 2 in DashStyle, so casting one to the
		/// other silently changes the style.
		/// </summary>
		void		DrawLines(object dc, Point[] points, DashStyle style, PColor color);
		/// <summary>
		/// Each of these grid-line methods has two overloads: one takes the target area as a
		/// Rectangle, the other as four coordinates x0, y0, x1, y1. The min, max and grid values
		/// are doubles, not pixels.
		/// </summary>
		void		DrawHorizontalLines(object dc, Rectangle location, double min, double max, double grid, DashStyle style, PColor color);
		void		DrawHorizontalLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, DashStyle style, PColor color);
		void		DrawVerticalLines(object dc, Rectangle location, double min, double max, double grid, DashStyle style, PColor color);
		void		DrawVerticalLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, DashStyle style, PColor color);
		void		DrawVerticalSolidLines(object dc, int x0, int y0, int x1, int y1, double min, double max, double grid, PColor color);

		void		DrawShadowedRect(object dc, Rectangle rect, int border, PColor left, PColor top, PColor right, PColor bottom);
		void		DrawShadowedRect(object dc, Rectangle rect, int border, PColor top, PColor bottom);
		void		FillShadowedRect(object dc, Rectangle rect, int border, PColor back, PColor top, PColor bottom);

		void		DrawRectangle(object dc, PColor color, Rectangle rect, int lineSize = 1);
		void		FillRectangle(object dc, PColor color, Rectangle rect);
		void		FillHalftoneRectangle(object dc, Rectangle rect, PColor fore, PColor back, bool reverse);
		void		DrawRoundRectangle(object dc, Rectangle rect, PColor color, int lineSize);
		void		FillRoundShadowedRectangle(object dc, Rectangle rect, int border, PColor back, PColor top, PColor bottom);

		void		DrawPolygon(object dc, PColor color, Point[] points, int lineSize = 1);
		void		FillPolygon(object dc, PColor color, Point[] points);

		void		DrawEllipse(object dc, Rectangle rect, PColor color, int lineSize = 1);
		void		FillEllipse(object dc, Rectangle rect, PColor[] colors, float[] positions);
		void		FillEllipse(object dc, Rectangle rect, PColor color);
		void		DrawArc(object dc, Rectangle rect, float startAngle, float sweepAngle, PColor color, float lineWidth = 1.0f);

		void		DrawText(object dc, int x, int y, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null);
		void		DrawText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null);
		void		DrawVText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, string fontName = null);
		//　指定された矩形内に収まる最大のフォントサイズを計算する。
		int			CaclSuitableFontSize(object dc, Rectangle rect, string text, Platform.FontStyle fontStyle = Platform.FontStyle.Normal, string fontName = null);
		//　指定された矩形内に収まる最大サイズのテキストを描画する。
		void		DrawSuitableText(object dc, Rectangle rect, string text, PColor color, Alignment align = Alignment.Center, Platform.FontStyle fontStyle = Platform.FontStyle.Normal, string fontName = null);

		void		DrawBitmap(object dc, PBitmap bitmap, Rectangle dstRect, Rectangle srcRect);

		/// <summary>
		/// This overload is told apart from the Point-based DrawLine only by taking a Rectangle
		/// instead of two Points.
		/// </summary>
		void		DrawLine(object dc, Rectangle rect, PColor color);

		void		FillPie(object dc, Rectangle rect, float startAngle, float sweepAngle, PColor color);
		void		FillRectangle(object dc, Rectangle rect, Point point, int x, int y, PColor color1, PColor[] color2);

		/// <summary>
		/// 指定された矩形内に収まる範囲でテキストを描画する。
		/// テキストは、一行なので、改行とかのサポートはしない。
		/// もし、fontSize 以下になるようならば、描画を打ち切る。
		/// </summary>
		/// <param name="dc">Drawコンテキスト</param>
		/// <param name="rect">描画矩形</param>
		/// <param name="fontSize">描画するフォントサイズの上限値</param>
		/// <param name="text">描画する文字列</param>
		/// <param name="color">描画色</param>
		/// <param name="align">表示するテキストの起点座標</param>
		/// <param name="fontStyle">フォントスタイル</param>
		/// <param name="fontName">フォント名称</param>
		void		DrawMinSuitableText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, Platform.FontStyle fontStyle = Platform.FontStyle.Normal, string fontName = null);
		/// <summary>
		/// It takes exactly the same parameters as DrawMinSuitableText, so callers can switch
		/// between them by name alone.
		/// </summary>
		void		DrawMinSuitableVText(object dc, Rectangle rect, int fontSize, string text, PColor color, Alignment align = Alignment.Center, Platform.FontStyle fontStyle = Platform.FontStyle.Normal, string fontName = null);
	}
	#endregion

	#region enum
	public enum LineTypes {
		Solid,
		Dot,
		Dash,
		LongDash
	};

	/// <summary>
	/// Only horizontal placement is offered. Every text method here defaults to Center.
	/// </summary>
	public enum Alignment {
		Left,
		Center,
		Right
	};

	public enum DashStyle {
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		Custom
	};

	public enum FillMode {
		None,
		Solid
	};

	public enum LineArrow {
		None,
		Begin,
		End,
		Both
	};

	/// <summary>
	/// This type is declared in this namespace, so it wins over System.Drawing.FontStyle here;
	/// members still qualify it as Platform.FontStyle. The values behave as bits without a Flags
	/// attribute: Bold (1) | Underline (4) = 5 = BoldUnderline.
	/// </summary>
	public enum FontStyle {
		Normal,
		Bold,
		Italic,
		BoldItalic,
		Underline,
		BoldUnderline,
		ItalicUnderline,
		BoldItalicUnderLine
	};
	#endregion

	#region Common class types
	public enum TimerType {
		None,
		FlashCount,
		Proceed,
		CheckMode,
		CheckDisplay,
	};
	public enum CursorType {
		Default,
		Arror,
		SizeWE,
		SizeNS,
		SizeAll
	};
	public enum TimeMode {
		Absolute,
		Relative
	};
	/// <summary>
	/// Each trailing NUM_ member equals the count of real values before it, e.g. NUM_DateFormats is
	/// 4. Such a member is usable as an array size or loop bound, but it is not a format itself.
	/// </summary>
	public enum DateFormat {
		YMD,
		MDY,
		DMY,
		DMYDot,
		NUM_DateFormats
	};
	public enum DateDispType {
		YMD,
		YM,
		MD,
		NUM_DispDateTypes
	};
	public enum MonthFormat {
		Digital,
		String,
		NUM_MonthFormats
	}
	public enum DeciPointType {
		Dot,
		Comma
	};
	/// <summary>
	/// Each button is a distinct bit, so held buttons combine: Left | Right = 0x00300000. None is
	/// zero, so test a button with a mask rather than by equality.
	/// </summary>
	public enum MouseButtons {
		None	= 0x00000000,
		Left	= 0x00100000,
		Right	= 0x00200000,
		Middle	= 0x00400000,
		XButton1= 0x00800000,
		XButton2= 0x01000000,
	};
	#endregion
}
