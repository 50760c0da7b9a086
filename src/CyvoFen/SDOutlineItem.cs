using System;
using System.Linq;

namespace CyvoFen
{
    /// <summary>
    /// Represents a single item of an outline (tree structure)
    /// </summary>
    public class SDOutlineItem
    {
        private SDOutlineRecord m_pRecord;	// Index to DB record
        private uint m_id;

        private uint m_lineNr;	// Lijnnumer

        private uint m_level;	// Indentationlevel allows values from 0 to 9
        private bool m_checked;	// Has any checkmark
        private bool m_expanded;	// Is Expanded

        private SIZE m_drawingSize;
        private string ItemText;
        private string m_noteTxt;	// Note buffer
        private bool m_deleted; // Set to true in the association list to indicate that the item has been deleted
        //!Drawing size
        public struct SIZE
        {
            public int cx;	//!< width
            //!< height
            public int cy;
        };

        public SDOutlineItem()
        {

            m_deleted = false;
            // No record is attached. loadData, saveData and the drawing methods dereference
            // getDBRecord() and throw until setDBRecord is called.
            m_pRecord = null;
            setId(0);
            m_level = 0;
            m_checked = false;
            m_expanded = false;
            m_drawingSize.cx = m_drawingSize.cy = 0;
            m_noteTxt = "";
            ItemText = "";
            setLineNr(0);
        }

        //! Constructor
        /*!
\param pRecord  address of the structure that will hold the DB-Record for read/write operations
*/
        public SDOutlineItem(SDOutlineRecord pRecord)
        {
            setLineNr(0);
            m_deleted = false;
            setId(0);
            setDBRecord(pRecord);
            m_level = 0;
            m_checked = false;
            m_expanded = false;
            m_drawingSize.cx = m_drawingSize.cy = 0;
            m_noteTxt = "";
            ItemText = "";
        }

