using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;
using TelvaRo;

namespace Tests
{
    public class NotesDrawingTests
    {
        /// <summary>A 5x3 picture with a different colour in every pixel, saved as a BMP file.</summary>
        static string WritePicture(out Bitmap picture)
        {
            picture = new Bitmap(5, 3, PixelFormat.Format24bppRgb);
            for (int y = 0; y < 3; y++)
                for (int x = 0; x < 5; x++)
                    picture.SetPixel(x, y, Color.FromArgb(x * 50, y * 100, 255 - x * 20 - y * 40));
            string path = Path.Combine(Path.GetTempPath(), "sdpic-" + Guid.NewGuid().ToString("N") + ".bmp");
            picture.Save(path, ImageFormat.Bmp);
            return path;
        }

        static void AssertSamePicture(Bitmap expected, Bitmap actual)
        {
            Assert.Equal(expected.Size, actual.Size);
            for (int y = 0; y < expected.Height; y++)
                for (int x = 0; x < expected.Width; x++)
                    Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void APickedPictureComesBackWithItsSizeAndPixels()
        {
            Bitmap picture;
            string path = WritePicture(out picture);
            IntPtr dib = SDEditForm.BitmapToDIB(path, IntPtr.Zero);
            Assert.NotEqual(IntPtr.Zero, dib);
            // The drawing form shows the bitmap handle through BitmapBuffer.FromHbitmap, which frees it.
            using (SDOutlineNoteForm form = new SDOutlineNoteForm(SDEditForm.ConvertDIBtoBitmap(dib)))
                AssertSamePicture(picture, form.Bmp);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dib);
        }

        [Fact]
        public void AFileThatIsNoPictureGivesZero()
        {
            string path = Path.Combine(Path.GetTempPath(), "sdpic-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllText(path, "no picture");
            Assert.Equal(IntPtr.Zero, SDEditForm.BitmapToDIB(path, IntPtr.Zero));
            Assert.Equal(IntPtr.Zero, SDEditForm.BitmapToDIB(path + ".missing", IntPtr.Zero));
        }

        [Fact]
        public void ANoteAndADrawingSurviveSaveAndReopen()
        {
            Bitmap picture;
            string picturePath = WritePicture(out picture);
            string file = Path.Combine(Path.GetTempPath(), "sdnote-" + Guid.NewGuid().ToString("N") + ".sdo");
            CyvoFen.SDOutlineMan outline = new CyvoFen.SDOutlineMan();
            outline.initNewOutline(true);
            object pos = outline.getRootPosition();
            outline.setNote(pos, "a note\r\nline two");
            outline.setDrawing(pos, SDEditForm.BitmapToDIB(picturePath, IntPtr.Zero));
            Assert.True(outline.saveFile(file));

            CyvoFen.SDOutlineMan reopened = new CyvoFen.SDOutlineMan();
            Assert.True(reopened.loadOutlineFile(file));
            pos = reopened.getRootPosition();
            using (SDOutlineNoteForm note = new SDOutlineNoteForm(reopened.getAt(pos).getNoteText()))
                Assert.Equal("a note\r\nline two", note.GetNotesData());
            Assert.True(reopened.getAt(pos).hasDrawing());
            using (SDOutlineNoteForm drawing = new SDOutlineNoteForm(SDEditForm.ConvertDIBtoBitmap(reopened.getAt(pos).getDrawing())))
                AssertSamePicture(picture, drawing.Bmp);
        }
    }
}
