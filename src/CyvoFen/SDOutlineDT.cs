/*
 * Keeps one row per outline file found in the working directory, keyed by its name, for listing
 * and sorting. The constructor builds five text columns and two computed DateTime columns.
 * LoadOutlineData and LoadTemplateData refill the table from the directory, while AddRecord,
 * UpdateRecord and DeleteRecord keep it in step with single records matched by name. SortTable
 * copies the rows into the public Sorted table in the chosen order, so Sorted shows the rows only
 * as they were at its last call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace CyvoFen
{
    /// <summary>
    /// This class holds the information of the outline files found in the working directory.
    /// </summary>
    public class SDOutlineDT : DataTable
    {
        /// <summary>
        /// The load and record methods write by index, so the columns must stay in the order the
        /// constructor adds them: Name, Category, CreDate, ModDate and Private, at indexes 0 to 4.
        /// </summary>
        DataColumn m_NameDataColumn;
        DataColumn m_CategoyDataColumn;
        DataColumn m_CreDateDataColumn;
        DataColumn m_ModDateDataColumn;
        DataColumn m_PrivateDataColumn;
        public DataTable Sorted;
        /// <summary>
        /// Private flag of the file that GetCategoryInfo opened last; LoadOutlineData reads it just
        /// after calling that method for the same row.
        /// </summary>
        bool m_bPrivate;

        private DataColumn[] m_PrimaryKey = new DataColumn[1];

        public SDOutlineDT(SDDataSet ObjSDDataSet)
        {

            m_NameDataColumn = new DataColumn();
            m_NameDataColumn.DataType = System.Type.GetType("System.String");
            m_NameDataColumn.ColumnName = "Name";
            this.Columns.Add(m_NameDataColumn);

            m_CategoyDataColumn = new DataColumn();
            m_CategoyDataColumn.DataType = System.Type.GetType("System.String");
            m_CategoyDataColumn.ColumnName = "Category";
            this.Columns.Add(m_CategoyDataColumn);


            m_CreDateDataColumn = new DataColumn();
            // Dates and Private are stored as strings, so sorting on them compares text, not
            // dates: SortTable orders the dates by CreTime and ModTime, their DateTime values.
            m_CreDateDataColumn.DataType = System.Type.GetType("System.String");
            m_CreDateDataColumn.ColumnName = "CreDate";
            this.Columns.Add(m_CreDateDataColumn);

            m_ModDateDataColumn = new DataColumn();
            m_ModDateDataColumn.DataType = System.Type.GetType("System.String");
            m_ModDateDataColumn.ColumnName = "ModDate";
            this.Columns.Add(m_ModDateDataColumn);

            m_PrivateDataColumn = new DataColumn();
            m_PrivateDataColumn.DataType = System.Type.GetType("System.String");
            m_PrivateDataColumn.ColumnName = "Private";
            this.Columns.Add(m_PrivateDataColumn);
            // These expression columns are computed by the table from the stored text and are
            // never written directly, so the text in CreDate and ModDate must be a form Convert
            // can read back as a DateTime.
            this.Columns.Add("CreTime", typeof(DateTime), "Convert(CreDate, 'System.DateTime')");
            this.Columns.Add("ModTime", typeof(DateTime), "Convert(ModDate, 'System.DateTime')");
            // Name as primary key is what lets Rows.Contains and Rows.Find take a name, and it
            // makes the table refuse a second row with the same name.
            m_PrimaryKey[0] = m_NameDataColumn;
            this.PrimaryKey = m_PrimaryKey;

        }


        /// <summary>
        /// Load the .tmo files from SDResource.WORKING_DIR to the data table.
        /// </summary>
        /// 
        public void LoadOutlineData()
        {
            FileInfo[] FileList;
            DirectoryInfo di = new DirectoryInfo(SELVORIO.SDResources.IDS_WORKING_DIR);

            String FilePattern = "*.tmo";
            // Clearing first makes each load replace whatever the table held, including rows from
            // LoadTemplateData, instead of appending to it.
            this.Rows.Clear();

            
            FileList = di.GetFiles(FilePattern);
           
            
            String sOutlineName;
            string[] dateArrrivedCre;
            string[] dateArrrivedMod;
            for (int i = 0; i < FileList.GetLength(0); i++)
            {
                // Drops the last four characters, the extension: "Plan.tmo" becomes "Plan".
                sOutlineName = FileList[i].Name.Substring(0, FileList[i].Name.Length - 4);

                DateTime dtCre ;
                dtCre  = FileList[i].CreationTime;
                // Takes the fourth string in the current culture's list of standard formats for
                // this time; both dates use the same index, so they share one format.
                dateArrrivedCre  = dtCre.GetDateTimeFormats();

                DateTime dtMod ;
                dtMod = FileList[i].LastWriteTime;
                dateArrrivedMod = dtMod.GetDateTimeFormats();
                
                string sFilePath = SELVORIO.SDResources.IDS_WORKING_DIR + FileList[i].Name;

                DataRow dr;
                dr = this.NewRow();
                dr[0] = sOutlineName;
                // Category must be read before column 4 is set, because GetCategoryInfo is what
                // sets m_bPrivate for this file.
                dr[1] = GetCategoryInfo(sFilePath);
                dr[2] =  dateArrrivedCre[3];
                dr[3] = dateArrrivedMod[3];
                dr[4] = m_bPrivate.ToString();
                Rows.Add(dr);
            }

        }
        /// <summary>
        /// Opens the outline, reads its shared header before asking for the category name and
        /// private flag, then closes it. Besides returning the category, it leaves the private flag
        /// in m_bPrivate for the caller.
        /// </summary>
        private string GetCategoryInfo(string sPath)
        {
            SDOutlineDB oNewDataFile=new SDOutlineDB();
            oNewDataFile.Open(sPath, 32); //Open file

            oNewDataFile.ReadSharedHeader();

            String sCategory="";

            oNewDataFile.GetCategoryName(out sCategory);

            m_bPrivate= oNewDataFile.GetPrivate();

            oNewDataFile.Close();                   //Close new File
            oNewDataFile.DeleteOutlineDB();
            oNewDataFile = null;
            return sCategory;
        }
        /// <summary>
        /// Load the .tmt files from SDResource.WORKING_DIR to the data table.
        /// </summary>
        public void LoadTemplateData()
        {
            FileInfo[] FileList;
            DirectoryInfo di = new DirectoryInfo(SELVORIO.SDResources.IDS_WORKING_DIR);

            String FilePattern = "*.tmt";
            this.Rows.Clear();
            FileList = di.GetFiles(FilePattern);
            
            String sOutlineName;
            for (int i = 0; i < FileList.GetLength(0); i++)
            {
                // Same four-character cut as for outlines; template rows get only a name, and the
                // other columns stay empty.
                sOutlineName = FileList[i].Name.Substring(0, FileList[i].Name.Length - 4);
                DataRow dr;
                dr = this.NewRow();
                dr[0] = sOutlineName;
                Rows.Add(dr);
            }
        }
        
        /// <summary>
        /// Add new data to a table. 
        /// </summary>
        /// <param name="sdRecord">Record to be inserted</param>
        public void AddRecord(SDRecord sdRecord)
        {
            SDRecord record = sdRecord;
            // A name that is already present is skipped silently, so adding never replaces a row's
            // data; UpdateRecord does that.
            if (!this.Rows.Contains(record.Name))
            {
                DataRow dr;
                dr = this.NewRow();
                dr[0] = record.Name;
                dr[1] = record.Category;
                dr[2] = record.CreationDate;
                dr[3] = record.ModificationDate;
                dr[4] = record.IsPrivate.ToString();
                this.Rows.Add(dr);

            }
        }

        /// <summary>
        /// Update the information of a file.
        /// </summary>
        /// <param name="sdRecord">New information to be updated</param>
        public void UpdateRecord(SDRecord sdRecord)
        {
            SDRecord record =  sdRecord;
            DataRow dr;
            // Find returns null when no row has this name, so updating an unknown name does
            // nothing.
            dr = this.Rows.Find(record.Name);
            if (dr != null)
            {
                dr[0] = record.Name;
                dr[1] = record.Category;
                dr[2] = record.CreationDate;
                dr[3] = record.ModificationDate;
                dr[4] = record.IsPrivate.ToString();
                
            }
        }
        /// <summary>
        /// Delete information of a file.
        /// </summary>
        /// <param name="Name">Name of the file to be deleted</param>
        public void DeleteRecord(String Name)
        {
            // Names that are not in the table are skipped.
            if (this.Rows.Contains(Name))
            {
                this.Rows.Remove(this.Rows.Find(Name));
            }
        }
        /// <summary>
        /// Sorting the table.
        /// </summary>
        /// <param name="sSortType">sorting arrangement</param>
        public void SortTable(String sSortType)
        {
            // The argument must equal one of the four labels below. Any other value leaves Sort
            // empty, and Sorted gets the rows in their current order. Date choices sort on the
            // computed DateTime columns.
            DataView ObjDataView= new DataView(this);
            if (sSortType.CompareTo("Alphabetically") == 0)
            {
                ObjDataView.Sort = "Name ASC";
            }
            if (sSortType.CompareTo("Category") == 0)
            {
                ObjDataView.Sort = "Category ASC";
            }
            if (sSortType.CompareTo("Creation Date") == 0)
            {
                ObjDataView.Sort = "CreTime ASC";
            }
            if (sSortType.CompareTo("Modification Date") == 0)
            {
                ObjDataView.Sort = "ModTime ASC";
            }
           
            // ToTable copies the rows into a new table, so later edits to this table do not show
            // in Sorted until SortTable runs again.
            Sorted = ObjDataView.ToTable();
        }   
    }

}
