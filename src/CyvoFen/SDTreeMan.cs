using System;

namespace CyvoFen
{
    /// <summary>
    /// Generic tree of doubly linked sibling lists hung under a hidden sentinel root. A position is
    /// an object: either a CTreeNode or the boxed int 0, which stands for the root or for "no
    /// node".
    /// </summary>
    public class SDTreeMan<T>
    {
        public CTreeNode m_root;
        private uint m_nCount;
        /// <summary>
        /// Public and never read by the members shown here.
        /// </summary>
        public object pos = 0;
        public SDTreeMan()
        {
            m_root = new CTreeNode();
            m_nCount = 0;
        }
        /// <summary>
        /// Every structural insert must pair with exactly one call to this. Otherwise a parent's
        /// child counter and the tree total drift away from the real links.
        /// </summary>
        public void INC_ITEMS(object pParent)
        {
            ((CTreeNode)pParent).nNrOfChildren++;
            m_nCount++;
        }

        /// <summary>
        /// Counterpart of INC_ITEMS, to be called once per unlink. Both counters are unsigned or
        /// plain, so calling it on an empty parent goes below zero (or wraps m_nCount) without any
        /// check.
        /// </summary>
        public void DEC_ITEMS(object pParent)
        {
            ((CTreeNode)pParent).nNrOfChildren--;
            m_nCount--;
        }

        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Checks if pos is equal to root position

\return  TRUE if pos is the root node, FALSE otherwise
*/
        public bool isTreeRoot(object pos)
        {
            // Only the sentinel itself matches. The boxed 0 that the other methods accept for the
            // root is not equal to m_root, so isTreeRoot(0) returns false.
            if (this.m_root.Equals(pos))
                return true;
            else
                return false;
        }


