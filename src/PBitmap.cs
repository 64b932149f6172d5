/*
 * Wraps a System.Drawing image that is either created blank at a given size or copied from an
 * embedded resource. An optional Graphics (dc) is made on demand by GetDC and disposed by
 * ReleaseDC, and DrawBitmap copies a region of the image onto another Graphics.
 */
using System.Reflection;
using System.IO;
using System.Drawing;

namespace MelviRix.Platform
{
	public class PBitmap
	{
		private Image image;
		private object dc;

		public Size BitmapSize
		{
			get
			{
				Size size = new Size(0,0);
				if( image != null )
				{
					size = image.Size;
				}

				return size;
			}
		}

		public PBitmap(object dc,int width,int height)
		{
			Graphics cdc = dc as Graphics;
			image = new Bitmap(width,height,cdc);
		}

		//资源文件名格式：资源文件所在程序名字.工程名字，如UILib2.Backup.BackupUIFactory.Browse16.bmp
		public PBitmap( string resFullName )
		{
			// The resource is looked up in the assembly that called this constructor.
			Stream fstream = Assembly.GetCallingAssembly().GetManifestResourceStream(resFullName);

			using( Bitmap src = new Bitmap( fstream ) )
			{
				// Copying into a new Bitmap lets the stream and src be released while image stays
				// usable.
				image = new Bitmap( src );
			}
			fstream.Close();
		}

		public object DC() { return dc; }

		public void GetDC()
		{
            if (dc == null)
            {
                dc = Graphics.FromImage(this.image);
            }
		}

		public void ReleaseDC()
		{
			if( dc != null )
			{
				((Graphics)dc).Dispose();
				dc = null;
			}
		}

		public void ReleaseBitmap()
		{
			if( image != null )
			{
				image.Dispose();
				image = null;
			}
		}

		public void DrawBitmap( object dc, Rectangle dstRect, Rectangle srcRect )
		{
			(dc as Graphics).DrawImage(image, dstRect, srcRect, GraphicsUnit.Pixel);
		}
	}
}
