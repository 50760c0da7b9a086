/*
 * Runs the outline editor inside the program and checks its edits against two views: Rows reads
 * the row controls that are visible on screen, and Items walks the outline's visible items, so
 * most tests assert that the two agree. Each test starts a ProgramHarness, opens a new outline
 * from the list and builds rows with Build, which types text, presses Enter and clicks the indent
 * pictures. Keys and clicks are raised as protected events on the UI thread through Ui and Raise.
 * Menu clicks that open a modal question are posted with ClickMenuLater or BeginInvoke and then
 * answered, and Leave closes the editor with Cancel and No.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyvoFen;
using SELVORIO;
using TelvaRo;
using Xunit;
using static Tests.ProgramHarness;

namespace Tests
{
    /// <summary>
    /// The outline editor's jobs, run in the program as the list's New ▸ New opens the editor.
    /// Keys reach the rows and the form as their KeyPress and KeyUp events; typed text goes in
    /// at the caret as the text box puts it.
    /// </summary>
    public partial class EditorTests
    {
        /// <summary>
        /// Menu captions read from the resources, so the menu paths match whatever the program
        /// shows.
        /// </summary>
        static readonly string Options = SDResources.SDEDITFRMSTR3, Item = SDResources.SDEDITFRMSTR10,
            Edit = SDResources.SDEDITFRMSTR9, Settings = SDResources.SDEDITFRMSTR8;

        /// <summary>
        /// StartOnTrial gives the list form; its New item, then New again in that submenu, opens
        /// the editor the test waits for.
        /// </summary>
        static SDEditForm OpenNew(ProgramHarness run)
        {
            SDListForm list = run.StartOnTrial();
            ClickMenu(list, SDResources.IDS_MENU_NEW, SDResources.IDS_MENU_NEW);
            return WaitFor<SDEditForm>();
        }

        /// <summary>Starts the program, opens a new outline, does the job and leaves with Cancel.</summary>
        static void Run(Action<SDEditForm> job, bool fresh = true)
        {
            // fresh is handed to the harness; only the colour test passes false, to keep the
            // configuration it wrote beforehand.
            using (ProgramHarness run = new ProgramHarness(fresh))
            {
                SDEditForm ef = OpenNew(run);
                job(ef);
                // A job may already have closed the editor, so Cancel is only used while it is
                // still shown.
                if (Ui(ef, () => ef.Visible))
                    Leave(ef);
            }
        }

        /// <summary>
        /// Rows are counted as indexes into the view's controls starting at 1, and the index
        /// includes rows that are hidden but still have a control.
        /// </summary>
        static SDUCTextBox Box(SDEditForm ef, int row)
        {
            return ((SDUCItem)ef.m_TreeView.Controls[row]).m_NodeText;
        }

        static void Type(SDEditForm ef, int row, string text)
        {
            // Moving the caret to the end and setting SelectedText on the empty selection appends
            // the text through the text box, without any key events.
            Ui(ef, () => { SDUCTextBox box = Box(ef, row); box.Focus(); box.SelectionStart = box.TextLength; box.SelectedText = text; });
        }

        static void Press(SDEditForm ef, int row, int caret, char key)
        {
            // The caret is set before the key press, so '\r' splits and '\b' joins at exactly that
            // position.
            Ui(ef, () => { SDUCTextBox box = Box(ef, row); box.Focus(); box.Select(caret, 0); Raise(box, "OnKeyPress", new KeyPressEventArgs(key)); });
        }

        static void Key(SDEditForm ef, Keys key)
        {
            // Arrow keys are raised as KeyUp on the form, not on a row.
            Ui(ef, () => Raise(ef, "OnKeyUp", new KeyEventArgs(key)));
        }

        static void Click(SDEditForm ef, string picture)
        {
            // The picture is the form's field of that name, and its click is raised directly.
            Ui(ef, () => Raise(Field<Control>(ef, picture), "OnClick", EventArgs.Empty));
        }

        static void Select(SDEditForm ef, int row)
        {
            Ui(ef, () => Box(ef, row).Focus());
        }

        /// <summary>The rows shown: level as leading spaces, then the text.</summary>
        static string[] Rows(SDEditForm ef)
        {
            // Controls that are not SDUCItem rows are skipped; a row at level 2 reads as two
            // spaces and then its text.
            return Ui(ef, () => ef.m_TreeView.Controls.OfType<SDUCItem>().Where(r => r.Visible).Select(r => new string(' ', r.Level) + r.m_NodeText.Text).ToArray());
        }

        /// <summary>The rows shown, once each is found right under the one shown before it.</summary>
        static string[] Shown(SDEditForm ef)
        {
            // Each row adds its Top and its Bottom, so tops[i] - tops[i - 1] is the gap between a
            // row and the row before it. For example, rows at 0–20 and 22–40 with a VerticalSep of
            // 2 pass, while a 20-pixel hole left by a hidden row fails.
            int[] tops = Ui(ef, () => ef.m_TreeView.Controls.OfType<SDUCItem>().Where(r => r.Visible).SelectMany(r => new[] { r.Top, r.Bottom }).ToArray());
            for (int i = 2; i < tops.Length; i += 2)
                Assert.InRange(tops[i] - tops[i - 1], 0, ef.m_TreeView.VerticalSep);
            return Rows(ef);
        }

        /// <summary>The visible items of the outline itself, the same way.</summary>
        static string[] Items(SDEditForm ef)
        {
            return Ui(ef, () =>
            {
                SDOutlineMan om = ef.m_TreeView.OutlineMgr;
                System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
                // Visible items are walked by position until a position equal to 0 ends the walk;
                // the level becomes leading spaces, as in Rows.
                for (object pos = om.getFirstVisible(); !pos.Equals(0); pos = om.getNextVisible(pos))
                    items.Add(new string(' ', (int)om.getAt(pos).getLevel()) + om.getAt(pos).GetItemText());
                return items.ToArray();
            });
        }

        /// <summary>Cancel, which asks whether to save; No leaves the editor.</summary>
        static void Leave(SDEditForm ef)
        {
            // Posted, because the save question is modal and would block a direct click.
            ClickMenuLater(ef, Options, SDResources.SDBEAMSTR7);
            Answer("No");
            Assert.True(SpinUntil(() => !Ui(ef, () => ef.Visible)));
        }

        static bool SpinUntil(Func<bool> done)
        {
            // Polls for up to 10 seconds and returns false on a timeout, so the Assert around it
            // fails instead of hanging.
            return System.Threading.SpinWait.SpinUntil(done, 10000);
        }

        /// <summary>Builds the rows from texts, "  b" being b one level in.</summary>
        static void Build(SDEditForm ef, params string[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                // Enter at the end of the previous row, which is control i, makes the new row i +
                // 1 for the next text.
                if (i > 0)
                    Press(ef, i, Ui(ef, () => Box(ef, i).TextLength), '\r');
                Type(ef, i + 1, rows[i].Trim());
                // The number of leading spaces is the wanted level; for example, "  a2" wants
                // level 2.
                int level = rows[i].Length - rows[i].TrimStart().Length;
                // Each click is counted to move one level toward the target, and Level is not read
                // again. Going from level 2 to level 0, for example, takes two ImgIndentLeft
                // clicks.
                for (int at = Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[i + 1]).Level); at != level; at += Math.Sign(level - at))
                    Click(ef, level > at ? "ImgIndentRight" : "ImgIndentLeft");
            }
        }

        /// <summary>Opens the outline of that title from the list.</summary>
        static SDEditForm Reopen(string name)
        {
            SDListForm list = WaitFor<SDListForm>();
            Ui(list, () =>
            {
                ListView view = list.GetList();
                // The list row whose columns include the title is selected, and then activated as
                // a double-click would.
                view.Items.Cast<ListViewItem>().First(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(c => c.Text == name)).Selected = true;
                Raise(view, "OnItemActivate", EventArgs.Empty);
            });
            return WaitFor<SDEditForm>();
        }

        [Fact]
        public void TitleTypingEnterAndBackspace()
        {
            Run(ef =>
            {
                TextBox title = Field<TextBox>(ef, "OutlineTitleBox");
                // The caret at 6 sits at the end of "Shop 2" before the text changes.
                Ui(ef, () => { title.Text = "Shop 2"; title.SelectionStart = 6; });
                Ui(ef, () => title.Text = "Shop 2!");
                // Posted, because the text change brings up a message box; answering OK has to
                // turn the title back into "Shop 2".
                ef.BeginInvoke((Action)(() => { title.SelectionStart = 7; Raise(title, "OnTextChanged", EventArgs.Empty); }));
                Answer("OK");
                Assert.True(SpinUntil(() => Ui(ef, () => title.Text) == "Shop 2"));

                // A long text wraps; the row grows to its lines and the outline takes the text.
                string text = "Bread, butter, cheese and a few more things for the weekend";
                Type(ef, 1, text);
                Assert.True(Ui(ef, () => Box(ef, 1).LineCount) > 1);
                // The row's height is (TextHeight + 3) truncated and then times the line count;
                // for example, a TextHeight of 14.5 gives 17, which is 51 for three lines.
                Assert.Equal(Ui(ef, () => (int)(Box(ef, 1).TextHeight + 3) * Box(ef, 1).LineCount), Ui(ef, () => ef.m_TreeView.Controls[1].Height));
                Assert.Equal(new[] { text }, Items(ef));

                Press(ef, 1, text.Length, '\r');
                Type(ef, 2, "milk and eggs");
                // Enter at caret 5 splits the row into "milk " and "and eggs".
                Press(ef, 2, 5, '\r');
                Assert.Equal(new[] { text, "milk ", "and eggs" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));
                Assert.True(Ui(ef, () => ef.m_TreeView.Controls[3].Top) >= Ui(ef, () => ef.m_TreeView.Controls[2].Bottom));

                // Backspace at 0 of row 3 joins it back onto row 2.
                Press(ef, 3, 0, '\b');
                Assert.Equal(new[] { text, "milk and eggs" }, Items(ef));
                // Enter at the end makes an empty row 3, and Backspace on it leaves the two rows
                // as they were.
                Press(ef, 2, 13, '\r');
                Press(ef, 3, 0, '\b');
                Assert.Equal(new[] { text, "milk and eggs" }, Rows(ef));
                Assert.Equal(Rows(ef), Items(ef));
            });
        }

        [Fact]
        public void ToolbarAndItemMenuReshapeTheOutline()
        {
            Run(ef =>
            {
                Build(ef, "a", " b", "c");
                Assert.Equal(new[] { "a", " b", "c" }, Items(ef));
                // Control 2 is b; indenting it left makes it a sibling of a.
                Select(ef, 2);
                Click(ef, "ImgIndentLeft");
                Assert.Equal(new[] { "a", "b", "c" }, Items(ef));
                // The new row goes in right after the selected b, as control 3.
                Click(ef, "ImgAddItem");
                Type(ef, 3, "new");
                Assert.Equal(new[] { "a", "b", "new", "c" }, Items(ef));

                // The focus is still on "new" from Type, so it is "new" that moves above b.
                ClickMenu(ef, Options, Item, "Move Up");
                Assert.Equal(new[] { "a", "new", "b", "c" }, Items(ef));
                Select(ef, 1);
                ClickMenu(ef, Options, Item, "Move Down");
                Assert.Equal(new[] { "new", "a", "b", "c" }, Items(ef));
                // With a focused, this item adds a second "a" right after it.
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR20);
                Assert.Equal(new[] { "new", "a", "a", "b", "c" }, Items(ef));
                Select(ef, 4);
                // The item used on control 4, b, takes it out.
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR21);
                Assert.Equal(new[] { "new", "a", "a", "c" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));
                // An item whose first child has children moves with its whole subtree, either way.
                Press(ef, 4, 1, '\r');
                Type(ef, 5, "c1");
                Click(ef, "ImgIndentRight");
                Press(ef, 5, 2, '\r');
                Type(ef, 6, "c11");
                Click(ef, "ImgIndentRight");
                Press(ef, 6, 3, '\r');
                Type(ef, 7, "c2");
                Click(ef, "ImgIndentLeft");
                Select(ef, 4);
                // Indenting c to level 1 carries c1 to level 2, c11 to level 3 and c2 to level 2.
                Click(ef, "ImgIndentRight");
                Assert.Equal(new[] { "new", "a", "a", " c", "  c1", "   c11", "  c2" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));
                Click(ef, "ImgIndentLeft");
                Assert.Equal(Items(ef), Rows(ef));
            });
        }

        [Fact]
        public void AddInTheMiddleKeepsTheRowsInTheOutlinesOrder()
        {
            Run(ef =>
            {
                Build(ef, "One", "Two", "Three");
                Select(ef, 1);
                Click(ef, "ImgAddItem");
                // The added row is empty and sits right after the selected One.
                Assert.Equal(new[] { "One", "", "Two", "Three" }, Rows(ef));
                Assert.Equal(Rows(ef), Items(ef));
            });
        }

        [Fact]
        public void OptionsItemsAreEnabledOnceTheTitleLosesFocus()
        {
            Run(ef =>
            {
                // Moving the focus from the title to row 1 is all that comes before reading the
                // four items' Enabled states.
                Select(ef, 1);
                string[] four = { SDResources.SDEDITFRMSTR4, SDResources.SDEDITFRMSTR5, SDResources.SDEDITFRMSTR6, SDResources.SDEDITFRMSTR7 };
                Assert.Equal(new[] { true, true, true, true }, Ui(ef, () => ef.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == Options)
                    .MenuItems.Cast<MenuItem>().Where(m => four.Contains(m.Text)).Select(m => m.Enabled).ToArray()));
            });
        }

        [Fact]
        public void DuplicateOfAnItemWithChildrenHasRowsOfItsOwn()
        {
            Run(ef =>
            {
                // The copy of a1 is hidden as checked as it is added; a2's copy goes in its place.
                Build(ef, "a", " a1", " a2");
                // a1 is control 2; checking it and hiding checked items leaves a and a2 on screen.
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[2]).m_CheckBox.Checked = true);
                Click(ef, "ImgHideChkdItem");
                Select(ef, 1);
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR20);
                // Control 6 is the copy of a2, because the copies take controls 4 to 6 and a1's
                // copy, at 5, is hidden.
                Type(ef, 6, "x");
                Assert.Equal(new[] { "a", " a2", "a", " a2x" }, Shown(ef));
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "a", " a1", " a2", "a", " a1", " a2x" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
            });
        }

        [Fact]
        public void MoveUpWhileCheckedItemsAreHiddenLeavesScreenAndOutlineAlike()
        {
            Run(ef =>
            {
                Build(ef, "a", "b", "c");
                // c is checked and hidden, so Items leaves it out and lists only a and b.
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[3]).m_CheckBox.Checked = true);
                Click(ef, "ImgHideChkdItem");
                Select(ef, 2);
                ClickMenu(ef, Options, Item, "Move Up");
                Assert.Equal(new[] { "a", "b" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));
            });
        }

        [Fact]
        public void ChecksAutoCheckUncheckAllAndDeleteChecked()
        {
            Run(ef =>
            {
                Build(ef, "trip", " tickets", " bags", "home");
                // check gives the row's CheckBox control, while isChecked reads the checked state
                // of the outline item behind that row.
                Func<int, CheckBox> check = i => Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[i]).m_CheckBox);
                Func<int, bool> isChecked = i => Ui(ef, () => ef.m_TreeView.OutlineMgr.getAt(((SDUCItem)ef.m_TreeView.Controls[i]).Nodepos).isChecked());

                Ui(ef, () => check(2).Checked = true);
                Assert.True(isChecked(2));
                // Checking one child leaves the parent unchecked while Auto-Check is off.
                Assert.False(isChecked(1));
                // With Auto-Check on, the parent follows once all its children are checked.
                Ui(ef, () => { ef.AutoChk = true; check(3).Checked = true; });
                Assert.True(isChecked(1));
                Ui(ef, () => check(3).Checked = false);
                Assert.False(isChecked(1));

                // This item clears tickets' check, which the next assertion shows.
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR6);
                Assert.False(isChecked(2));
                Ui(ef, () => { check(2).Checked = true; check(4).Checked = true; });
                // Posted, because the item asks a question first; Yes must remove the checked
                // tickets and home, and the sleep gives the deletion time to run.
                ef.BeginInvoke((Action)(() => ef.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == Options)
                    .MenuItems.Cast<MenuItem>().First(m => m.Text == SDResources.SDEDITFRMSTR7).PerformClick()));
                Answer("Yes");
                System.Threading.Thread.Sleep(500);
                Assert.Equal(new[] { "trip", " bags" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));
            });
        }

        /// <summary>Clicks a row's picture, which collapses or expands it.</summary>
        static void Toggle(SDEditForm ef, int row)
        {
            Ui(ef, () => Raise(((SDUCItem)ef.m_TreeView.Controls[row]).m_IndicatorBtn, "OnClick", EventArgs.Empty));
        }

        [Fact]
        public void ExpandAndCollapseOneAndAll()
        {
            Run(ef =>
            {
                Build(ef, "a", " a1", "  a2", " a3", "b", " b1");
                // Control 1 is a; folding it hides a1, a2 and a3.
                Toggle(ef, 1);
                Assert.Equal(new[] { "a", "b", " b1" }, Rows(ef));
                Assert.Equal(Rows(ef), Items(ef));
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR5);
                Assert.Equal(new[] { "a", " a1", "  a2", " a3", "b", " b1" }, Rows(ef));
                // Everything is folded down to the top-level rows, and Shown also checks that no
                // gap is left where the hidden rows are.
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR4);
                Assert.Equal(new[] { "a", "b" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR5);
                Assert.Equal(new[] { "a", " a1", "  a2", " a3", "b", " b1" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                // a1's hidden row takes no room when rows above it are added, deleted or moved.
                Toggle(ef, 2);
                // Enter at the end of "a", which has children, puts x in as a1's sibling before
                // it.
                Press(ef, 1, 1, '\r');
                Type(ef, 2, "x");
                string[] added = { "a", " x", " a1", " a3", "b", " b1" };
                Assert.Equal(added, Shown(ef));
                // Enter at the end of x adds an empty sibling, which the item used next deletes
                // again, since it holds the focus.
                Press(ef, 2, 1, '\r');
                Assert.Equal(new[] { "a", " x", " ", " a1", " a3", "b", " b1" }, Shown(ef));
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR21);
                Assert.Equal(added, Shown(ef));
                Select(ef, 2);
                // x moves below a1, and a1's hidden a2 stays with a1.
                ClickMenu(ef, Options, Item, "Move Down");
                Assert.Equal(new[] { "a", " a1", " x", " a3", "b", " b1" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                // Moved past x, a1 stays collapsed, and expanding it shows a2 once.
                Select(ef, 4);
                ClickMenu(ef, Options, Item, "Move Up");
                Assert.Equal(added, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                // Control 3 is a1 again here, now that x sits above it.
                Toggle(ef, 3);
                Assert.Equal(new[] { "a", " x", " a1", "  a2", " a3", "b", " b1" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                // With checked items hidden too, a row added above a1 leaves no gap for a2.
                Toggle(ef, 3);
                Click(ef, "ImgHideChkdItem");
                Select(ef, 1);
                // Nothing is checked at this point, so hiding checked items removes nothing, and
                // the new empty row is added right after a.
                Click(ef, "ImgAddItem");
                Assert.Equal(new[] { "a", " ", " x", " a1", " a3", "b", " b1" }, Shown(ef));
                // Hiding a checked row above a1, and showing it again, leaves a2 hidden and no gap.
                Click(ef, "ImgShowChkbox");
                // Control 2 is the empty row added above, which is now checked and hidden.
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[2]).m_CheckBox.Checked = true);
                Click(ef, "ImgHideChkdItem");
                Assert.Equal(new[] { "a", " x", " a1", " a3", "b", " b1" }, Shown(ef));
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "a", " ", " x", " a1", " a3", "b", " b1" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                // A checked a2 inside a1, collapsed in the session, is not hidden or shown from its parked place.
                Toggle(ef, 4);
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[5]).m_CheckBox.Checked = true);
                Toggle(ef, 4);
                Click(ef, "ImgHideChkdItem");
                Assert.Equal(new[] { "a", " x", " a1", " a3", "b", " b1" }, Shown(ef));
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "a", " ", " x", " a1", " a3", "b", " b1" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
            });
        }

        /// <summary>
        /// Two sample outlines with their levels written as leading spaces, used by the reopen
        /// tests.
        /// </summary>
        static readonly string[] Pantry = { "Fruit", " Apple", "  Green", " Pear", "Veg", " Kale", "  Curly", " Leek", "Milk", " Skim", " Whole" },
            Garden = { "Seeds", "Tools", " Spade", " Rake", "Water", "Hose", " Tap", " Reel", "Soil" };

        /// <summary>Saves the rows with those of fold collapsed in that order, or all by Collapse All,
        /// and reopens it, the first row selected.</summary>
        static SDEditForm ReopenFolded(ProgramHarness run, int[] fold, params string[] rows)
        {
            SDEditForm ef = OpenNew(run);
            // A unique title, so the saved file never collides with one from another test using
            // the same notes folder.
            string name = "Folded" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Ui(ef, () => Field<TextBox>(ef, "OutlineTitleBox").Text = name);
            Build(ef, rows);
            // null means collapse everything through the menu; a non-null array toggles the listed
            // controls in that order.
            if (fold == null)
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR4);
            foreach (int row in fold ?? new int[0])
                Toggle(ef, row);
            // This menu path saves and closes the editor, and the outline is then reopened from
            // the list by its title.
            ClickMenuLater(ef, SDResources.SDEDITFRMSTR1, SDResources.SDEDITFRMSTR1);
            Assert.True(SpinUntil(() => !Ui(ef, () => ef.Visible)));
            ef = Reopen(name);
            Select(ef, 1);
            return ef;
        }

        [Fact]
        public void ExpandAllExpandsTheLastItemOfAReopenedOutline()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                // Fruit holds an expanded Apple, and Veg a collapsed Kale.
                SDEditForm ef = ReopenFolded(run, new[] { 6, 5, 1, 9 }, Pantry);
                // The reused editor's rows end above its toolbar, as the first showing's do.
                Assert.True(Ui(ef, () => ef.m_TreeView.Bottom <= Field<Control>(ef, "SDToolbar").Top));
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR5);
                Assert.Equal(Pantry, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                Leave(ef);
            }
        }

        [Fact]
        public void ExpandingItemsCollapsedWhenTheOutlineOpenedKeepsTheOrder()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                SDEditForm ef = ReopenFolded(run, new[] { 1, 5, 9 }, Pantry);
                // Expanding and then collapsing again must bring back exactly the three top rows.
                Toggle(ef, 1);
                Toggle(ef, 1);
                Assert.Equal(new[] { "Fruit", "Veg", "Milk" }, Shown(ef));
                Toggle(ef, 1);
                Assert.Equal(new[] { "Fruit", " Apple", "  Green", " Pear", "Veg", "Milk" }, Shown(ef));
                Toggle(ef, 1);
                // Controls 5 and 9 still address Veg and Milk while Fruit is collapsed, because
                // its hidden rows keep their controls.
                Toggle(ef, 5);
                Toggle(ef, 9);
                Assert.Equal(new[] { "Fruit", "Veg", " Kale", "  Curly", " Leek", "Milk", " Skim", " Whole" }, Shown(ef));
                Assert.Equal(Rows(ef), Items(ef));
                Leave(ef);
            }
        }

        [Fact]
        public void InsertNextToItemsCollapsedWhenTheOutlineOpened()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                SDEditForm ef = ReopenFolded(run, null, Garden);
                // With everything collapsed on reopening, the only controls are the five top rows,
                // so caret 5 is the end of "Tools" and Pots comes in as control 3.
                Press(ef, 2, 5, '\r');
                Type(ef, 3, "Pots");
                Select(ef, 5);
                Click(ef, "ImgAddItem");
                Type(ef, 6, "Lime");
                // Nothing is checked, so this switches the view mode without hiding any row.
                Click(ef, "ImgHideChkdItem");
                Select(ef, 2);
                Click(ef, "ImgAddItem");
                Type(ef, 3, "Bags");
                Assert.Equal(new[] { "Seeds", "Tools", "Bags", "Pots", "Water", "Hose", "Lime", "Soil" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                // Indenting Tools, which has no rows for its children, moves no row after it.
                Select(ef, 2);
                Click(ef, "ImgIndentRight");
                Assert.Equal(new[] { "Seeds", " Tools", "Bags", "Pots", "Water", "Hose", "Lime", "Soil" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                Leave(ef);
            }
        }

        [Fact]
        public void MoveAndDeleteNextToItemsCollapsedWhenTheOutlineOpened()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                SDEditForm ef = ReopenFolded(run, null, Garden);
                Select(ef, 2);
                // Tools moves below Water and takes its collapsed children with it.
                ClickMenu(ef, Options, Item, "Move Down");
                Assert.Equal(new[] { "Seeds", "Water", "Tools", "Hose", "Soil" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                Select(ef, 4);
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR21);
                // After Hose is deleted, control 3 is Tools; it is checked and then removed by the
                // question answered Yes.
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[3]).m_CheckBox.Checked = true);
                ClickMenuLater(ef, Options, SDResources.SDEDITFRMSTR7);
                Answer("Yes");
                // Control 3 is now Soil, moved up into Tools' place.
                Type(ef, 3, "s");
                Assert.Equal(new[] { "Seeds", "Water", "Soils" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                Leave(ef);
            }
        }

        [Fact]
        public void AddAndDeleteWhileCheckedItemsAreHiddenLeaveEveryRowInPlace()
        {
            Run(ef =>
            {
                Build(ef, "Fruit", " Apple", " Pear", "Tea", "Salt", "Rice");
                Func<int, CheckBox> check = i => Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[i]).m_CheckBox);
                // Control 5 is Salt.
                Ui(ef, () => check(5).Checked = true);
                Click(ef, "ImgHideChkdItem");
                Select(ef, 1);
                // The row added after Fruit becomes its first child, Fig.
                Click(ef, "ImgAddItem");
                Type(ef, 2, "Fig");
                Select(ef, 5);
                // Control 5 is now Tea, so Jam goes in after it while Salt stays hidden.
                Click(ef, "ImgAddItem");
                Type(ef, 6, "Jam");
                Assert.Equal(new[] { "Fruit", " Fig", " Apple", " Pear", "Tea", "Jam", "Rice" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                // Salt, hidden under the added Jam, shows again under it; so does a last row hidden when a row above it goes.
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "Fruit", " Fig", " Apple", " Pear", "Tea", "Jam", "Salt", "Rice" }, Shown(ef));
                // Control 7 is Salt and control 8 is Rice.
                Ui(ef, () => { check(7).Checked = false; check(8).Checked = true; });
                Click(ef, "ImgHideChkdItem");
                Select(ef, 6);
                ClickMenu(ef, Options, Item, SDResources.SDEDITFRMSTR21);
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "Fruit", " Fig", " Apple", " Pear", "Tea", "Salt", "Rice" }, Shown(ef));
                Assert.Equal(Items(ef), Rows(ef));
                // Delete Checked takes Fig, then Tea, which the first deletion restacked over Pear.
                Ui(ef, () => { check(2).Checked = true; check(5).Checked = true; });
                Click(ef, "ImgHideChkdItem");
                ClickMenuLater(ef, Options, SDResources.SDEDITFRMSTR7);
                Answer("Yes");
                // Four items are left: Fig and Tea are gone, and Rice, still checked from earlier,
                // is not among them.
                Assert.True(SpinUntil(() => Items(ef).Length == 4));
                Assert.Equal(new[] { "Fruit", " Apple", " Pear", "Salt" }, Shown(ef));
            });
        }

        [Fact]
        public void CollapseAndExpandWhileCheckedItemsAreHidden()
        {
            Run(ef =>
            {
                Build(ef, "Ant", " Ax", " Ay", "Bee", " By", "Cow");
                Toggle(ef, 4);
                // Controls 2 and 4 are Ax and the collapsed Bee.
                Ui(ef, () => { ((SDUCItem)ef.m_TreeView.Controls[2]).m_CheckBox.Checked = true; ((SDUCItem)ef.m_TreeView.Controls[4]).m_CheckBox.Checked = true; });
                Click(ef, "ImgHideChkdItem");
                // Expand All leaves the collapsed Bee, hidden as checked, and its By hidden.
                ClickMenu(ef, Options, SDResources.SDEDITFRMSTR5);
                Assert.Equal(new[] { "Ant", " Ay", "Cow" }, Shown(ef));
                Toggle(ef, 1);
                Assert.Equal(new[] { "Ant", "Cow" }, Shown(ef));
                // Expanding Ant again shows Ay only; Ax stays hidden because it is checked.
                Toggle(ef, 1);
                Assert.Equal(new[] { "Ant", " Ay", "Cow" }, Shown(ef));
                Click(ef, "ImgShowChkbox");
                Assert.Equal(new[] { "Ant", " Ax", " Ay", "Bee", " By", "Cow" }, Shown(ef));
                Assert.Equal(Items(ef), Rows(ef));
            });
        }

        [Fact]
        public void BackspaceAtTheStartOfARowJoinsItOntoTheRowBefore()
        {
            Run(ef =>
            {
                Build(ef, "One", " Two", " Three", "Four");
                Press(ef, 3, 0, '\b');
                Assert.Equal(new[] { "One", " TwoThree", "Four" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));
                // The focus moves to control 2 with the caret at 3, the length of "Two", right at
                // the join; -1 means some other row was selected.
                Assert.Equal(3, Ui(ef, () => ef.m_TreeView.SelectedIndex == 2 ? Box(ef, 2).SelectionStart : -1));
            });
        }

        [Fact]
        public void ViewModesAndFont()
        {
            Run(ef =>
            {
                Build(ef, "a", "b", "c");
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[2]).m_CheckBox.Checked = true);
                Func<int, bool> boxShown = i => Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[i]).m_CheckBox.Visible);
                Click(ef, "ImgShowBullet");
                // ImgShowBullet hides the check boxes, and ImgShowChkbox shows them again.
                Assert.False(boxShown(1));
                Click(ef, "ImgShowChkbox");
                Assert.True(boxShown(1));
                Click(ef, "ImgHideChkdItem");
                Assert.Equal(new[] { "a", "c" }, Items(ef));
                Assert.Equal(Items(ef), Rows(ef));

                ClickMenuLater(ef, Options, Settings, SDResources.SDFONTSTR1);
                SDFontDialogForm font = WaitFor<SDFontDialogForm>();
                ComboBox size = Field<ComboBox>(font, "CmbFontSize");
                // The size item is matched by its text "12", and the dialog's first menu item
                // takes it.
                Ui(font, () => { size.SelectedItem = size.Items.Cast<object>().First(o => o.ToString() == "12"); font.Menu.MenuItems[0].PerformClick(); });
                Assert.True(SpinUntil(() => Ui(ef, () => Box(ef, 1).Font.Size) == 12f));
            });
        }

        [Fact]
        public void SaveAsTemplateSaveAndReopenKeepTheOutline()
        {
            using (ProgramHarness run = new ProgramHarness())
            {
                SDEditForm ef = OpenNew(run);
                // The notes folder is shared by the runs of this process: a title of its own.
                string name = "Packing" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Ui(ef, () => Field<TextBox>(ef, "OutlineTitleBox").Text = name);
                Build(ef, "a", "b", "c");
                Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[2]).m_CheckBox.Checked = true);
                Click(ef, "ImgHideChkdItem");
                // This menu path saves a template and shows a message; answering OK lets the .tmt
                // file be written.
                ClickMenuLater(ef, SDResources.SDEDITFRMSTR1, SDResources.SDEDITFRMSTR2);
                Answer("OK");
                Assert.True(SpinUntil(() => System.IO.File.Exists(run.NotesDir + name + ".tmt")));
                ClickMenuLater(ef, SDResources.SDEDITFRMSTR1, SDResources.SDEDITFRMSTR1);
                Assert.True(SpinUntil(() => !Ui(ef, () => ef.Visible)));
                // The second menu path saves the outline as .tmo and closes the editor.
                Assert.True(System.IO.File.Exists(run.NotesDir + name + ".tmo"));

                ef = Reopen(name);
                Assert.Equal(name, Ui(ef, () => Field<TextBox>(ef, "OutlineTitleBox").Text));
                // b was checked and hidden when the outline was saved, and it is still hidden
                // after reopening.
                Assert.Equal(new[] { "a", "c" }, Items(ef));
                Assert.Equal(Items(ef), Shown(ef));

                // A rename whose move fails, here onto a folder of the new name, says so.
                System.IO.Directory.CreateDirectory(run.NotesDir + name + "X.tmo");
                Ui(ef, () => Field<TextBox>(ef, "OutlineTitleBox").Text = name + "X");
                ClickMenuLater(ef, SDResources.SDEDITFRMSTR1, SDResources.SDEDITFRMSTR1);
                // Answer() with no button returns the message text.
                Assert.Equal("Could not save Outline.", Answer());
            }
        }

        [Fact]
        public void UndoCutCopyPasteAndSelectAll()
        {
            Run(ef =>
            {
                // The capital put in for a first letter is what Undo takes out; Escape is no typing.
                Press(ef, 1, 0, 'q');
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                Assert.Equal("", Ui(ef, () => Box(ef, 1).Text));
                Type(ef, 1, "abc");
                // The key press is raised and the text is then put in by Type, as a keyboard gives
                // both; Escape is raised afterwards as a press.
                Press(ef, 1, 3, 'x');
                Type(ef, 1, "x");
                Press(ef, 1, 4, '\u001b');
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                // Undoing the typing takes the x back out, leaving "abc".
                Assert.Equal("abc", Ui(ef, () => Box(ef, 1).Text));

                Ui(ef, () => Box(ef, 1).Select(0, 2));
                // With "ab" selected, this item and then the next one at caret 3 give "abcab".
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR16);
                Ui(ef, () => Box(ef, 1).Select(3, 0));
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR17);
                Assert.Equal("abcab", Ui(ef, () => Box(ef, 1).Text));
                Ui(ef, () => Box(ef, 1).Select(1, 2));
                // Selecting "bc" from "abcab" and using this item leaves "aab".
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR15);
                Assert.Equal("aab", Ui(ef, () => Box(ef, 1).Text));
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR18);
                // A selection length of 3 covers all of "aab".
                Assert.Equal(3, Ui(ef, () => Box(ef, 1).SelectionLength));
                Assert.Equal(new[] { "aab" }, Items(ef));
            });
        }

        [Fact]
        public void UndoChangesOnlyTheRowItWasRecordedIn()
        {
            Run(ef =>
            {
                Build(ef, "Alpha", "Be");
                Select(ef, 1);
                Ui(ef, () => Box(ef, 1).Select(0, 2));
                // Row 1 loses "Al"; the menu click that follows, with the focus in row 2, has to
                // restore row 1.
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR15);
                Select(ef, 2);
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                // Caret 5 is the end of "Alpha" once the cut is undone, so "x" goes on the end;
                // undoing from row 2 again takes it back out.
                Press(ef, 1, 5, 'x');
                Type(ef, 1, "x");
                Select(ef, 2);
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                Assert.Equal(new[] { "Alpha", "Be" }, Items(ef));
                // After a copy in another row a cut is still undone in its own row; so is a paste.
                Select(ef, 1);
                Ui(ef, () => Box(ef, 1).Select(0, 2));
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR15);
                Select(ef, 2);
                Ui(ef, () => Box(ef, 2).Select(0, 1));
                // Copying "B" in row 2 comes between the cut in row 1 and its undo.
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR16);
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                Assert.Equal(new[] { "Alpha", "Be" }, Items(ef));
                Ui(ef, () => Box(ef, 2).Select(2, 0));
                // "B" is pasted at the end of "Be"; the undo that follows, with the focus in row
                // 1, must remove it from row 2.
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR17);
                Select(ef, 1);
                ClickMenu(ef, Options, Edit, SDResources.SDEDITFRMSTR14);
                Assert.Equal(new[] { "Alpha", "Be" }, Items(ef));
            });
        }

        [Fact]
        public void ArrowKeysMoveBetweenAndInsideItems()
        {
            Run(ef =>
            {
                Build(ef, "one", "a text long enough to wrap over two or three lines of the row", "three");
                // Reports the selected row and its caret's line as "row:line"; for example, "2:1"
                // is the second line of row 2.
                Func<string> at = () => Ui(ef, () => ef.m_TreeView.SelectedIndex + ":" + Box(ef, ef.m_TreeView.SelectedIndex).CaretLine);
                Ui(ef, () => { Box(ef, 1).Focus(); Box(ef, 1).Select(0, 0); });
                Key(ef, Keys.Down);
                Assert.Equal("2:0", at());
                // Row 2 wraps, so Down first reaches its second line before leaving the row.
                Key(ef, Keys.Down);
                Assert.Equal("2:1", at());
                Key(ef, Keys.Up);
                Assert.Equal("2:0", at());
                Key(ef, Keys.Up);
                Assert.Equal("1:0", at());
                Key(ef, Keys.Right);
                // Right and Left move the caret inside the row by one character.
                Assert.Equal(1, Ui(ef, () => Box(ef, 1).SelectionStart));
                Key(ef, Keys.Left);
                Assert.Equal(0, Ui(ef, () => Box(ef, 1).SelectionStart));
            });
        }

        [Fact]
        public void CategoryMenuAndOptionsNumberEveryItem()
        {
            Run(ef =>
            {
                Build(ef, "a", " a1", " a2", "b");
                ClickMenu(ef, Options, "Category", "Business");
                Assert.Equal("Business", Ui(ef, () => ef.m_TreeView.OutlineMgr.getCategoryName()));

                ClickMenu(ef, Options, Settings, Options);
                SDOutlineOptionForm options = WaitFor<SDOutlineOptionForm>();
                // The editor counts as inactive while the options form is open, and as active
                // again after Done or Cancel.
                Assert.False(Ui(ef, () => ef.b_EditformActive));
                ComboBox[] combos = Ui(options, () => options.Controls.OfType<ComboBox>().ToArray());
                Assert.Equal("Business", Ui(options, () => combos[0].Text));
                // The category list ends with the entry IDS_OPTIONS_CMBEDITCATEGORY.
                Assert.Equal(SDResources.IDS_OPTIONS_CMBEDITCATEGORY, Ui(options, () => combos[0].Items[combos[0].Items.Count - 1]));
                Ui(options, () =>
            {
                    combos[0].SelectedItem = "Personal";
                    // The form's first check box sets the outline's private flag, which GetPrivate
                    // reads afterwards.
                    options.Controls.OfType<CheckBox>().First().Checked = true;
                    combos[1].SelectedIndex = (int)NumberingSelectionType.numberSelectionLegal;
                    combos[2].SelectedItem = "-";
            });
            ClickMenu(options, SDResources.IDS_APPEARENCE_DONE_MENU_ITEM);
            // With this scheme and divider, a, a1, a2 and b number as 1, 1-1, 1-2 and 2.
            Assert.Equal(new[] { "1", "1-1", "1-2", "2" }, Ui(ef, () => ef.m_TreeView.Controls.OfType<SDUCItem>().Select(r => r.NumberingText).ToArray()));
            SDOutlineMan om = ef.m_TreeView.OutlineMgr;
            Assert.Equal("Personal", Ui(ef, () => om.getCategoryName()));
            Assert.True(Ui(ef, () => om.GetPrivate()));
            Assert.Equal('-', Ui(ef, () => (char)om.getNumberingDivider()));
            Assert.True(Ui(ef, () => ef.b_EditformActive));

            // Reopened, the form shows the scheme; Cancel changes nothing.
            ClickMenu(ef, Options, Settings, Options);
            // The second form is told apart from the first, which might still be found.
            options = WaitFor<SDOutlineOptionForm>(f => f != options);
            combos = Ui(options, () => options.Controls.OfType<ComboBox>().ToArray());
            Assert.Equal((int)NumberingSelectionType.numberSelectionLegal, Ui(options, () => combos[1].SelectedIndex));
            Assert.Equal("-", Ui(options, () => combos[2].Text));
            ClickMenu(options, SDResources.IDS_MENU_CANCEL);
            Assert.True(Ui(ef, () => ef.b_EditformActive));
            Assert.Equal("1-2", Ui(ef, () => ((SDUCItem)ef.m_TreeView.Controls[3]).NumberingText));
            // A row that got its child while numbered takes that child along when it is indented.
            Press(ef, 4, 1, '\r');
            Type(ef, 5, "c");
            Click(ef, "ImgIndentRight");
            Select(ef, 4);
            // Indenting b carries c from level 1 to level 2.
            Click(ef, "ImgIndentRight");
            Assert.Equal(new[] { "a", " a1", " a2", " b", "  c" }, Items(ef));
            Assert.Equal(Items(ef), Rows(ef));
            });
        }

        [Fact]
        public void RowsShowTheAppearanceColours()
        {
            // The colours go into the configuration file before the program starts, stored as ARGB
            // numbers in text.
            CyvoFen.SDConfiguration config = new CyvoFen.SDConfiguration(ConfigPath);
            config.Appearances["ShowBackGroundColor"].Value = "True";
            config.Appearances["BackGroundColor"].Value = Color.Beige.ToArgb().ToString();
            config.Appearances["ShowAlternateColor"].Value = "True";
            config.Appearances["AlternateColor"].Value = Color.LightBlue.ToArgb().ToString();
            config.Appearances["ShowAlternateTextColor"].Value = "True";
            config.Appearances["AlternateTextColor"].Value = Color.Navy.ToArgb().ToString();
            config.StoreConfigurationData(ConfigPath);
            Run(ef =>
            {
                    Build(ef, "a", "b", "c");
                    Func<int, string> colours = i => Ui(ef, () => { SDUCItem r = (SDUCItem)ef.m_TreeView.Controls[i]; return r.BackColor.ToArgb() + "/" + r.m_NodeText.ForeColor.ToArgb(); });
                    string alternate = Color.LightBlue.ToArgb() + "/" + Color.Navy.ToArgb(), plain = Color.Beige.ToArgb() + "/" + Color.Black.ToArgb();
                    // Rows 1 and 3 take the alternate colours, while row 2 has the plain
                    // background and black text.
                    Assert.Equal(new[] { alternate, plain, alternate }, new[] { colours(1), colours(2), colours(3) });
                    Assert.Equal(Color.Beige.ToArgb(), Ui(ef, () => ef.m_TreeView.BackColor.ToArgb()));
            }, false);
            // The configuration file written for this test is removed after the run.
            System.IO.File.Delete(ConfigPath);
        }

        [Fact]
        public void NumberingLevelTypesAndPresets()
        {
            SDLineNrScheme scheme = new SDLineNrScheme(NumberingSelectionType.numberSelectionNone);
            // Each byte sets one level's numbering type, levels 0 to 9.
            scheme.setScheme(new byte[] { 0, 1, 2, 3, 4, 5, 6, 9, 4, 4 });
            // Numbers are zero-based and listed innermost first, and the count says how many of
            // them a level prints. For level 1, 27, 1 and 0 become "1.2.28".
            int[] nrs = { 27, 1, 0 };
            Assert.Equal(new[] { "", "1.2.28", "ab.", "AB.", "28.", "xxviii.", "XXVIII.", "" },
                Enumerable.Range(0, 8).Select(level => scheme.getLineNr(level, nrs, level == 1 ? 3 : 1)).ToArray());
            Assert.Equal(0, scheme.getLevelSelection(7));
            // A level whose byte was set to 9 reads back as 0, and so does level 10, which lies
            // past the ten levels.
            Assert.Equal(0, scheme.getLevelSelection(10));
            scheme.setDivider(')');
            // The divider replaces the dot both between the numbers and at the end.
            Assert.Equal("1)2)28", scheme.getLineNr(1, nrs, 3));
            // 1993 is zero-based, so it prints as 1994 in Roman numerals.
            Assert.Equal("MCMXCIV)", scheme.getLineNr(6, new[] { 1993 }, 1));
            Assert.Equal("z)", scheme.getLineNr(2, new[] { 25 }, 1));

            // Each preset fills ten bytes, and joining them as digits gives one digit per level.
            Func<NumberingSelectionType, string> preset = t => { byte[] b = new byte[10]; scheme.loadScheme(t, b); return string.Concat(b); };
            Assert.Equal("0000000000", preset(NumberingSelectionType.numberSelectionNone));
            Assert.Equal("4444444444", preset(NumberingSelectionType.numberSelectionNumeric));
            Assert.Equal("3232323232", preset(NumberingSelectionType.numberSelectionAlpha));
            Assert.Equal("1111111111", preset(NumberingSelectionType.numberSelectionLegal));
            Assert.Equal("6565656565", preset(NumberingSelectionType.numberSelectionRoman));
            Assert.Equal("6342563425", preset(NumberingSelectionType.numberSelectionMixed));
            Assert.Equal("0123456044", preset(NumberingSelectionType.numberSelectionCustom));
        }
    }
}
