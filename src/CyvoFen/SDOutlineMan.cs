using System;
using System.Collections.Generic;
using System.Drawing;
using CyvoFen;
using System.IO;
using System.Runtime.InteropServices;

namespace CyvoFen
{
	//! A class that contains descriptions for the outline tree.
	/*! 
	This class provides access to the database that contains the data about the outline tree. This class also manages the
	tree with corresponding methods. \n
	*/
	public class SDOutlineMan: SDTreeMan<SDOutlineItem>
	{
		private const int FIRST_LEVEL = 0;
		private const int LEVEL_COUNT = 10;

		private const int TARGET_TOP = 0;
		private const int TARGET_MIDDLE = 1;
		private const int TARGET_BOTTOM = 2;

		public struct TMaxLineNr
		{
			public object pos;
			public int MaxLinNr;
		}
		public TMaxLineNr[] m_maxLineNr;

		public SDOutlineDB m_pOutlineDB;                          /// Database pointer.
		public bool m_bNew;

		private bool m_AutoCheck;                         /// True, if autocheck mode enabled.
		public bool m_bShowCheckedItems;                     /// Indicates, if the checked items will be shown.
		public bool m_bNotify;
		public bool m_autoNumberMode;

		public uint m_nrOfRecords;                  /*!< Indicates, how many records are stored in the database. It is used to detect changes. */
		public SDOutlineMan()
		{
			m_pOutlineDB = null;
			m_bNew = true;
			m_bShowCheckedItems = true;
			m_bNotify = false;
			m_autoNumberMode = true;
			m_AutoCheck = false;
			// All bits set is a count no real outline has, so before a load the count comparison
			// in saveFile reports a change.
			m_nrOfRecords = 0xFFFFFFFF;
			// One slot per level, indexed by level number; setMaxLineNr therefore needs a level
			// below LEVEL_COUNT.
			m_maxLineNr = new TMaxLineNr[LEVEL_COUNT];
		}

		public void DeleteOutlineMan()
		{
			if (m_pOutlineDB != null)
			{
				m_pOutlineDB.DeleteOutlineDB();
				m_pOutlineDB = null;
			}
			m_bNew = true;
			m_bShowCheckedItems = true;
			m_bNotify = false;
			m_autoNumberMode = true;
			m_nrOfRecords = 0xFFFFFFFF;
		}

		public void SetAutoCheckMode(bool bAutoCheck)
		{
			m_AutoCheck = bAutoCheck;
		}
		public bool isAutoCheckMode()
		{
			return m_AutoCheck;
		}
		public SDOutlineDB getOutlineDbPtr()
		{
			if (m_pOutlineDB != null)
			{
				return m_pOutlineDB;
			}
			return null;
		}
        public SDOutlineDB getDbPtr()
        {
            return getOutlineDbPtr();
        }
		public uint GetShowCheckedItems()
		{
			return getOutlineDbPtr().GetShowCheckedItems();
		}
		public void SetShowCheckedItems(uint Show_checked_items)
		{
			getOutlineDbPtr().SetShowCheckedItems(Show_checked_items);
		}

		public void GetOutlineTitle(out string strTitle)
		{
			getOutlineDbPtr().GetOutlineTitle(out strTitle);
		}

		public void SetOutlineTitle(string pTitle)
		{
			getOutlineDbPtr().SetOutlineTitle(pTitle);
		}
		/// Is the Synchronized flag set?
		///
		/// @return true, if the synchronized flag was set
		///
		public bool GetSynchronized()
		{
			return getOutlineDbPtr().GetSynchronized();
		}

		public void SetCategoryName(string pCatName)
		{
			getOutlineDbPtr().SetCategoryName(pCatName);
		}
		/// Set the outline modified flag
		///
		/// @arg @c bChanged True, if the outline is changed
		///
		public void SetOutlineChanged(bool bChanged)
		{
			getOutlineDbPtr().SetOutlineChanged(bChanged);
		}
		/// Set the Private flag.
		///
		/// @arg @c bPrivate True, if private outline is enabled
		///
		public void SetPrivate(bool bPrivate)
		{
			getOutlineDbPtr().SetPrivate(bPrivate);
		}
		public bool GetPrivate()
		{
			return getOutlineDbPtr().GetPrivate();
		}

		/// set the numbering divider
		///
		/// @arg @c Divider A divider like '.' or '_' for level > 0 numbering
		///
		public void setNumberingDivider(char div)
		{
			getOutlineDbPtr().setNumberingDivider(div);
		}
		///  a divider like '.' or '_' for level > 0 numbering
		///
		public char getNumberingDivider()
		{
			uint div = getOutlineDbPtr().getNumberingDivider();

			return Convert.ToChar(div);
		}

