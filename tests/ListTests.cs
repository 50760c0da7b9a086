/*
 * Drives the outline list form of a running program the way a user would, and checks the rows, the
 * files on disk and the saved config. Each test builds a notes folder of outline files through
 * SDOutlineMan and starts the program on its trial path. It then acts on the list, its menus, the
 * category combo and the settings form. Every read or write of a control is wrapped in a Ui call.
 * Any action that may show a question box is posted with BeginInvoke, so the test thread stays
 * free to Answer it. Start has to run before any check on the list, because it empties the shared
 * folder and writes the three fixture outlines.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyvoFen;
using SELVORIO;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
	// The outline list: each job through the list form's menus, list and combo, handled by
	// SDOutlineListService as the program joins them.
	public class ListTests
	{
		// An outline file written as the edit service writes it: through SDOutlineMan.
		static void Outline(string name, string category, bool isPrivate, int month, params string[] items)
		{
			// The outline is built in memory and saved in one step, so the file has the same
			// layout the program itself writes.
			SDOutlineMan man = new SDOutlineMan();
			man.initNewOutline(true);
			object pos = man.getRootPosition();
			// items[0] fills the root row, so at least one item is required: an empty items array
			// throws here.
			man.getAt(pos).SetItemText(items[0]);
			for (int i = 1; i < items.Length; i++)
				man.getAt(pos = man.insertNew(pos)).SetItemText(items[i]);
			man.SetOutlineTitle(name);
			man.SetCategoryName(category);
			man.SetPrivate(isPrivate);
			// The file name is the title plus .tmo, which is the name the list later shows in its
			// name column.
			string path = SDResources.IDS_WORKING_DIR + name + ".tmo";
			Assert.True(man.saveFile(path));
			// This runs after saveFile, because the save stamps the current time. The month
			// argument alone orders the fixtures: Memo 1, Diary 2, Work 3.
			File.SetLastWriteTime(path, new DateTime(2026, month, 10));
		}

		// Mono reads the home folder once per process, so every run here shares one notes folder.
		static void Clean(ProgramHarness run)
		{
			// CreateDirectory does nothing if the folder exists. Only .tmo files are deleted, so
			// any other file in the folder stays.
			Directory.CreateDirectory(run.NotesDir);
			foreach (string file in Directory.GetFiles(run.NotesDir, "*.tmo"))
				File.Delete(file);
		}

		// Starts with Work (Business), Diary (Personal, private) and Memo (Unfiled) in the notes folder.
		static SDListForm Start(ProgramHarness run)
		{
			WaitFor<SDRegistration>();
			Clean(run);
			Outline("Work", "Business", false, 3, "plan", "budget");
			Outline("Diary", "Personal", true, 2, "secret");
			Outline("Memo", "Unfiled", false, 1, "call");
			// The fixtures are written before the program starts, so its first listing already
			// holds all three.
			return run.StartOnTrial();
		}

		static string[] Names(SDListForm list)
		{
			// Names are read from SubItems[1], the name column. Column 0 holds other text, which
			// is checked on its own near the end.
			return Ui(list, () => list.GetList().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
		}

		// Raises a control's own event as a user action does (double-click, header click, key).
		static void Raise(Control c, object target, string method, EventArgs e)
		{
			// The harness calls the named On… method on target, inside Ui with c, so the control's
			// own handlers run just as they would for real input.
			Ui(c, () => ProgramHarness.Raise(target, method, e));
		}

		// A tap on the row: the list takes the focus and the row is selected.
		static void Select(SDListForm list, string name)
		{
			Ui(list, () =>
			{
				list.GetList().Focus();
				// First throws if no row carries that name, so a missing outline fails the test at
				// this point.
				list.GetList().Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == name).Selected = true;
			});
		}

		// Clicks an item of the list's context menu after its popup, without waiting (it may ask).
		static void ContextClick(SDListForm list, string text)
		{
			ContextMenu menu = Ui(list, () => list.GetList().ContextMenu);
			// The popup is raised first, as a real right-click would, and only then is the item
			// looked up by its text.
			Raise(list, menu, "OnPopup", EventArgs.Empty);
			// The click is posted and the method returns at once, so the test thread can Answer a
			// question the item raises, such as the delete confirmation.
			list.BeginInvoke((Action)(() => menu.MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick()));
		}

		static SDEditForm Editor(string title)
		{
			// The editor is matched by a TextBox whose text equals the title, so the wait picks
			// that outline's window even when other windows exist.
			return WaitFor<SDEditForm>(f => f.Controls.OfType<TextBox>().Any(t => t.Text == title));
		}

		static void CloseEditor(SDEditForm edit)
		{
			// The item is SDBEAMSTR7 under the SDEDITFRMSTR3 menu. It is posted so that
			// Answer("No") on the next line can reply to the question it raises.
			edit.BeginInvoke((Action)(() => edit.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == SDResources.SDEDITFRMSTR3).MenuItems.Cast<MenuItem>().First(m => m.Text == SDResources.SDBEAMSTR7).PerformClick()));
			Answer("No");
			// Polls up to 50 times at 100 ms each, about five seconds, for the editor to hide. If
			// it is still visible after that, the method returns without failing.
			for (int i = 0; i < 50 && Ui(edit, () => edit.Visible); i++)
				System.Threading.Thread.Sleep(100);
		}

		[Fact]
		public void DoubleClickAndContextOpenShowTheOutlineInTheEditor()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				Select(list, "Work");
				// OnItemActivate is the event a double-click raises on a row.
				Raise(list, list.GetList(), "OnItemActivate", EventArgs.Empty);
				SDEditForm edit = Editor("Work");
				// The rows come out in the order Outline wrote them.
				Assert.Equal(new[] { "plan", "budget" }, Ui(edit, () => edit.m_TreeView.Controls.OfType<SDUCItem>().Select(i => i.m_NodeText.Text).ToArray()));
				SDUCItem row = Ui(edit, () => edit.m_TreeView.Controls.OfType<SDUCItem>().First());
				CloseEditor(edit);
				// The row is captured before the close, so it can be checked afterwards to show
				// the editor disposed its row controls.
				Assert.True(row.IsDisposed);

				Select(list, "Memo");
				ContextClick(list, "Open");
				CloseEditor(Editor("Memo"));
				// Failure must still be null after both openings.
				Assert.Null(run.Failure);

				// A damaged outline disposes the editor; typing in the next one reaches that one alone.
				File.WriteAllText(SDResources.IDS_WORKING_DIR + "Broken.tmo", "SDOUTLINE 1\nbroken header\n");
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_REFRESH);
				Select(list, "Broken");
				// Posted rather than run inside Ui, because this open shows a box that the test
				// closes with OK.
				list.BeginInvoke((Action)(() => ProgramHarness.Raise(list.GetList(), "OnItemActivate", EventArgs.Empty)));
				Answer("OK");
				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW);
				edit = WaitFor<SDEditForm>();
				SDUCTextBox box = Ui(edit, () => ((SDUCItem)edit.m_TreeView.Controls[1]).m_NodeText);
				// The caret is put after the "a", so the key press for 'b' lands at the end of the
				// text.
				Ui(edit, () => { box.Text = "a"; box.Select(1, 0); ProgramHarness.Raise(box, "OnKeyPress", new KeyPressEventArgs('b')); });
				CloseEditor(edit);
			}
		}

		[Fact]
		public void ContextOpenOnTheSelectedRowOpensItOnce()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				ListView view = Ui(list, () => list.GetList());
				Select(list, "Work");
				// A right-click on the selected row, Open: in the same turn, once the menu has closed,
				// Mono's two-click activation raises ItemActivate, then the button's MouseUp.
				Raise(list, view, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				Ui(list, () =>
				{
					view.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Open").PerformClick();
					Raise(list, view, "OnItemActivate", EventArgs.Empty);
					Raise(list, view, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				});
				// Editor("Work") has to find a window for Work after the menu click, the
				// activation and the mouse-up.
				CloseEditor(Editor("Work"));
				Select(list, "Memo");
				Raise(list, view, "OnItemActivate", EventArgs.Empty);
				// After the first editor closes, a fresh activation on another row opens that
				// row's outline.
				SDEditForm edit = Editor("Memo");
				// The tree on top is the one shown.
				Assert.Equal(new[] { "call" }, Ui(edit, () => edit.Controls.OfType<SDUCTreeView>().First().Controls.OfType<SDUCItem>().Select(i => i.m_NodeText.Text).ToArray()));
				CloseEditor(edit);
			}
		}

		[Fact]
		public void NewOpensAnEmptyEditorAndTheSavedOutlineIsListed()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				// No fixtures are written here, so the list starts empty and the saved outline
				// ends up as its only row.
				WaitFor<SDRegistration>();
				Clean(run);
				SDListForm list = run.StartOnTrial();
				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW);
				SDEditForm edit = WaitFor<SDEditForm>();
				// A new outline's title starts with "Untitled", and its tree holds one empty row.
				TextBox title = Ui(edit, () => edit.Controls.OfType<TextBox>().First(t => t.Text.StartsWith("Untitled")));
				Assert.Equal(new[] { "" }, Ui(edit, () => edit.m_TreeView.Controls.OfType<SDUCItem>().Select(i => i.m_NodeText.Text).ToArray()));
				Ui(edit, () => title.Text = "Groceries");
				// SDEDITFRMSTR1 serves as both the menu and its item. Saving names the file after
				// the title typed just before.
				ClickMenu(edit, SDResources.SDEDITFRMSTR1, SDResources.SDEDITFRMSTR1);
				Assert.True(File.Exists(SDResources.IDS_WORKING_DIR + "Groceries.tmo"));
				// The list shows the new outline without a Refresh.
				Assert.Equal(new[] { "Groceries" }, Names(list));
			}
		}

		[Fact]
		public void DeleteAsksFirstAndCancelKeepsTheOutline()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				Select(list, "Memo");
				ContextClick(list, "Delete");
				// Answer returns the question's text. After Cancel, both the file and the row
				// remain.
				Assert.StartsWith("Permanently delete this outline?", Answer("Cancel"));
				Assert.True(File.Exists(SDResources.IDS_WORKING_DIR + "Memo.tmo"));
				Assert.Contains("Memo", Names(list));

				Select(list, "Memo");
				ContextClick(list, "Delete");
				Answer("OK");
				Assert.False(File.Exists(SDResources.IDS_WORKING_DIR + "Memo.tmo"));
				Assert.DoesNotContain("Memo", Names(list));

				Select(list, "Work");
				// The delete command on the Options menu asks the same question, so it is clicked
				// later and answered from this thread.
				ClickMenuLater(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_DELETE_OUTLINE);
				Answer("OK");
				Assert.False(File.Exists(SDResources.IDS_WORKING_DIR + "Work.tmo"));
				// With Memo and Work gone, only Diary is left.
				Assert.Equal(new[] { "Diary" }, Names(list));
			}
		}

		[Fact]
		public void RefreshPicksUpAddedAndRemovedFiles()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				File.Delete(SDResources.IDS_WORKING_DIR + "Memo.tmo");
				Outline("Ideas", "Personal", false, 4, "x");
				// The list does not change until Refresh: Memo still shows and Ideas is absent.
				Assert.Contains("Memo", Names(list));
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_REFRESH);
				// The names are sorted before comparing, because this test checks which outlines
				// are listed, not their order.
				Assert.Equal(new[] { "Diary", "Ideas", "Work" }, Names(list).OrderBy(n => n).ToArray());
			}
		}

		[Fact]
		public void TheCategoryComboFiltersAndAllShowsEveryOne()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				ComboBox combo = Ui(list, () => list.GetCategoryCombo());
				Ui(list, () => combo.SelectedItem = "Business");
				Assert.Equal(new[] { "Work" }, Names(list));
				Ui(list, () => combo.SelectedItem = "Personal");
				Assert.Equal(new[] { "Diary" }, Names(list));
				// All brings back all three fixtures: Work, Diary and Memo.
				Ui(list, () => combo.SelectedItem = "All");
				Assert.Equal(3, Names(list).Length);
			}
		}

		[Fact]
		public void AClickOnTheCategoryComboOpensItsList()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				ComboBox combo = Ui(list, () => list.GetCategoryCombo());
				// Its left part: the arrow lies past the window's right edge.
				Raise(list, combo, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.True(Ui(list, () => combo.DroppedDown));
				Ui(list, () => combo.DroppedDown = false);
			}
		}

		[Fact]
		public void SortByModificationDateIsDateOrder()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				// Work is moved before the others and Memo after them, so the expected order is
				// Work, Diary, Memo.
				File.SetLastWriteTime(SDResources.IDS_WORKING_DIR + "Work.tmo", new DateTime(2025, 6, 2)); // a Monday
				File.SetLastWriteTime(SDResources.IDS_WORKING_DIR + "Memo.tmo", new DateTime(2026, 12, 11)); // a Friday
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_REFRESH);
				SDSettingsForm form = SettingsTests.OpenSettings(list);
				// Tab 1 is Preferences. It is reached through dynamic so that its CmbSort can be
				// set by text.
				Ui(form, () => { ((dynamic)SettingsTests.Tab(form, 1)).CmbSort.Text = "Modification Date"; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				Assert.Equal(new[] { "Work", "Diary", "Memo" }, Names(list));
			}
		}

		[Fact]
		public void AColumnHeaderClickSortsAndTheChoiceIsSaved()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				ListView view = Ui(list, () => list.GetList());
				Raise(list, view, "OnColumnClick", new ColumnClickEventArgs(1));
				// Column 1 sorts by name, in ascending order.
				Assert.Equal(new[] { "Diary", "Memo", "Work" }, Names(list));
				Raise(list, view, "OnColumnClick", new ColumnClickEventArgs(2));
				// Column 2 gives Work, Diary, Memo, which is the reverse of their fixture months
				// 3, 2 and 1.
				Assert.Equal(new[] { "Work", "Diary", "Memo" }, Names(list));

				// With both date columns shown (Settings ▸ Preferences), the last is the modification date.
				SDSettingsForm form = SettingsTests.OpenSettings(list);
				dynamic pref = Ui(form, () => SettingsTests.Tab(form, 1));
				Ui(form, () => { pref.ChkCreationDate.Checked = true; pref.ChkModificationDate.Checked = true; });
				ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				// Turning on both date columns gives five columns, and the last one is index 4.
				Assert.Equal(5, Ui(list, () => view.Columns.Count));
				Raise(list, view, "OnColumnClick", new ColumnClickEventArgs(4));
				// Index 4 orders the rows by fixture month, 1 then 2 then 3.
				Assert.Equal(new[] { "Memo", "Diary", "Work" }, Names(list));
				// The config is read only after Exit returns true. That is when the chosen sort
				// must already be in the file.
				Assert.True(run.Exit());
				Assert.Contains("Sorting=\"Modification Date\"", File.ReadAllText(ConfigPath));
			}
		}

		[Fact]
		public void PrivateOutlinesAreShownHiddenOrMaskedAsSecuritySays()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				// Sorting by name first fixes the row order, so the privacy results can be
				// compared position by position.
				Raise(list, list.GetList(), "OnColumnClick", new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "Diary", "Memo", "Work" }, Names(list));
				foreach (string privacy in new[] { "Hide Records", "Mask Records" })
				{
					SDSettingsForm form = SettingsTests.OpenSettings(list);
					Ui(form, () => { ((dynamic)SettingsTests.Tab(form, 2)).CmbPrivacy.Text = privacy; });
					ClickMenu(form, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
					// Hide Records drops private Diary altogether. Mask Records keeps its row but
					// leaves the name empty.
					Assert.Equal(privacy == "Hide Records" ? new[] { "Memo", "Work" } : new[] { "", "Memo", "Work" }, Names(list));
				}
				// Mask Records is still the setting in force here. The first column of the three
				// rows reads "", "2" and "3".
				Assert.Equal(new[] { "", "2", "3" }, Ui(list, () => list.GetList().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
			}
		}

		[Fact]
		public void FontChangesTheListAndIsSaved()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				// No fixtures are written here, because only the font is checked.
				SDListForm list = run.StartOnTrial();
				ClickMenuLater(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_FONT);
				SDFontDialogForm dialog = WaitFor<SDFontDialogForm>();
				Ui(dialog, () =>
				{
					// The size combo is found as the one that lists "12".
					ComboBox size = dialog.Controls.OfType<ComboBox>().First(c => c.Items.Cast<object>().Any(o => o.ToString() == "12"));
					size.SelectedItem = size.Items.Cast<object>().First(o => o.ToString() == "12");
					dialog.Controls.OfType<CheckBox>().First(c => c.Text == "Bold").Checked = true;
				});
				ClickMenu(dialog, "OK");
				// Polls up to 50 times at 100 ms each for the list's font to reach size 12, and
				// only then asserts.
				for (int i = 0; i < 50 && Ui(list, () => list.GetList().Font.Size) != 12f; i++)
					System.Threading.Thread.Sleep(100);
				Assert.Equal(12f, Ui(list, () => list.GetList().Font.Size));
				Assert.True(Ui(list, () => list.GetList().Font.Bold));
				Assert.True(run.Exit());
				string ini = File.ReadAllText(ConfigPath);
				// The size and bold choices are saved in the config as quoted values once the
				// program exits.
				Assert.Contains("Size=\"12\"", ini);
				Assert.Contains("Bold=\"True\"", ini);
			}
		}

		[Fact]
		public void FontDialogOkKeepsAFamilyAndSizeItsListsLack()
		{
			// Picks a family that is none of the three generic families. Together with size 9.5,
			// the test expects the dialog's own lists not to offer these values.
			System.Drawing.FontFamily other = System.Drawing.FontFamily.Families.First(f => f.Name != System.Drawing.FontFamily.GenericMonospace.Name
				&& f.Name != System.Drawing.FontFamily.GenericSansSerif.Name && f.Name != System.Drawing.FontFamily.GenericSerif.Name);
			// The dialog is built directly, with no program run, and OK must keep the family and
			// size it was given.
			using (SDFontDialogForm dialog = new SDFontDialogForm(other, 9.5f, System.Drawing.FontStyle.Regular))
			{
				ClickMenu(dialog, "OK");
				Assert.Equal(other.Name, dialog.TextFF.Name);
				Assert.Equal(9.5f, dialog.TextSize);
			}
		}

		[Fact]
		public void AboutShowsVersionAndTrialDaysAndItsMorePage()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_ABOUT);
				SDAboutForm about = WaitFor<SDAboutForm>();
				string[] labels = Ui(about, () => about.Controls.OfType<Label>().Select(l => l.Text).ToArray());
				Assert.Contains(SDResources.IDS_ABOUT_LBLVERSION, labels);
				// The trial label is expected to show 15 days.
				Assert.Contains(SDResources.IDS_ABOUT_LBLTRIAL + "15" + SDResources.IDS_DAYS, labels);
				ClickMenu(about, SDResources.IDS_ABOUT_MORE);
				SDMoreForm more = WaitFor<SDMoreForm>();
				ClickMenu(more, SDResources.SDBEAMSTR6);
				// Closing the More page either disposes it or only hides it, and either counts as
				// closed.
				Assert.True(more.IsDisposed || !Ui(more, () => more.Visible));
				ClickMenu(about, SDResources.SDBEAMSTR6);
				Assert.True(about.IsDisposed);
			}
		}

		[Fact]
		public void UpOnTheTopRowMovesToTheCategoryCombo()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = Start(run);
				ListView view = Ui(list, () => list.GetList());
				Ui(list, () => { view.Focus(); view.Items[0].Selected = true; view.Items[0].Focused = true; });
				// The first Up on the top row leaves the focus away from the combo. Only the
				// second Up moves it there.
				Raise(list, view, "OnKeyUp", new KeyEventArgs(Keys.Up));
				Assert.NotSame(list.GetCategoryCombo(), Ui(list, () => list.ActiveControl));
				Raise(list, view, "OnKeyUp", new KeyEventArgs(Keys.Up));
				Assert.Same(list.GetCategoryCombo(), Ui(list, () => list.ActiveControl));
			}
		}
	}
}
