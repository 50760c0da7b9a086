/*
 * Drives the editor with real key messages rather than raised events, so a keystroke goes through
 * the message loop to whatever control has the focus at that moment. Stroke finds that control
 * with FocusedIn and posts the key-down and key-up to it through the WinForms assembly's internal
 * PostMessage, found once by reflection. The tests check the focus moving between a row's text and
 * its picture, font and font-size changes, the F2 keyboard resizing the tree view, a long outline
 * scrolling back to its top, and a picture pick that is cancelled after an earlier one was opened.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
    /// <summary>
    /// The editor's jobs of the font family, the arrow keys to a row's pictures, the soft keyboard
    /// and a cancelled picture pick. Keys pressed here go, as a keyboard's do, through the
    /// program's message loop to the control that has the focus.
    /// </summary>
    public partial class EditorTests
    {
        /// <summary>
        /// The internal XplatUI class is looked up by name, and its PostMessage is taken as the
        /// static non-public overload with four parameters; the lookup runs once per test class
        /// load.
        /// </summary>
        static readonly MethodInfo PostMessage = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethods(BindingFlags.Static | BindingFlags.NonPublic).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);

        /// <summary>
        /// Depth-first search: the control itself if it has the focus, otherwise the first focused
        /// control found among its children, or null when nothing under it is focused.
        /// </summary>
        static Control FocusedIn(Control c)
        {
            return c.Focused ? c : c.Controls.Cast<Control>().Select(FocusedIn).FirstOrDefault(f => f != null);
        }

        /// <summary>Presses and lets go of a key, each message going to the focused control of the
        /// moment, and waits until the loop has handled them.</summary>
        static void Stroke(Form form, Keys key)
        {
            // Each message gets its own Ui call, so the focused control is looked up again for the
            // key-up: a key-down that moves the focus sends its key-up to the new control. The
            // message parameter's enum type is read from the method itself, the key code travels
            // as the third argument and the last is zero.
            foreach (int message in new[] { 0x100, 0x101 })  // WM_KEYDOWN, WM_KEYUP
                Ui(form, () => PostMessage.Invoke(null, new object[] { (FocusedIn(form) ?? form).Handle,
                    Enum.ToObject(PostMessage.GetParameters()[1].ParameterType, message), (IntPtr)key, IntPtr.Zero }));
            Ui(form, () => { });
        }

        [Fact]
        public void ArrowKeysGoToTheIndicatorAndBackAndEnterCollapses()
        {
            Run(ef =>
            {
                // Row 1 gets a child, so it has a picture the arrow keys can reach.
                Build(ef, "a", " a1");
                Ui(ef, () => { Box(ef, 1).Focus(); Box(ef, 1).Select(0, 0); });
                // With the caret at 0, Left leaves the text for the row's picture, and Right then
                // brings the focus back into the text box.
                Stroke(ef, Keys.Left);
                Stroke(ef, Keys.Right);
                Assert.True(Ui(ef, () => Box(ef, 1).Focused));
                Stroke(ef, Keys.Left);
                // Enter on the picture folds a, so only a is still shown.
                Stroke(ef, Keys.Enter);
                Assert.Equal(new[] { "a" }, Rows(ef));
            });
        }

        [Fact]
        public void FontTakesTheFamilyPicked()
        {
            Run(ef =>
            {
                Type(ef, 1, "a");
                ClickMenuLater(ef, Options, Settings, SELVORIO.SDResources.SDFONTSTR1);
                SDFontDialogForm font = WaitFor<SDFontDialogForm>();
                ComboBox name = Field<ComboBox>(font, "CmbFontName");
                // The first item of the dialog's own menu is clicked to take the chosen family;
                // the change reaches the row afterwards, hence the spin.
                Ui(font, () => { name.SelectedItem = FontFamily.GenericMonospace.Name; font.Menu.MenuItems[0].PerformClick(); });
                Assert.True(SpinUntil(() => Ui(ef, () => Box(ef, 1).Font.FontFamily.Name) == FontFamily.GenericMonospace.Name));
            });
        }

        /// <summary>The view's height once the display has answered every size the code set.</summary>
        static int SettledHeight(SDEditForm ef)
        {
            // Starting at -1, which no height can equal, forces at least one read before two reads
            // can agree.
            int height = -1;
            while (height != Ui(ef, () => ef.m_TreeView.Height))
            {
                height = Ui(ef, () => ef.m_TreeView.Height);
                // Two reads 300 ms apart that agree count as settled; a height still changing
                // keeps the loop going.
                System.Threading.Thread.Sleep(300);
            }
            return height;
        }

        [Fact]
        public void SoftKeyboardShrinksTheViewAndClosingItGrowsItBack()
        {
            Run(ef =>
            {
                int height = SettledHeight(ef);
                // F2 opens the keyboard, and the second F2 closes it again.
                Stroke(ef, Keys.F2);
                Assert.True(SettledHeight(ef) < height);
                Stroke(ef, Keys.F2);
                Assert.Equal(height, SettledHeight(ef));

                // In the Font dialog, with no row picked, the keyboard opens and closes as well.
                ClickMenuLater(ef, Options, Settings, SELVORIO.SDResources.SDFONTSTR1);
                SDFontDialogForm font = WaitFor<SDFontDialogForm>();
                // The keys now go to the font dialog, yet it is the editor's view that has to
                // shrink and grow.
                Stroke(font, Keys.F2);
                Assert.True(SettledHeight(ef) < height);
                Stroke(font, Keys.F2);
                // The editor's view is compared only after the dialog is gone, since it gets its
                // full height back from that point.
                ClickMenu(font, "OK");
                Assert.True(SpinUntil(() => font.IsDisposed));
                Assert.Equal(height, SettledHeight(ef));
            });
        }

        [Fact]
        public void TypingAfterEnterInTheMiddleOfARowKeepsTheTextSplitOff()
        {
            Run(ef =>
            {
                Type(ef, 1, "gamma");
                // Caret at 1 puts the split between "g" and "amma".
                Ui(ef, () => Box(ef, 1).Select(1, 0));
                Stroke(ef, Keys.Enter);
                // After Enter the focus is at the start of the new row, so X goes in before
                // "amma".
                Stroke(ef, Keys.X);
                Assert.Equal(new[] { "g", "Xamma" }, Items(ef));
                // Home, Delete and End reach the text; Undo then has nothing to take out.
                Stroke(ef, Keys.Home);
                Stroke(ef, Keys.Delete);
                ClickMenu(ef, Options, Edit, SELVORIO.SDResources.SDEDITFRMSTR14);
                Stroke(ef, Keys.End);
                Stroke(ef, Keys.Y);
                // Delete took the X, the menu click changed nothing, and Y was added after End:
                // "amma" plus "y".
                Assert.Equal(new[] { "g", "ammay" }, Items(ef));
            });
        }

        [Fact]
        public void UpBackToTheFirstRowOfALongOutlineShowsItWhole()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                // An empty fold array collapses nothing, whereas null would collapse every row;
                // the 34 rows need scrolling.
                SDEditForm ef = ReopenFolded(run, new int[0], Enumerable.Range(1, 34).Select(i => "R" + i).ToArray());
                Ui(ef, () => Box(ef, 1).Select(0, 0));
                // 33 Downs go from R1 to R34, then 33 Ups come back to R1.
                foreach (Keys key in new[] { Keys.Down, Keys.Up })
                    for (int i = 0; i < 33; i++)
                        Stroke(ef, key);
                Assert.True(Ui(ef, () => Box(ef, 1).Focused));
                // Back at R1 the scroller is at its top and the first row's Top is not above the
                // view.
                Assert.Equal(0, Ui(ef, () => ef.m_TreeView.Scroller.Value));
                Assert.True(Ui(ef, () => ef.m_TreeView.Controls[1].Top) >= 0);
                Leave(ef);
            }
        }

        [Fact]
        public void CancellingAPicturePickKeepsTheDrawing()
        {
            Run(ef =>
            {
                // A fresh 5 by 3 bitmap under a unique name, so runs never share a file.
                string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sdpic-" + Guid.NewGuid().ToString("N") + ".bmp");
                new Bitmap(5, 3).Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                Type(ef, 1, "a");
                // The first pass loads the picture with Open; the second gets as far as the file
                // dialog and then cancels it.
                foreach (string button in new[] { "Open", "Cancel" })
                {
                    ClickMenuLater(ef, Options, Item, "Attach Drawing");
                    SDOutlineNoteForm drawing = WaitFor<SDOutlineNoteForm>();
                    ClickMenuLater(drawing, "Options", "Open File");
                    // The file dialog is the one open form that is neither a program form nor the
                    // splash.
                    Form dialog = WaitFor<Form>(f => !(f is SDBaseForm) && !(f is SplashForm));
                    Ui(dialog, () =>
                    {
                        // The combo box still empty is the file-name field; the path goes there
                        // before the button is clicked.
                        dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = path;
                        dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
                    });
                    ClickMenu(drawing, "Save");
                    Assert.True(SpinUntil(() => drawing.IsDisposed));
                }
                // After the cancelled pick and Save, the first row's outline item must still have
                // the drawing from the first pass.
                Assert.True(Ui(ef, () => ef.m_TreeView.OutlineMgr.getAt(((SDUCItem)ef.m_TreeView.Controls[1]).Nodepos).hasDrawing()));
            });
        }
    }
}