		/// set a pointer to the internal outline database
		/// @arg @c pDB Pointer to database
		public void setOutlineDbPtr(SDOutlineDB pDB)
		{
			m_pOutlineDB = pDB;
		}
		public bool isNew()
		{
			return m_bNew;
		}
		public void setNewFlag(bool bNew)
		{
			m_bNew = bNew;
		}
		public IntPtr getOutlineFont()
		{
			return getOutlineDbPtr().GetOutlineFont();
		}
		public void setOutlineFont(System.Drawing.FontFamily NewFontFamily, float NewSize, FontStyle NewStyle, float graphic)
		{
			string FontName = NewFontFamily.Name;
			// Converts points to pixels. For example, 10 pt at 96 dpi gives 10 * 96 / 72 = 13.33,
			// stored as 13.
			int Size = Convert.ToInt32((NewSize)*graphic / (float)72);
			
			// Weight 400 is normal and 700 is bold; only these two values are produced here.
			int Weight = 400; // NORMAL
			byte Italic = 0;
			byte Strikeout = 0;
			byte Underline = 0;
			if ((NewStyle & FontStyle.Bold) == FontStyle.Bold)
			{
				Weight = 700;
			}
			if ((NewStyle & FontStyle.Italic) == FontStyle.Italic)
			{
				Italic = 1;
			}
			if ((NewStyle & FontStyle.Underline) == FontStyle.Underline)
			{
				Underline = 1;
			}
			if ((NewStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
			{
				Strikeout = 1;
			}

			getOutlineDbPtr().SetOutlineFont(FontName, Size, Weight, Strikeout, Underline, Italic);
		}
		public void setOutlineWindowPos()
		{
		}
		public void enableNotify(bool enable)
		{
			m_bNotify = enable;
		}
		//! \param bShow Show items with the checked flag set (true) or hide them (false)
		public void setShowCheckedItems(bool bShow)
		{
			m_bShowCheckedItems = bShow;
		}
		public bool getShowCheckedItems()
		{
			return m_bShowCheckedItems;
		}
		public bool isDeleted(object pos)
		{
			SDOutlineItem item = getAt(pos);
			return item.isDeleted();
		}
		public bool isAutoNumberingMode()
		{
			return m_autoNumberMode;
		}
		public void setAutoNumberingMode(bool autoNumberMode)
		{
			m_autoNumberMode = autoNumberMode;
		}
		public string getCategoryName()
		{
			string sName = "";
			getOutlineDbPtr().GetCategoryName(out sName);
			return sName;
		}

		public void initNewOutline(bool bAddRoot)
		{
			setNewFlag(true);

			m_pOutlineDB = new SDOutlineDB();
			m_pOutlineDB.InitNewDatabase();

			// Every new outline starts with a 10 pt bold serif font at 96 dpi, which gives a size
			// of 13.
			setOutlineFont(FontFamily.GenericSerif, 10, FontStyle.Bold, 96);

			// A new array is all zeros, so every level starts with numbering style 0, which
			// validateNumbering accepts.
			byte[] Buffer = new Byte[LEVEL_COUNT];
			Buffer.Initialize();

			setNumbering(Buffer);
			setNumberingDivider((char)0);

			if (bAddRoot == true)
			{
				addRoot();
			}
		}

		//! Release memory of all data elements.
		/*!
			Delete all data elements of the outline tree, empties the treelist.
		*/
		public void freeAll()
		{
			if (m_pOutlineDB != null)
			{
				m_pOutlineDB.DeleteOutlineDB();
				m_pOutlineDB = null;
			}
			removeAll();
		}

		/// 
		/// @param bModified true if modified else false.
		/// 
		public void setModifiedFlag(bool bModified)
		{
		}


		/// 
		/// Load an outline file.
		/// 
		/// @arg @c lpszPathName Path of the outline file you want to load.
		/// 
		/// @return Returns true, if loading was successful, or false else.
		/// 
		public bool loadOutlineFile(string lpszPathName)
		{
			// Everything held from a previous outline is released first, so a failed load leaves
			// the manager empty rather than half old and half new.
			freeAll();

			bool isValid = false;
			// A loaded file is not new, so saveFile takes the update path that compares against
			// the headers and rows already in the file.
			setNewFlag(false); // we dont create a new file
			m_pOutlineDB = new SDOutlineDB();
			try
			{
				if (false == m_pOutlineDB.Open(lpszPathName, 32u))
				{
					return false;
				}

				// We also load the flags in shared and private header, 
				// because we only need it if we want to save.
				m_pOutlineDB.ReadSharedHeader();
				m_pOutlineDB.ReadPrivateHeader();

				m_pOutlineDB.ReadRows();

				m_pOutlineDB.Close();

				isValid = true;
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
				m_pOutlineDB.DeleteOutlineDB();
				m_pOutlineDB = null;
				return false;
			}

			if (!loadOutlineTree())
			{
				return false;
			}

			setModifiedFlag(false);
			// The record count is remembered here; saveFile treats a different count at save time
			// as a change in the outline structure.
			m_nrOfRecords = (uint)getOutlineDbPtr().GetSize();
			return isValid;
		}


		/// 
		/// Does the actual writing of the outline file.
		/// 
		/// @arg @c lpszPathName Path of the outline file you want to open (write).
		/// 
		/// @return TRUE, if saving was successful, FALSE if not. 
		/// 
		public bool saveFile(string lpszPathName)
		{
			if (m_pOutlineDB == null)
			{
				return false;
			}
			// The tree is written into the record set before the file is opened, so the rows
			// written below match the current tree.
			storeOutlineTree();

			if (isNew())
			{
				try
				{
					if (false == m_pOutlineDB.Open(lpszPathName, 4097u))
					{
						return false;
					}
					// A newly written file counts as changed and not synchronized.
					m_pOutlineDB.SetSynchronized(false);  // Now local file, not sync
					m_pOutlineDB.SetOutlineChanged(true);

					m_pOutlineDB.WriteAllHeaders();
					updateDatabaseFlags();
                    m_pOutlineDB.WriteRows();
                    m_pOutlineDB.Close();
				}
				catch (System.Exception ex)
				{
					string message = ex.Message;
					return false;
				}
			}
			else
			{
				try
				{
                    // first get file info:
                    FileInfo fileinfo = new FileInfo(lpszPathName);
                    DateTime dtCreation = fileinfo.CreationTime;
                    DateTime dtLastWrite = fileinfo.LastWriteTime;
                    DateTime dtLastAccess = fileinfo.LastAccessTime;
                    long length = fileinfo.Length;
                    int attribs;
                    attribs = (int)fileinfo.Attributes;
                    string name = fileinfo.FullName;

					if (false == m_pOutlineDB.Open(lpszPathName, SDOUTLINEDB_MODE.SDOUTLINEDB_MODIFY))
					{
						return false;
					}

					// For an existing file, each record is compared with its stored row; a
					// changed, new or reordered record marks the outline as changed.
					bool bUpdateFlags = updateDatabaseFlags();
					if (bUpdateFlags == true)
					{
						m_pOutlineDB.SetOutlineChanged(true);
					}

					// We must compare the count of records
					// if it's changed we take it as a change in the outline structure 
					if ((m_pOutlineDB.GetOutlineChanged() == false) && ((long)m_nrOfRecords != getOutlineDbPtr().GetSize()))
					{
						m_pOutlineDB.SetOutlineChanged(true);
						m_nrOfRecords = (uint)getOutlineDbPtr().GetSize();
					}

					// Now we compare with the old shared and private headers
					// we use a temporary db.
					if (m_pOutlineDB.GetOutlineChanged() == false)
					{
						SDOutlineDB pTmpDB1 = new SDOutlineDB();
						pTmpDB1.InitNewDatabase();

						pTmpDB1.copyPrivateHeader(m_pOutlineDB);
						pTmpDB1.copySharedHeader(m_pOutlineDB);


						// reload old headers
						m_pOutlineDB.ReadSharedHeader();
						m_pOutlineDB.ReadPrivateHeader();

						// now compare
						if (false == pTmpDB1.compareSharedHeader(m_pOutlineDB))
						{
							pTmpDB1.SetOutlineChanged(true);
						}
						else
						{
							if (false == pTmpDB1.comparePrivateHeader(m_pOutlineDB))
							{
								pTmpDB1.SetOutlineChanged(true);
							}
						}


						// copy back the most actual headers
						m_pOutlineDB.copyPrivateHeader(pTmpDB1);
						m_pOutlineDB.copySharedHeader(pTmpDB1);

						if (pTmpDB1 != null)
						{
							pTmpDB1.Close();
							pTmpDB1.DeleteOutlineDB();
							pTmpDB1 = null;
						}
					}

					m_pOutlineDB.WriteSharedHeader();
					m_pOutlineDB.WritePrivateHeader();
					m_pOutlineDB.WriteRows();
					m_pOutlineDB.Close();
                    if (false == m_pOutlineDB.GetOutlineChanged())
                    {
                        dtCreation.Add(TimeSpan.Zero);
                        dtLastWrite.Add(TimeSpan.Zero);
                        dtLastAccess.Add(TimeSpan.Zero);
                        fileinfo.Attributes = (System.IO.FileAttributes)attribs;
                        fileinfo.FullName.Replace(fileinfo.FullName, name);
                    }
				}
				catch (System.Exception ex)
				{
					string message = ex.Message;
					return false;
				}
			}
			setModifiedFlag(false);
			return true;
		}

		/// 
		/// Builds the outline tree from the records of the database.
		/// 
		/// @return true, if the tree was built, false if not.
		/// 
		public bool loadOutlineTree()
		{
			// The result is not used here; loading continues even if a deleted record is present.
			checkDeletedItems();

			try
			{
				// Position 0 means "no node". Starting with it makes the first record a top-level
				// item.
				object pos = 0;
				int dbSize = getOutlineDbPtr().GetSize();
				for (int index = 0; index < dbSize; index++)
				{
					SDOutlineRecord record = new SDOutlineRecord();
					record.BaseObj = getOutlineDbPtr().GetRecord(index);

					// The parent is the nearest node on the path from the last added item whose
					// level is below the record's indent.
					pos = findParent(record.GetIndent(), pos);
					// An indent that has no possible parent is forced to 0, so the record becomes
					// a top-level item.
					if (pos.Equals((object)0) && record.GetIndent() != 0)
					{
						record.SetIndent(0);
					}
					// Each record is kept exactly one level below its parent. For example, indent
					// 4 under a parent at level 1 becomes 2.
					if (!pos.Equals((object)0) && record.GetIndent() - 1 != getAt(pos).getLevel())
					{
						record.SetIndent(getAt(pos).getLevel() + 1);
					}

					SDOutlineItem pNewItem = new SDOutlineItem();
					// The new item becomes the last child of pos, which keeps the file order as
					// the tree order.
					pos = addItemtoTail(pNewItem, pos as CTreeNode);

					SDOutlineItem pItem = getAt(pos);
					pItem.setDBRecord(record);
					pItem.loadData();
				}
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
				return false;
			}

			// An empty file still gets one root item, so the outline is never left with no items.
			if (getCount() == 0)
			{
				addRoot();
			}
			return true;
		}

		/// 
		/// Take all nodes of the data-tree, including their children and save it to the database.
		/// Note: Saving is based on recordsets (rs). Take a look at rs-documentation.
		/// 
		/// @return Always true.
		/// 
		public bool storeOutlineTree()
		{
			int nOutlineCount = (int)getCount();

			IntPtr recordSet = getOutlineDbPtr().GetRecordSet();
			// The record set is emptied first, so each record is added only once by treeToRS.
			getOutlineDbPtr().EmptyRS();
			treeToRS(recordSet);

			return true;
		}


		/// 
		/// Checks, if a Deleted flag in a record is set.
		/// 
		/// @return false, if a deleted record was found, true if not.
		/// 
		public bool checkDeletedItems()
		{
			SDOutlineRecord record;

			try
			{
				int dbSize = getOutlineDbPtr().GetSize();
				for (int index = 0; index < dbSize; index++)
				{
                    record = new SDOutlineRecord();
                    SDFileObjects.OutlineRecord = getOutlineDbPtr().GetRecord(index);
					if (getOutlineDbPtr().IsDeletedRec(SDFileObjects.OutlineRecord))
					{
						return false;
					}
				}
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
				return false;
			}
			return true;
		}

		/// 
		/// The method searches every item contained in the outline tree and looks, if the indentation level
		/// is sufficient to create a node with exactly 1-level distance to the last created one.
		/// 
		/// @param level Level for the current item.
		/// @param posCurrent Position of the current item.
		/// 
		public object findParent(uint level, object posCurrent)
		{
			// Returns the nearest node, from posCurrent up through its parents, whose level is
			// below the given level, or 0 if there is none. For example, with posCurrent at level
			// 3 and a requested level of 2, the ancestor at level 1 is returned.
			if (posCurrent.Equals((object)0))
			{
				return (object)0;
			}

			if ((!posCurrent.Equals((object)0)) && (getAt(posCurrent).getLevel() < level))
			{
				return posCurrent;
			}

			for (object pos = this.getParentPosition(posCurrent); !pos.Equals((object)0); pos = getParentPosition(pos))
			{
				if (this.getAt(pos).getLevel() < level)
				{
					return pos;
				}
			}

			return (object)0;
		}

		/// 
		/// Searches the item with the given level, starting at the current item and going up its parents.
		/// 
		/// @param level Item level.
		/// @param posCurrent Position of the current item.
		/// 
		public object findPrev(uint level, object posCurrent)
		{
			// Same walk as findParent, but it looks for an exact level match instead of a lower
			// one.
			if (posCurrent.Equals((object)0))
			{
				return (object)0;
			}

			if ((!posCurrent.Equals((object)0)) && (getAt(posCurrent).getLevel() == level))
			{
				return posCurrent;
			}

			for (object pos = getParentPosition(posCurrent); !pos.Equals((object)0);
				pos = getParentPosition(pos))
			{
				if (getAt(pos).getLevel() == level)
				{
					return pos;
				}
			}

			return (object)0;
		}

		//! Take all values stored in the data-tree and write it into a db row
		/*!
		  \param pRS Pointer to a db row
		  */
		public void treeToRS(IntPtr pRS)
		{
            object pos;
            object nextPos;
			// The next sibling is read before the current item is added, and the walk then goes
			// from sibling to sibling.
			for (pos = this.getRootPosition(); !pos.Equals((object)0); pos = nextPos)
			{
				nextPos = this.getNextPosition(pos);
				addItemToRS(pos, pRS);
			}
		}

		//! Recursive functioncall of this method (similiar to treeToRS)
		/*!
		  \param pos Position where you begin processing
		  \sa treeToRS
		  */
		public void addItemToRS(object pos, IntPtr pRS)
		{
			SDOutlineItem pItem;

			pItem = getAt(pos);

			// The item's data is saved into its record before the record is added, so the set gets
			// the current values.
			pItem.saveData();
			SDOutlineRecord pRecord = pItem.getDBRecord();
			getOutlineDbPtr().AddtoRS(pRecord.BaseObj);

			// Children are added right after their parent, depth first, which gives the same order
			// loadOutlineTree expects when it reads the rows back.
			for (object position = getChildPosition(pos, true); !position.Equals((object)0); position = getNextPosition(position))
			{
				addItemToRS(position, pRS);
			}
		}

		//! Deletes all record fields
		/*!
		  \param pos Where to begin with deleting
		  */
		public void clearDbTextFields(object pos)
		{
			SDOutlineItem pOItem;

			pOItem = getAt(pos);

			pOItem.clearDbTextFields();

			object pPos = getChildPosition(pos, true);
			object pTmpPos = pPos;

			// The next sibling is taken before recursing, so the current subtree is cleared before
			// the walk moves on.
			while (!pTmpPos.Equals((object)0))
			{
				pTmpPos = getNextPosition(pPos);
				clearDbTextFields(pPos);
				pPos = pTmpPos;
			}
		}

		/// 
		/// Updates the change flags of all records.
		///
		/// @return Returns, if the structure of the data-tree was changed.
		/// 
		public bool updateDatabaseFlags()
		{
			bool structureChanged = m_pOutlineDB.GetOutlineChanged();

			int nOutlineCount = getOutlineDbPtr().GetSize();

			// nOldIndex is the position the record has now; a record whose stored index differs is
			// marked as reordered.
			uint nOldIndex = 0;
			for (int nIndex = 0; nIndex < nOutlineCount; nIndex++)
			{
				SDOutlineRecord pRecord = new SDOutlineRecord();
				pRecord.BaseObj = getOutlineDbPtr().GetRecord(nIndex);
				// A record already in the file is compared field by field with its stored row. Any
				// other record is marked new and always counts as a structural change.
				if (!isNew() && pRecord.IsFileRecord())
				{
					IntPtr pOldDBRecord = getOutlineDbPtr().CreateDBRecord();

					getOutlineDbPtr().ReadRow(pRecord.GetPos(), pOldDBRecord);

					pRecord.UpdateChangedFields(pOldDBRecord);
					// The temporary row created for the comparison is released right after use.
					getOutlineDbPtr().DeleteDBRecord(pOldDBRecord);

					pRecord.updateRecordChanged();

					if (!structureChanged)
					{
						structureChanged = pRecord.IsChanged();
					}
				}
				else
				{
					pRecord.SetNew(true);
					structureChanged = true;
				}

				if (pRecord.GetIndex() != nOldIndex)
				{
					pRecord.SetSortChanged(true);
					if (!structureChanged)
					{
						structureChanged = true;
					}
				}
				else
				{
					pRecord.SetSortChanged(false);
				}

				nOldIndex++;
			}

			return structureChanged;
		}

		/// 
		/// Expands all parents of a node, so that the node is visible.
		/// 
		/// @param pos Position of the node...
		/// 
		public void ensureVisible(object pos)
		{
			// Every ancestor is expanded, but the node itself is left as it was.
			for (object parentPos = getParentPosition(pos); !parentPos.Equals((object)0); parentPos = getParentPosition(parentPos))
			{
				SDOutlineItem pItem = getAt(parentPos);
				pItem.expand(true);
			}
		}


		#region ExpandCollapse

		/// 
		/// Expands all nodes down to the given level.
		/// 
		/// @param level level from top.
		/// 
		public void expandToLevel(uint level)
		{
			for (object pos = getRootPosition(); !pos.Equals((object)0); pos = getNextPosition(pos))
			{
				expandItemToLevel(pos, level);
			}
		}

		/// 
		/// Expands a node and its children down to the given level.
		/// 
		/// @param pos Position of node...
		/// @param level level of node.
		/// 
		public void expandItemToLevel(object pos, uint level)
		{
			SDOutlineItem pItem = getAt(pos);
			// Nodes at the target level are collapsed and their subtrees are not visited. Nodes
			// above that level are expanded.
			if (pItem.getLevel() == level)
			{
				pItem.expand(false);
				return;
			}

			pItem.expand(true);
			for (object childpos = getChildPosition(pos, true); !childpos.Equals((object)0); childpos = getNextPosition(childpos))
			{
				expandItemToLevel(childpos, level);
			}
		}

		/// 
		/// Collapses a node and its children down to the given level.
		/// 
		/// @param pos Position of node.
		/// @param level Level of node.
		/// 
		public void collapseItemToLevel(object pos, uint level)
		{
			SDOutlineItem pItem = getAt(pos);
			if (pItem.getLevel() == level)
			{
				pItem.expand(false);
				return;
			}

			// Unlike expandItemToLevel, nodes above the target level are collapsed as well.
			pItem.expand(false);
			for (object childpos = getChildPosition(pos, true); !childpos.Equals((object)0); childpos = getNextPosition(childpos))
			{
				collapseItemToLevel(childpos, level);
			}
		}

		/// 
		/// This method collapses all nodes in an outline.
		///
		/// 
		public void CollapseAllNodes()
		{
			object pos = 0;
			SDOutlineItem tmpItem;
			// Only top-level items are visited. Each one is processed to the deepest level found
			// beneath it.
			int nCount = (int)getChildCount(m_root);

			pos = getRootPosition();
			for (int i = 0; i < nCount; i++)
			{
				uint nMax = getMaxChildLevel(pos);
				collapseItemToLevel(pos, nMax);
				pos = getNextPosition(pos);
			}
		}

		/// 
		/// This method expands all nodes in an outline.
		///
		/// 
		public void ExpandAllNodes()
		{
			object pos = 0;
			SDOutlineItem tmpItem;
			int nCount = (int)getChildCount(m_root);

			pos = getRootPosition();
			for (int i = 0; i < nCount; i++)
			{
				uint nMax = getMaxChildLevel(pos);
				expandItemToLevel(pos, nMax);
				pos = getNextPosition(pos);
			}
		}

		#endregion

		#region isFunctions

		/// 
		/// Tests, if item is visible in outline.
		/// 
		/// @param pos Position of item
		/// @return We return true, if the item is visible. False, if not.
		///
		public bool isVisible(object pos)
		{

			if (pos.Equals((object)0))
			{
				return false;
			}

			// An inactive item, or any collapsed or inactive ancestor, makes the item invisible.
			if (!isActive(pos))
			{
				return false;
			}

			for (object parentPos = this.getParentPosition(pos); !parentPos.Equals((object)0); parentPos = this.getParentPosition(parentPos))
			{
				SDOutlineItem item = this.getAt(parentPos);
				if (item != null)
				{
					if ((item.isExpanded() == false) || this.isActive(parentPos) == false)
					{
						return false;
					}
				}
			}
			return true;
		}


		/// 
		/// Tests, if an item has children. If checked items are hidden, only
		/// unchecked children are counted.
		/// 
		/// @param pos Position of item
		/// @return True if having children, otherwise false.
		///
		public bool hasChildren(object pos)
		{
			// When checked items are shown, every child counts. Otherwise only unchecked children
			// count.
			if (m_bShowCheckedItems)
			{
				return (getChildCount(pos) != 0);
			}

			object item;

			SDOutlineItem pItem;
			item = getChildPosition(pos, true);

			while (!item.Equals((object)0))
			{
				pItem = getAt(item);
				if (!pItem.isChecked())
				{
					return true;
				}

				item = getNextPosition(item);
			}

			return false;
		}
		#endregion

		#region navigateinanSDOutlineMan

		/// 
		/// This method searches the next visible node in an outline tree and returns it.
		/// 
		/// @param pos position of a node.
		/// @return position of the next visible node.
		///
		public object findNextVisible(object pos)
		{
			// Once it reaches a visible item, the search continues in display order. Otherwise it
			// climbs to the nearest visible ancestor and takes that ancestor's next active
			// sibling.
			if (isVisible(pos))
			{
				return getNextVisible(pos);
			}

			object parent = getParentPosition(pos);
			if (parent.Equals((object)0))
			{
				return getNextActivePos(pos);
			}

			object result = (object)0;
			object prevparent = parent;
			while (!parent.Equals((object)0))
			{
				if (isVisible(parent))
				{
					result = getNextActivePos(parent);
					if (!result.Equals((object)0))
					{
						return result;
					}
				}
				prevparent = parent;
				parent = getParentPosition(parent);
			}

			// If no visible ancestor has a next active sibling, the next active sibling of the
			// top-most ancestor is returned, which may be 0.
			return getNextActivePos(prevparent);
		}

		/// 
		/// Searches a previous visible node in an outline tree and returns it.
		/// 
		/// @param pos position of a node.
		/// @return position of the previous visible node.
		///
		public object getPrevVisible(object pos)
		{
			// The return value is discarded; this call has no effect on the result.
			isVisible(pos);

			object result = (object)0;
			object p_pos = getPrevActivePos(pos);
			// With no previous active sibling, the parent is the item shown just above.
			if (p_pos.Equals((object)0))
			{
				return getParentPosition(pos);
			}

			object prevresult = (object)0;
			// Starting from the previous sibling, the walk keeps going into the last active child
			// of each expanded node. The deepest one reached is the item shown just above.
			while (!p_pos.Equals((object)0))
			{
				if (!getAt(p_pos).isExpanded())
				{
					return p_pos;
				}
				else
				{
					prevresult = p_pos;
					p_pos = findLastActiveChild(p_pos);
				}
			}

			return prevresult;
		}

		/// 
		/// This method searches the previous node of an outline tree and returns it.
		/// 
		/// @param pos position of a node.
		/// @return position of the previous node.
		///
		public object getPrev(object pos)
		{
			// Returns the deepest last descendant of the previous sibling, or the parent if there
			// is no previous sibling. Hidden and collapsed items are included.
			object result = getPrevPosition(pos);

			if (result.Equals((object)0))
			{
				return getParentPosition(pos);
			}

			object prevresult = (object)0;
			while (!result.Equals((object)0))
			{
				prevresult = result;
				result = getChildPosition(result, false);
			}

			return prevresult;
		}

		/// 
		/// This method returns the next node of an outline tree.
		/// 
		/// @param pos position of a node.
		/// @return position of the next node.
		///
		public object getNext(object pos)
		{
			object result = (object)0;

			// The order is: first child, then next sibling, then the next sibling of the nearest
			// ancestor that has one. The result is 0 after the last node.
			result = getChildPosition(pos, true);
			if (!result.Equals((object)0))
			{
				return result;
			}

			object c_pos = pos;
			for (;
				(result = getNextPosition(c_pos)).Equals((object)0);
				c_pos = result)
			{
				result = getParentPosition(c_pos);
				if (result.Equals((object)0))
				{
					break;
				}
			}

			return result;
		}

		/// 
		/// Take a visible node in an outline tree and returns the next one.
		/// 
		/// @param pos position of a node.
		/// @return position of the next visible node.
		///
		public object getNextVisible(object pos)
		{
			isVisible(pos);

			object result = (object)0;

			// Children are entered only when the item is expanded. This is what separates this
			// walk from getNextActive.
			if (getAt(pos).isExpanded())
			{
				result = findFirstActiveChild(pos);
			}

			if (!result.Equals((object)0))
			{
				return result;
			}

			object c_pos = pos;
			for (;
				(result = getNextActivePos(c_pos)).Equals((object)0);
				c_pos = result)
			{
				result = getParentPosition(c_pos);
				if (result.Equals((object)0))
				{
					break;
				}
			}

			return result;
		}

		/// 
		/// This method searches the next active element of an outline tree.
		/// 
		/// @param pos position of a node.
		/// @return position of the next active node.
		///
		public object getNextActive(object pos)
		{
			isActive(pos);

			object result = (object)0;

			result = findFirstActiveChild(pos);

			if (!result.Equals((object)0))
			{
				return result;
			}

			object c_pos = pos;
			for (;
				(result = getNextActivePos(c_pos)).Equals((object)0);
				c_pos = result)
			{
				result = getParentPosition(c_pos);
				if (result.Equals((object)0))
				{
					break;
				}
			}

			return result;
		}
		#endregion

		#region navigateintheouline
		//! Take the first active child of an item and return it
		/*!
		  \param pos Current position
		  \sa findLastActiveChild
		  */
		public object findFirstActiveChild(object pos)
		{

			object result = getChildPosition(pos, true);

			if (result.Equals((object)0))
			{
				return (object)0;
			}

			// If the first child is inactive, the search moves on to its following active
			// siblings.
			if (isActive(result))
			{
				return result;
			}

			return getNextActivePos(result);
		}

		//! Take the last active element (child) of an outline
		public object findLastActiveChild(object pos)
		{
			object result = getChildPosition(pos, false);

			if (result.Equals((object)0))
			{
				return (object)0;
			}

			if (isActive(result))
			{
				return result;
			}

			return getPrevActivePos(result);
		}

		//! Take the next active element (sibling) of an outline
		public object getNextActivePos(object pos)
		{
			object result = getNextPosition(pos);
			while (!result.Equals((object)0))
			{
				if (isActive(result))
				{
					return result;
				}
				result = getNextPosition(result);
			}

			return result;
		}

		//! Take a previous active element (sibling) of an outline
		public object getPrevActivePos(object pos)
		{
			object result = getPrevPosition(pos);
			while (!result.Equals((object)0))
			{
				if (isActive(result))
				{
					return result;
				}
				result = getPrevPosition(result);
			}

			return result;
		}
		#endregion

		#region basiceditingops

		//! Add a root element to an outline
		public object addRoot()
		{
			// Position 0 as parent makes the new item top level. If the database cannot append a
			// record, nothing is added and 0 is returned.
			object fakePos = (object)0;
			SDOutlineRecord record = new SDOutlineRecord();

			record.BaseObj = getOutlineDbPtr().AppendRecordSet();
			if (record.BaseObj == IntPtr.Zero)
			{
				return (object)0;
			}

			SDOutlineItem pItem = new SDOutlineItem();

			// The new item is the last top-level item.
			object pos = this.addItemtoTail(pItem, fakePos as CTreeNode);
			this.getAt(pos).setDBRecord(record);

			return pos;
		}

		/// 
		/// Determines the first visible node of an outline.
		/// 
		/// @return position of the node (if any...)
		///
		public object getFirstVisible()
		{
			object pos = (object)0;
			for (pos = getRootPosition(); !pos.Equals((object)0); pos = getNextPosition(pos))
			{
				if (isActive(pos))
				{
					return pos;
				}
			}
			return (object)0;
		}

		/// 
		/// Determines the last visible node of an outline. 
		/// 
		/// @return position of the node (if any...)
		///
		public object getLastVisible()
		{
			// The walk starts at the last top-level item that is active. It then follows
			// getNextVisible to the last item shown. It returns null rather than 0 when nothing is
			// active.
			for (object pos = getChildPosition((object)0, false); !pos.Equals((object)0);
				pos = getPrevPosition(pos))
			{
				if (isActive(pos))
				{
					object rpos;
					for (rpos = getNextVisible(pos); !rpos.Equals((object)0);
						rpos = getNextVisible(rpos))
					{
						pos = rpos;
					}
					return pos;
				}
			}
			return (object)null;
		}

		/// 
		/// Sequentially counts all children (down to lowest level), that exist beneath a node in
		/// an outline tree, and returns the result...
		/// 
		/// @param pPos position of the item you want to determine the number of children
		/// @return count of children
		///
		public uint GetTotalChildCount(object pPos)
		{
			uint total = 0;

			total = getChildCount(pPos);
			// Counts every descendant. For example, 2 children with 3 children each give 2 + 2 * 3
			// = 8.
			if (total != 0)
			{
				for (object pos = getChildPosition(pPos, true); !pos.Equals((object)0); pos = getNextPosition(pos))
				{
					total += GetTotalChildCount(pos);
				}
				return total;
			}
			return 0;
		}
		#endregion

		//! If the outline would be empty after deleting an item, this function
		//! will generate one
		/*!
		  \param pPos Current position
		  */
		public object ensureNotEmpty(object pPos)
		{
			// With no position given, a root is added only when no active item is left.
			if (pPos.Equals((object)0))
			{
				if (anyActive())
				{
					return (object)0;
				}

				return addRoot();
			}

			object first = getFirstVisible();
			// A different item is only returned, or a root added, when pPos is the first visible
			// item. The check uses reference equality.
			if (first == pPos)
			{
				first = getNextActivePos(first);
			}
			else
			{
				return (object)0;
			}

			if (!first.Equals((object)0))
			{
				return first;
			}


			// No other active top-level item exists, so a root is added to keep the outline from
			// being empty.
			return addRoot();
		}

		//! Check if an outline has any visible item
		public bool anyActive()
		{
			object pos;
			pos = getFirstVisible();
			return (!pos.Equals((object)0));
		}

		#region Expandandcollapse
		//! Check item, if it can be expanded
		/*!
		  \param pos Current position
		  \sa canCollapse
		  */
		public bool canExpand(object pos)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			if (!pItem.isExpanded())
			{
				if (hasChildren(pos))
				{
					return true;
				}
			}

			return false;
		}

		//! Check item, if it can be collapsed
		public bool canCollapse(object pos)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			if (pItem.isExpanded())
			{
				if (hasChildren(pos))
				{
					return true;
				}
			}
			return false;
		}

