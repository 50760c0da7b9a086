using System;
using System.Data;
using CyvoFen;
using SELVORIO;

namespace SDController
{
    public partial class SDOutlineListService
    {
        /// <summary>
        /// A renamed category is renamed in every outline filed under it, as the rename dialog
        /// tells the user; the editor can only open an outline whose category is in the list.
        /// </summary>
        public void RenameCategory(String oldName, String newName)
        {
            foreach (DataRow R in m_Controller.GetDataSet().GetSDOutlineDT().Sorted.Rows)
            {
                if (R["Category"].ToString().CompareTo(oldName) == 0)
                {
                    SDOutlineDB outlineDB = new SDOutlineDB();
                    outlineDB.Open(SDResources.IDS_WORKING_DIR + R["Name"].ToString() + ".tmo", 2);
                    outlineDB.ReadSharedHeader();
                    outlineDB.SetCategoryName(newName);
                    outlineDB.WriteSharedHeader();
                    outlineDB.Close();
                    outlineDB.DeleteOutlineDB();
                }
            }
            m_Controller.GetDataSet().GetSDOutlineDT().LoadOutlineData();
        }
    }
}
