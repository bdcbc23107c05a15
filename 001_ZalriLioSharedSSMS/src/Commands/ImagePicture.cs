/*
 * Hands a GDI+ image to COM as a bitmap picture: the constructor copies it into a Bitmap, and the
 * size, handle and Render calls all read that copy.
 */
using System;
using System.Drawing;

namespace ZalriLio.SharedSSMS.Commands
{
	/// <summary>
	/// An image as an OLE picture, made without AxHost; sizes are in HIMETRIC units.
	/// </summary>
	internal class ImagePicture : stdole.StdPicture
	{
		private const short c_PictureTypeBitmap = 1;
		private readonly Bitmap m_Image;

		public ImagePicture(Image image)
		{
			m_Image = new Bitmap(image);
		}

		public Image Image
		{
			get { return m_Image; }
		}

		public int Handle
		{
			// Each read makes a new GDI bitmap handle.
			get { return m_Image.GetHbitmap().ToInt32(); }
		}

		public int hPal { get; set; }

		public short Type
		{
			get { return c_PictureTypeBitmap; }
		}

		public int Width
		{
			get { return ToHimetric(m_Image.Width, m_Image.HorizontalResolution); }
		}

		public int Height
		{
			get { return ToHimetric(m_Image.Height, m_Image.VerticalResolution); }
		}

		public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
		{
			using (var graphics = Graphics.FromHdc(new IntPtr(hdc)))
			{
				graphics.DrawImage(m_Image, new Rectangle(x, y, cx, cy), xSrc, ySrc, cxSrc, cySrc, GraphicsUnit.Pixel);
			}
		}

		private static int ToHimetric(int pixels, float dpi)
		{
			// HIMETRIC counts 2540 per inch, so 96 pixels at 96 dpi give 2540, and 48 pixels at 96
			// dpi give 1270.
			return (int) Math.Round(pixels * 2540 / dpi);
		}
	}
}
