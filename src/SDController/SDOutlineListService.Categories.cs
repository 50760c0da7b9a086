using System;
using System.Data;
using CyvoFen;
using SELVORIO;

namespace SDController
{
    public partial class SDOutlineListService
    {
        /// <summary>
        /// Every outline filed under catName is moved to newName by
        /// rewriting its shared header. A renamed category takes its outlines along, and a deleted
        /// one leaves them Unfiled: the editor can only open an outline whose category is listed.
        /// </summary>
        public void RenameCategory(String catName, String newName)
        {
            SDOutlineDT m_Outline = m_Controller.GetDataSet().GetSDOutlineDT();
            foreach (DataRow R in m_Outline.Rows)
            {
                if (R["Category"].ToString().CompareTo(catName) == 0)
                {
                    string outlineName = SDResources.IDS_WORKING_DIR + R["Name"].ToString() + ".tmo";
                    SDOutlineDB m_OutlineDB = new SDOutlineDB();
                    m_OutlineDB.Open(outlineName, SDOUTLINEDB_MODE.SDOUTLINEDB_MODIFY);

                    // The header is read first, so the header written back is the file's own with
                    // only the category replaced.
                    m_OutlineDB.ReadSharedHeader();                  
                    m_OutlineDB.SetCategoryName(newName);
                    m_OutlineDB.WriteSharedHeader();
                    m_OutlineDB.Close();
                    m_OutlineDB.DeleteOutlineDB();
                    m_OutlineDB = null;
                }
            }
            // The open outline follows too, so that saving it does not write the old name back.
            SDOutlineMan openOutline = m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan();
            if (openOutline != null && openOutline.getCategoryName() == catName)
                openOutline.SetCategoryName(newName);
            // The table is reloaded only after the loop, so the rows being iterated do not change
            // underneath it.
            m_Controller.GetDataSet().GetSDOutlineDT().LoadOutlineData();
        }
    }
}
