/*
 * Each test starts a program run on trial, opens the settings form and sets controls on one tab,
 * found by its position. It confirms with Done or backs out with Cancel, then reads the result
 * from the list or from Config.ini. Tabs other than Appearance are driven through dynamic, so
 * their control names are checked only when the test runs.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SELVORIO;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
	// List ▸ Options ▸ Settings: change a tab, Done (or Cancel), then look at the list and, after
	// Exit, at Config.ini.
	public class SettingsTests
	{
		internal static SDSettingsForm OpenSettings(SDListForm list)
		{
			ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_SETTINGS);
			// A form from an earlier open may still be found after it is disposed, so only a live
			// one is returned.
			return WaitFor<SDSettingsForm>(f => !f.IsDisposed);
		}

		internal static Control Tab(SDSettingsForm form, int i)
		{
			// This is the i-th child of the form's first control, then that child's first control;
			// for tab 0 this is the SDAppearenceUC.
			return form.Controls[0].Controls[i].Controls[0];
		}

		static string Config(ProgramHarness run)
		{
			// Exit must succeed before the file is read, because Exit is what writes Config.ini.
			Assert.True(run.Exit());
			return File.ReadAllText(ConfigPath);
		}

		[Fact]
		public void AppearanceDoneColoursTheListAndIsSaved()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				SDSettingsForm form = OpenSettings(list);
				SDAppearenceUC uc = (SDAppearenceUC)Tab(form, 0);
				Ui(form, () => { uc.BtnBckGroundColor.BackColor = Color.Beige; uc.ChkBckGround.Checked = true; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				Assert.Equal(Color.Beige.ToArgb(), Ui(list, () => list.GetList().BackColor.ToArgb()));
				string ini = Config(run);
				Assert.Contains("ShowBackGroundColor=\"True\"", ini);
				// The colour is stored as its ARGB integer, in quotes.
				Assert.Contains("BackGroundColor=\"" + Color.Beige.ToArgb() + "\"", ini);
			}
		}

		[Fact]
		public void UntickingBackgroundGivesTheListItsDefaultColourAgain()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				Color plain = Ui(list, () => list.GetList().BackColor);
				foreach (bool on in new[] { true, false })
				{
					SDSettingsForm form = OpenSettings(list);
					SDAppearenceUC uc = (SDAppearenceUC)Tab(form, 0);
					// Both passes set Beige and only the checkbox differs, so the second Done must
					// drop the colour even though the button still holds it.
					Ui(form, () => { uc.BtnBckGroundColor.BackColor = Color.Beige; uc.ChkBckGround.Checked = on; });
					ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				}
				Assert.Equal(plain, Ui(list, () => list.GetList().BackColor));
			}
		}

		[Fact]
		public void PreferencesDoneIsSaved()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				SDSettingsForm form = OpenSettings(list);
				dynamic uc = Tab(form, 1);
				Ui(form, () => { uc.CmbSort.Text = "Alphabetically"; uc.ChkModificationDate.Checked = true; uc.ChkAutoCheck.Checked = true; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				string ini = Config(run);
				Assert.Contains("Sorting=\"Alphabetically\"", ini);
				Assert.Contains("ShowModificationDate=\"True\"", ini);
				Assert.Contains("AutoCheck=\"True\"", ini);
			}
		}

		[Fact]
		public void SecurityDoneIsSavedAndCancelKeepsIt()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				SDSettingsForm form = OpenSettings(list);
				Ui(form, () => { ((dynamic)Tab(form, 2)).CmbPrivacy.Text = "Mask Records"; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				form = OpenSettings(list);
				// Done stored the choice, so the reopened form shows it.
				Assert.Equal("Mask Records", Ui(form, () => (string)((dynamic)Tab(form, 2)).CmbPrivacy.Text));
				Ui(form, () => { ((dynamic)Tab(form, 2)).CmbPrivacy.Text = "Hide Records"; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_CANCEL_MENU_ITEM);
				// Cancel leaves Mask Records in the file, not the Hide Records just picked.
				Assert.Contains("Privacy=\"Mask Records\"", Config(run));
			}
		}
	}
}
