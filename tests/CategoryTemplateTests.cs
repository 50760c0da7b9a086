/*
 * These tests work in the notes folder named by SDResources.IDS_WORKING_DIR, which every run
 * shares. Start therefore deletes Categories.dat to begin on the default categories, and each test
 * deletes the files it made. Helpers reach the dialogs through menus, combos and buttons, wait for
 * forms with WaitFor, and read and dismiss message boxes with Answer. They also write and read
 * outline files directly with SDOutlineMan to check what the forms saved. Above asks the X server
 * for the stacking order of two forms' windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CyvoFen;
using SELVORIO;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
	// Categories (list combo ▸ Edit Categories) and templates (Options ▸ Edit Templates, New ▸ From
	// Template), driven through the forms as a user drives them; message boxes are answered.
	public class CategoryTemplateTests
	{
		/// <summary>
		/// Reads one column of every row; column 1 is where the template and outline lists show the
		/// title.
		/// </summary>
		static string[] Names(Form form, ListView lv, int column = 0)
		{
			return Ui(form, () => lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray());
		}

		/// <summary>
		/// First throws when no row carries the text, which fails the test at the call.
		/// </summary>
		static void Select(Form form, ListView lv, string text, int column = 0)
		{
			Ui(form, () => lv.Items.Cast<ListViewItem>().First(i => i.SubItems[column].Text == text).Selected = true);
		}

		/// <summary>
		/// Types into the dialog's first text box and returns the dialog, so the caller presses its
		/// OK item.
		/// </summary>
		static SDRenameCategoryForm NameDialog(string name)
		{
			SDRenameCategoryForm dialog = WaitFor<SDRenameCategoryForm>();
			Ui(dialog, () => dialog.Controls.OfType<TextBox>().First().Text = name);
			return dialog;
		}

		static void WriteOutline(string path, string title, string category, params string[] items)
		{
			// Each file gets a fresh manager, and DeleteOutlineMan releases it after the save.
			SDOutlineMan man = new SDOutlineMan();
			man.initNewOutline(true);
			object pos = man.getRootPosition();
			// The first item goes into the root position and each later one is inserted after the
			// one before. Items Socks and Shirt give Socks at the root and Shirt next, as
			// NewFromTemplate reads back. At least one item is required, because items[0] is read.
			man.getAt(pos).SetItemText(items[0]);
			for (int i = 1; i < items.Length; i++)
				man.getAt(pos = man.insertNew(pos)).SetItemText(items[i]);
			man.SetOutlineTitle(title);
			man.SetCategoryName(category);
			// A failed save fails the test here rather than at a later read.
			Assert.True(man.saveFile(path));
			man.DeleteOutlineMan();
		}

		static SDOutlineMan ReadOutline(string path)
		{
			SDOutlineMan man = new SDOutlineMan();
			Assert.True(man.loadOutlineFile(path));
			return man;
		}

		static SDEditForm Editor()
		{
			// Waits for an edit form whose b_EditformActive is set, skipping editor forms where it
			// is not.
			return WaitFor<SDEditForm>(f => f.b_EditformActive);
		}

		/// <summary>Save; an outline's Save is a submenu, a template's a single item.</summary>
		static void SaveEditor(SDEditForm editor, string title = null, params string[] sub)
		{
			// A null title leaves the title box as it is.
			if (title != null)
				Ui(editor, () => Field<TextBox>(editor, "OutlineTitleBox").Text = title);
			// Example: SaveEditor(editor, "CatOpt", SDEDITFRMSTR1) clicks SDEDITFRMSTR1 ▸
			// SDEDITFRMSTR1, while SaveEditor(editor) clicks SDEDITFRMSTR1 alone.
			ClickMenu(editor, new[] { SDResources.SDEDITFRMSTR1 }.Concat(sub).ToArray());
		}

		/// <summary>Opens the category dialog from the list's combo.</summary>
		static SDEditCategoryForm EditCategories(SDListForm list, out ListView cats)
		{
			// Choosing the combo's Edit Categories entry is what opens the dialog from the list.
			Ui(list, () => list.GetCategoryCombo().SelectedItem = "Edit Categories");
			SDEditCategoryForm form = WaitFor<SDEditCategoryForm>();
			cats = Ui(form, () => form.Controls.OfType<ListView>().First());
			return form;
		}

		/// <summary>Opens the category dialog from the editor's Settings ▸ Options.</summary>
		static SDEditCategoryForm EditCategories(SDEditForm editor, out SDOutlineOptionForm options)
		{
			// The options form is opened through the editor's SDEDITFRMSTR3 ▸ SDEDITFRMSTR8 ▸
			// SDEDITFRMSTR3 menu path.
			ClickMenu(editor, SDResources.SDEDITFRMSTR3, SDResources.SDEDITFRMSTR8, SDResources.SDEDITFRMSTR3);
			// The disposed check skips options forms closed in earlier rounds, which WaitFor could
			// otherwise return.
			SDOutlineOptionForm form = WaitFor<SDOutlineOptionForm>(f => !f.IsDisposed);
			// The first ComboBox is the category combo, because SDOutlineOptionForm adds it before
			// the numbering and divider combos.
			Ui(form, () => form.Controls.OfType<ComboBox>().First().SelectedItem = "Edit Categories");
			options = form;
			return WaitFor<SDEditCategoryForm>();
		}

		static void Rename(SDEditCategoryForm form, ListView cats, string from, string to)
		{
			Select(form, cats, from);
			ClickMenu(form, "Options", "Rename");
			// OK is clicked without waiting because a message box follows, which Answer dismisses.
			ClickMenuLater(NameDialog(to), SDResources.IDS_OKMENUITEM_REGISTRATION);
			Answer();
		}

		[DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport("libX11")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
		[DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

		/// <summary>Whether a's window stands above b's on the screen: the root's children run bottom to top.</summary>
		static bool Above(Form a, Form b)
		{
			// Each form's handle is climbed up through its parents until the parent is the root,
			// giving the top-level window that is stacked. The loop also stops if XQueryTree
			// fails.
			IntPtr display = XOpenDisplay(IntPtr.Zero), root = XDefaultRootWindow(display), r, parent, children;
			int n;
			Func<Form, IntPtr> top = f =>
			{
				IntPtr w = Ui(f, () => f.Handle);
				while (XQueryTree(display, w, out r, out parent, out children, out n) != 0 && parent != root)
					w = parent;
				return w;
			};
			IntPtr wa = top(a), wb = top(b);
			// The root's children come back in stacking order, bottom first, so a larger index is
			// higher on screen. A window that is not found gets -1 and counts as lowest.
			XQueryTree(display, root, out r, out parent, out children, out n);
			IntPtr[] stack = new IntPtr[n];
			// The children are copied into a managed array before the display is closed.
			Marshal.Copy(children, stack, 0, n);
			XCloseDisplay(display);
			return Array.IndexOf(stack, wa) > Array.IndexOf(stack, wb);
		}

		/// <summary>Starts on the default categories, with the outline if one is named; the notes folder is shared by the runs.</summary>
		static ProgramHarness Start(out SDListForm list, string outline = null, string category = null)
		{
			// Categories.dat is deleted so the program starts on its default categories: Business,
			// Personal and Unfiled.
			Directory.CreateDirectory(SDResources.IDS_WORKING_DIR);
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			if (outline != null)
				WriteOutline(SDResources.IDS_WORKING_DIR + outline + ".tmo", outline, category, "Call");
			ProgramHarness run = new ProgramHarness();
			list = run.StartOnTrial();
			return run;
		}

		[Fact]
		public void CategoriesFromTheListCombo_NewRenameDelete_DoneSavesAndRefreshesTheCombo()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list))
			{
				// These outlines are written after start-up, so Refresh is needed to list them.
				WriteOutline(run.NotesDir + "CatTrip.tmo", "CatTrip", "Business", "Tickets");
				WriteOutline(run.NotesDir + "CatNote.tmo", "CatNote", "Personal", "Call");
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_REFRESH);
				Ui(list, () => list.GetCategoryCombo().SelectedItem = "Edit Categories");
				SDEditCategoryForm form = WaitFor<SDEditCategoryForm>();
				ListView cats = Ui(form, () => form.Controls.OfType<ListView>().First());
				// The dialog lists only Business and Personal; Unfiled is not listed.
				Assert.Equal(new[] { "Business", "Personal" }, Names(form, cats));

				ClickMenu(form, "Options", "New");
				SDRenameCategoryForm dialog = NameDialog("");
				// An empty name is refused with a message box, and the dialog stays open for the
				// name typed next.
				ClickMenuLater(dialog, SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(SDResources.IDS_INVALID_CATEGORY_NAME, Answer());
				Ui(dialog, () => dialog.Controls.OfType<TextBox>().First().Text = "Work");
				ClickMenu(dialog, SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(new[] { "Business", "Personal", "Work" }, Names(form, cats));

				ClickMenu(form, "Options", "New");
				// A name already listed is refused with IDS_SAME_CATEGORY_NAME.
				ClickMenuLater(NameDialog("Work"), SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(SDResources.IDS_SAME_CATEGORY_NAME, Answer());

				// A renamed category goes to the end of the list, and its outlines go with it.
				Select(form, cats, "Personal");
				ClickMenu(form, "Options", "Rename");
				ClickMenuLater(NameDialog("Home"), SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(SDResources.IDS_MSG_RENAME_CATEGORY, Answer());
				Assert.Equal(new[] { "Business", "Work", "Home" }, Names(form, cats));
				// The rename is written into the outline file at once, before Done.
				Assert.Equal("Home", ReadOutline(run.NotesDir + "CatNote.tmo").getCategoryName());

				// Delete asks first; Cancel keeps the category, OK moves its outlines to Unfiled.
				Select(form, cats, "Business");
				ClickMenuLater(form, "Options", "Delete");
				// Answer("Cancel") chooses Cancel and returns the question's text.
				Assert.Equal(SDResources.IDS_MSG_DELETE_CATEGORY, Answer("Cancel"));
				ClickMenuLater(form, "Options", "Delete");
				Answer();
				Assert.Equal(new[] { "Work", "Home" }, Names(form, cats));
				// Accepting moves the deleted category's outline to Unfiled on disk at once.
				Assert.Equal("Unfiled", ReadOutline(run.NotesDir + "CatTrip.tmo").getCategoryName());

				ClickMenu(form, "Done");
				Assert.False(Ui(form, () => form.Visible));
				// The saved file starts with the line "SDCATEGORIES 1" and lists Home, Unfiled and
				// Work. Unfiled is included even though the dialog never showed it.
				Assert.Equal("SDCATEGORIES 1\nHome\nUnfiled\nWork\n", File.ReadAllText(run.NotesDir + "Categories.dat"));
				// The list's combo starts with All, then Unfiled, then the dialog's order, and
				// ends with Edit Categories.
				Assert.Equal(new[] { "All", "Unfiled", "Work", "Home", "Edit Categories" },
					Ui(list, () => list.GetCategoryCombo().Items.Cast<object>().Select(o => o.ToString()).ToArray()));
				string[] rows = Ui(list, () => list.GetList().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray());
				Assert.Contains("CatTrip|Unfiled", rows);
				Assert.Contains("CatNote|Home", rows);
				Assert.Null(run.Failure);
			}
			// Cleanup comes after the using block, once the program is shut down, because the
			// folder outlives the run.
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatTrip.tmo");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatNote.tmo");
		}

		[Fact]
		public void CategoryButtons_NeedASelection_RefuseTheSeventeenth_RenameDeleteAndOk()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list))
			{
				Ui(list, () => list.GetCategoryCombo().SelectedItem = "Edit Categories");
				SDEditCategoryForm form = WaitFor<SDEditCategoryForm>();
				ListView cats = Ui(form, () => form.Controls.OfType<ListView>().First());
				// Finds one of the dialog's buttons by its caption.
				Func<string, Button> button = text => Ui(form, () => form.Controls.OfType<Button>().First(b => b.Text == text));

				// BeginInvoke queues the click so the test thread is free to read the message box
				// it raises. Rename with nothing selected asks for a selection.
				form.BeginInvoke((Action)(() => button(SDResources.IDS_EDITCATEGORY_BTNRENAME).PerformClick()));
				Assert.Equal(SDResources.IDS_SELECT_CATEGORY, Answer());
				// Business, Personal and Unfiled are there: 13 more fill the 16 places.
				for (int i = 1; i <= 13; i++)
				{
					// Each round clicks New and names a category, Cat 1 to Cat 13; with the three
					// defaults that makes 16.
					Ui(form, () => button(SDResources.IDS_MENU_NEW).PerformClick());
					ClickMenu(NameDialog("Cat " + i), SDResources.IDS_OKMENUITEM_REGISTRATION);
				}
				// The seventeenth New is refused with a message box.
				form.BeginInvoke((Action)(() => button(SDResources.IDS_MENU_NEW).PerformClick()));
				Assert.Equal("Maximum count of categories is reached!\n", Answer());

				Select(form, cats, "Cat 1");
				// Rename by button, like Rename by menu, confirms with a message box that Answer
				// dismisses.
				Ui(form, () => button(SDResources.IDS_EDITCATEGORY_BTNRENAME).PerformClick());
				ClickMenuLater(NameDialog("First"), SDResources.IDS_OKMENUITEM_REGISTRATION);
				Answer();
				Select(form, cats, "Cat 2");
				// Delete asks first, and Answer accepts.
				form.BeginInvoke((Action)(() => button(SDResources.IDS_EDITCATEGORY_BTNDELETE).PerformClick()));
				Answer();
				// The OK button saves Categories.dat, as the menu's Done does.
				Ui(form, () => button(SDResources.IDS_OKMENUITEM_REGISTRATION).PerformClick());

				string[] saved = File.ReadAllLines(run.NotesDir + "Categories.dat");
				// Worked count: 16 categories less the deleted Cat 2 leave 15 names, and with the
				// "SDCATEGORIES 1" header line the file has 16 lines.
				Assert.Equal(16, saved.Length);
				Assert.Contains("First", saved);
				Assert.DoesNotContain("Cat 1", saved);
				Assert.DoesNotContain("Cat 2", saved);
				// The list's combo picks up the renamed category.
				Assert.Contains("First", Ui(list, () => list.GetCategoryCombo().Items.Cast<object>().Select(o => o.ToString()).ToArray()));
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
		}

		[Fact]
		public void CategoriesFromTheEditorsOptionsForm_DoneRefreshesItsCombo()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list))
			{
				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW);
				SDEditForm editor = Editor();
				SDOutlineOptionForm options;
				SDEditCategoryForm form = EditCategories(editor, out options);
				// This is the options form's first combo, the category combo.
				ComboBox combo = Ui(options, () => options.Controls.OfType<ComboBox>().First());
				ClickMenu(form, "Options", "New");
				ClickMenu(NameDialog("Travel"), SDResources.IDS_OKMENUITEM_REGISTRATION);
				ClickMenu(form, "Done");

				// Done refills the options combo with the defaults, then Travel, with Edit
				// Categories still last.
				Assert.Equal(new[] { "Business", "Personal", "Unfiled", "Travel", "Edit Categories" }, Ui(options, () => combo.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
				Assert.Contains("Travel", Ui(list, () => list.GetCategoryCombo().Items.Cast<object>().Select(o => o.ToString()).ToArray()));
				// Travel is the last line written.
				Assert.EndsWith("Travel\n", File.ReadAllText(run.NotesDir + "Categories.dat"));
				// The new category is the outline's once the options are done and the outline saved.
				Ui(options, () => combo.SelectedItem = "Travel");
				// Done hands Travel to the editor through the options form's Done event.
				ClickMenu(options, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
				// An outline's Save is a submenu, so its item is passed; "CatOpt" becomes the file
				// name.
				SaveEditor(editor, "CatOpt", SDResources.SDEDITFRMSTR1);
				Assert.Equal("Travel", ReadOutline(run.NotesDir + "CatOpt.tmo").getCategoryName());
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatOpt.tmo");
		}

		[Fact]
		public void EditTemplates_NewSavesATmt_DoubleClickAndEnterOpenIt_DoneClosesTheList()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				// Removes a template left by an earlier run, because the notes folder is shared.
				File.Delete(run.NotesDir + "Packing.tmt");
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_EDIT_FROM_TEMPLATE);
				SDTemplateListForm templates = WaitFor<SDTemplateListForm>();
				// The list form is disabled while the template list is open and is enabled again
				// once it closes.
				Assert.False(Ui(list, () => list.Enabled));
				ListView lv = Field<ListView>(templates, "m_TemplateListView");

				ClickMenu(templates, SDResources.IDS_MENU_NEW);
				// A template's Save is a single item, so no submenu follows; the title becomes
				// Packing.tmt.
				SaveEditor(Editor(), "Packing");
				Assert.True(File.Exists(run.NotesDir + "Packing.tmt"));
				Assert.Contains("Packing", Names(templates, lv, 1));

				// A double-click activates the row; Enter reaches the form through its key preview.
				Select(templates, lv, "Packing", 1);
				// OnItemActivate is raised directly with the Packing row selected.
				Ui(templates, () => Raise(lv, "OnItemActivate", EventArgs.Empty));
				SDEditForm editor = Editor();
				Assert.Equal("Packing", Ui(editor, () => Field<TextBox>(editor, "OutlineTitleBox").Text));
				SaveEditor(editor);
				Select(templates, lv, "Packing", 1);
				// '\r' is the character Enter produces; it is sent to the form rather than to the
				// list view.
				Ui(templates, () => Raise(templates, "OnKeyPress", new KeyPressEventArgs('\r')));
				SaveEditor(Editor());

				// The SDBEAMSTR6 item ends the template list.
				ClickMenu(templates, SDResources.SDBEAMSTR6);
				Assert.True(Ui(list, () => list.Enabled));
				Assert.False(Application.OpenForms.Cast<Form>().Contains(templates));
				// Editing a template writes only the .tmt; no outline file appears.
				Assert.False(File.Exists(run.NotesDir + "Packing.tmo"));
				File.Delete(run.NotesDir + "Packing.tmt");
				Assert.Null(run.Failure);
			}
		}

		[Fact]
		public void NewFromTemplate_OkOpensItsItemsAsANewOutline_DeleteAsksFirst_CancelCloses()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				File.Delete(run.NotesDir + "Camping.tmo");
				// A two-item template: Socks, then Shirt.
				WriteOutline(run.NotesDir + "Camping.tmt", "Camping", "Unfiled", "Socks", "Shirt");
				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW_FROM_TEMPLATES);
				SDTemplateListForm picker = WaitFor<SDTemplateListForm>();
				ListView lv = Field<ListView>(picker, "m_TemplateListView");
				// OK with no template selected only prompts.
				ClickMenuLater(picker, SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal("Please select a template", Answer());

				Select(picker, lv, "Camping", 1);
				ClickMenu(picker, SDResources.IDS_OKMENUITEM_REGISTRATION);
				// The new outline takes the template's title, Camping, as its file name, and the
				// template file stays.
				SaveEditor(Editor());
				SDOutlineMan saved = ReadOutline(run.NotesDir + "Camping.tmo");
				Assert.Equal("Socks", saved.getAt(saved.getRootPosition()).GetItemText());
				Assert.Equal("Shirt", saved.getAt(saved.getNextPosition(saved.getRootPosition())).GetItemText());
				Assert.Contains("Camping", Ui(list, () => list.GetList().Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));
				Assert.True(File.Exists(run.NotesDir + "Camping.tmt"));

				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW_FROM_TEMPLATES);
				// The disposed check skips the first picker, which closed on OK.
				picker = WaitFor<SDTemplateListForm>(f => !f.IsDisposed);
				lv = Field<ListView>(picker, "m_TemplateListView");
				Select(picker, lv, "Camping", 1);
				ClickMenuLater(picker, "Menu", "Delete");
				// Cancel on the question leaves the file in place.
				Assert.Equal("Permanently delete this template? This operation cannot be undone.", Answer("Cancel"));
				Assert.True(File.Exists(run.NotesDir + "Camping.tmt"));
				Select(picker, lv, "Camping", 1);
				ClickMenuLater(picker, "Menu", "Delete");
				Answer();
				Assert.False(File.Exists(run.NotesDir + "Camping.tmt"));
				Assert.DoesNotContain("Camping", Names(picker, lv, 1));

				// Menu ▸ Cancel closes the picker.
				ClickMenu(picker, "Menu", SDResources.IDS_MENU_CANCEL);
				Assert.False(Application.OpenForms.Cast<Form>().Contains(picker));
				File.Delete(run.NotesDir + "Camping.tmo");
				Assert.Null(run.Failure);
			}
		}

		[Fact]
		public void RenameThenDeleteInOneDialog_LeavesTheOutlinesUnfiled()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list, "CatHome", "Personal"))
			{
				ListView cats;
				SDEditCategoryForm form = EditCategories(list, out cats);
				// Renaming Personal to Home and then deleting Home in the same dialog must still
				// reach the outline, which was filed under Personal.
				Rename(form, cats, "Personal", "Home");
				Select(form, cats, "Home");
				ClickMenuLater(form, "Options", "Delete");
				Answer();
				Assert.Equal("Unfiled", ReadOutline(run.NotesDir + "CatHome.tmo").getCategoryName());
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatHome.tmo");
		}

		[Fact]
		public void RenameOntoAnExistingName_MergesTheOutlinesAndDropsTheOldName()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list, "CatMerge", "Personal"))
			{
				ListView cats;
				SDEditCategoryForm form = EditCategories(list, out cats);
				// Renaming onto an existing name leaves one entry, so the dialog lists Business
				// alone and the outline moves into it.
				Rename(form, cats, "Personal", "Business");
				Assert.Equal(new[] { "Business" }, Names(form, cats));
				Assert.Equal("Business", ReadOutline(run.NotesDir + "CatMerge.tmo").getCategoryName());
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatMerge.tmo");
		}

		[Fact]
		public void NameOfSpacesOnly_IsRefusedForNewAndRename()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list, "CatSpace", "Business"))
			{
				ListView cats;
				SDEditCategoryForm form = EditCategories(list, out cats);
				ClickMenu(form, "Options", "New");
				// A name of three spaces is refused like an empty one.
				SDRenameCategoryForm dialog = NameDialog("   ");
				ClickMenuLater(dialog, SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(SDResources.IDS_INVALID_CATEGORY_NAME, Answer());
				// The dialog is left through its SDBEAMSTR7 item before Rename is tried.
				ClickMenu(dialog, SDResources.SDBEAMSTR7);
				Select(form, cats, "Business");
				ClickMenu(form, "Options", "Rename");
				ClickMenuLater(NameDialog("   "), SDResources.IDS_OKMENUITEM_REGISTRATION);
				Assert.Equal(SDResources.IDS_INVALID_CATEGORY_NAME, Answer());
				// Neither refusal changed the list or the outline file.
				Assert.Equal(new[] { "Business", "Personal" }, Names(form, cats));
				Assert.Equal("Business", ReadOutline(run.NotesDir + "CatSpace.tmo").getCategoryName());
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatSpace.tmo");
		}

		[Fact]
		public void RenamingTheOpenOutlinesCategoryFromItsOptions_TheOutlineFollows()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list, "CatMeet", "Personal"))
			{
				// Column 1 holds the outline's title; activating its row opens the outline in the
				// editor.
				Select(list, list.GetList(), "CatMeet", 1);
				Ui(list, () => Raise(list.GetList(), "OnItemActivate", EventArgs.Empty));
				SDEditForm editor = Editor();
				SDOutlineOptionForm options;
				SDEditCategoryForm form = EditCategories(editor, out options);
				ComboBox combo = Ui(options, () => options.Controls.OfType<ComboBox>().First());
				// While the options form is open, Personal is renamed Home and Trips is added.
				Rename(form, Ui(form, () => form.Controls.OfType<ListView>().First()), "Personal", "Home");
				ClickMenu(form, "Options", "New");
				ClickMenu(NameDialog("Trips"), SDResources.IDS_OKMENUITEM_REGISTRATION);
				ClickMenu(form, "Done");
				// The options combo now shows Home, the renamed form of the category it had
				// selected.
				Assert.Equal("Home", Ui(options, () => combo.Text));
				// Cancel leaves the outline's category as it was, now under its new name.
				ClickMenu(options, SDResources.IDS_MENU_CANCEL);
				// The editor's Category submenu is filled again once the options form has closed.
				MenuItem[] items = Ui(editor, () => Field<MenuItem>(editor, "CategoryMenuItem").MenuItems.Cast<MenuItem>().ToArray());
				// The renamed Home sits after Unfiled and before the new Trips, and Personal is
				// gone.
				Assert.Equal(new[] { "Business", "Unfiled", "Home", "Trips" }, items.Select(m => m.Text));
				Assert.Equal("Home", items.Single(m => m.Checked).Text);
				SaveEditor(editor, null, SDResources.SDEDITFRMSTR1);
				Assert.Equal("Home", ReadOutline(run.NotesDir + "CatMeet.tmo").getCategoryName());
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
			File.Delete(SDResources.IDS_WORKING_DIR + "CatMeet.tmo");
		}

		[Fact]
		public void CategoriesFromTheOptionsFormTwice_TheDialogIsInFrontEachTime()
		{
			SDListForm list;
			using (ProgramHarness run = Start(out list))
			{
				ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW);
				SDEditForm editor = Editor();
				// Two rounds check that the dialog comes to the front again after the first round
				// has closed.
				for (int i = 0; i < 2; i++)
				{
					SDOutlineOptionForm options;
					SDEditCategoryForm form = EditCategories(editor, out options);
					// The round number names the failing round in the assertion message.
					Assert.True(Above(form, options), "round " + i);
					ClickMenu(form, "Done");
					ClickMenu(options, SDResources.IDS_MENU_CANCEL);
				}
				ClickMenu(editor, SDResources.SDEDITFRMSTR3, SDResources.SDEDITFRMSTR8, SDResources.SDEDITFRMSTR3);
				SDOutlineOptionForm last = WaitFor<SDOutlineOptionForm>(f => !f.IsDisposed);
				// A last options form picks Business and is closed with Done.
				Ui(last, () => last.Controls.OfType<ComboBox>().First().SelectedItem = "Business");
				ClickMenu(last, SDResources.IDS_MENU_DONE);
				// The new outline's Category submenu, filled again, ticks the category picked.
				Assert.Equal("Business", Ui(editor, () => Field<MenuItem>(editor, "CategoryMenuItem").MenuItems.Cast<MenuItem>().Single(m => m.Checked).Text));
			}
			File.Delete(SDResources.IDS_WORKING_DIR + "Categories.dat");
		}

		[Fact]
		public void NewTemplateUnderAnExistingTemplatesName_AsksAndNoKeepsTheOld()
		{
			using (ProgramHarness run = new ProgramHarness())
			{
				SDListForm list = run.StartOnTrial();
				WriteOutline(run.NotesDir + "Packed.tmt", "Packed", "Unfiled", "Old");
				ClickMenu(list, SDResources.IDS_MENU_OPTIONS, SDResources.IDS_MENU_OPTIONS_EDIT_FROM_TEMPLATE);
				SDTemplateListForm templates = WaitFor<SDTemplateListForm>();
				ClickMenu(templates, SDResources.IDS_MENU_NEW);
				SDEditForm editor = Editor();
				Ui(editor, () => Field<TextBox>(editor, "OutlineTitleBox").Text = "Packed");
				ClickMenuLater(editor, SDResources.SDEDITFRMSTR1);
				// Answer("No") declines the replace, so the file on disk still holds its old first
				// item, Old.
				Assert.Equal("Outline already exists, do you want to replace?", Answer("No"));
				SDOutlineMan kept = ReadOutline(run.NotesDir + "Packed.tmt");
				Assert.Equal("Old", kept.getAt(kept.getRootPosition()).GetItemText());
			}
			// Cleanup runs after the program has shut down, because the folder is shared.
			File.Delete(SDResources.IDS_WORKING_DIR + "Packed.tmt");
		}
	}
}
