/*
 * Tests saving and loading outline files and the category file through the same managers the
 * program uses. Each outline test builds a small tree with NewOutline and saves it under the
 * working directory. It then loads the file into a fresh SDOutlineMan, compares the rows that Walk
 * flattens, and releases every manager with DeleteOutlineMan. Other tests cover drag-and-drop
 * moves and copies, damaged files in the outline list, a deleted category renamed to Unfiled, and
 * a missing or damaged category file being rebuilt. All outline files share IDS_WORKING_DIR, so
 * each test uses its own file name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using CyvoFen;
using SELVORIO;
using Xunit;

// Outline (.tmo) and category (Categories.dat) files, driven through SDOutlineMan, SDOutlineDT,
// SDCategoryMan and SDOutlineListService as the program drives them. Run with MONO_IOMAP=all.
public class OutlineFilesTests
{
	static string Dir()
	{
		// CreateDirectory does nothing when the folder already exists, so every call is harmless
		// and the first save of a run has a folder to write to.
		Directory.CreateDirectory(SDResources.IDS_WORKING_DIR);
		return SDResources.IDS_WORKING_DIR;
	}

	// A 3x2 24-bit packed DIB in malloc'ed memory, as SDFileIO's BitmapToDIB hands it over.
	static IntPtr Dib(byte seed)
	{
		// Each 3-pixel row is 9 bytes padded to 12, so the two rows need 24 bytes after the
		// 40-byte header.
		byte[] b = new byte[40 + 24];
		// The header holds its own size of 40, width 3, height 2, one plane and 24 bits per pixel.
		BitConverter.GetBytes(40).CopyTo(b, 0);
		BitConverter.GetBytes(3).CopyTo(b, 4);
		BitConverter.GetBytes(2).CopyTo(b, 8);
		BitConverter.GetBytes((short)1).CopyTo(b, 12);
		BitConverter.GetBytes((short)24).CopyTo(b, 14);
		// The pixel bytes depend on the seed (seed 7 gives 47 to 70), so two DIBs compare equal
		// only when built from the same seed.
		for (int i = 40; i < b.Length; i++) b[i] = (byte)(seed + i);
		IntPtr p = Marshal.AllocHGlobal(b.Length);
		Marshal.Copy(b, 0, p, b.Length);
		return p;
	}

	static byte[] DibBytes(IntPtr p)
	{
		// 64 bytes is exactly header plus pixels, so the whole DIB is compared.
		byte[] b = new byte[64];
		Marshal.Copy(p, b, 0, 64);
		return b;
	}

	// Parent (text over two lines, note, drawing, collapsed) > checked child; then a second top item.
	static SDOutlineMan NewOutline(string title, string category)
	{
		SDOutlineMan man = new SDOutlineMan();
		man.initNewOutline(true);
		object top = man.getRootPosition();
		// The text holds CRLF, a backslash and a tab, so the file's handling of each is checked on
		// reload.
		man.getAt(top).SetItemText("Shop\r\nlist \\ with\ttab");
		// insertNew places the new item after the given one, so the second top item follows top,
		// and "milk", also inserted after top, lands between them before being moved right under
		// top.
		object second = man.insertNew(top);
		man.getAt(second).SetItemText("Call Bob");
		object child = man.insertNew(top);
		man.getAt(child).SetItemText("milk");
		man.moveRightItem(child);
		man.toggleCheck(child);
		man.setNote(top, "note line 1\nline 2");
		man.setDrawing(top, Dib(7));
		// Collapsing is why the top row reads False for expanded.
		man.collapseItem(top);
		man.SetOutlineTitle(title);
		man.SetCategoryName(category);
		man.SetPrivate(true);
		man.SetShowCheckedItems(2);
		man.setNumbering(new byte[] { 1, 2, 3, 4, 5, 6, 0, 1, 2, 3 });
		man.setNumberingDivider('_');
		// 10 points at 96 dpi is 10 × 96 / 72 ≈ 13.3, which the reload test expects as height 13.
		man.setOutlineFont(FontFamily.GenericMonospace, 10, FontStyle.Italic | FontStyle.Underline, 96);
		return man;
	}

	static string[] Items(SDOutlineMan man)
	{
		return Walk(man, man.getRootPosition()).ToArray();
	}

	static System.Collections.Generic.IEnumerable<string> Walk(SDOutlineMan man, object pos)
	{
		// A position equal to 0 ends a run of siblings; getNextPosition steps to the next sibling
		// and the recursion enters the children first, so rows come out in display order.
		for (; !pos.Equals(0); pos = man.getNextPosition(pos))
		{
			SDOutlineItem it = man.getAt(pos);
			// Each row is level|text|checked|expanded|note|hasDrawing, so one string comparison
			// covers every field kept per item.
			yield return it.getLevel() + "|" + it.GetItemText() + "|" + it.isChecked() + "|" + it.isExpanded() + "|" + it.getNoteText() + "|" + it.hasDrawing();
			foreach (string s in Walk(man, man.getChildPosition(pos, true))) yield return s;
		}
	}

	[Fact]
	public void NewOutline_SavedAndReopened_IsAsSaved()
	{
		string path = Dir() + "DataNew.tmo";
		SDOutlineMan man = NewOutline("DataNew", "Business");
		// The rows are taken before saving, so the reload is compared with the tree as it was
		// built.
		string[] saved = Items(man);
		Assert.True(man.saveFile(path));

		SDOutlineMan back = new SDOutlineMan();
		Assert.True(back.loadOutlineFile(path));
		Assert.Equal(saved, Items(back));
		Assert.Equal("0|Shop\r\nlist \\ with\ttab|False|False|note line 1\nline 2|True", saved[0]);
		Assert.Equal("1|milk|True|False||False", saved[1]);
		// The drawing must come back byte for byte, header and pixels.
		Assert.Equal(DibBytes(Dib(7)), DibBytes(back.getAt(back.getRootPosition()).getDrawing()));
		string title; back.GetOutlineTitle(out title);
		Assert.Equal("DataNew", title);
		Assert.Equal("Business", back.getCategoryName());
		Assert.True(back.GetPrivate());
		Assert.Equal(2u, back.GetShowCheckedItems());
		byte[] nm = new byte[10]; back.getNumbering(nm);
		Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 0, 1, 2, 3 }, nm);
		Assert.Equal('_', back.getNumberingDivider());
		TelvaRo.SDEditForm.OLOGFONT lf = new TelvaRo.SDEditForm.OLOGFONT();
		Marshal.PtrToStructure(back.getOutlineFont(), lf);
		// GenericMonospace reads back as Courier New with weight 400, italic and underline set,
		// and no strike-out.
		Assert.Equal("Courier New|13|400|1|1|0", lf.lfFaceName + "|" + lf.lfHeight + "|" + lf.lfWeight + "|" + lf.lfItalic + "|" + lf.lfUnderline + "|" + lf.lfStrikeOut);
		back.DeleteOutlineMan();
		man.DeleteOutlineMan();
	}

	[Fact]
	public void ReopenedOutline_EditedAndSavedAgain_KeepsTheRest()
	{
		string path = Dir() + "DataRewrite.tmo";
		SDOutlineMan man = NewOutline("DataRewrite", "Personal");
		Assert.True(man.saveFile(path));
		man.DeleteOutlineMan();

		SDOutlineMan edit = new SDOutlineMan();
		Assert.True(edit.loadOutlineFile(path));
		object top = edit.getRootPosition();
		// The top item's next sibling gets new text, and its first child, "milk", is deleted.
		edit.getAt(edit.getNextPosition(top)).SetItemText("Call Ann");
		edit.deleteItem(edit.getChildPosition(top, true));
		Assert.True(edit.saveFile(path));
		// A second save over the file just written must still load exactly as checked below.
		Assert.True(edit.saveFile(path));
		edit.DeleteOutlineMan();

		SDOutlineMan back = new SDOutlineMan();
		Assert.True(back.loadOutlineFile(path));
		// Only the edited text and the deleted child change; the note, drawing, category and
		// divider stay.
		Assert.Equal(new[] { "0|Shop\r\nlist \\ with\ttab|False|False|note line 1\nline 2|True", "0|Call Ann|False|False||False" }, Items(back));
		Assert.Equal(DibBytes(Dib(7)), DibBytes(back.getAt(back.getRootPosition()).getDrawing()));
		Assert.Equal("Personal", back.getCategoryName());
		Assert.Equal('_', back.getNumberingDivider());
		back.DeleteOutlineMan();
	}

	// Drag and drop's moves (SDOutlineMan.moveItem: 0 to the top, 1 between rows at a level), and
	// an outline loaded again into the same manager.
	[Fact]
	public void MovedAndCopiedItems_StayInTheTree_AndCopiesKeepTheirOwnRecords()
	{
		string path = Dir() + "DataMoves.tmo";
		SDOutlineMan man = NewOutline("DataMoves", "Business");
		// The last argument true makes this a copy: the original top item and its child stay, and
		// the returned position is the copy's.
		object copy = man.moveItem(0, 0, 0, man.getRootPosition(), true);
		man.getAt(copy).SetItemText("Copy");
		Assert.True(man.saveFile(path));
		SDOutlineMan back = new SDOutlineMan();
		Assert.True(back.loadOutlineFile(path));
		// Only level and text are compared; the copy heads the list with its own "milk" child.
		Assert.Equal(new[] { "0|Copy", "1|milk", "0|Shop\r\nlist \\ with\ttab", "1|milk", "0|Call Bob" }, Items(back).Select(s => string.Join("|", s.Split('|').Take(2))));
		// Loading again into the same manager replaces the tree, so the count is 5, not 10.
		Assert.True(back.loadOutlineFile(path));
		Assert.Equal(5u, back.getCount());
		SDOutlineRecord noNote = new SDOutlineRecord();
		// A fresh record from the outline's own database, with no note stored, replaces the top
		// item's record.
		noNote.BaseObj = back.getOutlineDbPtr().AppendRecordSet();
		SDOutlineItem top = back.getAt(back.getRootPosition());
		top.setDBRecord(noNote);
		// loadData reads from that new record, so the note text becomes "" instead of keeping the
		// old note.
		top.loadData();
		Assert.Equal("", top.getNoteText());

		// A > A1 > (A11, A12), B, C: A dropped under its own grandchild stays; C dropped two
		// levels in goes one, under B, as far as it can.
		SDOutlineMan t = new SDOutlineMan();
		t.initNewOutline(false);
		// Position 0 is the end marker and never a child.
		Assert.False(t.isChildOf(0, man.getRootPosition()));
		t.addRoot();
		// a1 is inserted after b and c exist, so it lands between A and B; after the move right
		// the order is A, A1, B, C.
		object a = t.getRootPosition(), b = t.insertNew(a), c = t.insertNew(b), a1 = t.insertNew(a);
		t.moveRightItem(a1);
		object a11 = t.insertNew(a1);
		t.moveRightItem(a11);
		// The item inserted after A11 stays at level 2 as A12.
		t.insertNew(a11);
		// Only each row's level is kept, giving the tree's shape in one string.
		Func<string> rows = () => string.Join(",", Walk(t, t.getRootPosition()).Select(s => s.Split('|')[0]));
		Assert.Equal("0,1,2,2,0,0", rows());
		Assert.Equal(0, t.moveItem(1, 2, b, a, false));
		// The move is refused with 0 and the tree is unchanged.
		Assert.Equal("0,1,2,2,0,0", rows());
		t.moveItem(1, 2, c, c, false);
		Assert.Equal("0,1,2,2,0,1", rows());
		// The same position object now heads B's children, so a position held by a caller stays
		// valid across a move.
		Assert.Same(c, t.getChildPosition(b, true));
		// A1 copied to the top keeps both its children one level under it.
		t.moveItem(0, 0, 0, a1, true);
		// The copy comes first with its two children at level 1; the original A1 keeps its place
		// under A.
		Assert.Equal("0,1,1,0,1,2,2,0,1", rows());
		back.DeleteOutlineMan();
		man.DeleteOutlineMan();
	}

	[Fact]
	public void OutlineList_ShowsCategoryAndPrivacy_AndDamagedFilesByName()
	{
		string dir = Dir();
		SDOutlineMan man = NewOutline("DataListed", "Business");
		Assert.True(man.saveFile(dir + "DataListed.tmo"));
		man.DeleteOutlineMan();
		// Only the first line looks like an outline file, so the list must get past a file that
		// stops making sense after it.
		File.WriteAllText(dir + "DataDamaged.tmo", "SDOUTLINE 1\nbroken header\n");
		// A valid file gets one extra row with the unknown escape \q, so its header still lists
		// while the row makes a full load fail.
		File.WriteAllText(dir + "DataBadRow.tmo", File.ReadAllText(dir + "DataListed.tmo") + "1\t0\t0\t0\tbad escape \\q\t\t\n");

		SDOutlineDT dt = new SDOutlineDT(new SDDataSet());
		dt.LoadOutlineData();
		// Rows are keyed by the file name without ".tmo".
		Assert.Equal("Business|True", dt.Rows.Find("DataListed")["Category"] + "|" + dt.Rows.Find("DataListed")["Private"]);
		// A damaged file is still listed under its name, with an empty category and not private.
		Assert.Equal("|False", dt.Rows.Find("DataDamaged")["Category"] + "|" + dt.Rows.Find("DataDamaged")["Private"]);
		Assert.NotNull(dt.Rows.Find("DataBadRow"));
		// A broken header, a bad row and a missing file all give false instead of throwing.
		Assert.False(new SDOutlineMan().loadOutlineFile(dir + "DataDamaged.tmo"));
		Assert.False(new SDOutlineMan().loadOutlineFile(dir + "DataBadRow.tmo"));
		Assert.False(new SDOutlineMan().loadOutlineFile(dir + "DataMissing.tmo"));
	}

	[Fact]
	public void DeletedCategory_RenameCatUnfiled_RewritesOnlyTheSharedHeader()
	{
		string path = Dir() + "DataRecat.tmo";
		SDOutlineMan man = NewOutline("DataRecat", "Travel");
		string[] saved = Items(man);
		Assert.True(man.saveFile(path));
		man.DeleteOutlineMan();

		// GetUninitializedObject runs no constructor, so only the two fields set by reflection
		// below hold values.
		SDController.SDMainController controller = (SDController.SDMainController)FormatterServices.GetUninitializedObject(typeof(SDController.SDMainController));
		SDDataSet data = new SDDataSet();
		typeof(SDController.SDMainController).GetField("m_DataSet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, data);
		typeof(SDController.SDMainController).GetField("m_ObjDataModel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new SDDataModel(controller));
		// The list service is built the same way and gets only its controller.
		SDController.SDOutlineListService list = (SDController.SDOutlineListService)FormatterServices.GetUninitializedObject(typeof(SDController.SDOutlineListService));
		typeof(SDController.SDOutlineListService).GetField("m_Controller", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(list, controller);
		data.GetSDOutlineDT().LoadOutlineData();
		// The outline table is loaded and sorted by category before RenameCatUnfiled works on it.
		data.GetSDOutlineDT().SortTable("Category");
		// Moving "Travel" to Unfiled must change the table row and the file's header, and nothing
		// else.
		list.RenameCatUnfiled("Travel");

		Assert.Equal("Unfiled", data.GetSDOutlineDT().Rows.Find("DataRecat")["Category"]);
		SDOutlineMan back = new SDOutlineMan();
		Assert.True(back.loadOutlineFile(path));
		// Items, privacy and the checked-items setting all survive the header rewrite.
		Assert.Equal(saved, Items(back));
		Assert.True(back.GetPrivate());
		Assert.Equal(2u, back.GetShowCheckedItems());
		back.DeleteOutlineMan();
	}

	[Fact]
	public void MissingCategoryFile_IsRebuiltWithTheDefaults_AndEditsAreSaved()
	{
		// A new GUID folder gives a path where no Categories.dat exists yet.
		string path = Path.Combine(Path.GetTempPath(), "DataCat" + Guid.NewGuid().ToString("N"), "Categories.dat");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		SDCategoryMan cats = new SDCategoryMan();
		// Loading a missing file still succeeds and writes the three defaults.
		Assert.True(cats.LoadCategoryFile(path));
		Assert.Equal(new[] { "Business", "Personal", "Unfiled" }, cats.GetCategoryList());
		// The file is a version line followed by one name per line, each ending in \n.
		Assert.Equal("SDCATEGORIES 1\nBusiness\nPersonal\nUnfiled\n", File.ReadAllText(path));

		// As SDEditCategoryForm edits it: in the DB, then saved through SDCategoryMan.
		SDCategoryDB db = cats.m_pCategoryDB;
		Assert.NotEqual(IntPtr.Zero, db.FindCategorybyName("Personal"));
		// The rename keeps Personal's place, and Business is then deleted, so "Home" comes first
		// after the reload.
		db.RenameCategory("Personal", "Home", 0);
		db.DeleteCategorybyName("Business");
		Assert.Equal(IntPtr.Zero, db.FindCategorybyName("Business"));
		// An empty name and a name with a line break are both refused with IntPtr.Zero.
		Assert.Equal(IntPtr.Zero, db.AddNewCategory("", IntPtr.Zero));
		Assert.Equal(IntPtr.Zero, db.AddNewCategory("Two\nlines", IntPtr.Zero));
		// After the rename and the delete two categories remain, so Cat0 to Cat13 are added to
		// reach 16.
		for (int i = 0; db.GetSize() < 16; i++)
		{
			Assert.False(db.isFull());
			Assert.NotEqual(IntPtr.Zero, db.AddNewCategory("Cat" + i, IntPtr.Zero));
		}
		Assert.True(db.isFull());
		// At 16 the DB is full, and a seventeenth name is refused.
		Assert.Equal(IntPtr.Zero, db.AddNewCategory("Seventeenth", IntPtr.Zero));
		Assert.True(cats.SaveCategoryFile(path));

		SDCategoryMan again = new SDCategoryMan();
		Assert.True(again.LoadCategoryFile(path));
		// The order is kept: Home, then Unfiled, then the added ones.
		Assert.Equal(new[] { "Home", "Unfiled", "Cat0" }, again.GetCategoryList().Take(3));
		Assert.Equal(16, again.GetCategoryList().Count);
	}

	[Fact]
	public void DamagedCategoryFile_IsRebuiltWithTheDefaults_WhenTheProgramStarts()
	{
		// The first line is not the version header, so the file counts as damaged even though a
		// valid name follows.
		File.WriteAllText(Dir() + "Categories.dat", "not a category file\nBusiness\n");
		using (Tests.ProgramHarness run = new Tests.ProgramHarness())
		{
			// At start the program shows a message beginning with this text before the outline
			// list appears.
			Assert.StartsWith("The Category List may be corrupted.", Tests.ProgramHarness.Answer());
			TelvaRo.SDListForm list = run.StartOnTrial();
			Assert.Equal(new[] { "All", "Business", "Personal", "Unfiled", "Edit Categories" },
				Tests.ProgramHarness.Ui(list, () => list.GetCategoryCombo().Items.Cast<object>().Select(o => o.ToString()).ToArray()));
		}
		// After the run the file has been rewritten with the defaults in the standard form.
		Assert.Equal("SDCATEGORIES 1\nBusiness\nPersonal\nUnfiled\n", File.ReadAllText(Dir() + "Categories.dat"));
	}
}
