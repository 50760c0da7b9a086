/*
 * Checks the outline editor's note and drawing windows. A picture file turned into a DIB and back
 * must keep its size and every pixel. The note box's Undo must take back only a key whose place is
 * still in the text. A note and a drawing attached to an outline row must survive saving and
 * reopening the outline. The UI tests post menu clicks with BeginInvoke and then wait for the
 * window each click opens, and every picture file gets a fresh GUID name in the temp folder so
 * runs never share one.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using TelvaRo;
using static Tests.ProgramHarness;

namespace Tests
{
    public class NotesDrawingTests
    {
        /// <summary>A 5x3 picture with a different colour in every pixel, saved as a BMP file.</summary>
        static string WritePicture(out Bitmap picture)
        {
            // Every pixel gets its own colour, so a shifted, swapped or flipped pixel fails the
            // comparison; all channels stay in 0..255, e.g. the last pixel (4,2) is (200, 200,
            // 95).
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
            // Sizes are compared first, so a picture of another size fails here before GetPixel
            // could read outside the smaller one.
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
            // The handle must be nonzero for a readable picture.
            IntPtr dib = SDEditForm.BitmapToDIB(path, IntPtr.Zero);
            Assert.NotEqual(IntPtr.Zero, dib);
            // The drawing form shows the bitmap handle through BitmapBuffer.FromHbitmap, which frees it.
            using (SDOutlineNoteForm form = new SDOutlineNoteForm(SDEditForm.ConvertDIBtoBitmap(dib)))
                AssertSamePicture(picture, form.Bmp);
            // Once the bitmap has been built from the DIB memory, the test releases that memory.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dib);
        }

        [Fact]
        public void AFileThatIsNoPictureGivesZero()
        {
            // The file has a ".jpg" name but holds plain text, so loading fails on the bytes
            // rather than on the extension.
            string path = Path.Combine(Path.GetTempPath(), "sdpic-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllText(path, "no picture");
            // An unreadable file and a path that does not exist both give IntPtr.Zero rather than
            // an exception.
            Assert.Equal(IntPtr.Zero, SDEditForm.BitmapToDIB(path, IntPtr.Zero));
            Assert.Equal(IntPtr.Zero, SDEditForm.BitmapToDIB(path + ".missing", IntPtr.Zero));
        }

        /// <summary>A key typed into the note's text box: its KeyPress, then the text box puts it at the caret.</summary>
        static void Press(TextBox box, int caret, char key)
        {
            // The caret is placed with an empty selection, so a typed character is inserted rather
            // than replacing text.
            box.Select(caret, 0);
            // The KeyPress is raised before the text changes, as in a real text box, so the form
            // sees the text as it was before the key.
            Raise(box, "OnKeyPress", new KeyPressEventArgs(key));
            // A backspace removes the character before the caret, so the caret must be at least 1;
            // at 4 in "abcd" it selects "d", and the next line replaces it with "".
            if (key == '\b')
                box.Select(caret - 1, 1);
            box.SelectedText = key == '\b' ? "" : key.ToString();
        }

        [Fact]
        public void UndoTakesBackTheLastKeyOnlyWhileItsPlaceIsThere()
        {
            using (SDOutlineNoteForm note = new SDOutlineNoteForm("abcd"))
            {
                TextBox box = note.Controls.OfType<TextBox>().Single();
                // Typing X at 3 turns "abcd" into "abcXd", and Undo must give back "abcd".
                Press(box, 3, 'X');
                ClickMenu(note, "Options", "Undo");
                Assert.Equal("abcd", box.Text);
                // A backspace, then the text shortened under its place, as Delete does.
                Press(box, 4, '\b');
                // After the backspace the text is "abc"; cutting it to "ab" removes index 3, where
                // the deleted "d" would go back, so Undo leaves the text alone.
                box.Text = "ab";
                ClickMenu(note, "Options", "Undo");
                Assert.Equal("ab", box.Text);
                // A key typed, then Clear, then text pasted.
                Press(box, 1, 'X');
                ClickMenu(note, "Options", "Clear");
                box.SelectedText = "xy";
                // Clear wiped the X typed at 1, and "xy" was pasted with no key press, so Undo has
                // nothing to take back.
                ClickMenu(note, "Options", "Undo");
                Assert.Equal("xy", box.Text);
                // Copy (Ctrl+C) types nothing.
                Raise(box, "OnKeyPress", new KeyPressEventArgs((char)3));
                ClickMenu(note, "Options", "Undo");
                Assert.Equal("xy", box.Text);
            }
        }

        static Form WaitForOther()
        {
            // Any window that is neither an SDBaseForm nor the splash screen is taken as the
            // dialog just opened, waiting up to 10000 ms.
            return WaitFor<Form>(f => !(f is SDBaseForm) && !(f is SplashForm), 10000);
        }

        /// <summary>Focuses the first row's text, as a tap on it does, and runs Item ▸ the given entry.</summary>
        static SDOutlineNoteForm OpenFromItemMenu(SDEditForm editor, string entry)
        {
            // The tree view's Controls[1] is the first outline row.
            SDUCItem row = Ui(editor, () => (SDUCItem)editor.m_TreeView.Controls[1]);
            Ui(editor, () => row.m_NodeText.Focus());
            // The click is posted with BeginInvoke instead of run through Ui, so the test thread
            // is free to wait for the note form that the menu entry opens.
            editor.BeginInvoke((Action)(() => editor.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().First(m => m.Text == "Item")
                .MenuItems.Cast<MenuItem>().First(m => m.Text == entry).PerformClick()));
            return WaitFor<SDOutlineNoteForm>();
        }

        /// <summary>Saves the note form and waits until the editor has stored its result and disposed it.</summary>
        static void Save(SDOutlineNoteForm form)
        {
            ClickMenu(form, "Save");
            WaitClosed(form);
        }

        static void WaitClosed(Form form)
        {
            // This polls every 50 ms with no time limit, so a form that is never disposed hangs
            // the test.
            while (!form.IsDisposed)
                System.Threading.Thread.Sleep(50);
        }

        [Fact]
        public void ANoteAndADrawingSurviveSaveAndReopen()
        {
            Bitmap picture;
            string picturePath = WritePicture(out picture);
            // TickCount keeps the title apart from outlines of earlier runs, because the list row
            // is found by this title later.
            string title = "Pictures " + Environment.TickCount;
            using (ProgramHarness run = new ProgramHarness())
            {
                SDListForm list = run.StartOnTrial();
                list.BeginInvoke((Action)(() => list.Menu.MenuItems[0].MenuItems[1].PerformClick()));
                SDEditForm editor = WaitFor<SDEditForm>();
                // The title box is the first TextBox that is not an SDUCTextBox.
                Ui(editor, () => editor.Controls.OfType<TextBox>().First(t => !(t is SDUCTextBox)).Text = title);

                SDOutlineNoteForm note = OpenFromItemMenu(editor, "Attach Note");
                Ui(note, () => note.Controls.OfType<TextBox>().Single().Text = "a note\r\nline two");
                Save(note);

                SDOutlineNoteForm drawing = OpenFromItemMenu(editor, "Attach Drawing");
                // The first entry of the drawing form's second menu opens the dialog for picking a
                // picture.
                drawing.BeginInvoke((Action)(() => drawing.Menu.MenuItems[1].MenuItems[0].PerformClick()));
                Form dialog = WaitForOther();
                Ui(dialog, () =>
                {
                    // The file-name box is the combo box that starts empty.
                    dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = picturePath;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                });
                Save(drawing);
                SDUCItem row = Ui(editor, () => (SDUCItem)editor.m_TreeView.Controls[1]);
                // Both icons must be set on the row before saving, or the reopen would test
                // nothing.
                Assert.True(Ui(editor, () => row.m_Note.Image != null && row.m_Drawing.Image != null));
                // Saving the editor brings the outline list back.
                ClickMenu(editor, "Save", "Save");

                list = WaitFor<SDListForm>();
                Ui(list, () =>
                {
                    ListView view = list.GetList();
                    // The row is matched on its second column, which holds the title.
                    view.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == title).Selected = true;
                    Raise(view, "OnItemActivate", EventArgs.Empty);
                });
                editor = WaitFor<SDEditForm>();
                note = OpenFromItemMenu(editor, "Attach Note");
                Assert.Equal("a note\r\nline two", Ui(note, () => note.Controls.OfType<TextBox>().Single().Text));
                // Delete Note, after its question, takes the note and its icon away.
                note.BeginInvoke((Action)(() => note.Menu.MenuItems[1].MenuItems[0].PerformClick()));
                Form question = WaitForOther();
                Ui(question, () => question.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                WaitClosed(note);
                row = Ui(editor, () => (SDUCItem)editor.m_TreeView.Controls[1]);
                Assert.True(Ui(editor, () => row.m_Note.Image == null));
                drawing = OpenFromItemMenu(editor, "Attach Drawing");
                // The drawing read back from the saved outline must match the original file pixel
                // for pixel.
                AssertSamePicture(picture, drawing.Bmp);
                Save(drawing);
                Assert.Null(run.Failure);
            }
        }
    }
}
