/*
 * Adapts a Windows Forms UserControl into a drawing surface. Its Paint and SizeChanged events are
 * passed on to the OnPaintEvent and OnSizeChangedEvent delegates, and it keeps one off-screen
 * bitmap for double buffering. A paint typically gets a Graphics, calls AllocBackContext to draw
 * into a fresh bitmap, calls Flush to copy a rectangle to the screen, then calls FreeBackContext
 * and DeleteDrawContext. backBitmap and backContext are shared by all these calls, so only one
 * back buffer is held at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Text;

namespace MelviRix.Platform
{
	public class CanvasContainer
	{
		private UserControl container;
		private Graphics backContext;
		private Bitmap backBitmap;
		
		public OnSizeChangedHandler OnSizeChangedEvent;
		public OnPaintHandler OnPaintEvent;

		public Rectangle Rect
		{
			get { return new Rectangle(new Point(0, 0), container.Size);}
		}
		
		public CanvasContainer(object container)
		{
			// The argument must be a UserControl; any other object makes this cast throw
			// InvalidCastException.
			this.container = (UserControl)container;
			
			this.container.Paint += new PaintEventHandler(container_Paint);
			this.container.SizeChanged += new EventHandler(container_SizeChanged);
		}

		#region IWindowsEvent 成员

		private void container_SizeChanged(object sender, EventArgs e)
		{
			if( OnSizeChangedEvent != null )
			{
				OnSizeChangedEvent(container.Width, container.Height);
			}
			// Invalidate runs after the handler, so the next Paint sees the new size.
			container.Invalidate();
		}

		private void container_Paint(object sender, PaintEventArgs e)
		{
			if( OnPaintEvent != null )
			{
				OnPaintEvent(e.Graphics);
			}
		}

		#endregion

		#region ICanvasContainer 成员

		public object AllocBackContext( object drawContext ,Rectangle rect )
		{
			backContext = null;

			try
			{
				// The bitmap takes its resolution from drawContext; on any failure the message is
				// printed and null is returned.
				backBitmap = new Bitmap(rect.Width, rect.Height, (Graphics)drawContext);
				backContext = Graphics.FromImage(backBitmap);
				backContext.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}

			return backContext;
		}
		
		public void FreeBackContext()
		{
			if( backBitmap != null && backContext != null )
			{
				backBitmap.Dispose();
				backContext.Dispose();
				backBitmap = null;
				backContext = null;
			}
		}
		
		public void Flush(object drawContext, Rectangle rect)
		{
			// rect is both source and destination, so pixels land at the same coordinates they had
			// in the back bitmap.
			if( drawContext != null && drawContext is Graphics )
			{
			    ((Graphics)drawContext).DrawImage(backBitmap, rect, rect,GraphicsUnit.Pixel);
			}
		}

		public void BitBltBack(int dstX, int dstY, Rectangle srcRect)
		{
			if( backContext != null )
			{
				// Copies part of the back bitmap onto itself at (dstX, dstY).
				backContext.DrawImage(backBitmap, dstX, dstY, srcRect, GraphicsUnit.Pixel);
			}
		}

        public object CreateDrawContext()
        {
		    Graphics g = container.CreateGraphics();
		    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
		    return g;
        }

        public void DeleteDrawContext(object drawContext)
        {
            if (drawContext is Graphics)
            {
                ((Graphics)drawContext).Dispose();
            }
        }

		/// <summary>
		/// CursorType values not named here leave the current cursor unchanged.
		/// </summary>
		public void SetCursor(CursorType type)
		{
			if( type == CursorType.Default )
			{
				container.Cursor = Cursors.Default;
			}
			else if( type == CursorType.Arror )
			{
				container.Cursor = Cursors.Arrow;
			}
			else if( type == CursorType.SizeWE )
			{
				container.Cursor = Cursors.SizeWE;
			}
			else if( type == CursorType.SizeNS )
			{
				container.Cursor = Cursors.SizeNS;
			}
			else if( type == CursorType.SizeAll )
			{
				container.Cursor = Cursors.SizeAll;
			}
		}

		public object GetBackImage()
		{
			return backBitmap;
		}
		#endregion
	}
}
