/*
 * Each test builds a ProgramHarness, sets the environment variables the handheld side reads for
 * its outbox, mail accounts and Bluetooth radio, writes an outline into the notes folder, and
 * drives the list or editor menus. Outcomes are read back either as files under the run's outbox,
 * polled by WaitForFile, or as message box text returned by Answer. Beam clicks its menu without
 * waiting, because the click opens either the beam form or, with no row selected, a message box.
 * The variables are set for the whole process and are not reset afterwards.
 */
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
            // The outbox sits under the run's Home, so each harness gets its own.
            return Path.Combine(run.Home, "Outbox");
        }

        /// <summary>Starts with an outline "Trip Plan" in the notes folder and selects it in the list.</summary>
        static TelvaRo.SDListForm StartWithPlan(ProgramHarness run, bool select = true)
        {
            TelvaRo.SDListForm list = run.StartOnTrial();
            // The file exists before Refresh, so the refreshed list shows it. Its content is
            // compared verbatim with every attachment sent.
            File.WriteAllText(run.NotesDir + "Trip Plan.tmo", "plan bytes");
            ClickMenu(list, R.IDS_MENU_OPTIONS, "Refresh");
            // With select false no row is selected, which is the case
            // BeamWithNoOutlineSelectedAsksForOne checks.
            if (select)
                Ui(list, () => { ListViewItem row = list.GetList().Items[0]; row.Selected = true; row.Focused = true; });
            return list;
        }

        /// <summary>Options ▸ Beam, then the option and Done in the beam form.</summary>
        static void Beam(TelvaRo.SDListForm list, string option)
        {
            ClickMenuLater(list, R.IDS_MENU_OPTIONS, R.IDS_MENU_OPTIONS_BEAM);
            // With a null option no beam form is expected; the caller reads the message box the
            // menu raised.
            if (option == null)
                return;
            TelvaRo.SDBeamForm form = WaitFor<TelvaRo.SDBeamForm>();
            Ui(form, () =>
            {
                // Exactly one item, the one whose text matches, ends up selected; the rest are
                // deselected.
                foreach (ListViewItem item in form.Controls.OfType<ListView>().First().Items)
                    item.Selected = item.Text == option;
            });
            ClickMenu(form, R.SDBEAMSTR6);
        }

        static string WaitForFile(string path)
        {
            // Polls at most 100 times, 100 ms apart, which is about ten seconds. If the file never
            // appears, ReadAllText throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(100);
            return File.ReadAllText(path);
        }

        static TelvaRo.SDEditForm NewOutline(TelvaRo.SDListForm list)
        {
            ClickMenu(list, R.IDS_MENU_NEW, R.IDS_MENU_NEW);
            return WaitFor<TelvaRo.SDEditForm>();
        }

        [Fact]
        public void OutlookMailPutsAMessagePerAccountInTheOutbox()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                Environment.SetEnvironmentVariable("HANDHELD_OUTBOX", Outbox(run));
                Environment.SetEnvironmentVariable("HANDHELD_MAIL_ACCOUNTS", "Work;Home");
                Beam(StartWithPlan(run), "Outlook Mail");
                // The two accounts in "Work;Home" give two messages in order, Mail 1 and Mail 2,
                // each naming its account and the attachment.
                Assert.Equal("Account: Work\nAttachment: Trip Plan.tmo\n", WaitForFile(Path.Combine(Outbox(run), "Mail 1", "message.txt")));
                // The attachment is copied beside the message with the outline's bytes unchanged.
                Assert.Equal("plan bytes", File.ReadAllText(Path.Combine(Outbox(run), "Mail 1", "Trip Plan.tmo")));
                Assert.Equal("Account: Home\nAttachment: Trip Plan.tmo\n", WaitForFile(Path.Combine(Outbox(run), "Mail 2", "message.txt")));
            }
        }

        [Fact]
        public void SmsHandsTheOutlineToTheMessagingProgram()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                Environment.SetEnvironmentVariable("HANDHELD_OUTBOX", Outbox(run));
                Beam(StartWithPlan(run), "SMS");
                // The SMS option's result is looked for under an "MMS 1" folder.
                Assert.Equal("plan bytes", WaitForFile(Path.Combine(Outbox(run), "MMS 1", "Trip Plan.tmo")));
            }
        }

        [Fact]
        public void InfraredReportsThatTheDeviceHasNoIrDA()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                // No outbox is set here; the only result is the message box.
                Beam(StartWithPlan(run), "Infrared");
                Assert.StartsWith("Device Doesn't support IrDA", Answer());
            }
        }

        [Fact]
        public void BluetoothStartsBeamExeOnlyWithTheRadioOn()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                // The handheld finds Beam.exe in \Windows, where .ci/run installs the stand-in.
                Environment.SetEnvironmentVariable("PATH", "/Windows:" + Environment.GetEnvironmentVariable("PATH"));
                Environment.SetEnvironmentVariable("HANDHELD_OUTBOX", Outbox(run));
                Environment.SetEnvironmentVariable("HANDHELD_BLUETOOTH", "1");
                TelvaRo.SDListForm list = StartWithPlan(run);
                Beam(list, "Bluetooth");
                Assert.Equal("plan bytes", WaitForFile(Path.Combine(Outbox(run), "Beam 1", "Trip Plan.tmo")));

                // With the radio switched off, a second Bluetooth beam must report it and leave
                // "Beam 1" as the only folder in the outbox.
                Environment.SetEnvironmentVariable("HANDHELD_BLUETOOTH", "0");
                Beam(list, "Bluetooth");
                Assert.StartsWith("Bluetooth is currently switched OFF", Answer());
                Assert.Single(Directory.GetDirectories(Outbox(run)));
            }
        }

        [Fact]
        public void BeamWithNoOutlineSelectedAsksForOne()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                // No row is selected, so Beam returns right after the click and Answer reads the
                // prompt.
                Beam(StartWithPlan(run, false), null);
                Assert.Equal("Please Select an Outline", Answer());
            }
        }

        [Fact]
        public void PrintWithoutAPrinterSaysNoPrintLibrary()
        {
            // No print server: the print system lists no printer.
            Environment.SetEnvironmentVariable("CUPS_SERVER", "/nonexistent/cups.sock");
            using (ProgramHarness run = new ProgramHarness())
            {
                TelvaRo.SDEditForm editor = NewOutline(run.StartOnTrial());
                // The editor's SDEDITFRMSTR3 ▸ SDEDITFRMSTR8 ▸ SDEDITFRMSTR11 path is clicked
                // without waiting, because it ends in a message box.
                ClickMenuLater(editor, R.SDEDITFRMSTR3, R.SDEDITFRMSTR8, R.SDEDITFRMSTR11);
                Assert.StartsWith("No supported print library is installed", Answer());
            }
        }

        [Fact]
        public void ExportWritesTheOutlineAsRtfInTheNotesFolder()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                TelvaRo.SDEditForm editor = NewOutline(run.StartOnTrial());
                // The title "Plan" becomes the export's file name, Plan.rtf.
                Ui(editor, () => editor.Controls.OfType<TextBox>().First().Text = "Plan");
                // The item text holds a backslash, braces and a non-ASCII letter, all of which RTF
                // must escape.
                Ui(editor, () => ((TelvaRo.SDUCItem)editor.m_TreeView.Controls[1]).m_NodeText.Text = @"a\b {c} café");
                ClickMenuLater(editor, R.SDEDITFRMSTR3, R.SDEDITFRMSTR8, R.SDEDITFRMSTR13);
                // The export first asks a question, answered Yes here, and then confirms with a
                // second message box.
                Answer("Yes");
                Assert.Equal("Outline exported", Answer());
                string rtf = File.ReadAllText(run.NotesDir + "Plan.rtf");
                Assert.StartsWith(@"{\rtf1", rtf);
                Assert.Contains(@"\outlinelevel0", rtf);
                Assert.Contains(@"{\insrsid1966726 a\\b \{c\} caf\u233?\par }", rtf);
            }
        }
    }
}
