using System.Drawing;
using System.Windows.Forms;

namespace TelvaRo
{
    public partial class SDEditForm
    {
        /// <summary>
        /// The tree view built by Init takes the colours the list service handed to ShowEditForm,
        /// and its rows are coloured again whenever they are laid out.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            SDUCTreeView treeView = e.Control as SDUCTreeView;
            if (treeView != null)
            {
                treeView.BackClr = BgdColor;
                treeView.AltClr = AltColor;
                treeView.AltTxtClr = AltTextColor;
                treeView.BackColor = BgdColor;
                treeView.Layout += new LayoutEventHandler(TreeView_Layout);
            }
        }

        /// <summary>
        /// Edit Categories, reached from the options form, may have renamed, added or deleted
        /// categories: when that form closes, the Category submenu is filled again.
        /// </summary>
        public void OptionsForm_Closed(object sender, System.EventArgs e)
        {
            InitializeCategoryMenu();
            // A new outline is ticked "Unfiled" there; Done may have given it a listed category.
            int x = GetCategoryListEvent().IndexOf(OutlineMan.getCategoryName());
            if (x != -1)
            {
                UncheckCategoryMenuItems();
                CategoryMenuItem.MenuItems[x].Checked = true;
            }
        }

        /// <summary>
        /// As in the list, the 1st, 3rd, 5th... shown row gets the alternate row and text colours,
        /// the others the background colour and black text.
        /// </summary>
        private void TreeView_Layout(object sender, LayoutEventArgs e)
        {
            SDUCTreeView treeView = (SDUCTreeView)sender;
            int shown = 0;
            for (int i = 1; i < treeView.Controls.Count; i++)
            {
                SDUCItem row = treeView.Controls[i] as SDUCItem;
                if (row == null || (treeView.Visible && !row.Visible))
                    continue;
                row.SetColors(shown % 2 == 0 ? treeView.AltClr : treeView.BackClr);
                row.SetTextColor(shown % 2 == 0 ? treeView.AltTxtClr : Color.Black);
                shown++;
            }
        }
    }
}
