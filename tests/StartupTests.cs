/*
 * Starts the program through ProgramHarness and checks what a first start shows: the trial window
 * with its days left, then the outline list with its menus, categories and columns. Other tests
 * check that a wrong registration code is refused, that the single-instance lock holds, and that
 * Config.ini is read at start and written at Exit. Windows are found with WaitFor and read through
 * Ui on their own thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
    public class StartupTests
    {
        [Fact]
        public void FirstStartShowsTrialThenTheOutlineList()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                TelvaRo.SDRegistration registration = WaitFor<TelvaRo.SDRegistration>();
                string expiry = Ui(registration, () => registration.Controls.OfType<Label>().Select(l => l.Text).First(t => t.StartsWith(SELVORIO.SDResources.IDS_EXPIRYTEXT)));
                // A first start counts a full 15 days.
                Assert.Equal(SELVORIO.SDResources.IDS_EXPIRYTEXT + "15" + SELVORIO.SDResources.IDS_DAYS, expiry);

                // The trial entry leads on to the outline list.
                ClickMenu(registration, SELVORIO.SDResources.IDS_TRIALMENUITEM_REGISTRATION);
                TelvaRo.SDListForm list = WaitFor<TelvaRo.SDListForm>();
                // The notes folder exists once the list is shown.
                Assert.True(Directory.Exists(run.NotesDir));
                string[] menus = Ui(list, () => list.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray());
                Assert.Equal(new[] { SELVORIO.SDResources.IDS_MENU_NEW, SELVORIO.SDResources.IDS_MENU_OPTIONS }, menus);
                string[] combo = Ui(list, () => list.GetCategoryCombo().Items.Cast<object>().Select(o => o.ToString()).ToArray());
                Assert.Equal(new[] { "All", "Business", "Personal", "Unfiled", "Edit Categories" }, combo);
                int columns = Ui(list, () => list.GetList().Columns.Count);
                Assert.True(columns >= 2);
                Assert.Null(run.Failure);
            }
        }

        [Fact]
        public void AWrongRegistrationCodeIsRefused()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                TelvaRo.SDRegistration registration = WaitFor<TelvaRo.SDRegistration>();
                TextBox code = Ui(registration, () => registration.Controls.OfType<TextBox>().First());
                Ui(registration, () => code.Text = "NOT-A-CODE");
                // The click is posted with BeginInvoke, so the test can go on to find the message
                // that the refused code brings up.
                registration.BeginInvoke((Action)(() => registration.Menu.MenuItems[0].PerformClick()));
                // The message is whichever window is not the registration form, the list or the
                // splash screen.
                Form message = WaitFor<Form>(f => !(f is TelvaRo.SDRegistration) && !(f is TelvaRo.SDListForm) && !(f is TelvaRo.SplashForm));
                Ui(message, () => message.Close());
                // This waits up to 50 × 100 ms, five seconds in all, for the code box to be
                // emptied after the message closes.
                for (int i = 0; i < 50 && Ui(registration, () => code.Text) != ""; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("", Ui(registration, () => code.Text));
                // The registration window stays open, so the trial entry still works afterwards.
                Assert.True(Ui(registration, () => registration.Visible));
                ClickMenu(registration, SELVORIO.SDResources.IDS_TRIALMENUITEM_REGISTRATION);
                WaitFor<TelvaRo.SDListForm>();
            }
        }

        [Fact]
        public void ASecondInstanceIsRefused()
        {
            // The first call takes the named lock for the life of this process; a second start
            // finds it held.
            SDController.Program.IsInstanceRunning();
            Assert.True(SDController.Program.IsInstanceRunning());
        }

        [Fact]
        public void AStartReadsConfigIniAndExitWritesIt()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                run.StartOnTrial();
                Assert.True(run.Exit());
                Assert.Null(run.Failure);
            }
            // The first run's Exit wrote the default list font size of 10.
            string config = File.ReadAllText(ConfigPath);
            Assert.Contains("Size=\"10\"", config);
            // Only the size is changed in the file, so the second run shows whether it reads the
            // file.
            File.WriteAllText(ConfigPath, config.Replace("Size=\"10\"", "Size=\"14\""));

            using (ProgramHarness run = new ProgramHarness(false))
            {
                TelvaRo.SDListForm list = run.StartOnTrial();
                // The list's font must show the edited size of 14.
                Assert.Equal(14f, Ui(list, () => list.GetList().Font.Size));
                Assert.True(run.Exit());
                Assert.Null(run.Failure);
            }
            // Exit writes back the size the run used, 14, not the default.
            Assert.Contains("Size=\"14\"", File.ReadAllText(ConfigPath));
        }
    }
}
