using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
namespace TelvaRo
{
    /// <summary>
    /// Builds an uncompressed BMP file image in memory, made of the file header, the info header
    /// and the pixel rows, and reads it back as a Bitmap.
    /// </summary>
    public class BitmapBuffer : IDisposable
	{
		/// <summary>
		/// 14-byte BITMAPFILEHEADER plus 40-byte BITMAPINFOHEADER (biSize 0x28). No colour table is
		/// written.
		/// </summary>
		const int offset = 54;

		internal byte[] buffer;

		int width;
		int height;
		int byteWidth;
		short bitCount = 24;
		MemoryStream stream;
		
		public BitmapBuffer()
		{
			Initialize(0,0,bitCount);
		}

		public BitmapBuffer(int width, int height)
		{
			Initialize(width, height, bitCount);
		}

		internal BitmapBuffer(int width, int height, short bitCount)
		{
			this.bitCount = bitCount;
			Initialize(width, height, bitCount);
		}

		void Initialize(int width, int height, short bitCount)
		{
			uint    biSize = 0x28;
			int     biWidth = width;
			int     biHeight = height;
			short   biPlanes = 1;
			short   biBitCount = bitCount;
			uint    biCompression = 0x0;
			uint    biSizeImage = 0;
			int     biXPelsPerMeter = 0;
			int     biYPelsPerMeter = 0;
			uint    biClrUsed = 0x0;
			uint    biClrImportant = 0;

			ushort  trailing = 0;

			this.width = width;
			// Rows are padded to a multiple of 4 bytes. At 24 bits, width 101 gives 101*24=2424
			// bits, rounded up to 2432 bits, or 304 bytes instead of 303.
			byteWidth = ((width * bitCount + 31) & ~31) / 8;
			this.height = height;
			
			// The bitmap is structured as a BITMAPFILEHEADER followed by a
			//  BITMAPINFO structure

			//typedef struct tagBITMAPFILEHEADER {
			//    WORD    bfType;
			//    DWORD   bfSize;
			//    WORD    bfReserved1;
			//    WORD    bfReserved2;
			//    DWORD   bfOffBits;
			//  } BITMAPFILEHEADER, *PBITMAPFILEHEADER;
        
			uint bmp_size = (uint)(offset + byteWidth * height);
			buffer = new byte[bmp_size];
			stream = new MemoryStream(buffer, true);
			BinaryWriter br = new BinaryWriter(stream);
			br.Write('B');
			br.Write('M');
			br.Write(bmp_size);
			br.Write(trailing);
			br.Write(trailing);
			br.Write(offset);

			//typedef struct tagBITMAPINFOHEADER{
			//    DWORD  biSize; 
			//    LONG   biWidth; 
			//    LONG   biHeight; 
			//    WORD   biPlanes; 
			//    WORD   biBitCount 
			//    DWORD  biCompression; 
			//    DWORD  biSizeImage; 
			//    LONG   biXPelsPerMeter; 
			//    LONG   biYPelsPerMeter; 
			//    DWORD  biClrUsed; 
			//    DWORD  biClrImportant; 
			//   } BITMAPINFOHEADER, *PBITMAPINFOHEADER; 

			br.Write(biSize);
			br.Write(biWidth);
			// A positive height marks the rows as stored bottom-up. FromHbitmap copies the source
			// rows in the order they are held.
			br.Write(biHeight);
			br.Write(biPlanes);
			br.Write(biBitCount);
			br.Write(biCompression);
			br.Write(biSizeImage);
			br.Write(biXPelsPerMeter);
			br.Write(biYPelsPerMeter);
			br.Write(biClrUsed);
			br.Write(biClrImportant);
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		public void Resize(int width, int height)
		{
			// Replaces buffer and stream, so any Bitmap made earlier from the old stream is
			// unrelated to the new size.
			Initialize(width, height, bitCount);
		}

		[StructLayout(LayoutKind.Sequential)]
		struct BITMAP
		{
			public int bmType;          // type of bitmap 
			public int bmWidth;         // pixel width   of bitmap 
			public int bmHeight;        // pixel height of bitmap 
			public int bmWidthBytes;    // bytes per scanline '
			public ushort bmPlanes;     // number of color planes 
			public ushort bmBitsPixel;  // bits per pixel       
			public IntPtr bmBits;       // pointer to buffer of pixel data 
		}

		[DllImport("coredll.dll")]
		static extern int GetObject(
			IntPtr hgdiobj,  // handle to graphics object of interest
			int cbBuffer,    // size of buffer for object data
			ref BITMAP lpvObject  // buffer for object data
			);

		[DllImport("coredll.dll")]
		static extern bool DeleteObject(
			IntPtr hgdiobj   // handle to graphics object 
			);

		/// <summary>
		/// Relies on bmBits pointing at readable pixel memory with rows laid out like byteWidth.
		/// The handle is deleted here, so ownership passes to this method.
		/// </summary>
		public static Bitmap FromHbitmap(IntPtr handle) 
		{
			BITMAP bmp = new BITMAP();
			
			GetObject(handle,  
				Marshal.SizeOf(bmp),
				ref bmp);

			BitmapBuffer buf = new BitmapBuffer(
				bmp.bmWidth,
				bmp.bmHeight,
				(short) bmp.bmBitsPixel);

			IntPtr pPixels = bmp.bmBits;
			byte[] pixels = new byte[bmp.bmWidthBytes * bmp.bmHeight];
			// bmWidthBytes*bmHeight bytes are copied just after the 54-byte header. For 100x50 at
			// 24 bits that is 300*50=15000 bytes.
			Marshal.Copy(pPixels, pixels, 0, bmp.bmWidthBytes * bmp.bmHeight);
			Buffer.BlockCopy(
				pixels, 
				0, 
				buf.buffer, 
				offset, 
				pixels.Length);
			
			DeleteObject(handle);
			return buf.CreateBitmap();
		}

		public Bitmap CreateBitmap()
		{
			// Initialize left the stream after the header; the image is read from the file start.
			stream.Position = 0;
			return new Bitmap(stream);
		}

		protected void Dispose(bool disposing)
		{
			if (disposing) 
			{
				stream.Close();
				stream = null;
				buffer = null;
			}
		}
        /// <summary>
        /// Dispose Function
        /// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
        /// <summary>
        /// Distructor
        /// </summary>
		~BitmapBuffer()
		{
			// The finaliser releases nothing. The stream is closed only through Dispose().
			Dispose(false);
		}
	}
}
