using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Tests.ProgramHarness;
using R = SELVORIO.SDResources;

namespace Tests
{
    /// <summary>
    /// Beam from the outline list, Print and Export from the editor, run as a user runs them; the
    /// handheld stand-ins put what is sent in the outbox.
    /// </summary>
    public class BeamTests
    {
        static string Outbox(ProgramHarness run)
        {
            return Path.Combine(run.Home, "Outbox");
        }

        /// <summary>Starts with an outline "Plan" in the notes folder and selects it in the list.</summary>
        static TelvaRo.SDListForm StartWithPlan(ProgramHarness run, bool select = true)
        {
            TelvaRo.SDListForm list = run.StartOnTrial();
            File.WriteAllText(run.NotesDir + "Plan.tmo", "plan bytes");
            ClickMenu(list, R.IDS_MENU_OPTIONS, "Refresh");
            if (select)
                Ui(list, () => { ListViewItem row = list.GetList().Items[0]; row.Selected = true; row.Focused = true; });
            return list;
        }

        /// <summary>Options ▸ Beam, then the option and Done in the beam form.</summary>
        static void Beam(TelvaRo.SDListForm list, string option)
        {
            list.BeginInvoke((Action)(() => list.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().First(m => m.Text == R.IDS_MENU_OPTIONS_BEAM).PerformClick()));
            if (option == null)
                return;
            TelvaRo.SDBeamForm form = WaitFor<TelvaRo.SDBeamForm>();
            Ui(form, () =>
            {
                foreach (ListViewItem item in form.Controls.OfType<ListView>().First().Items)
                    item.Selected = item.Text == option;
            });
            ClickMenu(form, R.SDBEAMSTR6);
        }

        /// <summary>Waits for a message box and answers it; returns its text.</summary>
        static string Answer(string button = null)
        {
            Form box = WaitFor<Form>(f => f.GetType().Name == "MessageBoxForm");
            string text = Ui(box, () => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            Ui(box, () =>
            {
                if (button == null)
                    box.Close();
                else
                    box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            });
            return text;
        }

        static string WaitForFile(string path)
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(100);
            return File.ReadAllText(path);
        }

        [Fact]
        public void SmsHandsTheOutlineToTheMessagingProgram()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                Beam(StartWithPlan(run), "SMS");
                Assert.Equal("plan bytes", WaitForFile(Path.Combine(Outbox(run), "MMS 1", "Plan.tmo")));
            }
        }
    }
}