		//! Expand an item
		public void expandItem(object pos)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			pItem.expand(true);
		}

		//! Collapse an item
		public void collapseItem(object pos)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			pItem.expand(false);
		}
		#endregion

		#region movingitemsaroundinanoutline

		/// 
		///  Determines, if an item in an outline tree can be moved up by 1
		///  place in the outline.
		///  The following shows an example, when an item is up moved.
		///  Row   Indent            Before              T R E E    A F T E R
		///      5    <DR1>---Test D
		///      6    <DR4>------Test G
		///      7    <DR5>-------++Test H++
		///      8    <DR3>----Test F
		///      9    <DR6>-------Test I
		///     10    <DR2>--Test E
		/// 
		/// @param pos Position of item.
		///
		public bool canMoveUpItem(object pos)
		{
			isVisible(pos);
			return canMoveUp(pos);
		}

		/// 
		/// Determines, if an item in an outline tree can be moved down. 
		/// 
		/// @param pos position of item.
		/// @return true if moving possible, otherwise false.
		///
		public bool canMoveDownItem(object pos)
		{
			isVisible(pos);
			return canMoveDown(pos);
		}

		/// 
		/// This function moves an item up in an outline tree.
		/// 
		/// @param pos List item ID of the item to moveup
		///
		public void moveUpItem(object pos)
		{
			this.canMoveUpItem(pos);
			this.getPrevPosition(pos);
			this.getParentPosition(pos);
			this.moveUp(pos);

			// New lineNr of the first encountered changed item so far
			uint newLineNr = 0;

			object prevActive = this.getPrevActivePos(pos);
			if (!prevActive.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(prevActive);
				newLineNr = pItem.getLineNr();
				newLineNr++;
			}
			this.updateLineNrs(pos, newLineNr);
		}

		/// 
		/// This function moves an item down in the outline tree.
		/// 
		/// @param pos lisvItem ID of the item to move down.
		///
		public void moveDownItem(object pos)
		{
			this.canMoveDownItem(pos);
			object prevPos;
			prevPos = getPrevPosition(pos);
			this.getParentPosition(pos);
			moveDown(pos);

			object updatePos = (object)0;
			uint newLineNr = 0;

			// An inactive previous sibling is skipped, so numbering continues from the nearest
			// active one.
			if ((!prevPos.Equals((object)0)) && isActive(prevPos) == false)
			{
				prevPos = getPrevActivePos(prevPos);
			}

			if (!prevPos.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(prevPos);
				newLineNr = pItem.getLineNr();
				updatePos = getNextActivePos(prevPos);
				newLineNr++;
			}

			// If there is no sibling to count from, the parent's whole child list, or the top
			// level, is renumbered from 0.
			if (updatePos.Equals((object)0))
			{
				newLineNr = 0;
				object newCurrentParent = getParentPosition(pos);
				if (!newCurrentParent.Equals((object)0))
				{
					updatePos = this.findFirstActiveChild(newCurrentParent);
				}
				else
				{
					updatePos = getFirstVisible();
				}
			}
			this.updateLineNrs(updatePos, newLineNr);
		}

		/// 
		/// Determines if an item can be moved left. Meaning it can be raised up to parent level. 
		/// 
		/// @param pos position of item.
		/// @return true if moving possible, otherwise false.
		///
		public bool canMoveLeftItem(object pos)
		{
			isVisible(pos);

			// Only the last sibling can move left, so no following siblings need a new parent.
			return canOutdent(pos) && (getNextPosition(pos).Equals((object)0));
		}

		/// 
		/// Look up, if an item can be moved or not (right).
		/// 
		/// @param pos position of item.
		/// @param add additional levels
		/// @return true if yes, false if no.
		///
		public bool canMoveRightItem(object pos, uint add)
		{
			isVisible(pos);

			if (canIndent(pos) == false)
			{
				return false;
			}
			// Indenting pushes the whole subtree one level deeper, plus add more. The deepest
			// descendant must still be a valid level.
			uint maxChildLevel = getMaxChildLevel(pos);
			maxChildLevel++;
			maxChildLevel += add;

			return SDOutlineItem.isValidLevel(maxChildLevel);
		}

		/// 
		/// This method returns the maximum level an item can be moved to the right.
		/// 
		/// @param pos position of item.
		/// @return maximum level.
		///
		public uint getMaxRightMoveLevel(object pos)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			uint nItemLevel = pItem.getLevel();
			uint nMaxChildLevel = getMaxChildLevel(pos);

			// Free depth is LEVEL_COUNT - 1 minus the deepest level in the subtree. For example, an
			// item at level 2 whose deepest descendant is at level 5 can reach 2 + (9 - 5) = 6.
			return (nItemLevel + (LEVEL_COUNT - 1 - nMaxChildLevel));
		}

		/// 
		/// Move an item one level to the left (parent) + updating linenrs are included.
		/// 
		/// @param pos position of item.
		/// @param addUndo if true renders undo possible.
		///
		public void moveLeft(object pos, bool addUndo)
		{
			object prevPos;
			prevPos = getPrevPosition(pos);
			object parentPos = getParentPosition(pos);
			outdent(pos);
			// After the outdent, the old parent may have only checked children left, so in
			// auto-check mode it is checked too, and so are its ancestors.
			if (isAutoCheckMode())
			{
				object doneParent = parentPos;
				if (!doneParent.Equals((object)0) && getAt(doneParent).isChecked() == false && areAllChildrenChecked(doneParent) && getChildCount(doneParent) > 0)
				{
					getAt(doneParent).check(true);
					checkParents(doneParent);
				}
			}
			// The new level is one more than the new parent's level, or 0 at the top. Descendants
			// follow one level per generation.
			uint newLevel = 0;
			parentPos = getParentPosition(pos);
			if (!parentPos.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(parentPos);
				newLevel = pItem.getLevel();
				newLevel++;
			}

			if (isAutoCheckMode())
			{
				SDOutlineItem pItem = getAt(pos);
				if (pItem.isChecked())
				{
					checkParents(pos);
				}
				else
				{
					uncheckParents(pos);
				}
			}
			getAt(pos).setLevel(newLevel);
			// updateChildrenLevel may call moveLeft again for children that would go past the last
			// level.
			updateChildrenLevel(pos, (newLevel + 1));
			updatePrevLineNrs(pos);
		}

		//! Move left an item.
		/*!
		  \param pos Item to move
		  */
		public void moveLeftItem(object pos)
		{
			this.canMoveLeftItem(pos);
			this.moveLeft(pos, true);
			ensureVisible(pos);
			setModifiedFlag(true);
		}

		//! Move right an item.
		/*!
		  \param pos Item to move
		  */
		public void moveRightItem(object pos)
		{
			this.canMoveRightItem(pos, 0);
			object prevPos;
			prevPos = getPrevPosition(pos);
			object parentPos;
			parentPos = getParentPosition(pos);
			indent(pos);
			ensureVisible(pos);

			if (isAutoCheckMode())
			{
				SDOutlineItem pItem = getAt(pos);
				if (pItem.isChecked())
				{
					checkParents(pos);
				}
				else
				{
					uncheckParents(pos);
				}
			}
			// The old sibling group is renumbered first, then the new one, then the whole tree.
			updatePrevLineNrs(prevPos);
			uint newLevel = 1;
			parentPos = getParentPosition(pos);
			// indent always gives pos a parent, so this lookup assumes the item could be indented.
			SDOutlineItem parentItem = getAt(parentPos);
			newLevel = parentItem.getLevel();
			newLevel++;
			SDOutlineItem pItem2 = getAt(pos);
			pItem2.setLevel(newLevel);
			updateChildrenLevel(pos, (newLevel + 1));

			updatePrevLineNrs(pos);
			updateAllLineNrs();
			setModifiedFlag(true);
		}

		//! update method for all line nrs moved down the list
		/*!
		  \param pos Current position
		  \param startLineNr First new line nr
		  */
		public void updateLineNrs(object pos, uint startLineNr)
		{
			// Numbers pos and all its following active siblings consecutively. Earlier siblings
			// and children are left as they are.
			uint curLineNr = startLineNr;
			SDOutlineItem pItem = getAt(pos);
			pItem.setLineNr(curLineNr);
			setMaxLineNr(pItem.getLevel(), pos, (int)curLineNr);

			for (object rpos = getNextActivePos(pos); !rpos.Equals((object)0);
				rpos = getNextActivePos(rpos))
			{
				curLineNr++;
				pItem = getAt(rpos);
				pItem.setLineNr(curLineNr);
				setMaxLineNr(pItem.getLevel(), rpos, (int)curLineNr);
			}
		}

		//! Update all linenumbers of the outline tags
		public void updateAllLineNrs()
		{
			object pos;
			pos = getFirstVisible();
			// Each sibling group is numbered from 0. For example, two top-level items get 0 and 1,
			// and the children of the first get 0 and 1 again.
			uint curLineNr = 0;

			while (!pos.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(pos);
				pItem.setLineNr(curLineNr);
				setMaxLineNr(pItem.getLevel(), pos, (int)curLineNr);
				curLineNr++;
				updateChildrenLineNrs(pos, true);
				pos = getNextActivePos(pos);
			}
		}

		//! Take the position and update children
		/*!
		  \param posParent Current position
		  \param bool deep Bool if deep traversion is needed
		  */
		public void updateChildrenLineNrs(object posParent, bool deep)
		{
			uint curLineNr = 0;
			object pos;
			pos = 0;

			if (posParent.Equals((object)0))
			{
				pos = getFirstVisible();
			}
			else
			{
				pos = findFirstActiveChild(posParent);
			}

			while (!pos.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(pos);
				pItem.setLineNr(curLineNr);
				setMaxLineNr(pItem.getLevel(), pos, (int)curLineNr);
				curLineNr++;
				if (deep)
				{
					updateChildrenLineNrs(pos, true);
				}
				pos = getNextActivePos(pos);
			}
		}

		//! Update all levels of children
		public void updateChildrenLevel(object posParent, uint level)
		{
			object posChild;
			posChild = getChildPosition(posParent, true);
			object savePos;
			while (!posChild.Equals((object)0))
			{
				// The next sibling is saved first, because moveLeft detaches the child and moves
				// it out of this sibling list.
				savePos = getNextPosition(posChild);
				// A child that would go past the last level is moved up beside its parent instead
				// of going deeper.
				if (SDOutlineItem.isValidLevel(level) == false)
				{
					moveLeft(posChild, false);
				}
				else
				{
					SDOutlineItem pNewValue = getAt(posChild);
					pNewValue.setLevel(level);
					updateChildrenLevel(posChild, (level + 1));
				}
				posChild = savePos;
			}
		}

		//! Update previous linenumbers
		public void updatePrevLineNrs(object pos)
		{
			uint tmpLine = 0;
			object tmpPos;
			// tmpPos is always 0 here, so the group is always renumbered from 0. It starts at the
			// first active child of the parent, or at the first visible item at the top level.
			tmpPos = 0;
			if (tmpPos.Equals((object)0))
			{
				object parent = getParentPosition(pos);
				if (!parent.Equals((object)0))
				{
					tmpPos = findFirstActiveChild(parent);
					if (tmpPos.Equals((object)0))
					{
						return;
					}
				}
				else
				{
					tmpPos = getFirstVisible();
				}
			}
			else
			{
				SDOutlineItem pItem = getAt(tmpPos);
				tmpLine = pItem.getLineNr();
			}

			updateLineNrs(tmpPos, tmpLine);
		}

		//! Duplicate a single item
		/*!
		  \param pos Position of Item to duplicate
		  */
		public object duplicate(object pos)
		{
			isVisible(pos);
			object parentPos = getParentPosition(pos);
			// The copy goes right after the original, under the same parent, and its children are
			// copied beneath it.
			object newPos = duplicateItem(pos, parentPos, pos);

			if (newPos.Equals((object)0))
			{
				return null;
			}
			duplicateChildren(pos, newPos);
			updateChildrenLineNrs(newPos, true);
			updatePrevLineNrs(newPos);
			return newPos;
		}

		//! Duplicate all children of an item
		/*!
		  \param posParent Parent position
		  \param posNewParent New Parent position
		  */
		public void duplicateChildren(object posParent, object posNewParent)
		{
			for (object pos = getChildPosition(posParent, true); !pos.Equals((object)0); pos = getNextPosition(pos))
			{
				// Child copies are added as the first child of the new parent. A failure stops
				// copying the remaining siblings.
				object newPos = duplicateItem(pos, posNewParent, (object)0);
				if (newPos.Equals((object)0))
				{
					return;
				}
				duplicateChildren(pos, newPos);
			}
		}

		//! Take Item, Parent and the new position, create a new item with exact copy of previous
		/*!
		  \param pos Current position
		  \param posParent Current parent position
		  \param posInsertAfter New position
		  \return Returns the new SDOutline object
		  */
		public object duplicateItem(object pos, object posParent, object posInsertAfter)
		{
			try
			{
				SDOutlineItem pItem = new SDOutlineItem();
				object newPos = this.insertAfter(pItem, posParent, posInsertAfter);
				if (newPos.Equals((object)0))
				{
					return (object)0;
				}

				SDOutlineItem pOldItem = this.getAt(pos);
				// The old item's data is saved into its record before the record is copied, so the
				// copy gets the current text.
				pOldItem.saveData();
				SDOutlineRecord pNewRecord = new SDOutlineRecord();

				pNewRecord.BaseObj = getOutlineDbPtr().DuplicateRecord(pOldItem.getDBRecord().BaseObj);
				// If the record cannot be copied, the new tree node is removed, so no item is left
				// without a record.
				if (pNewRecord.BaseObj == IntPtr.Zero)
				{
					this.removeAt(newPos);
					return (object)0;
				}

				pOldItem.clearDbTextFields();
				SDOutlineItem pNewItem = this.getAt(newPos);
				pNewItem.setDBRecord(pNewRecord);
				pNewItem.loadData();

				return newPos;
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
			}
			return null;
		}
		#endregion

		#region Deleteitemsfromtree
		//! Delete all checked items and their children
		public void deleteAllChecked()
		{
			// Checked items are deleted with their whole subtree. Unchecked items are searched
			// deeper.
			deleteAllCheckedChildren(m_root);
			if (anyActive())
			{
				updateAllLineNrs();
			}
		}

		//! Delete recursive all checked children of an item
		/*!
		  \param pos Current position
		  */
		public void deleteAllCheckedChildren(object pos)
		{
			object childPos;
			childPos = getChildPosition(pos, true);
			object savePos;
			while (!childPos.Equals((object)0))
			{
				// The next sibling is saved before a possible delete, because _deleteItem detaches
				// the child.
				savePos = getNextPosition(childPos);
				SDOutlineItem pItem = getAt(childPos);
				if (pItem.isChecked())
				{
					deleteChildren(childPos);
					this._deleteItem(childPos);
				}
				else
				{
					deleteAllCheckedChildren(childPos);
				}
				childPos = savePos;
			}
		}

		//! Delete an item
		/*!
		  \param pos Current position
		  \sa _deleteItem deleteChildren
		  */
		public void deleteItem(object pos)
		{
			isVisible(pos);
			// Children are deleted before the item itself, so every record in the subtree is
			// removed from the database.
			object prevPos = getPrevActivePos(pos);
			deleteChildren(pos);
			this._deleteItem(pos);
			if (isAutoCheckMode())
			{
				object parentPos = getParentPosition(pos);
				if (!parentPos.Equals((object)0) && getAt(parentPos).isChecked() == false && areAllChildrenChecked(parentPos) && getChildCount(parentPos) > 0)
				{
					getAt(parentPos).check(true);
					checkParents(parentPos);
				}
			}
			uint newLineNr = 0;
			object newCurrent = prevPos;
			object currentParent = getParentPosition(pos);
			if (!currentParent.Equals((object)0))
			{
				newCurrent = findFirstActiveChild(currentParent);
			}
			else
			{
				newCurrent = getFirstVisible();
			}

			if (newCurrent.Equals((object)0))
			{
				return;
			}

			updateLineNrs(newCurrent, newLineNr);
		}

		//! Delete an item completly (remove)
		/*!
		  \param pos Current position
		  \sa _deleteItem
		  */
		public void _deleteItem(object pos)
		{
			SDOutlineItem pItem = getAt(pos);
			pItem.saveData();

			// Only items with a positive id are listed as deleted. Copies get id 0 and are not
			// listed.
			if (pItem.getId() > 0)
			{
				getOutlineDbPtr().AddDeletedId(pItem.getId());
			}

			getOutlineDbPtr().Delete(pItem.getDBRecord().BaseObj);
			pItem.setDeleted(true);

			// The item is marked deleted and detached from the tree. Its record is removed from
			// the database.
			detach(pos);
		}

		//! Delete (recursive) all children of an item
		/*!
		  \param pos Item Position to delete
		  \sa deleteAllCheckedChildren deleteItem _deleteItem deleteChildren
		  */
		public void deleteChildren(object pos)
		{
			object childPos;
			childPos = getChildPosition(pos, true);
			object savePos;

			while (!childPos.Equals((object)0))
			{
				savePos = getNextPosition(childPos);
				deleteChildren(childPos);
				this._deleteItem(childPos);
				childPos = savePos;
			}
		}
		#endregion
		#region InsertNewItemonTop

		/// 
		///  I    N   S   E   R   T    A    N  E  W   I  T  E  M
		///
		///  This function inserts a new item into the outline after the 
		///  selected position.
		///  The new item is a member of the parent of the selected item.
		///  insertNew() takes into consideration that the selected item may be
		///  expanded with visible children so that the new item will appear
		///  as the first child of that item.
		/// 
		/// @param pos Position of item.
		///
		public object insertNew(object pos)
		{
			isVisible(pos);

			object insertPos = (object)0;
			object parentPos = (object)0;
			object prevPos = (object)0;
			SDOutlineItem pItem = getAt(pos);
			uint newLevel = pItem.getLevel();

			// A visible expanded item with children gets the new item as its first child. If that
			// would go past the last level, the new item is placed after it as a sibling.
			if (pItem.isExpanded() && hasChildren(pos))
			{
				newLevel++;  // insert 1 level greater than selected item
				parentPos = pos;
				prevPos = (object)0;
				if (SDOutlineItem.isValidLevel(newLevel) == false)
				{
					newLevel--;
					parentPos = getParentPosition(pos);
					prevPos = pos;
				}
			}
			else
			{
				parentPos = getParentPosition(pos);
				prevPos = pos;
			}

			SDOutlineItem pNewItem = new SDOutlineItem();

			if (!prevPos.Equals((object)0))
			{
				insertPos = insertAfter(pNewItem, parentPos, prevPos);
			}
			else
			{
				insertPos = addHead(pNewItem, parentPos);
			}
			if (insertPos.Equals((object)0))
			{
				return (object)0;
			}

			SDOutlineRecord pRecord = new SDOutlineRecord();
			pRecord.BaseObj = getOutlineDbPtr().AppendRecordSet();
			// If the database cannot append a record, the new node is removed again, so tree and
			// database stay in step.
			if (pRecord.BaseObj == IntPtr.Zero)
			{
				removeAt(insertPos);
				return (object)0;
			}

			SDOutlineItem pItem2 = getAt(insertPos);
			pItem2.setDBRecord(pRecord);
			try
			{
				pItem2.loadData();
			}
			catch (System.Exception ex)
			{
				string message = ex.Message;
				removeAt(insertPos);
				getOutlineDbPtr().Delete(pRecord.BaseObj);
				return (object)0;
			}

			pItem2.setLevel(newLevel);
			ensureVisible(insertPos);

			// In auto-check mode, the new item's checked state is carried up to its parents.
			if (isAutoCheckMode())
			{
				if (pItem2.isChecked())
				{
					checkParents(insertPos);
				}
				else
				{
					uncheckParents(insertPos);
				}
			}

			updatePrevLineNrs(insertPos);

			return insertPos;
		}
		#endregion

		#region CheckwithallChildrenofanitem
		//! Uncheck all
		public void uncheckAll()
		{
			for (object pos = getRootPosition(); !pos.Equals((object)0); pos = getNextPosition(pos))
			{
				uncheckAllChildren(pos);
			}

			updateAllLineNrs();
		}

		//! Uncheck an item and all of its children
		/*!
		  \param pos Current position
		  */
		public void uncheckAllChildren(object pos)
		{
			SDOutlineItem pItem = getAt(pos);
			if (pItem.isChecked())
			{
				pItem.check(false);
			}

			for (object childPos = getChildPosition(pos, true); !childPos.Equals((object)0); childPos = getNextPosition(childPos))
			{
				uncheckAllChildren(childPos);
			}
		}
		#endregion

		#region ConfiguretheCheckedflaginthedb

		//! Invert the checked flag
		/*!
		  \param pos Position of item
		  \sa checkParents uncheckParents
		  */
		public void toggleCheck(object pos)
		{
			isVisible(pos);
			SDOutlineItem pItem = getAt(pos);
			pItem.check(!pItem.isChecked());
			if (isAutoCheckMode())
			{
				if (pItem.isChecked())
				{
					checkParents(pos);
				}
				else
				{
					uncheckParents(pos);
				}
			}
		}

		//! Check all parents of an item whose children are all checked (recursive)
		/*!
		  \param pos Current position
		  */
		public void checkParents(object pos)
		{
			object parentPos = this.getParentPosition(pos);
			if (parentPos.Equals((object)0))
			{
				// While checked items are hidden, checking an item changes which items are
				// numbered, so the affected group is renumbered.
				if (!m_bShowCheckedItems)
				{
					this.updateChildrenLineNrs(m_root, true);    // Ungueltigkeit der LineNumber --> Recalc
				}
				return;
			}

			object childPos;
			SDOutlineItem pItem;

			// The parent is checked only when every child is checked. The first unchecked child
			// ends the climb.
			for (childPos = getChildPosition(parentPos, true); !childPos.Equals((object)0); childPos = getNextPosition(childPos))
			{
				pItem = getAt(childPos);
				if (!pItem.isChecked())
				{
					if (!m_bShowCheckedItems)    //  Ungueltigkeit der LineNumber --> Recalc
					{
						this.updateChildrenLineNrs(parentPos, true);
					}
					return;
				}
			}

			pItem = this.getAt(parentPos);
			pItem.check(true);

			if (!m_bShowCheckedItems)        //  Ungueltigkeit der LineNumber --> Recalc
			{
				this.updateChildrenLineNrs(parentPos, true);
			}

			checkParents(parentPos);
		}


		//! Uncheck all parents of a child recursive
		/*!
		  \param pos Current position
		  */
		public void uncheckParents(object pos)
		{
			object parentPos = getParentPosition(pos);
			if (parentPos.Equals((object)0))
			{
				if (!m_bShowCheckedItems)
				{
					updateChildrenLineNrs(m_root, true);
				}
				return;
			}

			SDOutlineItem pItem = getAt(parentPos);

			// The climb stops at the first ancestor that is already unchecked.
			if (pItem.isChecked())
			{
				pItem.check(false);

				if (!m_bShowCheckedItems)
				{
					updateChildrenLineNrs(parentPos, true);
				}

				uncheckParents(parentPos);
			}
		}

		#endregion

		#region MethodsforManagingtheOutlineItems

		//! Set Drawing
		/*!
		  \param pos Current item
		  \param handle Reference to a item handle
		  */
		public void setDrawing(object pos, IntPtr handle)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			bool hadDrawing = pItem.hasDrawing();

			if (handle != (IntPtr.Zero))
			{
				pItem.setDrawing(handle);
			}
			else
			{
				pItem.deleteDrawing();
			}

			bool hasDrawing = hadDrawing;
			hasDrawing = pItem.hasDrawing();
		}

		//! Set the note of an item, or delete it if the text is empty
		/*!
		  \sa getAt
		  */
		public void setNote(object pos, string pNote)
		{
			isVisible(pos);

			SDOutlineItem pItem = getAt(pos);
			bool hadNote = pItem.hasNote();

			// An empty string deletes the note instead of storing an empty one.
			if (pNote != "")
			{
				pItem.setNoteText(pNote);
			}
			else
			{
				pItem.deleteNote();
			}

			bool hasNote = hadNote;
			hasNote = pItem.hasNote();
		}

		//! Collect the positions of an item and all its descendants
		/*!
		  \param pos Current position
		  */
		private void branchToVector(object pos, List<object> pVector)
		{
			// The item comes first, then its descendants depth first. The copy code relies on
			// index 0 being the moved item itself.
			pVector.Add(pos);

			for (object p = getChildPosition(pos, true); !p.Equals((object)0); p = getNextPosition(p))
			{
				branchToVector(p, pVector);
			}
		}
		#endregion

		#region Textediting

		//! Insert text
		/*!
		  \param pos Position of item
		  \param pszText New text
		  \sa _insertText
		  */
		public bool insertText(object pos, string pszText)
		{
			isVisible(pos);
			// Empty text is rejected. The item is left as it is and false is returned.
			if (pszText.Length == 0)
			{
				return false;
			}
			this._insertText(pos, pszText);
			return true;
		}

		//! Delete text
		/*!
		  \param pos Current position
		  \sa deleteText
		  */
		public bool deleteText(object pos)
		{
			isVisible(pos);

			string szTextToDelete = "";

			this._deleteText(pos, szTextToDelete);
			return true;
		}

		//! Append text to an item, unless the item text already ends with it
		/*!
		  \param pos Current item position
		  \pszText Text to be appended
		  */
		public bool _insertText(object pos, string pszText)
		{
			string str = "";

			SDOutlineItem pItem = this.getAt(pos);
			str = pItem.GetItemText();

			int len = pszText.Length;
			// The text is appended unless the item text already ends with it. For example, "abc"
			// plus "bc" stays "abc", while "abc" plus "d" becomes "abcd".
			string backStr = (str.Length >= len) ? str.Substring(str.Length - pszText.Length, pszText.Length) : "";

			if (backStr != pszText)
			{
				// append to string
				str += pszText;
			}

			pItem.SetItemText(str);

			return true;
		}

		//! Delete text
		/*!
		  \param pos Current position
		  \param sTextToDelete toDelete
		  */
		public bool _deleteText(object pos, string sTextToDelete)
		{
			SDOutlineItem pItem = this.getAt(pos);
			if (pItem.GetItemText() == "")
			{
				return false;
			}
			// The item text is replaced by sTextToDelete. deleteText passes an empty string, which
			// clears the text.
			pItem.SetItemText(sTextToDelete);
			return true;
		}

		//! Get the text of an item
		/*!
		  \param pos Current item position
		  \param text Out item text
		  \sa setText
		  */
		public void getText(object pos, out string text)
		{
			SDOutlineItem pItem = getAt(pos);
			text = pItem.GetItemText();
		}

		//! Set text
		/*!
		  \param pos Current position
		  \param pText Text to update
		  \sa insertText
		  */
		public void setText(object pos, string pText)
		{
			insertText(pos, pText);
		}
		#endregion

		#region Joinitems

		//! Join two items into one
		/*!
		  \param posDest Destiontaion position
		  \param posSrc Source position
		  \sa getAt insertText
		  */
		public void joinItems(object posDest, object posSrc)
		{
			string str;

            SDOutlineItem pItem = getAt(posSrc);

			str = pItem.GetItemText();

			object parentPos = getParentPosition(posSrc);
			// The source item is removed with its record. Its text is appended to the destination.
			this._deleteItem(posSrc);

			if (isAutoCheckMode())
			{
				object doneParent = getParentPosition(posSrc);
				if (!doneParent.Equals((object)0) && getAt(doneParent).isChecked() == false && areAllChildrenChecked(doneParent) && getChildCount(doneParent) > 0)
				{
					getAt(doneParent).check(true);
					checkParents(doneParent);
				}
			}
			this.getAt(posDest);
			insertText(posDest, str);

			// The source's old sibling group, or the top level, is renumbered from 0.
			if (!parentPos.Equals((object)0))
			{
				object firstChild = findFirstActiveChild(parentPos);
				if (!firstChild.Equals((object)0))
				{
					updateLineNrs(firstChild, 0);
				}
			}
			else
			{
				object newFirst = getFirstVisible();
				updateLineNrs(newFirst, 0);
			}
		}
		#endregion

		#region Indentingtheoutlinetree
		//! Check if an item can be indented
		/*!
		  \param pos Position
		  \sa indent
		  */
		public bool canIndent(object pos)
		{
			return (!getPrevActivePos(pos).Equals((object)0));
		}

		//! Indent (move right)
		/*!
		  \param pos Position
		  \sa canIndent outdent
		  */
		public object indent(object pos)
		{
			// The item becomes the last child of its previous active sibling. canIndent ensures
			// such a sibling exists.
			object prevPos = getPrevActivePos(pos);
			detach(pos);
			return addTail(pos, prevPos);
		}

		//! Check if it is possible to outdent (move left)
		/*!
		  \param pos Position
		  \sa outdent
		  */
		public bool canOutdent(object pos)
		{

			return (!getParentPosition(pos).Equals((object)0));
		}

		//! Outdent an item
		/*!
		  \param pos Position
		  \sa canOutdent
		  */
		public object outdent(object pos)
		{
			object parentPos = getParentPosition(pos);
			// The item is placed directly after its old parent, one level up.
			object gParentPos = getParentPosition(parentPos);
			detach(pos);
			return insertAfter(pos, gParentPos, parentPos);
		}

		//! Check if an item can be moved up
		/*!
		  \param pos Position
		  \sa moveUp
		  */
		public bool canMoveUp(object pos)
		{
			return (!getPrevActivePos(pos).Equals((object)0));
		}

		//! Move up an item
		/*!
		  \param pos Current item position
		  \sa canMoveUp
		  */
		public object moveUp(object pos)
		{
			object prevPos;
			prevPos = getPrevActivePos(pos);
			object parentPos;
			parentPos = getParentPosition(pos);
			object prevPrevPos;
			// With no active sibling two places back, the item becomes the first child of its
			// parent.
			prevPrevPos = getPrevActivePos(prevPos);
			detach(pos);
			if (!prevPrevPos.Equals((object)0))
			{
				return insertAfter(pos, parentPos, prevPrevPos);
			}
			else
			{
				return addHead(pos, parentPos);
			}
		}

		//! Check if an item can be moved down
		/*!
		  \param pos Current item position
		  \sa moveDown canMoveUp
		  */
		public bool canMoveDown(object pos)
		{
			return (!getNextActivePos(pos).Equals((object)0));
		}

		//! Move an item down
		/*!
		  \param pos Current item position
		  \sa canMoveDown

		  */
		public object moveDown(object pos)
		{
			object nextPos;
			nextPos = getNextActivePos(pos);
			object parentPos;
			parentPos = getParentPosition(pos);
			detach(pos);
			// The item is placed after its next active sibling. Inactive siblings in between stay
			// before it.
			return insertAfter(pos, parentPos, nextPos);
		}
		#endregion

		//! Find the maximum level of the child tree
		/*!
		  \param pos Current item position
		  \sa _getMaxChildLevel
		  */
		public uint getMaxChildLevel(object pos)
		{
			uint maxLevel = 0;
			_getMaxChildLevel(pos, ref maxLevel);
			return maxLevel;
		}

		//! Update the child level recursive
		/*!
		  \param pos Current Position
		  \param pMaxLevel Current max level
		  \sa getMaxChildLevel
		  */
		public void _getMaxChildLevel(object pos, ref uint pMaxLevel)
		{
			// The tree root is skipped, so only real items count. A childless item returns its own
			// level.
			if (isTreeRoot(pos) == false && pMaxLevel < getAt(pos).getLevel())
			{
				pMaxLevel = getAt(pos).getLevel();
			}

			for (object childPos = getChildPosition(pos, true); !childPos.Equals((object)0); childPos = getNextPosition(childPos))
			{
				_getMaxChildLevel(childPos, ref pMaxLevel);
			}
		}

		//! Check if all children are checked
		/*!
		  \param pos Current position to check
		  */
		public bool areAllChildrenChecked(object pos)
		{
			bool areAllChecked = true;
			// Items with no children count as all checked. Callers check the child count
			// separately.
			for (object childPos = this.getChildPosition(pos, true); !childPos.Equals((object)0); childPos = getNextPosition(childPos))
			{
				SDOutlineItem pItem = this.getAt(childPos);
				if (!pItem.isChecked())
				{
					areAllChecked = false;
					break;
				}
			}
			return areAllChecked;
		}

		//! Move an item to the top
		/*!
		  \param posSrc Item position
		  \param copy A boolean to set if it s a copy operation
		  \sa _moveItem getAt
		  */
		public object moveItemToTop(object posSrc, bool copy)
		{
			object newPosSrc = (object)0;

			if (copy)
			{
				List<object> vector;
				vector = new List<object>();

				// The source subtree is collected first. New items are then built from it in
				// order, with parents before children.
				branchToVector(posSrc, vector);

				SDOutlineItem pItem = new SDOutlineItem();
				object newPos = this.addHead(pItem, (object)0);
				if (newPos.Equals((object)0))
				{
					return (object)0;
				}

				SDOutlineRecord pRecord = new SDOutlineRecord();
				pRecord.BaseObj = getOutlineDbPtr().AppendRecordSet();
				if (pRecord.BaseObj == System.IntPtr.Zero)
				{
					this.removeAt(newPos);
					return (object)0;
				}

				SDOutlineItem pNewItem = getAt(newPos);
				SDOutlineItem pItem0 = getAt(vector[0]);
				// The source data is saved into its record before that record is copied into the
				// copy. The source text fields are cleared afterwards.
				pItem0.saveData();

				pRecord.BaseObj = getOutlineDbPtr().CopyRecord(pRecord.BaseObj, pItem0.getDBRecord().BaseObj);
				// Copies get id 0, so they are stored as new records rather than as the source.
				pRecord.SetId(0);

				pRecord.SetIndent(0);

				pItem0.clearDbTextFields();

				pNewItem.setDBRecord(pRecord);
				pNewItem.loadData();

				int nCount = vector.Count;

				object parentPos = newPos;
				newPosSrc = parentPos;

				for (int i = 1; i < nCount; i++)
				{
					SDOutlineRecord pRecord2 = new SDOutlineRecord();
					pRecord2.BaseObj = getOutlineDbPtr().AppendRecordSet();
					if (pRecord2.BaseObj == System.IntPtr.Zero)
					{
						return (object)0;
					}

					SDOutlineItem pItem2 = this.getAt(vector[i]);

					pItem2.saveData();

					pRecord2.BaseObj = getOutlineDbPtr().CopyRecord(pRecord2.BaseObj, pItem2.getDBRecord().BaseObj);
					pRecord2.SetId(0);

					pItem2.clearDbTextFields();

					// Each copied record is hung below the nearest already copied node whose level
					// is below the record's indent less the source's level. It is then set exactly one
					// level deeper.
					parentPos = this.findParent(pRecord2.GetIndent() - pItem0.getLevel(), parentPos);
					if (parentPos.Equals((object)0))
					{
						pRecord2.SetIndent(0);
					}

					uint myLevel = getAt(parentPos).getLevel();
					pRecord2.SetIndent(myLevel + 1);
					SDOutlineItem pNewColItem = new SDOutlineItem();
					parentPos = this.addTail(pNewColItem, parentPos);

					SDOutlineItem pColItem = getAt(parentPos);
					pColItem.setDBRecord(pRecord2);
					pColItem.loadData();
				}
			}
			else
			{
				object parentPos = getParentPosition(posSrc);
				object prevPos = getPrevPosition(posSrc);

				detach(posSrc);
				// When moving rather than copying, the subtree becomes the first top-level item.
				// Its levels are rebuilt from 0.
				this.addHead(posSrc, (object)0);

				SDOutlineItem pItem = this.getAt(posSrc);
				pItem.setLevel(0);

				updateChildrenLevel(posSrc, 1);
				parentPos = getParentPosition(posSrc);
				prevPos = getPrevPosition(posSrc);

				newPosSrc = posSrc;
				ensureVisible(newPosSrc);
			}

			if (!newPosSrc.Equals((object)0))
			{
				ensureVisible(newPosSrc);
				updateLineNrs(newPosSrc, 0);
				updateChildrenLineNrs(newPosSrc, true);
			}

			return newPosSrc;
		}

		//! Move an item
		/*!
		  \param posNewParent New parent position
		  \param posNewPrev Position to new prev
		  \param posSrc Old source position
		  \param copy A boolean to set if it s a copy operation
		  \sa getAt
		  */
		public object _moveItem(object posNewParent, object posNewPrev, object posSrc, bool copy)
		{
			object newPosSrc = (object)0;

			if (copy)
			{
				// Push all items of src tree into new vector
				List<object> vector;
				vector = new List<object>();

				branchToVector(posSrc, vector);

				// generate new item to be inserted
				SDOutlineItem pItem = new SDOutlineItem();

				object newPos = 0;
				if (posNewPrev.Equals((object)0))
				{
					newPos = this.addHead(pItem, posNewParent);
				}
				else
				{
					newPos = this.insertAfter(pItem, posNewParent, posNewPrev);
				}

				if (newPos.Equals((object)0))
				{
					return (object)0;
				}

				SDOutlineRecord pRecord = new SDOutlineRecord();
				pRecord.BaseObj = getOutlineDbPtr().AppendRecordSet();
				if (pRecord.BaseObj == System.IntPtr.Zero)
				{
					this.removeAt(newPos);
					return (object)0;
				}

				SDOutlineItem pNewItem = this.getAt(newPos);
				SDOutlineItem pItem0 = this.getAt(vector[0]);
				pItem0.saveData();

				// The source values are copied into the newly appended record, so the copy has its
				// own record.
				pRecord.BaseObj = getOutlineDbPtr().CopyRecord(pRecord.BaseObj, pItem0.getDBRecord().BaseObj);
				pRecord.SetId(0);

				uint newParentLevel = 0;
				if (!posNewParent.Equals((object)0))
				{
					SDOutlineItem pParentItem = this.getAt(posNewParent);
					newParentLevel = pParentItem.getLevel() + 1;
				}

				// The difference between the old and new level is applied to every descendant. For
				// example, a source at indent 3 dropped under a level 0 parent gets 1, a delta of
				// -2, so a child at indent 4 becomes 2.
				int levelDelta = (int)(newParentLevel - pRecord.GetIndent());  // this tells how much higher or deeper new item level is

				pRecord.SetIndent(newParentLevel);

				pItem0.clearDbTextFields();

				pNewItem.setDBRecord(pRecord);
				pNewItem.loadData();

				int nCount = vector.Count;

				object parentPos = newPos;
				newPosSrc = parentPos;

				for (int i = 1; i < nCount; i++)
				{

					SDOutlineRecord pRecord2 = new SDOutlineRecord();
					pRecord2.BaseObj = getOutlineDbPtr().AppendRecordSet();
					if (pRecord2.BaseObj == System.IntPtr.Zero)
					{
						return (object)0;
					}

					SDOutlineItem pItem2 = this.getAt(vector[i]);

					pItem2.saveData();

					pRecord2.BaseObj = getOutlineDbPtr().CopyRecord(pRecord2.BaseObj, pItem2.getDBRecord().BaseObj);
					pRecord2.SetId(0);

					pItem2.clearDbTextFields();

					// calc new indent with this level delta
					int newIndent = (int)(pRecord2.GetIndent() + levelDelta);

					// Each copied child is placed under the nearest copied node above its adjusted
					// indent. Its indent is then set one below that node.
					parentPos = this.findParent((uint)newIndent, parentPos);
					if (parentPos.Equals((object)0))
					{
						pRecord2.SetIndent(0);
					}

					SDOutlineItem pNewColItem = new SDOutlineItem();
					pRecord2.SetIndent(this.getAt(parentPos).getLevel() + 1);
					object colPos = this.addTail(pNewColItem, parentPos);

					SDOutlineItem pColItem = getAt(colPos);
					pColItem.setDBRecord(pRecord2);
					pColItem.loadData();
				}
			}
			else
			{
				object parentPos = getParentPosition(posSrc);
				object prevPos = getPrevPosition(posSrc);

				detach(posSrc);

				if (posNewPrev.Equals((object)0))
				{
					this.addHead(posSrc, posNewParent);
				}
				else
				{
					this.insertAfter(posSrc, posNewParent, posNewPrev);
				}

				int newLevel = 0;
				if (!posNewParent.Equals((object)0))
				{
					SDOutlineItem pParentItem = this.getAt(posNewParent);
					newLevel = (int)pParentItem.getLevel() + 1;
				}

				SDOutlineItem pSrcItem = getAt(posSrc);
				pSrcItem.setLevel((uint)newLevel);

				updateChildrenLevel(posSrc, (uint)(newLevel + 1));
				parentPos = getParentPosition(posSrc);
				prevPos = getPrevPosition(posSrc);

				newPosSrc = posSrc;
				ensureVisible(newPosSrc);
			}
			ensureVisible(newPosSrc);

			// In auto-check mode, the moved item may complete its new parent's children. Its own
			// state is then carried up.
			if (isAutoCheckMode())
			{
				object parentPos = newPosSrc;
				if (!parentPos.Equals((object)0) && getAt(parentPos).isChecked() == false && areAllChildrenChecked(parentPos) && getChildCount(parentPos) > 0)
				{
					getAt(parentPos).check(true);
					checkParents(parentPos);
				}

				if (!newPosSrc.Equals((object)0))
				{
					SDOutlineItem pItem = getAt(newPosSrc);
					if (pItem.isChecked())
					{
						checkParents(newPosSrc);
					}
					else
					{
						uncheckParents(newPosSrc);
					}
				}
			}

			// Any move or copy can affect any sibling group, so the whole tree is renumbered.
			updateAllLineNrs();
			return newPosSrc;
		}

		//! Move Item up, down, to top or bottom
		/*!
		  \param mousePos Current mouse position
		  \param level Current level
		  \param posIns Position to be inserted
		  \param posSrc old source position
		  \param copy A boolean to set if it s a copy operation
		  \sa getAt
		  */
		public object moveItem(int mousePos, uint level, object posIns, object posSrc, bool copy)
		{
			object newPosSrc = (object)0;

			switch (mousePos)
			{
				case TARGET_TOP:
					return moveItemToTop(posSrc, copy);

				case TARGET_MIDDLE:
					// is same as insert after
					if (posSrc == posIns)
					{  // check level
						newPosSrc = posIns;
						{
							SDOutlineItem pItem = getAt(posSrc);
							if (pItem.getLevel() < level)
							{
								if (canMoveRightItem(posSrc, 0) == true)
								{
									for (int j = (int)(level - pItem.getLevel()); j != 0 && canMoveRightItem(posSrc, 0); --j)
									{
										moveRightItem(posSrc);
									}
								}
							}
							else if (pItem.getLevel() > level)
							{
								if (canMoveLeftItem(posSrc) == true)
								{
									moveLeftItem(posSrc);
								}
							}
						}
						return newPosSrc;
					}

					// find pos to insert
					object prevPos = getPrevVisible(posIns);
					if (prevPos.Equals((object)0))
					{
						prevPos = moveItemToTop(posSrc, copy);
						return prevPos;
					}

					// The search looks for an item at the requested level on the path up from
					// there, to insert after. If none is found, the item goes first under the
					// nearest shallower ancestor.
					object newPrevPos = findPrev(level, prevPos);
					object newParentPos = (object)0;
					if (newPrevPos.Equals((object)0))
					{  // use next parent
						newParentPos = findParent(level, prevPos);
					}
					else
					{  // get the parent
						newParentPos = getParentPosition(newPrevPos);
					}
					// An item cannot go into its own subtree or follow itself, so nothing is moved.
					if (isChildOf(posSrc, newParentPos) || newPrevPos.Equals(posSrc))
					{  // can't hold yourself
						return (object)0;
					}
					newPosSrc = _moveItem(newParentPos, newPrevPos, posSrc, copy);
					return newPosSrc;

				case TARGET_BOTTOM:
					// Dropping at the bottom uses the last visible item as the reference, with the
					// same level rules.
					object lastPos = getLastVisible();
					object pNewPrevPos = findPrev(level, lastPos);
					object pNewParentPos = (object)0;
					if (pNewPrevPos.Equals((object)0))
					{  // use next parent ; if the parent was not found just ignore level
						pNewParentPos = findParent(level, lastPos);
					}
					else
					{  // get the parent
						pNewParentPos = getParentPosition(pNewPrevPos);
					}
					if (isChildOf(posSrc, pNewParentPos) || pNewPrevPos.Equals(posSrc))
						return (object)0;
					return _moveItem(pNewParentPos, pNewPrevPos, posSrc, copy);
				default:
					return newPosSrc; // nothing inserted
			}
		}

		#region Numberinganddividervalues
		//! Get the current numbering
		public void getNumbering(byte[] pNm)
		{
			getOutlineDbPtr().getNumbering(pNm);
		}

		//! Set the numbering for the outline, check it before
		/*!
		  \param pNm numbering Byte object
		  \sa validateNumbering
		  */
		public void setNumbering(byte[] pNm)
		{
			validateNumbering(pNm);
			getOutlineDbPtr().setNumbering(pNm);
		}

		//! Get line numbers
		/*!
		  \param pos Position
		  \param pLineNrs An array of int values of line numbers
		  \param pSize Size of the array
		  */
		public void getLineNrs(object pos, int[] pArrLineNrs, out int pSize)
		{
			pSize = 0;
			object opos = pos;
			int index = 0;
			// The item's own number comes first, then its parents' up to the top level. The array
			// must hold at least as many entries as the item's depth.
			while (!opos.Equals((object)0))
			{
				SDOutlineItem pItem = getAt(opos);
				pArrLineNrs[index] = (int)pItem.getLineNr();
				index++;
				opos = getParentPosition(opos);
			}

			pSize = index;
		}

		//! Check the valid values of a numbering object
		/*!
		  \param pNm numbering Byte object
		  */
		public bool validateNumbering(byte[] pNm)
		{
			bool ok = true;
			for (int i = 0; i < LEVEL_COUNT; i++)
			{
				// Allowed styles are 0 to 6. Larger values are reset to 0 in the caller's array,
				// and false is returned.
				if (pNm[i] < 0 || pNm[i] > 6)
				{
					pNm[i] = 0;
					ok = false;
				}
			}
			return ok;
		}

		public void setMaxLineNr(uint level, object pos, int maxNr)
		{
			SDOutlineItem.isValidLevel(level);
			// Keeps the highest line number seen per level, with the parent of that item. Values
			// only grow here.
			if (maxNr > m_maxLineNr[level].MaxLinNr)
			{
				m_maxLineNr[level].MaxLinNr = maxNr;
				m_maxLineNr[level].pos = getParentPosition(pos);
			}
		}
		public bool isActive(object pos)
		{
			// With checked items hidden, a checked item is inactive. Navigation, numbering and
			// visibility then skip it.
			if (m_bShowCheckedItems)
			{
				return true;
			}

			SDOutlineItem item = getAt(pos);
			return !item.isChecked();
		}
		#endregion
	}
}
