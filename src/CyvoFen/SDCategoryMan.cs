/*
 * Loads, rebuilds and saves a category list kept in a file through an SDCategoryDB object, and
 * keeps the category names read from that file in memory. LoadCategoryFile drives the flow: a
 * missing or unreadable file is rebuilt by RecreateCatDb, which writes an empty database, adds
 * three default categories and saves them, and the file is then read again. OpenCategoryDatabase
 * either creates a new file or reads the rows and collects the names, and SaveCategoryFile writes
 * the current rows back. Each step opens and closes the file itself, so the methods share only the
 * m_pCategoryDB object and the name list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace CyvoFen
{
    public class SDCategoryMan
    {
       
        /// <summary>
        /// Null until LoadCategoryFile or RecreateCatDb creates it, and the other methods use it
        /// directly, so one of those two must run first.
        /// </summary>
        public SDCategoryDB m_pCategoryDB;

        /// <summary>
        /// Names from the last read-mode OpenCategoryDatabase, with empty names left out. Each such
        /// read replaces the list rather than adding to it.
        /// </summary>
        private List<string> m_CategoryList;
                
        public SDCategoryMan()
        {
            m_pCategoryDB = null;
        }
              
        public bool LoadCategoryFile(string lpszPathName)
        {
            try
            {
                // A fresh database object is made on each load, so rows from an earlier load are
                // not carried over.
                this.m_pCategoryDB = new SDCategoryDB();
                if (!File.Exists(lpszPathName))
                {
                    this.m_pCategoryDB.DeleteCategoryDB();
                    this.m_pCategoryDB = null;
                    if (!RecreateCatDb(lpszPathName))
                    {
                        MessageBox.Show("SplashNotes could not load Category List.Try Reinstalling the application.", "Category Alert");
                    }
                }
                // Runs both for a file that already existed and for one just rebuilt above, and
                // fills m_CategoryList from it.
                if (!this.OpenCategoryDatabase(lpszPathName, false))
                {
                    MessageBox.Show("The Category List may be corrupted.New Category List will be created.", "Category Alert");
                    this.m_pCategoryDB.DeleteCategoryDB();
                    this.m_pCategoryDB = null;
                    if (!RecreateCatDb(lpszPathName))
                    {
                        MessageBox.Show("SplashNotes could not load Category List. Try Reinstalling the application.", "Category Alert");
                    }
                    // As after the rebuild of a missing file: the list is read from the rebuilt
                    // file, which only then holds the defaults.
                    this.OpenCategoryDatabase(lpszPathName, false);
                }

                // True here means only that no exception escaped. A failed rebuild is reported by
                // message box, not by the return value.
                return true; 
            }
            catch(Exception)
            {               
                return false;
            }
        }


        private bool RecreateCatDb(string lpszPathName)
        {
            try
            {
                this.m_pCategoryDB = new SDCategoryDB();
                // Create mode writes and closes an empty database, so the read-mode open below
                // starts from that new file.
                if (!this.OpenCategoryDatabase(lpszPathName, true))
                {
                    return false;
                }

                // If this read fails, the defaults are not added, yet true is still returned.
                if (this.OpenCategoryDatabase(lpszPathName, false))
                {
                    m_pCategoryDB.AddNewCategory("Business", new IntPtr());
                    m_pCategoryDB.AddNewCategory("Personal", new IntPtr());
                    m_pCategoryDB.AddNewCategory("Unfiled", new IntPtr());
                    // The defaults reach the file only through this save. The name list built by
                    // the read above was filled before they were added, so it does not hold them.
                    this.SaveCategoryFile(lpszPathName);
                }
                return true;

            }
            catch(Exception)
            {               
                return false;
            }
        }
        

        public bool OpenCategoryDatabase(string lpszPathName, bool CreateNew)
        {
            int Size , i;
            string Tname;
            try
            {
            if (CreateNew)
			{
				// The create path writes headers and rows, closes, then reopens and reads the rows
				// back. It leaves m_CategoryList untouched.
				if(!this.m_pCategoryDB.OpenCategoryFile(lpszPathName,2))
                    return false;
				this.m_pCategoryDB.InitNewDatabase();
				this.m_pCategoryDB.WriteAllCategoryHeaders();
				this.m_pCategoryDB.WriteRows();
				this.m_pCategoryDB.Close();
				this.m_pCategoryDB.OpenCategoryFile(lpszPathName,3);
				this.m_pCategoryDB.ReadRows();
				this.m_pCategoryDB.Close();
			}
			else
			{
				if(!this.m_pCategoryDB.OpenCategoryFile(lpszPathName,1))
					return false;
                
				this.m_pCategoryDB.ReadRows();
				this.m_pCategoryDB.Close();
				// Size counts every row, including rows with empty names. For example, rows
				// Business, an empty name and Personal give a Size of 3 and a list of 2.
				Size = m_pCategoryDB.GetSize();
                this.m_CategoryList = new List<string>();
				for (i=0;i <Size;i++)
				{
					this.m_pCategoryDB.GetIterCategoryName(out Tname,i);
					if(Tname.CompareTo("") != 0)
					{
						this.m_CategoryList.Add(Tname);
					}
				}
			}
            
                return true;
            }
            catch (Exception e)
            {
                string s = e.Message;
                return false;
            }
        }


        public bool SaveCategoryFile(string lpszPathName)
        {
            try
            {
                // An existing file gets only its rows rewritten. A new file gets its headers
                // written first and then its rows.
                if (File.Exists(lpszPathName))
                {
                    if(!this.m_pCategoryDB.OpenCategoryFile(lpszPathName,3))
                        return false;
                }
                else
                {
                    if(!this.m_pCategoryDB.OpenCategoryFile(lpszPathName,2))
                        return false;			
			        this.m_pCategoryDB.WriteAllCategoryHeaders();
                }
			    this.m_pCategoryDB.WriteRows();
			    this.m_pCategoryDB.Close();
                return true;
            }
            catch (Exception e)
            {
                string s = e.Message;
                return false;
            }
        }


        public void SetCategoryList(List<string> CategoryList)
        {
            // Stores the caller's list object itself, so later changes the caller makes to it show
            // through GetCategoryList.
            this.m_CategoryList = CategoryList;
        }

        public List<string> GetCategoryList()
        {
                return this.m_CategoryList;
        }


	}
}
