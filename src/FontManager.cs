/*
 * Caches System.Drawing fonts in one lazily created instance, so equal requests share a Font.
 * AllocFont searches the list linearly for a matching name, size and mapped style, and creates and
 * stores a new Font only on a miss. Fonts are never removed from the list. Callers share the
 * returned objects, so disposing one would break every other holder.
 */
using System.Drawing;
using System.Collections.Generic;

namespace MelviRix.Platform
{
	internal class FontManager
	{
		private static FontManager manager = null;
		private List<Font> fonts = new List<Font>();
		
		private FontManager() {}
		
		public static FontManager Manager
		{
			get
			{
				if( manager == null )
				{
					manager = new FontManager();
				}
				
				return manager;
			}
		}
		
		public Font AllocFont( string name, int size, MelviRix.Platform.FontStyle style )
		{
			Font font = null;
			foreach( Font f in fonts )
			{
				if( f.Name == name &&
				   f.Size == size &&
				   f.Style == GetStyle(style) )
				{
					font = f;
					break;
				}
			}
			
			if( font == null )
			{
				// The int size becomes the float em size in the constructor's default unit,
				// points, which later lookups compare through Font.Size.
				font = new Font( name, size,  GetStyle(style) );
				fonts.Add(font);
			}
			
			return font;
		}
		
		/// <summary>
		/// Maps each platform style to the matching System.Drawing flag combination, for example
		/// BoldItalic to Bold | Italic; unrecognized values fall back to Regular.
		/// </summary>
		private System.Drawing.FontStyle GetStyle( MelviRix.Platform.FontStyle pStyle )
		{
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			switch( pStyle )
			{
				case MelviRix.Platform.FontStyle.Normal:
					style = System.Drawing.FontStyle.Regular;
					break;
				case MelviRix.Platform.FontStyle.Bold:
					style = System.Drawing.FontStyle.Bold;
					break;
				case MelviRix.Platform.FontStyle.Italic:
					style = System.Drawing.FontStyle.Italic;
					break;
				case MelviRix.Platform.FontStyle.Underline:
					style = System.Drawing.FontStyle.Underline;
					break;
				case MelviRix.Platform.FontStyle.BoldItalic:
					style = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
					break;
				case MelviRix.Platform.FontStyle.BoldUnderline:
					style = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline;
					break;
				case MelviRix.Platform.FontStyle.ItalicUnderline:
					style = System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline;
					break;
				case MelviRix.Platform.FontStyle.BoldItalicUnderLine:
					style = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline;
					break;
				default:
					style = System.Drawing.FontStyle.Regular;
					break;
			}
			
			return style;
		}
	}
}