        //////////////////////////////////////////////////////////////////////
        // 
        /*! \brief  Loads data from structure pointed to internally
\return  void

*/
        public void loadData()
        {
            setId(getDBRecord().GetId());
            m_level = getDBRecord().GetIndent();

            // Out-of-range indent from the database falls back to 0 instead of failing the load.
            if (!isValidLevel(m_level))
                m_level = 0;

            m_checked = getDBRecord().GetChecked();
            m_expanded = getDBRecord().GetExpanded();

            int cx, cy;
            cx = cy = 0;

            getDBRecord().GetDrawingSize(out cx, out cy);

            m_drawingSize.cx = cx;
            m_drawingSize.cy = cy;

            // Text and note are copied out before clearDbTextFields releases the record's buffers.
            // Reversing the order would lose them.
            getDBRecord().GetText(out ItemText);


            m_noteTxt = "";
            if (getDBRecord().HasNote())
            {
                getDBRecord().GetNote(out m_noteTxt);
            }

            // Clear dynamically allocated DB fields
            clearDbTextFields();
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Saves item data into structure pointed to internally
\return  void

*/
        public void saveData()
        {
            // Drawing data is not written here. It goes to the record directly through setDrawing
            // and deleteDrawing.
            getDBRecord().SetId(getId());
            getDBRecord().SetIndent(m_level);
            getDBRecord().SetChecked(m_checked);
            getDBRecord().SetExpanded(m_expanded);

            getDBRecord().SetText(GetItemText());

            getDBRecord().SetNote(m_noteTxt);
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Expands respectively unexpands the item
\return  void

*/
        public void expand(bool bExpand)
        { m_expanded = bExpand; }
        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Checks respectively unchecks the item
\return  void

*/
        public void check(bool bChecked)
        { m_checked = bChecked; }

        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Retrieves the DB record
\return  DB-record pointer; NULL if no pointer hold internally

*/
        public SDOutlineRecord getDBRecord()
        {
            return m_pRecord;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Assigns a new DB record
\param pRecord  new db-record-structure to hold for operations
\return  void

*/
        public void setDBRecord(SDOutlineRecord pRecord)
        {
            m_pRecord = pRecord;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Retrieves the level of indentation of an item
\return  indentation level (0-9)

*/
        public uint getLevel()
        {
            return m_level;
        }


        public string GetItemText()
        {
            return ItemText;
        }

        #region ItemType

        public void SetItemText(string Text)
        {
            ItemText = Text;
        }


        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Sets the item level
\param Level  level of item to be applied - is normalized internally
\return  void
*/
        public void setLevel(uint Level)
        {
            // Always false for a uint, so this check has no effect.
            if (Level < 0)
                Level = 0;

            // FIRST_LEVEL + LEVEL_COUNT is 10, so valid levels are 0..9. Example: 12 is stored as
            // 9.
            if (Level >= FIRST_LEVEL + LEVEL_COUNT)
                Level = getMaxValidLevel();

            m_level = Level;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Checks if the given level is valid

\param Level  level to check
\return  TRUE means item level is at least 0 and at most 9, else FALSE is
returned.
*/
        public static bool isValidLevel(long Level)
        {
            if (Level < FIRST_LEVEL)
                return false;

            // The upper bound is exclusive: 10 is invalid and 9 is the highest level.
            if (Level >= FIRST_LEVEL + LEVEL_COUNT)
                return false;

            return true;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Gets the maximum valid item level

\return  level of indentation of an item
*/
        public uint getMaxValidLevel()
        {
            return 9;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Returns a pointer to the attached Note Text
\returns  zero-terminated string

*/
        public string getNoteText()
        {
            return m_noteTxt;
        }
        public void setNoteText(string pText)
        {
            m_noteTxt = pText;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Indicates if association is holding a drawing

\return  TRUE if association holds a drawing; FALSE otherwise
*/
        public bool hasDrawing()
        {
            // The cached width decides, so it is valid only after loadData or setDrawing has
            // refreshed the size. A record with a drawing but zero width reports none.
            return this.getDibSize().cx > 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves the drawing that is attached

\return  handle that holds the drawing, else NULL.
*/
        public IntPtr getDrawing()
        {
            if (hasDrawing())
                return getDBRecord().GetDrawing();

            return IntPtr.Zero;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Attaches a new drawing
\param Dib  new drawing
\return  void
*/
        public void setDrawing(IntPtr Dib)
        {
            // The size is read back from the record after storing, so the cache reflects what the
            // record holds rather than the handle passed in.
            getDBRecord().SetDrawing(Dib);

            int cx, cy;
            cx = cy = 0;

            getDBRecord().GetDrawingSize(out cx, out cy);

            m_drawingSize.cx = cx;
            m_drawingSize.cy = cy;
        }

        #endregion


        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Indicates if item has some note text attached

\return  TRUE if item actually holds some note text; FALSE otherwise
*/
        public bool hasNote()
        {
            // Throws NullReferenceException if setNoteText was given null.
            if (m_noteTxt.Length != 0)
                return true;

            return false;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Checks the checked status
\return  TRUE if the item is checked; FALSE otherwise
*/
        public bool isChecked()
        {
            return m_checked;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*! \brief  Checks the expanded status
\return  TRUE if items sub-nodes are to be visible

*/
        public bool isExpanded()
        {
            return m_expanded;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Deletes storage for items notepad text
*/
        public void deleteNote()
        {
            setNoteText("");
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Deletes drawing information

\return  void
*/
        public void deleteDrawing()
        {
            // Zero the cached size too, so hasDrawing and getDrawing stop reporting the drawing.
            getDBRecord().DeleteBitmap();
            m_drawingSize.cx = m_drawingSize.cy = 0;
        }

        public SDOutlineItem.SIZE getDibSize()
        {
            return m_drawingSize;
        }

        public uint getId()
        {
            return m_id;
        }
        public void setId(uint Id)
        {
            this.m_id = Id;
        }
        public void setLineNr(uint lineNr)
        {
            this.m_lineNr = lineNr;
        }
        public uint getLineNr()
        {
            return m_lineNr;
        }


        //---------------------------------------------------------------------------
        public const int FIRST_LEVEL = 0;	//!< Index of first valid indentation level
        /// <summary>
        /// Used as a count, not an index: levels run from FIRST_LEVEL to FIRST_LEVEL + LEVEL_COUNT -
        /// 1.
        /// </summary>
        public const int LEVEL_COUNT = 10;	//!< Number of valid indentation levels

        public void setDeleted(bool del)
        {
            m_deleted = del;
        }

        public bool isDeleted()
        {
            return m_deleted;
        }
        //---------------------------------------------------------------------------
        public void clearDbTextFields()
        {
            // Clear dynamically allocated DB fields
            getDBRecord().DeleteText();

            // Deleting the note only if present; the text is deleted unconditionally.
            if (getDBRecord().HasNote())
                getDBRecord().DeleteNote();
        }
    }
}