        public uint getCount()
        {
            return m_nCount;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Gets the number of direct child nodes of the given node

\param posParent  position of parent node
\return  the number of direct child nodes
*/
        public uint getChildCount(object posParent)
        {
            // A boxed 0 selects the sentinel root. Any other value must be a CTreeNode, or the
            // cast throws InvalidCastException.
            if (!posParent.Equals(0))
                return (uint)((CTreeNode)posParent).nNrOfChildren;
            else
                return (uint)this.m_root.nNrOfChildren;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Gets the position of the top level (first) node

\return  position of top level node or NULL if there are no entries
*/
        public object getRootPosition()
        {
            // Returns the first top-level node, not the sentinel. On an empty tree it returns 0,
            // so callers must test with Equals(0) rather than with null.
            if (m_root.pFirstChildNode != null)
                return m_root.pFirstChildNode;
            else
                return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Gets the position of the parent of a node

\param pos  the position of the node to look-up the parent
\return  position of parent node or root node if there is no parent node (top-level) or NULL if node passed was not valid
*/
        public object getParentPosition(object pos)
        {
            // Top-level nodes have the sentinel as parent, and that is reported as 0. A node with
            // no parent link also yields 0, so both cases look the same to the caller.
            if (((CTreeNode)pos).pParentNode != null)
            {
                if (((CTreeNode)pos).pParentNode.Equals(this.m_root))
                {
                    return 0;
                }
                else
                {
                    return ((CTreeNode)pos).pParentNode;
                }
            }
            else
            {
                return 0;
            }

        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Adds an item to the head of a group or to the root

\param pItemData  item to add
\param posParent  position of the parent node under which the new node should be added or 0 if the top-level/root node should be the parent
\return  position of new node
\sa SDTreeMan::addTail()
*/
        public object addHead(T pItemData, object posParent)
        {
            CTreeNode pParent;

            // The same 0-means-root convention applies throughout, so a null posParent throws
            // NullReferenceException on Equals instead of selecting the root.
            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            CTreeNode pNewNode = new CTreeNode();
            pNewNode.data = pItemData;	// Data of the New Node

            pNewNode.pParentNode = pParent;		// Parent of the New Node
            pNewNode.pPrevNode = null;		// Previous of the New Node

            // Existing children: the new node goes in front of the current first child. Empty
            // group: it also becomes the last child, so both ends stay valid.
            if (pParent.pFirstChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pFirstChildNode.pPrevNode = pNewNode;
                pNewNode.pNextNode = pParent.pFirstChildNode;
            }
            else
            {
                // Initalize the New Node
                //link the New node with the Last Node and Itself
                pNewNode.pNextNode = null;
                pParent.pLastChildNode = pNewNode;
            }

            pParent.pFirstChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            // pNewNode was just constructed and cannot be null, so the 0 return below is never
            // reached.
            if (pNewNode != null)
                return pNewNode;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Adds an item to the end of a group or to the root

\param pItemData  item to add
\param posParent  position of the parent node under which the new node should be added; null if new node should be added at root level
\return  position of new node
\sa SDTreeMan::addHead()
*/
        public object addItemtoTail(T pItemData, CTreeNode posParent)
        {
            CTreeNode pParent;

            if (posParent != null)
                pParent = posParent;
            else
                pParent = m_root;

            CTreeNode pNewNode = new CTreeNode();
            pNewNode.data = pItemData; //Data of the New Node

            pNewNode.pNextNode = null;		// Next of the New Node
            pNewNode.pParentNode = pParent;		// Parent of the New Node

            if (pParent.pLastChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pLastChildNode.pNextNode = pNewNode;
                pNewNode.pPrevNode = pParent.pLastChildNode;
            }
            else
            {
                // Initalize the New Node
                // link the New node with the Last Node and Itself
                pNewNode.pPrevNode = null;
                pParent.pFirstChildNode = pNewNode;
            }

            pParent.pLastChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            if (pNewNode != null)
                return pNewNode;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Inserts an entry into the tree-hold

\param pItemData  item data to be inserted
\param posParent  the parent of the new node - through this method insertion at top-level / root is possible - use 0 in this case
\param posAfter  position of node after which the new node shall be inserted - NULL until now meant append after last element
\return  position of new item
\sa SDTreeMan::addTail(T, object)
\sa SDTreeMan::addTail(object, object)
\sa SDTreeMan::addHead(T, object)
\sa SDTreeMan::addHead(object, object)
*/
        public object insertAfter(T pItemData, object posParent, object posAfter)
        {
            // A posAfter of 0 means append at the end of the group rather than insert at the
            // front.
            if (posAfter.Equals(0))
                return addTail(pItemData, posParent);

            CTreeNode pParent;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            CTreeNode pPrevEntry = (CTreeNode)posAfter;

            // Rejects an anchor that belongs to another group and returns 0 without linking
            // anything. Otherwise the new node would be spliced into a foreign sibling list under
            // the wrong parent.
            if (!pPrevEntry.pParentNode.Equals(pParent))
                return 0;

            // Appending after the last child goes through addTail. The splice below dereferences
            // pNewEntry.pNextNode, which would be null for the last child.
            if (pParent.pLastChildNode.Equals(pPrevEntry))
                return addTail(pItemData, posParent); // posAfter was last child - item needs to be appended instead of inserted

            CTreeNode pNewEntry = new CTreeNode();
            pNewEntry.data = pItemData; //Data of the New Node

            // Order matters: the new node must copy pPrevEntry.pNextNode before pPrevEntry is
            // repointed. Example: for A<->C, inserting B after A reads C first, then sets A.next=B
            // and C.prev=B.
            pNewEntry.pParentNode = pParent;
            pNewEntry.pPrevNode = pPrevEntry;
            pNewEntry.pNextNode = pPrevEntry.pNextNode;
            pPrevEntry.pNextNode = pNewEntry;
            pNewEntry.pNextNode.pPrevNode = pNewEntry;

            INC_ITEMS(pParent);

            if (pNewEntry != null)
                return pNewEntry;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Removes an entry at the given position

\param pos  position of node to remove - all child nodes will be removed as well
\return  void
*/
        public void removeAt(object pos)
        {
            // Children go first, while pos still links into the tree. removeChildren has an empty
            // body, so the subtree stays attached to the unlinked node and is not subtracted from
            // the counts.
            removeChildren(getChildPosition(pos, true));

            CTreeNode pNext = ((CTreeNode)pos).pNextNode;
            CTreeNode pPrev = ((CTreeNode)pos).pPrevNode;
            CTreeNode pParent = ((CTreeNode)pos).pParentNode;

            //Set the pointers of pPrev and Next
            if (pPrev != null)
                pPrev.pNextNode = pNext;
            else
                pParent.pFirstChildNode = pNext;

            if (pNext != null)
                pNext.pPrevNode = pPrev;
            else
                pParent.pLastChildNode = pPrev;


            // Only the removed node itself is subtracted from the counts.
            DEC_ITEMS(pParent);
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Removes all entries out of the tree-hold
*/
        public void removeAll()
        {
            if (m_root != null)
            {
                // Remove Children
                removeChildren(m_root.pFirstChildNode);

                // The sentinel's child pointers are reset here, and its nNrOfChildren and m_nCount
                // with them, so counts report an empty tree afterwards.
                m_root.pFirstChildNode = m_root.pLastChildNode = null;
                m_root.nNrOfChildren = 0;
                m_nCount = 0;
            }
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves the position of the first or last child of node posParent

\param posParent  position of node holding the child items
\param bFirst  TRUE if the position shall be returned of the first entry; FALSE if position shall be returned of the last entry
\return  position of node that is the first or last child of passed node or 0 if there are no child nodes
*/
        public object getChildPosition(object posParent, bool bFirst)
        {
            // 0 selects the sentinel. Like the other branch, this one returns 0 rather than null
            // when there are no top-level nodes, so a caller's Equals(0) test ends its walk.
            if (posParent.Equals(0))
            {
                if (bFirst)
                    return (object)m_root.pFirstChildNode ?? 0;
                else
                    return (object)m_root.pLastChildNode ?? 0;
            }
            else
            {
                if (bFirst)
                {
                    if (((CTreeNode)posParent).pFirstChildNode != null)
                        return ((CTreeNode)posParent).pFirstChildNode;
                    else
                        return 0;
                }
                else
                {
                    if (((CTreeNode)posParent).pLastChildNode != null)
                        return ((CTreeNode)posParent).pLastChildNode;
                    else
                        return 0;
                }
            }
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves the position of the sibling of given node

\param pos  position of node to retrieve sibling for
\return  the position of the next node; 0 if the given node is the last one

*/
        public object getNextPosition(object pos)
        {
            if (((CTreeNode)pos).pNextNode != null)
                return ((CTreeNode)pos).pNextNode;
            else
                return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves the position of the previous sibling of given node

\param pos  position of node to retrieve previous sibling for
\return  the position of the previous node; 0 if the given node is the first one

*/
        public object getPrevPosition(object pos)
        {
            // Tolerates 0 as input. getNextPosition has no such guard and throws
            // InvalidCastException if given 0.
            if (!pos.Equals(0))
            {
                if (((CTreeNode)pos).pPrevNode != null)
                    return ((CTreeNode)pos).pPrevNode;
                else
                    return 0;
            }

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves item data for the given node

\param pos  position of node to retrieve data for
\param pItemData  reference to variable to be filled with the item data
\return  void

*/
        public void getAt(object pos, ref T pItemData)
        {
            if (!pos.Equals(0))
                pItemData = ((CTreeNode)pos).data;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves item data for the given node

\param pos  position of node to retrieve data for
\return on success item data
\return failure (0)

*/
        public T getAt(object pos)
        {
            // A 0 position yields default(T): null for reference types.
            if (!pos.Equals(0))
                return (pos as CTreeNode).data;

            return default(T);
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Changes the item data of the given node

\param pos  position of node to change item data at
\param pItemData  new item data
\return  void

*/
        public void setAt(object pos, T pItemData)
        {
            if (!pos.Equals(0))
                (pos as CTreeNode).data = pItemData;

        }
        //It  must be cloned and implemented in the actual DataModel in order to 
        //cast the posParent node and make the actual comparison. 
        public bool sortChildren(object posParent, bool bAscending)
        {
            return true;
        }

        /// <summary>
        /// Always returns null, whatever the input.
        /// </summary>
        public object find(T pItemData, object posParent)
        {
            if (posParent != null)
            {
                CTreeNode pParentEntry = (CTreeNode)posParent;
            }

            return null;

        }


        public void removeChildren(object pos)
        {
        }
        /// <summary>
        /// Relinks an already existing node at the head of posParent's group. The node should first
        /// be taken out of its old list with detach, or that list keeps pointing at it.
        /// </summary>
        public object addHead(object posItem, object posParent)
        {
            CTreeNode pParent;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            // Fields of the moved node are overwritten, but its own children stay attached, so a
            // whole subtree moves with it.
            CTreeNode pNewNode = (CTreeNode)posItem;

            pNewNode.pParentNode = pParent;		// Parent of the New Node
            // The old pPrevNode is cleared here. pNextNode is set in both branches below, so no
            // stale sibling link survives.
            pNewNode.pPrevNode = null;		// Previous of the New Node

            if (pParent.pFirstChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pFirstChildNode.pPrevNode = pNewNode;
                pNewNode.pNextNode = pParent.pFirstChildNode;
            }
            else
            {
                // Initalize the New Node
                //link the New node with the Last Node and Itself
                pNewNode.pNextNode = null;
                pParent.pLastChildNode = pNewNode;
            }

            pParent.pFirstChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            if (pNewNode != null)
                return pNewNode;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Adds an item to the end of a group or to the root

\param pItemData  item to add
\param posParent  position of the parent node under which the new node should be added or 0 if the top-level/root node should be the parent
\return  position of new node
\sa SDTreeMan::addTail()
*/
        public object addPostoTail(object posItem, object posParent)
        {
            CTreeNode pParent;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            // Same relinking as addHead(object, object), but at the tail. The item must already be
            // detached.
            CTreeNode pNewNode = (CTreeNode)posItem;

            pNewNode.pNextNode = null;		// Next of the New Node
            pNewNode.pParentNode = pParent;		// Parent of the New Node

            if (pParent.pLastChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pLastChildNode.pNextNode = pNewNode;
                pNewNode.pPrevNode = pParent.pLastChildNode;
            }
            else
            {
                // Initalize the New Node
                // link the New node with the Last Node and Itself
                pNewNode.pPrevNode = null;
                pParent.pFirstChildNode = pNewNode;
            }

            pParent.pLastChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            if (pNewNode != null)
                return pNewNode;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Inserts an entry into the tree-hold

\param pItemData  item data to be inserted
\param posParent  the parent of the new node - through this method insertion at top-level / root is possible - use 0 in this case
\param posAfter  position of node after which the new node shall be inserted - NULL until now meant append after last element
\return  position of new item
\sa SDTreeMan::addTail(T, object)
\sa SDTreeMan::addTail(object, object)
\sa SDTreeMan::addHead(T, object)
\sa SDTreeMan::addHead(object, object)
*/
        public object insertAfter(object posItem, object posParent, object posAfter)
        {
            if (posAfter.Equals(0))
                return this.addPostoTail(posItem, posParent);

            CTreeNode pParent;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            CTreeNode pPrevEntry = (CTreeNode)posAfter;

            // Reference comparison, unlike the Equals call in the T overload. CTreeNode does not
            // override Equals, so both behave the same.
            if (pPrevEntry.pParentNode != pParent)
                return 0;

            if (pParent.pLastChildNode == pPrevEntry)
                return this.addPostoTail(posItem, posParent); // posAfter was last child - item needs to be appended instead of inserted

            // Same splice order as the T overload: read pPrevEntry.pNextNode before overwriting
            // it.
            CTreeNode pNewEntry = (CTreeNode)posItem;

            pNewEntry.pParentNode = pParent;
            pNewEntry.pPrevNode = pPrevEntry;
            pNewEntry.pNextNode = pPrevEntry.pNextNode;
            pPrevEntry.pNextNode = pNewEntry;
            pNewEntry.pNextNode.pPrevNode = pNewEntry;

            INC_ITEMS(pParent);

            if (pNewEntry != null)
                return pNewEntry;

            return 0;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Removes an entry at the given position

\param pos  position of node to remove - any child nodes are left untouched; if child nodes are present this will result in an invalid tree structure!
\return  void
*/
        public void detach(object pos)
        {
            // Unlinks pos from its siblings and parent counts but leaves pos's own pointers and
            // children intact, so it can be relinked by addHead, addPostoTail, insertAfter or
            // addTail.
            CTreeNode pNext = ((CTreeNode)pos).pNextNode;
            CTreeNode pPrev = ((CTreeNode)pos).pPrevNode;
            CTreeNode pParent = ((CTreeNode)pos).pParentNode;

            //Set the pointers of pPrev and Next
            if (pPrev != null)
                pPrev.pNextNode = pNext;
            else
                pParent.pFirstChildNode = pNext;

            if (pNext != null)
                pNext.pPrevNode = pPrev;
            else
                pParent.pLastChildNode = pPrev;

            // Decrements by one even if pos carries a subtree. The re-add then increments by one,
            // so the totals stay balanced across a move.
            DEC_ITEMS(pParent);
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves if node at given position is somehow a child of the second node given

\param posParent  position of node to retrieve the parent for
\param posChild  position of node that might be a child of the first one

\return  TRUE if node at position PosChild is somehow a child of node PosParent; FALSE otherwise
\sa isParentOf()
*/
        public bool isChildOf(object posParent, object posChild)
        {
            // Counts a node as its own descendant, so moving a node under itself is also rejected
            // by this test.
            if (posParent.Equals(posChild))
                return true;

            // Depth-first search of the whole subtree under posParent. Its cost grows with the
            // subtree size, and a posParent of 0 searches the entire tree.
            for (object pos = getChildPosition(posParent, true); !pos.Equals(0); pos = getNextPosition(pos))
            {
                if (isChildOf(pos, posChild))
                    return true;
            }
            return false;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Looks up the node at the top-level in a given node hierarchy

\param posParent  position of node that is in the hierarchy - the top-level / root node is then retrieved

\return  position of the top-level node 
*/
        public object getTopParentPos(object pos)
        {
            object posLastParent = pos;

            // Climbs until getParentPosition reports 0, which happens at a top-level node.
            // Example: for C under B under top-level A, the result is A.
            for (object posParent = getParentPosition(pos); !posParent.Equals(0); posParent = getParentPosition(posParent))
                posLastParent = posParent;

            return posLastParent;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Retrieves if node at given position is somehow a child of the second node given

\param posParent  position of node to retrieve the parent for
\param posChild  position of node that might be a child of the first one

\return  TRUE if node at position PosChild is somehow a child of node PosParent; FALSE otherwise
\sa isParentOf()
*/
        public bool isParentOf(object posParent, object pos)
        {
            object posTop = pos;

            // Walks up from pos, comparing references. Since the sentinel parent is reported as 0,
            // a posParent of 0 only matches after climbing past the top level, so every node
            // counts as a child of 0.
            while (!posTop.Equals(0) && posTop != posParent)
                posTop = getParentPosition(posTop);

            return posTop == posParent;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Adds an item to the end of a group or to the root

\param pItemData  item to add
\param posParent  position of the parent node under which the new node should be added
\return  position of new node
\sa SDTreeMan::addTail()
*/
        public object addTail(object posItem, object posParent)
        {
            // Same as addPostoTail but always returns the node. The T-data insertAfter relies on
            // it to append.
            CTreeNode pParent = null;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            CTreeNode pNewNode = (CTreeNode)posItem;

            pNewNode.pNextNode = null;		// Next of the New Node
            pNewNode.pParentNode = pParent;		// Parent of the New Node

            if (pParent.pLastChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pLastChildNode.pNextNode = pNewNode;
                pNewNode.pPrevNode = pParent.pLastChildNode;
            }
            else
            {
                // Initalize the New Node
                // link the New node with the Last Node and Itself
                pNewNode.pPrevNode = null;
                pParent.pFirstChildNode = pNewNode;
            }

            pParent.pLastChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            return pNewNode;
        }
        //////////////////////////////////////////////////////////////////////
        //
        /*!
\brief  Adds an item to the end of a group or to the root

\param pItemData  item to add
\param posParent  position of the parent node under which the new node should be added
\return  position of new node
\sa SDTreeMan::addTail()
*/
        public object addTail(T pItemData, object posParent)
        {
            CTreeNode pParent;

            if (!posParent.Equals(0))
                pParent = (CTreeNode)posParent;
            else
                pParent = m_root;

            CTreeNode pNewNode = new CTreeNode();
            pNewNode.data = pItemData; //Data of the New Node

            pNewNode.pNextNode = null;		// Next of the New Node
            pNewNode.pParentNode = pParent;		// Parent of the New Node

            if (pParent.pLastChildNode != null)	// Checking the Last Node		
            {
                // Link the New node with the Last Node and Itself
                pParent.pLastChildNode.pNextNode = pNewNode;
                pNewNode.pPrevNode = pParent.pLastChildNode;
            }
            else
            {
                // Initalize the New Node
                // link the New node with the Last Node and Itself
                pNewNode.pPrevNode = null;
                pParent.pFirstChildNode = pNewNode;
            }

            pParent.pLastChildNode = pNewNode;	// Parent assign the Last Child New Node

            INC_ITEMS(pParent);

            return pNewNode;
        }


        //! Node for template-based linked-list
        /*! Defines all neccessary members for template-based linked-list; data itself can be freely used
*/
        public class CTreeNode
        {
            public CTreeNode pParentNode;	//!< pointer to parent node if there is one o remains NULL
            public CTreeNode pPrevNode;	//!< pointer to previous sibling node or remains 0;
            public CTreeNode pNextNode;	//!< pointer to next sibling node or stays 0
            public CTreeNode pFirstChildNode;	//!< pointer to first child - is being set with every child appended
            public CTreeNode pLastChildNode;	//!< pointer to last child - is being set with every child appended
            public int nNrOfChildren;		//!< simple counter - holds number of child nodes present

            public T data;

            public CTreeNode()
            {
                // A boxed int cast with 'as' to CTreeNode gives null, so both child pointers start
                // null, just like the field defaults.
                object dummy = 0;

                nNrOfChildren = 0;
                pFirstChildNode = pLastChildNode = dummy as SDTreeMan<T>.CTreeNode;
            }
        }

    }

}
