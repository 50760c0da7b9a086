/*
 * Shows an outline as a vertical stack of SDUCItem rows inside a panel, one row per loaded outline
 * item, in outline order. Slot 0 of Controls holds the scroll bar and rows start at slot 1. Each
 * row caches its slot in NodeIndex, which inserts and deletes rewrite for the rows after them, and
 * edits restack the Y positions of the rows below the change. Row text, flags, icons and numbers
 * are read back from OutlineMgr and m_NrScheme through SetNodeProperties and UpdateNumbering. The
 * host SDEditForm supplies the AutoChk and bHideChecked switches that several edits consult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using CyvoFen;
using SELVORIO;

namespace TelvaRo 
{
	/// <summary>
	/// Rows sit at X 0 and indent their inner parts through SetLocations, 18 pixels per level. Y
	/// positions are chained: each row starts where the one before it ends. A row that is not shown
	/// is moved up by its own height, so it overlaps the row above and takes no room.
	/// </summary>
	public class SDUCTreeView:Panel
	{
		//**********************************************************************
		//****************PUBLIC MEMBERS AND METHODS****************************
		//**********************************************************************

		//**********************************************************************
		//OVERLOADED CONSTRUCTOR
		//CREATES THE OBJECTS, ADD THEM TO THE CONTROLS COLLECTION
		//CREATES THE IMAGELIST WITH THE IMAGES

		//**********************************************************************
		public SDUCTreeView(SDOutlineMan	OutlineMgr, SDLineNrScheme m_LineNrScheme)
		{
			// OutlineMgr is the model every row reads from by its Nodepos; m_NrScheme decides per
			// level whether a row shows a number or an expand icon.
			this.OutlineMgr				= OutlineMgr;
			this.m_NrScheme				= m_LineNrScheme;
			// Starting size only. setSize replaces it and sets Formsize, which stays 0 until then,
			// and new rows are built with that width.
			this.Size					= new Size(235,210);
			this.AutoScroll				= false;
			// Field initializers run before the constructor body, so BackClr is already white
			// here.
			this.BackColor				= this.BackClr;

			// The scroll bar is not put in Controls here. ClearControls adds it as slot 0, and the
			// row loops rely on that by starting at 1.
			this.Scroller				= new VScrollBar();
			// Pinned to the right edge of the 235-wide panel: 235 - 14 = 221.
			this.Scroller.Location		= new System.Drawing.Point (this.Width - 14, 0);
			this.Scroller.Size			= new System.Drawing.Size (14,223);
			this.Scroller.Minimum		= 0;
			// Maximum is later replaced by the sum of the rows' TotalLineSpacing. A step of 1
			// moves the rows one pixel, since Scroller_ValueChanged shifts them by the change in
			// Value.
			this.Scroller.Maximum		= 50;
			this.Scroller.LargeChange	= 1;
			this.Scroller.SmallChange	= 1 ;
			this.Scroller.ValueChanged	+= new System.EventHandler (this.Scroller_ValueChanged);
			// Stays hidden until a row's bottom passes the panel height.
			this.Scroller.Enabled		= false;
			this.Scroller.Visible		= false;

			// A new control sits at (0,0), so RootLocation starts there; indents and the first
			// stacking position build from it.
			this.RootLocation			= new Point(this.Left,this.Top);
			this.NextXLocation			= this.RootLocation.X;
			this.NextYLocation			= this.RootLocation.Y;

			// Order is fixed and used by index elsewhere: 0 for a row with children that is not
			// expanded, 1 for an expanded one, 2 for a row with no children, 3 for a note, 4 for a
			// drawing.
			this.ImgList				= new ImageList();
			this.ImgList.Images.Add((Image)SDResources.ParentC);
			this.ImgList.Images.Add((Image)SDResources.ParentE);
			this.ImgList.Images.Add((Image)SDResources.Node);
			this.ImgList.Images.Add((Image)SDResources.Notes);
			this.ImgList.Images.Add((Image)SDResources.Drawing);

			// In the code shown, m_Row is only asked whether check boxes are shown
			// (SetNodeProperties).
			this.m_Row					= new SDOutlineRow();
		}

		/// <summary>
		/// Scroll the Outline Items
		/// </summary>
		public void Scroller_ValueChanged(Object sender, System.EventArgs e)
		{
			
			// Both branches move every row by the old value minus the new one. From 10 to 4 the
			// rows move 6 pixels down; from 4 to 10 they move 6 up.
			int y = 0;
			if(this.nScrollValue > this.Scroller.Value)
			{
				// prevScrollVal keeps the value in force before this change.
				prevScrollVal = this.nScrollValue;
				y = this.nScrollValue - this.Scroller.Value;
				// Starts at 1 so the scroll bar in slot 0 does not move with the rows.
				for(int i = 1;i < this.Controls.Count;i++)
				{
					this.Controls[i].Top = this.Controls[i].Top + y;
				}
				// nScrollValue is the offset the rows now carry, so the next change moves them
				// only by the difference.
				this.nScrollValue = this.Scroller.Value;
			}
			else
			{
				prevScrollVal = this.nScrollValue;
				y = -1*(this.Scroller.Value - this.nScrollValue);
				for(int i = 1;i < this.Controls.Count;i++)
				{
					this.Controls[i].Top = this.Controls[i].Top + y;
				}
				this.nScrollValue = this.Scroller.Value;
			}
		}
	
		//**********************************************************************
		//METHOD TO SET THE SIZE OF THE OBJECT
		//**********************************************************************
		public void setSize (int width,int height)
		{
			// Formsize is the width new rows are built with, and the base of every text box width
			// (55% or 75% of it).
			this.Formsize	= width;
			this.Size		= new Size(Formsize,height);
		}

		//**********************************************************************
		//METHOD TO INSERT A NEW CUSTOM USER CONTROL
		//ADD AND POSITION THE CUSTOM USER CONTROLS
		//**********************************************************************
		public void AddItem(object Nodepos,uint Level)
		{
			// Appends a row at the bottom, below the row added before it. NextYLocation carries
			// that row's bottom from call to call, so rows must be added in outline order.
			try
			{
				// The row is added before its properties are set, so GetChildIndex can give its
				// slot, which is Count - 1 for an appended row.
				SDUCItem TempNode		= new SDUCItem(this.Formsize);
				this.Controls.Add(TempNode);
				int NewWidth			= 0;
				int NewHeight			= 0;
			
				TempNode.NodeIndex		= this.Controls.GetChildIndex(TempNode);
				TempNode.Nodepos		= Nodepos;
				TempNode.Level			= (int)Level;
				// SetNodeProperties also stores levelSel for this item's level, which the width
				// choice below reads, so it has to run first.
				this.SetNodeProperties(TempNode);

				// Indent is root X plus HorizontalSep plus 18 per level: level 2 gives 0 + 2 + 36
				// = 38. SetLocations applies it further down.
				this.NextXLocation		= this.RootLocation.X + this.HorizontalSep + ((int)Level*18);
				// VerticalSep is added above each appended row, so rows loaded here sit 2 pixels
				// apart.
				this.NextYLocation		= this.NextYLocation + this.VerticalSep;
				TempNode.Location		= new Point(0,this.NextYLocation);

				// A row showing a note or drawing icon gets a text box of 55% of Formsize,
				// otherwise 75%, less 18 per level. Formsize 400 at level 1 gives 220 - 18 = 202,
				// or 300 - 18 = 282 without icons.
				if(TempNode.HasNote || TempNode.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						// A numbered row's indicator grows with its number text, and the text box
						// gives up whatever the indicator takes beyond 14 pixels: a 25-pixel
						// indicator takes 11 more off.
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else if(TempNode.HasNote && TempNode.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}


				// Resizes only when the text wraps to more lines than before. The same sizing runs
				// again unconditionally below, so the row keeps the result of that later pass.
				if(TempNode.m_NodeText.LineCount > TempNode.m_NodeText.PreviousLineCount)
				{

					TempNode.Height		= 0;
					TempNode.m_NodeText.ResizeControls = true; 

					NewWidth		= TempNode.Width;
					NewHeight		= 0;

					// Per-line height from the font when no TextHeight is measured. A 10-point
					// non-Courier font gives 18, 14 or 16 points give 23 or 25, and Courier New at
					// 12 points gives 20 where other families give 21.
					if(this.FntFamily.Name.ToString() == "Courier New")
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							NewHeight = (int)this.FntSize+9;
						else
							NewHeight = (int)this.FntSize+8;
					}
					else
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							NewHeight = (int)this.FntSize+9;
						else if((this.FntSize == 12f)|| (this.FntSize == 11f))
							NewHeight = (int)this.FntSize+9;
						else
							NewHeight = (int)this.FntSize+8;
					}
				
					// A measured TextHeight wins: per-line height is it plus 3, so a TextHeight of
					// 15 gives 18.
					if((int)TempNode.m_NodeText.TextHeight != 0 )
						NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

					TempNode.m_NodeText.ResizeControls = true; 		
					// Text box and row are line height times LineCount: 18 × 3 lines = 54.
					TempNode.m_NodeText.Size					= new Size(TempNode.m_NodeText.Width,NewHeight*TempNode.m_NodeText.LineCount);
					TempNode.Size								= new Size(NewWidth,NewHeight*TempNode.m_NodeText.LineCount);
				}

				TempNode.m_IndicatorBtn.Width = TempNode.m_IndicatorBtn.Width ;

				TempNode.Height		= 0;
				TempNode.m_NodeText.ResizeControls = true; 

				NewWidth		= TempNode.Width ;
				NewHeight		= 0;

				if(this.FntFamily.Name.ToString() == "Courier New")
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				else
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else if((this.FntSize == 12f)|| (this.FntSize == 11f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				
				if((int)TempNode.m_NodeText.TextHeight != 0 )
					NewHeight = (int)TempNode.m_NodeText.TextHeight+3; 

				TempNode.m_NodeText.ResizeControls = true; 		
				TempNode.m_NodeText.Size			 = new Size(TempNode.m_NodeText.Width ,NewHeight*TempNode.m_NodeText.LineCount);
				TempNode.Size						 = new Size(NewWidth,NewHeight*TempNode.m_NodeText.LineCount);


				// SetLocations places the row's inner parts at the indent worked out above.
				TempNode.SetLocations(this.NextXLocation);
				//When Setting Up New Location dont change x value, adjust y value properly

				this.NextYLocation				= TempNode.Location.Y + TempNode.Height;
				float LineSpace			= 0;
				for(int i=1;i<this.Controls.Count;i++)
				{
					LineSpace		   += (((SDUCItem)this.Controls[i]).m_NodeText.TotalLineSpacing);
				}

				// NextYLocation now holds this row's bottom; once it passes the panel height the
				// scroll bar is shown and enabled.
				if(this.NextYLocation > this.Size.Height)
				{
					this.Scroller.Enabled	= true;
					this.Scroller.Visible	= true;
				}

				// With AutoChk on, adding a row can uncheck its parent, because SetParentUnchecked
				// clears the parent's box when any row in its range is unchecked. The cast expects
				// the panel to sit on an SDEditForm.
				if(((SDEditForm)(this.Parent)).AutoChk)
				{
					this.SetParentUnchecked(TempNode.NodeIndex);
				}
			}
			catch(Exception e)
			{
				// An exception stops the layout here; the row stays in Controls with whatever size
				// and place it had reached.
				e.ToString();
			}
		}

		/// <summary>
		/// Inserts a row for Nodepos below row index. When that row is collapsed, the new row goes
		/// after the rows of its subtree that are there (GetRowChildCount). When Indirect is true
		/// the subtree count is skipped (0), which is how callers rebuilding children place rows
		/// one after another.
		/// </summary>
		public void AddItemAt(object Nodepos,uint Level,int index,bool Indirect)
		{
			try
			{
				SDUCTextBox.bFirst		= true;
				uint	ChildCount		= new uint();
				ChildCount				= 0;
				int last				= 0;
				int _NewWidth			= 0;
				int _NewHeight			= 0;
				// The anchor row. y starts at its bottom, which is where the new row goes in the
				// normal path below.
				SDUCItem CurrentNode	= (SDUCItem)this.Controls[index];
				int y					= CurrentNode.Location.Y + CurrentNode.Height;

				// Same indent rule as AddItem: root X + HorizontalSep + 18 per level.
				this.NextXLocation		= this.RootLocation.X + this.HorizontalSep + (int)(Level*18);

				SDUCItem TempNode		= new SDUCItem(this.Formsize);
				// Added last, then moved into its slot by SetChildIndex. Controls order is row
				// order, so the slot decides where the row appears.
				this.Controls.Add(TempNode);

				// With checked rows hidden, the new row is placed from the nearest shown row and
				// HideCheckedItems runs again at the end. This path does not renumber later rows
				// or touch the scroll bar.
				if(((SDEditForm)(this.Parent)).bHideChecked)
				{
					// As below, an expanded anchor gets the new row right under it.
					if(!Indirect && !CurrentNode.Expanded)
					{
						ChildCount = this.GetRowChildCount(index);
					}
					// E.g. anchor 3 collapsed with rows 4 and 5 under it: ChildCount is 2, the new
					// row goes to slot 6, and later rows are refreshed from slot 7.
					this.Controls.SetChildIndex(this.Controls[(this.Controls.Count - 1)],(index + (int)ChildCount+1));
					TempNode.NodeIndex	= this.Controls.GetChildIndex(TempNode);
					last				= index+(int)ChildCount+2;
					// SetChildIndex above pushed each later row one slot down; its cached NodeIndex is
					// refreshed, because other methods index Controls by NodeIndex.
					for(;last < this.Controls.Count;++last)
					{
						((SDUCItem)this.Controls[last]).NodeIndex = this.Controls.GetChildIndex(this.Controls[last]);
					}
				
					TempNode.Nodepos	= Nodepos;
					TempNode.Level		= (int)Level;
					// This sets levelSel for the new item, which the width choice just below
					// reads.
					this.SetNodeProperties(TempNode);

					// A new row under a hidden anchor takes the anchor's place.
					y					= this.ShownBottom(index+(int)ChildCount);

					TempNode.Location	= new Point(0,y);
					if(TempNode.HasNote || TempNode.HasDrawing)
					{
						if(levelSel == 0 )
						{
							this.SetIndicatorBtnDefaultWidth(TempNode);
							TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
						}
						else
						{
							this.SetIndicatorBtnWidth(TempNode);
							if(TempNode.m_IndicatorBtn.Width >= 14)
							{
								int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
								TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
							}
						}
					}
					else if(TempNode.HasNote && TempNode.HasDrawing)
					{
						if(levelSel == 0 )
						{
							this.SetIndicatorBtnDefaultWidth(TempNode);
							TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
						}
						else
						{
							this.SetIndicatorBtnWidth(TempNode);
							if(TempNode.m_IndicatorBtn.Width >= 14)
							{
								int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
								TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
							}
						}
					}
					else
					{
						if(levelSel == 0 )
						{
							this.SetIndicatorBtnDefaultWidth(TempNode);
							TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
						}
						else
						{
							this.SetIndicatorBtnWidth(TempNode);
							if(TempNode.m_IndicatorBtn.Width >= 14)
							{
								int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
								TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
							}
						}
					}

					// These heights use smaller offsets than AddItem. Without a measured
					// TextHeight, a 10-point non-Courier font gives 17 per line and Courier New
					// gives 16.
					if(TempNode.m_NodeText.LineCount > TempNode.m_NodeText.PreviousLineCount)
					{
						TempNode.Height		= 0;
						TempNode.m_NodeText.ResizeControls = true; 

						_NewWidth		= TempNode.Width ;
						_NewHeight		= 0;

						if(this.FntFamily.Name.ToString() == "Courier New")
						{
							if((this.FntSize == 14f)|| (this.FntSize == 16f))
								_NewHeight = (int)this.FntSize+7;
							else
								_NewHeight = (int)this.FntSize+6;
						}
						else
						{
							if((this.FntSize == 14f)|| (this.FntSize == 16f))
								_NewHeight = (int)this.FntSize+9;
							else if((this.FntSize == 12f)|| (this.FntSize == 11f))
								_NewHeight = (int)this.FntSize+8;
							else
								_NewHeight = (int)this.FntSize+7;
						}
				
						if((int)TempNode.m_NodeText.TextHeight != 0)
							_NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

						TempNode.m_NodeText.ResizeControls = true; 		
						TempNode.m_NodeText.Size			 = new Size(TempNode.m_NodeText.Width ,_NewHeight*TempNode.m_NodeText.LineCount);
						TempNode.Size						 = new Size(_NewWidth,_NewHeight*TempNode.m_NodeText.LineCount);
					}

					TempNode.Height		= 0;
					TempNode.m_NodeText.ResizeControls = true; 

					_NewWidth		= TempNode.Width ;
					_NewHeight		= 0;

					if(this.FntFamily.Name.ToString() == "Courier New")
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							_NewHeight = (int)this.FntSize+7;
						else
							_NewHeight = (int)this.FntSize+6;
					}
					else
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							_NewHeight = (int)this.FntSize+9;
						else if((this.FntSize == 12f)|| (this.FntSize == 11f))
							_NewHeight = (int)this.FntSize+8;
						else
							_NewHeight = (int)this.FntSize+7;
					}
				
					if((int)TempNode.m_NodeText.TextHeight != 0 )
						_NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

					TempNode.m_NodeText.ResizeControls = true; 		
					TempNode.m_NodeText.Size			 = new Size(TempNode.m_NodeText.Width ,_NewHeight*TempNode.m_NodeText.LineCount);
					TempNode.Size						 = new Size(_NewWidth,_NewHeight*TempNode.m_NodeText.LineCount);

					// Inner parts are moved to the indent computed at the top of the method.
					TempNode.SetLocations(this.NextXLocation);

					//When Setting Up New Location dont change x value, adjust y value properly
					y = TempNode.Location.Y + (TempNode.Height + this.VerticalSep);

					// Rows after the new one are restacked from its bottom plus VerticalSep. A row
					// that is not shown ends where the row before it ends: previous bottom 100,
					// hidden row 18 high, placed at 82, next row at 100.
					last = index+(int)ChildCount+2;
					for(;last < this.Controls.Count;last++)
					{
						if(!((SDUCItem)this.Controls[last]).RowShown)
							y							-= this.Controls[last].Height;
						this.Controls[last].Location	= new Point(this.Controls[last].Location.X,y);
						y								= this.Controls[last].Location.Y + this.Controls[last].Height ;
					}
					// Focus and selection go to the new row. HideCheckedItems then hides every
					// checked shown row again, the new one too if the model had it checked.
					TempNode.m_NodeText.Focus();
					this.SelectedIndex	= TempNode.NodeIndex;
					HideCheckedItems();
					return;
				}

				// An expanded anchor takes the new row directly below it, ahead of its children.
				if(CurrentNode.Expanded)
				{
					this.Controls.SetChildIndex(this.Controls[(this.Controls.Count - 1)],(index + 1));
					TempNode.NodeIndex				= this.Controls.GetChildIndex(TempNode);
					last							= index+2;
					for(;last < this.Controls.Count;++last)
					{
						((SDUCItem)this.Controls[last]).NodeIndex = this.Controls.GetChildIndex(this.Controls[last]);
					
						// Each later row rereads its number from the model, since an insert can
						// change the numbers after it.
						UpdateNumbering((SDUCItem)this.Controls[last]);
					}
				}
				else if(!CurrentNode.Expanded)
				{
					// Indirect leaves ChildCount at 0, so the row goes right after the anchor;
					// callers adding rows one after another pass the previous new row as anchor.
					if(!Indirect)
					{
						ChildCount = this.GetRowChildCount(index);
					}
					this.Controls.SetChildIndex(this.Controls[(this.Controls.Count - 1)],(index + (int)ChildCount+1));
					TempNode.NodeIndex				= this.Controls.GetChildIndex(TempNode);
					last							= index+(int)ChildCount+2;
					for(;last < this.Controls.Count;last++)
					{
						((SDUCItem)this.Controls[last]).NodeIndex = this.Controls.GetChildIndex(this.Controls[last]);
					
						UpdateNumbering((SDUCItem)this.Controls[last]);
					}
				}

				TempNode.Nodepos				= Nodepos;
				TempNode.Level					= (int)Level;
				this.SetNodeProperties(TempNode);

				// y is still the anchor's bottom. Under a collapsed anchor the subtree rows are
				// hidden and parked at its place (CollapseItem), so the new row lands directly
				// under it.
				TempNode.Location				= new Point(0,y);

				if(TempNode.HasNote || TempNode.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else if(TempNode.HasNote && TempNode.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}

				if(TempNode.m_NodeText.LineCount > TempNode.m_NodeText.PreviousLineCount)
				{
					TempNode.Height		= 0;
					TempNode.m_NodeText.ResizeControls = true; 

					_NewWidth					= TempNode.Width ;
					_NewHeight					= 0;

					if(this.FntFamily.Name.ToString() == "Courier New")
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							_NewHeight = (int)this.FntSize+7;
						else
							_NewHeight = (int)this.FntSize+6;
					}
					else
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							_NewHeight = (int)this.FntSize+9;
						else if((this.FntSize == 12f)|| (this.FntSize == 11f))
							_NewHeight = (int)this.FntSize+8;
						else
							_NewHeight = (int)this.FntSize+7;
					}
				
					if((int)TempNode.m_NodeText.TextHeight != 0)
						_NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

					TempNode.m_NodeText.ResizeControls = true; 		
					TempNode.m_NodeText.Size			 = new Size(TempNode.m_NodeText.Width ,_NewHeight*TempNode.m_NodeText.LineCount);
					TempNode.Size						 = new Size(_NewWidth,_NewHeight*TempNode.m_NodeText.LineCount);
				}

				TempNode.Height		= 0;
				TempNode.m_NodeText.ResizeControls = true; 

				_NewWidth					= TempNode.Width ;
				_NewHeight					= 0;

				if(this.FntFamily.Name.ToString() == "Courier New")
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						_NewHeight = (int)this.FntSize+7;
					else
						_NewHeight = (int)this.FntSize+6;
				}
				else
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						_NewHeight = (int)this.FntSize+9;
					else if((this.FntSize == 12f)|| (this.FntSize == 11f))
						_NewHeight = (int)this.FntSize+8;
					else
						_NewHeight = (int)this.FntSize+7;
				}
				
				if((int)TempNode.m_NodeText.TextHeight != 0 )
					_NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

				TempNode.m_NodeText.ResizeControls = true; 		
				TempNode.m_NodeText.Size			 = new Size(TempNode.m_NodeText.Width ,_NewHeight*TempNode.m_NodeText.LineCount);
				TempNode.Size						 = new Size(_NewWidth,_NewHeight*TempNode.m_NodeText.LineCount);

				// Inner parts are moved to the indent computed at the top.
				TempNode.SetLocations(this.NextXLocation);

				// Restacking starts at the first row after the new one: index + 2 under an
				// expanded anchor, past the subtree rows otherwise.
				if(CurrentNode.Expanded)
				{
					y								= TempNode.Location.Y + TempNode.Height + this.VerticalSep;
					last							= index+2;
					for(;last < this.Controls.Count;last++)
					{
						// A row hidden inside an item collapsed in the session takes no room. It ends where the
						// row before it ends, so a row added after it (Move Down) goes right under that row.
						if(!((SDUCItem)this.Controls[last]).RowShown)
							y							-= this.Controls[last].Height;
						this.Controls[last].Location	= new Point(this.Controls[last].Location.X,y);
						y								= this.Controls[last].Location.Y + this.Controls[last].Height ;
					}
				}
				else if(!CurrentNode.Expanded)
				{
					y								= TempNode.Location.Y + TempNode.Height + this.VerticalSep;
					last							= index+(int)ChildCount+2;
					for(;last < this.Controls.Count;last++)
					{
						if(!((SDUCItem)this.Controls[last]).RowShown)
							y							-= this.Controls[last].Height;
						this.Controls[last].Location	= new Point(this.Controls[last].Location.X,y);
						y								= this.Controls[last].Location.Y + this.Controls[last].Height;
					}
				}

				// SelectedIndex is the new row's slot when this returns; AddItemAndText relies on
				// that.
				TempNode.m_NodeText.Focus();
				this.SelectedIndex	= TempNode.NodeIndex;

				// Skipped while MoveItemUp or MoveItemDown rebuild rows; they reset the scroll to
				// 0 first.
				if(!this.bItemUpAndDown)
				{
					if(y > this.Size.Height)
					{
						if(!this.Scroller.Visible)
						{
							this.Scroller.Enabled	= true;
							this.Scroller.Visible	= true;
						}

						// Font size in pixels is points × DPI / 72: 10 points at 96 DPI is 13.3,
						// cast to 13.
						float dpmY		= SDEditForm.Creategraphic.DpiY;
						float PointSize = (this.FntSize * dpmY)/72;

						this.Scroller.Maximum = this.Scroller.Maximum + (int)PointSize;

						float LineSpace		= 0f;
						for(int i=1;i<this.Controls.Count;i++)
						{
							LineSpace		   += (((SDUCItem)this.Controls[i]).m_NodeText.TotalLineSpacing);
						}

						// The Maximum set above is replaced by the sum of every row's
						// TotalLineSpacing. Value then moves on by one line's pixel height,
						// shifting the rows up through Scroller_ValueChanged.
						this.Scroller.Maximum	= (int)LineSpace;
						this.Scroller.Value = this.Scroller.Value + (int)PointSize;
					}
				}
				// With AutoChk on, the parent is unchecked when any row in its range is unchecked.
				if(((SDEditForm)(this.Parent)).AutoChk)
				{
					this.SetParentUnchecked(TempNode.NodeIndex);
				}
			}
			catch(Exception e)
			{
				// Exceptions end the call here, with whatever steps had already run left in place.
				e.ToString();
			}
		}

		/// <summary>
		/// Inserts a model item after the selected one and a row for it below the selected row. A
		/// Nodepos equal to 0 is passed over.
		/// </summary>
		public void AddItemOnEnter()
		{
			try
			{
				SDUCItem CurrentNode		= (SDUCItem)this.Controls[ SelectedIndex];
				object Nodepos				= CurrentNode.Nodepos;
				object savePos				= 0;
				if(!Nodepos.Equals(0))
				{
					// The model is changed first; AddItemAt then reads the new item's text, flags
					// and numbering back from it.
					savePos					= OutlineMgr.insertNew(Nodepos);	

					OutlineMgr.setModifiedFlag(true);
					OutlineMgr.ensureVisible(savePos);

					// Level comes from the model, so the row indents like the item.
					uint Level				= OutlineMgr.getAt(savePos).getLevel();
					AddItemAt(savePos, Level, SelectedIndex, false) ;
				}
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Splits the selected item: it keeps all but the last Text.Length characters, and Text
		/// moves into a new item below. Stored text HelloWorld with Text World leaves Hello and
		/// makes a new item World.
		/// </summary>
		public void AddItemAndText(string Text)
		{
			try
			{
				SDUCItem CurrentNode		= (SDUCItem)this.Controls[ SelectedIndex];
				object Nodepos				= CurrentNode.Nodepos;
				object savePos				= 0;
				if(!Nodepos.Equals(0))
				{
					savePos					= OutlineMgr.insertNew(Nodepos);	
					string oldStr			= "";
					OutlineMgr.getText(Nodepos, out oldStr);
					// Text is taken as the tail of the stored text; the cut point is the stored
					// length less Text's length.
					int index				= oldStr.Length - Text.Length;
					oldStr					= oldStr.Substring(0, index);
					// The stored text is deleted and set again shortened, the new item gets Text,
					// and the row's text box is updated to match.
					this.OutlineMgr.deleteText(Nodepos);
					this.OutlineMgr.setText(Nodepos, oldStr);
					this.OutlineMgr.setText(savePos, Text);
					OutlineMgr.setModifiedFlag(true);
					OutlineMgr.ensureVisible(savePos);

					CurrentNode.m_NodeText.Text = oldStr;

					uint Level				= OutlineMgr.getAt(savePos).getLevel();
					// AddItemAt leaves SelectedIndex on the new row, so the next line writes into
					// it and SelectedIndex - 1 below is the row just above it.
					AddItemAt(savePos, Level, SelectedIndex, false) ;

					((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Text = Text;
					// The row above the new one is refitted to its shorter text with the AddItem
					// height rule: font offset, or measured TextHeight plus 3, times its line
					// count.
					int NewHeight			= 0;
					if(this.FntFamily.Name.ToString() == "Courier New")
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							NewHeight = (int)this.FntSize+9;
						else
							NewHeight = (int)this.FntSize+8;
					}
					else
					{
						if((this.FntSize == 14f)|| (this.FntSize == 16f))
							NewHeight = (int)this.FntSize+9;
						else if((this.FntSize == 12f)|| (this.FntSize == 11f))
							NewHeight = (int)this.FntSize+9;
						else
							NewHeight = (int)this.FntSize+8;
					}
				
					if((int)((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.TextHeight != 0 )
						NewHeight = (int)((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.TextHeight+3;

					((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.Height = 0;
					((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.Height			= NewHeight*((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.LineCount;
					((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.ResizeControls = true; 
					((SDUCItem)this.Controls[SelectedIndex-1]).Size						= new Size(((SDUCItem)this.Controls[SelectedIndex-1]).Width,NewHeight*((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.LineCount);
				}
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Re-adds rows from index to the end of its subtree, placing each copy after the last one,
		/// using the positions of the model's copy, which OutlineMgr.duplicate has already made.
		/// </summary>
		public void DuplicateItem(int index)
		{
			try
			{
				// Copies row index and the rows under it into new rows placed right after that
				// subtree.
				int duplicateItem		= index;
				int j=0;
				int y=0;

				// Finds the first row after index at the same or a shallower level, or Count if
				// none. Rows 4 and 5 deeper than row 3 and row 6 not gives y = 6.
				j=duplicateItem+1;
				for(;j<this.Controls.Count;++j)
				{
					if(((SDUCItem)this.Controls[j]).Level <= ((SDUCItem)this.Controls[duplicateItem]).Level)
					{
						break;
					}
				}
				y = j;

				int temp=0;
				j=duplicateItem;
				// The model's copy follows the original as its next sibling; both are walked
				// together, so each copied row takes the copy's item for the original's row.
				object from = ((SDUCItem)this.Controls[j]).Nodepos, copy = this.OutlineMgr.getNextPosition(from);
				// The original rows sit before y, so the inserts after them leave their slots
				// unchanged while the loop reads them.
				for(;j<y;++j)
				{
					for(;!from.Equals(((SDUCItem)this.Controls[j]).Nodepos);from = this.OutlineMgr.getNext(from))
						copy = this.OutlineMgr.getNext(copy);
					// Each copy goes after the one before it, anchors y-1, y, y+1 and so on, with
					// Indirect true so no subtree count is added: rows 3 to 5 are copied into
					// slots 6 to 8.
					AddItemAt(copy, (uint)((SDUCItem)this.Controls[j]).Level, y-1+temp,true);
					temp++;
				}
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}
		/// <summary>
		/// Counts the rows after row index that are deeper than it: the rows of its subtree that
		/// are there. An item collapsed when the outline was opened has none, whatever its
		/// children in the model, since LoadUCTree loads only the visible items.
		/// </summary>
		public uint GetRowChildCount(int index)
		{
			// Rows at slot 1 and after are SDUCItem; the walk stops at the end of Controls or at
			// the first row not deeper than index.
			int i = index+1;
			while(i < this.Controls.Count && ((SDUCItem)this.Controls[i]).Level > ((SDUCItem)this.Controls[index]).Level)
				i++;
			// Row 3 at level 1 followed by levels 2, 3, 1: the walk stops at slot 6 and returns 6
			// - 3 - 1 = 2. A row with nothing deeper after it returns 0.
			return (uint)(i-index-1);
		}

		/// <summary>
		/// Where a shown row after row index belongs: below the nearest shown row at or above it, or
		/// at the first row's place when there is none. A hidden row is restacked over the row above
		/// it, or parked at its parent's (CollapseItem), so its own place is not that.
		/// </summary>
		public int ShownBottom(int index)
		{
			// Slot 0 is the scroll bar, so the walk stops there and falls back to the first row's
			// top.
			while(index > 0 && !((SDUCItem)this.Controls[index]).RowShown)
				index--;
			return index > 0 ? this.Controls[index].Location.Y + this.Controls[index].Height : this.Controls[1].Location.Y;
		}

		/// <summary>
		/// Removes row index and then its children's rows that are there, however many children
		/// ChildCount says the model has (see GetRowChildCount). Each removal shifts the next row
		/// into DeleteAt, which is why the recursion always deletes at the same index. It then
		/// restacks the rest.
		/// </summary>
		public void DeleteItemAt(int index,uint ChildCount)
		{
			int NewLines		= 0;
			try
			{
				// The row's line spacing is taken before removal; it is subtracted from the scroll
				// range and position at the end.
				float LineSpace	= ((SDUCItem)this.Controls[index]).m_NodeText.TotalLineSpacing;

				int DeleteAt	= index;
				int y			= 0;

				SDUCItem DeleteNode = (SDUCItem)this.Controls[DeleteAt];

				int NewPosX,NewPosY;
				NewPosX = DeleteNode.Location.X;
				// Rows after the deleted one are restacked from its top-left.
				NewPosY = DeleteNode.Location.Y;
				// The rows after a hidden row are laid out from the nearest shown row above.
				if(!DeleteNode.RowShown)
					NewPosY = this.ShownBottom(DeleteAt-1);

				if(DeleteAt == 1)
				{
					if(((SDUCItem)this.Controls[DeleteAt]).Level < DeleteNode.Level)
					{
						if(this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[DeleteAt]).Nodepos) == 1)
						{
							((SDUCItem)this.Controls[DeleteAt]).m_IndicatorBtn.Image = this.ImgList.Images[2];
						}
					}
				}
				else
				{
					// If the row above is shallower and the model gives it one child, it gets the
					// no-children icon. The model still counts the item being removed, because
					// DeleteItemOnBackSpace removes the row before the model item.
					if(((SDUCItem)this.Controls[DeleteAt-1]).Level < DeleteNode.Level)
					{
						if(this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[DeleteAt-1]).Nodepos) == 1)
						{
							((SDUCItem)this.Controls[DeleteAt-1]).m_IndicatorBtn.Image = this.ImgList.Images[2];
						}
					}
				}

				NewLines = ((SDUCItem)this.Controls[DeleteAt]).m_NodeText.LineCount;
				// RemoveAt takes the row out of Controls, and every later row's slot drops by one.
				this.Controls.RemoveAt(DeleteAt);

				// Deeper rows that followed now sit at DeleteAt. Each goes with its own subtree
				// through a nested call, which also restacks and shrinks the scroll range by that
				// row's spacing.
				for(y=0; DeleteAt < this.Controls.Count && ((SDUCItem)this.Controls[DeleteAt]).Level > DeleteNode.Level; ++y)
				{
					uint LocalChildCount	= this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[DeleteAt]).Nodepos);
					NewLines				+= ((SDUCItem)this.Controls[DeleteAt]).m_NodeText.LineCount;
					this.DeleteItemAt(DeleteAt,LocalChildCount);
				}
				
				// Restack from DeleteAt, overlapping rows that are not shown as in AddItemAt, and
				// refresh each NodeIndex, which later lookups by NodeIndex need.
				for(y=DeleteAt;y<this.Controls.Count;++y)
				{
					if(!((SDUCItem)this.Controls[y]).RowShown)
						NewPosY		-= this.Controls[y].Height;
					this.Controls[y].Location = new Point(NewPosX,NewPosY);
					NewPosX			= this.Controls[y].Location.X;
					NewPosY			= this.Controls[y].Location.Y + this.Controls[y].Height;
					((SDUCItem)this.Controls[y]).NodeIndex = this.Controls.GetChildIndex(this.Controls[y]);
				}

				// Focus goes to the row that took the deleted one's slot, or to the last row if
				// the deleted row was last, and SelectedIndex follows.
				if(this.Controls.Count > DeleteAt)
				{
					((SDUCItem)this.Controls[DeleteAt]).m_NodeText.Focus();
					this.SelectedIndex = DeleteAt;
				}
				else if(this.Controls.Count != 0)
				{
					((SDUCItem)this.Controls[this.Controls.Count-1]).m_NodeText.Focus();
					this.SelectedIndex = DeleteAt-1;
				}

				if(!this.bItemUpAndDown)
				{
					// Both are clamped at 0: a Maximum of 30 less 40 of spacing gives 0.
					this.Scroller.Maximum = Math.Max(0, this.Scroller.Maximum - (int)LineSpace);
					this.Scroller.Value = Math.Max(0, this.Scroller.Value - (int)LineSpace);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// On Backspace, removes the selected item unless it has sub-items (a message is shown) or
		/// is the first visible item.
		/// </summary>
		public void DeleteItemOnBackSpace()
		{
			try
			{
				SDUCItem CurrentNode		= (SDUCItem)this.Controls[SelectedIndex];
				object Nodepos				= CurrentNode.Nodepos;

				uint hasChildCheck			= this.OutlineMgr.getChildCount(Nodepos);
				if(hasChildCheck != 0)
				{
					OutlineMgr.setModifiedFlag(true);
					MessageBox.Show("You cannot join an item that has sub-items.", "Outline Alert");
					return;
				}
				if(!Nodepos.Equals(0))
				{
					// The first visible item is left in place.
					object firstPos			= OutlineMgr.getFirstVisible();
					if(!firstPos.Equals(Nodepos))
					{
						uint ChildCount				= this.OutlineMgr.getChildCount(Nodepos);
						// The row goes first, so DeleteItemAt checks the parent's child count
						// while the item is still in the model; then the model item is deleted.
						this.DeleteItemAt(SelectedIndex,ChildCount);

						OutlineMgr.deleteItem(Nodepos);
						OutlineMgr.setModifiedFlag(true);
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Joins the selected item onto the one above: the selected row is removed, the model joins
		/// the two items, Text is appended to the row above, and the caret goes to the join point.
		/// </summary>
		public void JoinItemsEvent(string Text)
		{
			try
			{
				SDUCItem CurrentNode		= (SDUCItem)this.Controls[SelectedIndex];
				object Nodepos				= CurrentNode.Nodepos;

				uint hasChildCheck			= this.OutlineMgr.getChildCount(Nodepos);
				if(hasChildCheck != 0)
				{
					OutlineMgr.setModifiedFlag(true);
					MessageBox.Show("You cannot join an item that has sub-items.", "Outline Alert");
					return;
				}
				if(!Nodepos.Equals(0))
				{
					object firstPos			= OutlineMgr.getFirstVisible();
					if(!firstPos.Equals(Nodepos))
					{
						// Length of the upper row's text before the join, kept for the caret:
						// Hello joined with World puts the caret at 5.
						int strLen			= ((SDUCItem)this.Controls[SelectedIndex-1]).m_NodeText.Text.Length;
						int PrevIndex		= SelectedIndex-1;
						this.DeleteItemAt(SelectedIndex, 0);
						// DeleteItemAt leaves SelectedIndex on the row that followed, when one did.
						this.SelectedIndex	= PrevIndex;

						// joinItems is given the previous item and the selected one, in that
						// order.
						object PrevNodepos			= OutlineMgr.getPrev(Nodepos);
						OutlineMgr.joinItems(PrevNodepos,Nodepos);
						OutlineMgr.setModifiedFlag(true);
						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Text = ((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Text + Text;
						// The joined row is refitted with the AddItem height rule, since the
						// longer text can wrap to more lines.
						int NewHeight			= 0;
						if(this.FntFamily.Name.ToString() == "Courier New")
						{
							if((this.FntSize == 14f)|| (this.FntSize == 16f))
								NewHeight = (int)this.FntSize+9;
							else
								NewHeight = (int)this.FntSize+8;
						}
						else
						{
							if((this.FntSize == 14f)|| (this.FntSize == 16f))
								NewHeight = (int)this.FntSize+9;
							else if((this.FntSize == 12f)|| (this.FntSize == 11f))
								NewHeight = (int)this.FntSize+9;
							else
								NewHeight = (int)this.FntSize+8;
						}
				
						if((double)((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.TextHeight != 0 )
							NewHeight = (int)((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.TextHeight+3;

						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Height		= 0;
						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Height		= NewHeight*((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.LineCount;
						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.ResizeControls = true; 
						((SDUCItem)this.Controls[SelectedIndex]).Size				= new Size(((SDUCItem)this.Controls[SelectedIndex]).Width,NewHeight*((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.LineCount);
						
						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.SelectionStart = strLen;
						((SDUCItem)this.Controls[SelectedIndex]).m_NodeText.Focus();

						// Rows from the joined one down reread their numbers, as removing an item
						// can change the numbers after it.
						for(int i=SelectedIndex;i<this.Controls.Count;i++)
						{
							UpdateNumbering((SDUCItem)this.Controls[i]);
						}

						float LineSpace = 0f;
						// With the scroll bar shown, its range becomes the sum of the rows'
						// TotalLineSpacing.
						if(this.Scroller.Visible)
						{
							for(int i=1;i<this.Controls.Count;i++)
							{
								LineSpace		   += (((SDUCItem)this.Controls[i]).m_NodeText.TotalLineSpacing);
							}
							this.Scroller.Maximum	= (int)LineSpace;
						}
						else
						{
							if(LineSpace > this.Height)
							{
								this.Scroller.Visible	= true;
								this.Scroller.Enabled	= true;
								this.Scroller.Maximum	= (int)LineSpace;
								this.Scroller.Value		= this.Scroller.Maximum;
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Removes every checked row with the rows under it. Only rows are removed here; OutlineMgr
		/// is not asked to delete items.
		/// </summary>
		public void DeleteCheckedItems()
		{
			try
			{
				int i=1;
				while(i < this.Controls.Count)
				{
					SDUCItem CurrentNode	= (SDUCItem)this.Controls[i];
					// After a removal the next row slides into slot i, so i only moves on past an
					// unchecked row. NodeIndex is current because DeleteItemAt refreshes it for
					// the rows it restacks.
					if(CurrentNode.m_CheckBox.CheckState == CheckState.Checked)
						this.DeleteItemAt(CurrentNode.NodeIndex, this.OutlineMgr.getChildCount(CurrentNode.Nodepos));
					else
						i++;
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Hides each checked row that is shown, together with its subtree.
		/// </summary>
		public void HideCheckedItems()
		{
			try
			{
				int i=0;
				i=1;
				for(; i < this.Controls.Count ; i++)
				{
					// HideItemAt returns the slot before the first row outside the hidden subtree,
					// so the loop's i++ lands on that row. Count ends the scan, and the 0 returned
					// after an exception restarts it at row 1.
					SDUCItem CurrentNode	= (SDUCItem)this.Controls[i];
					// A row hidden already (inside an item collapsed in the session, or hidden before) stays where it is.
					if(CurrentNode.m_CheckBox.CheckState == CheckState.Checked && CurrentNode.RowShown)
						i=this.HideItemAt(CurrentNode.NodeIndex, this.OutlineMgr.getChildCount(CurrentNode.Nodepos) );
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Shows again each checked row the model calls visible, with the rows after it, and steps
		/// past its subtree using the slot ShowItemsAt returns.
		/// </summary>
		public void ShowCheckedItems()
		{
			try
			{
				int i=0;
				i=1;
				for(; i < this.Controls.Count ; i++)
				{
					SDUCItem CurrentNode	= (SDUCItem)this.Controls[i];
					if(CurrentNode.m_CheckBox.CheckState == CheckState.Checked && this.OutlineMgr.isVisible(CurrentNode.Nodepos))
						i=this.ShowItemsAt(CurrentNode.NodeIndex);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Hides row index and its subtree and pulls later rows up into their place. Returns the
		/// last slot of the hidden range, Count when the subtree ran to the end, or 0 on an
		/// exception.
		/// </summary>
		public int HideItemAt(int index, uint ChildCount)
		{
			int i	= 0;
			int y	= 0;
			bool TopChildHasSibling = false;

			try
			{
				i = index;
				int last,first;
				SDUCItem CurrentNode	= (SDUCItem)this.Controls[i];
				first					= CurrentNode.Location.X;
				// The hidden row's top-left is where the first row outside the subtree will go.
				last					= CurrentNode.Location.Y;
			
				i=index+1;
				for(;i < this.Controls.Count;++i)
				{
					// The first row at the same or a shallower level ends the subtree.
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[index]).Level)
					{
						TopChildHasSibling = true;
						break;
					}
				}

				if(TopChildHasSibling)
				{
					if(i == this.Controls.Count)
					{
						y = this.Controls.Count-1;
					}
					else
					{
						y = i;
					}

					// Index 4 with rows 5 and 6 under it and row 7 outside: rows 4 to 6 are
					// hidden, row 7 moves to row 4's old top, and 6 is returned.
					i=index;
					for(;i<y;i++)
					{
						this.Controls[i].Visible	= false;
					}
					i=y;
					for(;i<this.Controls.Count;i++)
					{
						// Rows that are not shown are stacked over the row above and take no room.
						if(!((SDUCItem)this.Controls[i]).RowShown)
							last		-= this.Controls[i].Height;
						this.Controls[i].Location	= new Point(first,last);
						first			= this.Controls[i].Location.X;
						last			= this.Controls[i].Location.Y + this.Controls[i].Height;
					}
					return y-1;
				}
				else
				{
					// Nothing follows the subtree, so everything from index on is hidden and no
					// row needs to move.
					i=index;
					for(;i<this.Controls.Count;i++)
					{
						this.Controls[i].Visible	= false;
					}
					return this.Controls.Count;
				}
			}
			catch(Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Shows rows again from index on and restacks them; returns like HideItemAt, so the caller
		/// can skip the subtree.
		/// </summary>
		public int ShowItemsAt(int index)
		{
			int i=0;
			int y=0;
			bool TopChildHasSibling = false;

			try
			{
				i = index;
				int last,first;
				SDUCItem CurrentNode	= (SDUCItem)this.Controls[i];
				first					= CurrentNode.Location.X;
				// The rows are laid out from the nearest shown row above.
				last					= this.ShownBottom(index-1);

				// Every row from index on is shown as the outline has it and restacked, the subtree at
				// the end too. A row inside an item collapsed in the session stays hidden and takes no room.
				i=index;
				for(;i<this.Controls.Count;i++)
				{
					// Visibility comes from the model's isVisible, so rows under a model-collapsed
					// item stay hidden.
					this.Controls[i].Visible	= this.OutlineMgr.isVisible(((SDUCItem)this.Controls[i]).Nodepos);
					if(!((SDUCItem)this.Controls[i]).RowShown)
						last		-= this.Controls[i].Height;
					this.Controls[i].Location	= new Point(first,last);
					first			= this.Controls[i].Location.X;
					last			= this.Controls[i].Location.Y + this.Controls[i].Height;
				}
			
				// This walk finds the end of the subtree for the return value only; the restack
				// above already covered every later row.
				i=index+1;
				for(;i < this.Controls.Count;++i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[index]).Level)
					{
						TopChildHasSibling = true;
						break;
					}
				}

				if(TopChildHasSibling)
				{
					if(i == this.Controls.Count)
					{
						y = this.Controls.Count-1;
					}
					else
					{
						y = i;
					}
					return y-1;
				}
				else
				{
					return this.Controls.Count;
				}
			}
			catch(Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Indents row index to level and, by recursion, each row of its subtree one level deeper
		/// than its new parent. With ChangeParentImage, a row above at the same level gets a
		/// parent's look: a refreshed number when its level is numbered, or the expanded icon.
		/// </summary>
		public void MoveItemRight(int index, uint level, bool ChangeParentImage)
		{
			try
			{
				int MoveRightItem		= index;
				// NextXLocation serves as this move's indent, so nested calls overwrite it for
				// their own rows.
				this.NextXLocation		= this.RootLocation.X + this.HorizontalSep + (int)(level*18);

				SDUCItem TempNode		= (SDUCItem)this.Controls[MoveRightItem];
				CyvoFen.SDOutlineItem item;
				byte localLevelSel = 0;

				if(ChangeParentImage)
				{
					// A row above at the same level as this row becomes its parent after the move.
					if(((SDUCItem)this.Controls[MoveRightItem-1]).Level == TempNode.Level)
					{
						item						= this.OutlineMgr.getAt(((SDUCItem)this.Controls[MoveRightItem-1]).Nodepos);
						localLevelSel				= m_NrScheme.getLevelSelection((int)item.getLevel());

						int[] LineNrs				= new int[10];
						int NumberOfNrs				= 0;
						if(localLevelSel != 0 )
						{
							// Legal numbering has getLineNrs fill several numbers into the 10-slot
							// array; other numbered styles use the item's single line number.
							if((byte)NumberingLevelType.numberLevelLegal == localLevelSel)
							{
								this.OutlineMgr.getLineNrs(((SDUCItem)this.Controls[MoveRightItem-1]).Nodepos ,LineNrs , out NumberOfNrs); 
							}
							else
							{
								NumberOfNrs				= 1;
								LineNrs[0]				= (int)this.OutlineMgr.getAt(((SDUCItem)this.Controls[MoveRightItem-1]).Nodepos).getLineNr();
							}
							string LineNr				= m_NrScheme.getLineNr(((SDUCItem)this.Controls[MoveRightItem-1]).Level, LineNrs , NumberOfNrs);
							((SDUCItem)this.Controls[MoveRightItem-1]).NumberingText		= LineNr;
							((SDUCItem)this.Controls[MoveRightItem-1]).m_IndicatorBtn.Refresh();
						}
						else
						{
							((SDUCItem)this.Controls[MoveRightItem-1]).HasChildren = true;
							((SDUCItem)this.Controls[MoveRightItem-1]).Expanded = true;
							// HasChildren and Expanded are set just above, so this choice always
							// lands on the expanded-parent icon.
							if(((SDUCItem)this.Controls[MoveRightItem-1]).HasChildren)
							{
								if(((SDUCItem)this.Controls[MoveRightItem-1]).Expanded)
								{
									((SDUCItem)this.Controls[MoveRightItem-1]).m_IndicatorBtn.Image = this.ImgList.Images[1];
								}
								else
								{
									((SDUCItem)this.Controls[MoveRightItem-1]).m_IndicatorBtn.Image = this.ImgList.Images[0];
								}
							}
							else
							{
								((SDUCItem)this.Controls[MoveRightItem-1]).m_IndicatorBtn.Image = this.ImgList.Images[2];
							}
						}
					}
				}

				// The rows of its subtree that are there, counted while they are deeper than it.
				uint RowCount			= this.GetRowChildCount(MoveRightItem);
				// The level changes only after the subtree rows are counted, since counting
				// compares levels.
				TempNode.Level			= (int)level;

				item					= this.OutlineMgr.getAt(TempNode.Nodepos);
				// Width follows this item's numbering selection, read for the model's level of the
				// item.
				byte LevelSelection		= this.m_NrScheme.getLevelSelection((int)item.getLevel());
				this.UpdateNumbering(TempNode);
				
				if(TempNode.HasNote || TempNode.HasDrawing)
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else if(TempNode.HasNote && TempNode.HasDrawing)
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}

				int NewHeight			= 0;
				if(this.FntFamily.Name.ToString() == "Courier New")
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				else
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else if((this.FntSize == 12f)|| (this.FntSize == 11f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				
				if((int)TempNode.m_NodeText.TextHeight != 0 )
					NewHeight = (int)TempNode.m_NodeText.TextHeight+3;

				// The narrower text box can wrap the text onto more lines. Only then is the row
				// made NewHeight per line tall and 6 pixels narrower.
				if(TempNode.m_NodeText.LineCount > TempNode.m_NodeText.PreviousLineCount)
				{
					// PreviousLineCount is brought up to date, so a later move compares against
					// the new count.
					TempNode.m_NodeText.PreviousLineCount = TempNode.m_NodeText.LineCount;
					TempNode.m_NodeText.PreviousWidth = TempNode.m_NodeText.MaxWidth * TempNode.m_NodeText.LineCount;
					TempNode.m_NodeText.CurrentWidth  = 0.0f;

					TempNode.m_NodeText.Height		   = 0;
					TempNode.m_NodeText.Height		   = TempNode.m_NodeText.Height + (NewHeight*TempNode.m_NodeText.LineCount);
					TempNode.Height					   = 0;
					TempNode.m_NodeText.ResizeControls = true; 
					TempNode.Size					   = new Size(TempNode.Width - 6, (TempNode.Height + (NewHeight*TempNode.m_NodeText.LineCount)));
				}

				TempNode.SetLocations(this.NextXLocation);

				// The number is read again after the layout change.
				this.UpdateNumbering(TempNode);
			
				// With AutoChk on, a checked row that ends up deeper than the row above checks
				// that row.
				if(((SDEditForm)(this.Parent)).AutoChk)
					if(((SDUCItem)this.Controls[TempNode.NodeIndex]).m_CheckBox.Checked && ((SDUCItem)this.Controls[TempNode.NodeIndex]).Level > ((SDUCItem)this.Controls[TempNode.NodeIndex-1]).Level)
						((SDUCItem)this.Controls[TempNode.NodeIndex-1]).m_CheckBox.Checked = true;

				// HasChildren is not set on a row that got its children while numbered.
				if(RowCount != 0)
				{
					// Each child's row follows the rows of the child before it, so the next child
					// is found past those. An item collapsed when the outline opened has no rows.
					for(int i=MoveRightItem+1, n=0 ; i <= MoveRightItem+(int)RowCount ; i += n+1 )
					{
						// n is the child's own subtree size, read before it moves. Children at 4
						// and 6 with a grandchild at 5 give n = 1 then 0, so only 4 and 6 are
						// visited, and the nested call handles 5.
						n = (int)this.GetRowChildCount(i);
						this.MoveItemRight(i, (uint)TempNode.Level+1, false);
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Outdents row index to level, and its subtree by recursion, mirroring MoveItemRight.
		/// </summary>
		public void MoveItemLeft(int index, uint level, bool ChangeParentImage)
		{
			try
			{
				int MoveLeftItem		= index;
				this.NextXLocation		= this.RootLocation.X + this.HorizontalSep + (int)(level*18);

				SDUCItem TempNode		= (SDUCItem)this.Controls[MoveLeftItem];
				CyvoFen.SDOutlineItem item;
				byte localLevelSel = 0;

				if(ChangeParentImage)
				{
					// A row above at a different level is updated. If its level is numbered, its
					// number is refreshed; otherwise it is marked without children and not
					// expanded, so the no-children icon is chosen.
					if(((SDUCItem)this.Controls[MoveLeftItem - 1]).Level != TempNode.Level)
					{
						item						= this.OutlineMgr.getAt(((SDUCItem)this.Controls[MoveLeftItem-1]).Nodepos);
						localLevelSel				= m_NrScheme.getLevelSelection((int)item.getLevel());

						int[] LineNrs				= new int[10];
						int NumberOfNrs				= 0;
						if(localLevelSel != 0 )
						{
							if((byte)NumberingLevelType.numberLevelLegal == localLevelSel)
							{
								this.OutlineMgr.getLineNrs(((SDUCItem)this.Controls[MoveLeftItem-1]).Nodepos ,LineNrs , out NumberOfNrs); 
							}
							else
							{
								NumberOfNrs				= 1;
								LineNrs[0]				= (int)this.OutlineMgr.getAt(((SDUCItem)this.Controls[MoveLeftItem-1]).Nodepos).getLineNr();
							}
							string LineNr				= m_NrScheme.getLineNr(((SDUCItem)this.Controls[MoveLeftItem-1]).Level, LineNrs , NumberOfNrs);
							((SDUCItem)this.Controls[MoveLeftItem-1]).NumberingText		= LineNr;
							((SDUCItem)this.Controls[MoveLeftItem-1]).m_IndicatorBtn.Refresh();
						}
						else
						{
							((SDUCItem)this.Controls[MoveLeftItem-1]).HasChildren	= false;
							((SDUCItem)this.Controls[MoveLeftItem-1]).Expanded		= false;
							if(((SDUCItem)this.Controls[MoveLeftItem-1]).HasChildren)
							{
								if(((SDUCItem)this.Controls[MoveLeftItem-1]).Expanded)
								{
									((SDUCItem)this.Controls[MoveLeftItem-1]).m_IndicatorBtn.Image = this.ImgList.Images[1];
								}
								else
								{
									((SDUCItem)this.Controls[MoveLeftItem-1]).m_IndicatorBtn.Image = this.ImgList.Images[0];
								}
							}
							else
							{
								((SDUCItem)this.Controls[MoveLeftItem-1]).m_IndicatorBtn.Image			= this.ImgList.Images[2];
							}
						}
					}
				}

				// As in MoveItemRight, counted before the level changes.
				uint RowCount			= this.GetRowChildCount(MoveLeftItem);
				TempNode.Level			= (int)level;
				item					= this.OutlineMgr.getAt(TempNode.Nodepos);
				byte LevelSelection		= this.m_NrScheme.getLevelSelection((int)item.getLevel());
				this.UpdateNumbering(TempNode);				

				if(TempNode.HasNote || TempNode.HasDrawing)
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else if(TempNode.HasNote && TempNode.HasDrawing)
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(LevelSelection == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(TempNode);
						TempNode.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-TempNode.Level*18),TempNode.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(TempNode);
						if(TempNode.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = TempNode.m_IndicatorBtn.Width - 14;
							TempNode.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(TempNode.Level*18)-SizeLess),TempNode.m_NodeText.Size.Height);
						}
					}
				}

				int NewHeight			= 0;
				if(this.FntFamily.Name.ToString() == "Courier New")
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				else
				{
					if((this.FntSize == 14f)|| (this.FntSize == 16f))
						NewHeight = (int)this.FntSize+9;
					else if((this.FntSize == 12f)|| (this.FntSize == 11f))
						NewHeight = (int)this.FntSize+9;
					else
						NewHeight = (int)this.FntSize+8;
				}
				
				if((int)TempNode.m_NodeText.TextHeight != 0 )
					NewHeight = (int)TempNode.m_NodeText.TextHeight+3;										

				// The wider text box can hold the text in fewer lines. Only then is the row
				// shortened to NewHeight per line and made 6 pixels narrower.
				if(TempNode.m_NodeText.LineCount < TempNode.m_NodeText.PreviousLineCount)
				{
					TempNode.m_NodeText.PreviousLineCount = TempNode.m_NodeText.LineCount;
					TempNode.m_NodeText.PreviousWidth = TempNode.m_NodeText.MaxWidth * TempNode.m_NodeText.LineCount;
					TempNode.m_NodeText.CurrentWidth  = 0.0f;

					TempNode.m_NodeText.Height		  = 0;
					TempNode.m_NodeText.Height		  = TempNode.m_NodeText.Height + (NewHeight*TempNode.m_NodeText.LineCount);
					TempNode.Height					  = 0;
					TempNode.m_NodeText.ResizeControls = true; 
					TempNode.Size					  = new Size(TempNode.Width-6,( TempNode.Height  + (NewHeight*TempNode.m_NodeText.LineCount)));
				}

				TempNode.SetLocations(this.NextXLocation);

				this.UpdateNumbering(TempNode);

				// With AutoChk on, a checked row above is unchecked.
				if(((SDEditForm)(this.Parent)).AutoChk)
					if(((SDUCItem)this.Controls[TempNode.NodeIndex-1]).m_CheckBox.Checked)
						((SDUCItem)this.Controls[TempNode.NodeIndex-1]).m_CheckBox.Checked = false;

				if(RowCount != 0)
				{
					// Same walk as in MoveItemRight, each child set one level deeper than this
					// row's new level.
					for(int i=MoveLeftItem+1, n=0 ; i <= MoveLeftItem+(int)RowCount ; i += n+1 )
					{
						n = (int)this.GetRowChildCount(i);
						this.MoveItemLeft(i, (uint)TempNode.Level+1, false);
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Moves the row up past the sibling group above it by moving that group down past it.
		/// </summary>
		public void MoveItemUp(int index)
		{
			// Scrolling back to 0 returns the rows to unscrolled positions through
			// Scroller_ValueChanged, so restacking works in those coordinates.
			if(this.Scroller.Value != 0)
				this.Scroller.Value = 0;


			// bItemUpAndDown makes AddItemAt and DeleteItemAt leave the scroll bar alone while
			// rows are rebuilt. With bHideChecked set the method returns straight after, with the
			// flag still true.
			this.bItemUpAndDown = true;

			if(((SDEditForm)(this.Parent)).bHideChecked)
				return;

			try
			{
				int MoveItemUp					= index;

				int y							= 0;
				int i;
				i=MoveItemUp-1;
				// Walks up to the nearest row at the same or a shallower level: the previous
				// sibling, or the parent if there is none.
				for(;i > 0;--i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[MoveItemUp]).Level)
					{
						break;
					}
				}

				if(i == 0)
				{
					y = 0;
				}
				else
				{
					y = i;
				}
				// B at 5 with B1 at 6, then C at 7: moving C up finds 5 and moves B with B1 down
				// past C.
				this.MoveItemDown(y);
			
				this.bItemUpAndDown		= false;
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Moves row index and its subtree down past the next sibling group by removing the rows
		/// and adding them back after it. Only rows move; each rebuilt row reads its text, flags
		/// and numbering back from OutlineMgr.
		/// </summary>
		public void MoveItemDown(int index)
		{
			if(this.Scroller.Value != 0)
				this.Scroller.Value = 0;


			this.bItemUpAndDown = true;

			if(((SDEditForm)(this.Parent)).bHideChecked)
				return;

			try
			{
				int MoveItemDown				= index;

				int y=0;
				int i;
				i=MoveItemDown+1;
				for(;i < this.Controls.Count;++i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[MoveItemDown]).Level)
					{
						break;
					}
				}

				// unGrouped keeps the removed SDUCItem objects only for their Nodepos and Level.
				ArrayList unGrouped		= new ArrayList();
				if(i == this.Controls.Count)
				{
					y = this.Controls.Count-1;
				}
				else
				{
					y = i;
				}


				i=MoveItemDown;
				for(;i<y;i++)
				{
					// Rows hidden inside an item collapsed in the session are not re-added: the item
					// moves as one collapsed when the outline opened, and expanding it loads them.
					if(((SDUCItem)this.Controls[i]).RowShown)
						unGrouped.Add((SDUCItem)this.Controls[i]);
				}

				// After removal, the row that followed the subtree sits at MoveItemDown.
				this.DeleteItemAt(MoveItemDown, this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[MoveItemDown]).Nodepos));
				

				// Finds the end of that row's subtree, where the removed rows go back in.
				i=MoveItemDown+1;
				for(;i < this.Controls.Count;++i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[MoveItemDown]).Level)
					{
						break;
					}
				}

				// B 5, B1 6, C 7, C1 8, D 9: after removal C 5, C1 6, D 7, so y is 7. B goes after
				// slot 6 and B1 after slot 7, giving C, C1, B, B1, D.
				if(i == this.Controls.Count)
				{
					y							= this.Controls.Count-1;
					// When that subtree runs to the end, the last row is the first anchor and each
					// row goes after the one added before it.
					i = 0;
					for(;i < unGrouped.Count;++i)
					{
						this.AddItemAt(((SDUCItem)unGrouped[i]).Nodepos, (uint)((SDUCItem)unGrouped[i]).Level, y+i,true);
					}
				}
				else
				{
					y							= i;
					i = 0;
					for(;i < unGrouped.Count;++i)
					{
						this.AddItemAt(((SDUCItem)unGrouped[i]).Nodepos, (uint)((SDUCItem)unGrouped[i]).Level, y-1+i,true);
					}
				}
				unGrouped.Clear();	
				unGrouped					= null;

				this.bItemUpAndDown			= false;
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Toggles the selected row between collapsed and expanded, in the rows and in the model,
		/// then refreshes its number or icon.
		/// </summary>
		public void ChangeNodeState()
		{
			try
			{
				SDUCItem CurrentNode				= (SDUCItem)this.Controls[ SelectedIndex];
				object Nodepos						= CurrentNode.Nodepos;

				CyvoFen.SDOutlineItem item;

				if(!Nodepos.Equals(0))
				{
					// The rows are collapsed first, then the model item.
					if(OutlineMgr.canCollapse(Nodepos))
					{
						this.CollapseItem(SelectedIndex);
						OutlineMgr.collapseItem(Nodepos);
						
						item						= OutlineMgr.getAt(CurrentNode.Nodepos);
						byte LevelSelection     	= this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
						if(LevelSelection!=0)
						{
							this.UpdateNumbering(CurrentNode);	
						}
						else
						{
							CurrentNode.m_IndicatorBtn.Image = this.ImgList.Images[0];
						}
					}
					else if(OutlineMgr.canExpand(Nodepos))
					{		
						// Child rows are loaded only when missing: the row is last, or the next
						// row is not the node's first child in the model. Nodepos values are the
						// model's tree nodes here.
						if(SelectedIndex+1 == this.Controls.Count || !((CyvoFen.SDTreeMan<CyvoFen.SDOutlineItem>.CTreeNode)((SDUCItem)this.Controls[(SelectedIndex)]).Nodepos).pFirstChildNode.Equals(((SDUCItem)this.Controls[(SelectedIndex+1)]).Nodepos))
						{
							// The model is expanded before the walk, so getNextVisible returns the
							// children.
							OutlineMgr.expandItem(Nodepos);
							object getvisibleNodepos	= 0;

							// An expanded child's own children are visible too, so the walk runs
							// while the next visible item is deeper than the node, not once per child.
							// getNextVisible walks forward from the previously added child, so
							// rows are added in outline order.
							for(int i=0;!(getvisibleNodepos = OutlineMgr.getNextVisible(Nodepos)).Equals(0) && OutlineMgr.getAt(getvisibleNodepos).getLevel() > CurrentNode.Level;++i)
							{
								uint Level				= OutlineMgr.getAt(getvisibleNodepos).getLevel();
								// Anchor NodeIndex + i puts each new row after the previous one:
								// the first after the node, the rest after each added row.
								AddItemAt(getvisibleNodepos, Level, CurrentNode.NodeIndex+i, true );

								// The added row got its own numbering or icon from AddItemAt; the
								// expanded row gets its numbering or the expanded icon, as below.
								item					= OutlineMgr.getAt(CurrentNode.Nodepos);
								byte LevelSelection     = this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
								if(LevelSelection!=0)
								{
									this.UpdateNumbering(CurrentNode);	
								}
								else
								{
									CurrentNode.m_IndicatorBtn.Image = this.ImgList.Images[1];
								}

								Nodepos					= getvisibleNodepos;
							}
							// ExpandItem then sets visibility and stacking for the loaded rows and
							// everything after them.
							this.ExpandItem(CurrentNode.NodeIndex);
						}
						else
						{
							// The rows are already there: they are shown first, and the model is
							// expanded after.
							this.ExpandItem(SelectedIndex);
							OutlineMgr.expandItem(Nodepos);

							item						= OutlineMgr.getAt(((SDUCItem)this.Controls[SelectedIndex]).Nodepos);
							byte LevelSelection			= this.m_NrScheme.getLevelSelection((int)item.getLevel());
						
							if(LevelSelection!=0)
							{
								this.UpdateNumbering(((SDUCItem)this.Controls[SelectedIndex]));
							}
							else
							{
								((SDUCItem)this.Controls[SelectedIndex]).m_IndicatorBtn.Image = this.ImgList.Images[1];
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}
		
		/// <summary>
		/// Collapses every row that has children, top to bottom, in the rows only; OutlineMgr is
		/// not collapsed here.
		/// </summary>
		public void CollapseAllItems()
		{
			for(int Index=1;Index < this.Controls.Count;Index++)
			{
				// Expanded is forced to HasChildren, so each parent row goes through CollapseItem,
				// even one collapsed already.
				if(((SDUCItem)this.Controls[Index]).HasChildren)
				{
					((SDUCItem)this.Controls[Index]).Expanded = true;
				}
				else
				{
					((SDUCItem)this.Controls[Index]).Expanded = false;
				}

				if(((SDUCItem)this.Controls[Index]).Expanded)
				{
					this.CollapseItem(Index);
					// Unless the level is numbered, the icon follows the model: the collapsed icon
					// when the item has children, the no-children icon when not.
					if(this.OutlineMgr.hasChildren(((SDUCItem)this.Controls[Index]).Nodepos))
					{
						CyvoFen.SDOutlineItem item		= this.OutlineMgr.getAt( ((SDUCItem)this.Controls[Index]).Nodepos );
						byte LevelSelection				= this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
						if(LevelSelection!=0)
						{
							this.UpdateNumbering(((SDUCItem)this.Controls[Index]));
						}
						else
						{
							((SDUCItem)this.Controls[Index]).m_IndicatorBtn.Image = this.ImgList.Images[0];
						}
					}
					else
					{
						CyvoFen.SDOutlineItem item		= this.OutlineMgr.getAt( ((SDUCItem)this.Controls[Index]).Nodepos );
						byte LevelSelection				= this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
						if(LevelSelection!=0)
						{
							this.UpdateNumbering(((SDUCItem)this.Controls[Index]));
						}
						else
						{
							((SDUCItem)this.Controls[Index]).m_IndicatorBtn.Image = this.ImgList.Images[2];
						}
					}
				}
			}
		}

		/// <summary>
		/// Expands each row whose item has children and is not expanded yet. Rows added for
		/// children come after Index and the loop's Count grows with them, so their own children
		/// are reached too and the whole outline opens.
		/// </summary>
		public void ExpandAllItems()
		{
			for(int Index=1;Index < this.Controls.Count;Index++)
			{
				if(!((SDUCItem)this.Controls[Index]).Expanded && this.OutlineMgr.hasChildren(((SDUCItem)this.Controls[Index]).Nodepos))
				{
					// A last row has no next row, so its children are fetched as well.
					if(Index+1 == this.Controls.Count || !((CyvoFen.SDTreeMan<CyvoFen.SDOutlineItem>.CTreeNode)((SDUCItem)this.Controls[(Index)]).Nodepos).pFirstChildNode.Equals(((SDUCItem)this.Controls[(Index+1)]).Nodepos))
					{
						// As in ChangeNodeState, the model is expanded and missing child rows are
						// loaded in outline order.
						OutlineMgr.expandItem(((SDUCItem)this.Controls[Index]).Nodepos);
						object getvisibleNodepos	= 0;
						object Nodepos				= ((SDUCItem)this.Controls[Index]).Nodepos;

						for(int i=0;!(getvisibleNodepos = OutlineMgr.getNextVisible(Nodepos)).Equals(0) && OutlineMgr.getAt(getvisibleNodepos).getLevel() > ((SDUCItem)this.Controls[Index]).Level;++i)
						{
							uint Level				= OutlineMgr.getAt(getvisibleNodepos).getLevel();
							AddItemAt(getvisibleNodepos, Level, Index+i, true );
							Nodepos					= getvisibleNodepos;
						}
					}
					// ExpandItem shows the rows, including those just added.
					this.ExpandItem(Index);
					if(this.OutlineMgr.hasChildren(((SDUCItem)this.Controls[Index]).Nodepos))
					{
						CyvoFen.SDOutlineItem item		= this.OutlineMgr.getAt(((SDUCItem)this.Controls[Index]).Nodepos);
						byte LevelSelection				= this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
						if(LevelSelection!=0)
						{
							this.UpdateNumbering(((SDUCItem)this.Controls[Index]));
						}
						else
						{
							((SDUCItem)this.Controls[Index]).m_IndicatorBtn.Image = this.ImgList.Images[1];
						}
					}
					else
					{
						CyvoFen.SDOutlineItem item		= this.OutlineMgr.getAt(((SDUCItem)this.Controls[Index]).Nodepos);
						byte LevelSelection				= this.m_NrScheme.getLevelSelection((int)item.getLevel());
		
						if(LevelSelection!=0)
						{
							this.UpdateNumbering(((SDUCItem)this.Controls[Index]));
						}
						else
						{
							((SDUCItem)this.Controls[Index]).m_IndicatorBtn.Image = this.ImgList.Images[2];
						}
					}
				}
			}
		}

		/// <summary>
		/// Hides the rows under row index, parks them at its top-left, pulls later rows up to its
		/// bottom and marks it collapsed.
		/// </summary>
		public void CollapseItem(int index)
		{
			try
			{
				int i=0;
				int y=0;
				bool TopChildHasSibling = false;
				// The first row at the same or a shallower level ends the subtree.
				i = index+1;
				for(;i < this.Controls.Count;++i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[index]).Level)
					{
						TopChildHasSibling = true;
						break;
					}
				}

				if(TopChildHasSibling)
				{
					if(i == this.Controls.Count)
					{
						y = this.Controls.Count-1;
					}
					else
					{
						y = i;
					}

					int NextPosx,NextPosy;
					NextPosx						= this.Controls[index].Location.X;
					NextPosy						= this.Controls[index].Location.Y;

					// Parked rows share the collapsed row's place, which the insert in AddItemAt
					// counts on.
					i=index+1;
					for(;i<y;i++)
					{
						this.Controls[i].Visible				= false;
						this.Controls[i].Location				= new Point(NextPosx,NextPosy);
					}

					NextPosy						= this.Controls[index].Location.Y + this.Controls[index].Height;
					// A row hidden inside a collapsed parent (Collapse All reaches it too) leaves
					// the later rows where they are.
					i=((SDUCItem)this.Controls[index]).RowShown ? y : this.Controls.Count;
					// Later rows are restacked; the subtree of a collapsed row among them is
					// skipped, so those hidden rows keep the place they had.
					for(;i<this.Controls.Count;i++)
					{
						if(!((SDUCItem)this.Controls[i]).RowShown)
							NextPosy				-= this.Controls[i].Height;
						this.Controls[i].Location	= new Point(NextPosx,NextPosy);
						NextPosx					= this.Controls[i].Location.X;
						NextPosy					= this.Controls[i].Location.Y + this.Controls[i].Height ;
						
						if(!((SDUCItem)this.Controls[i]).Expanded)
						{
							uint ChildCount							= 0; 
							ChildCount								= this.GetRowChildCount(i);
							i+=(int)ChildCount;
						}
						
					}
				}
				else
				{
					// Nothing follows the subtree: every later row is hidden and none moves.
					i=index+1;
					for(;i < this.Controls.Count;i++)
					{
						this.Controls[i].Visible			= false;
					}
				}
				((SDUCItem)this.Controls[index]).Expanded		= false;
			}
			catch(Exception e)
			{
				// On an exception Expanded is left as it was.
				string temp  = e.Message;
			}
		}

		/// <summary>
		/// Shows the rows under row index that are not inside a collapsed item, stacks them from
		/// its bottom, restacks later rows and marks it expanded.
		/// </summary>
		public void ExpandItem(int index)
		{
			try
			{
				int i=0;
				int y=0;
				bool TopChildHasSibling = false;
				CyvoFen.SDOutlineItem item;
				int NextPosx,NextPosy;
				NextPosx						= this.Controls[index].Location.X;
				// ShownBottom(index) is the row's own bottom when the row is shown.
				NextPosy						= this.ShownBottom(index);
				// Rows deeper than FoldLevel are inside a collapsed row and stay hidden. A row hidden
				// as checked (Expand All reaches it) keeps all its rows hidden; Show Checked shows them.
				int FoldLevel					= ((SDUCItem)this.Controls[index]).RowShown ? int.MaxValue : ((SDUCItem)this.Controls[index]).Level;
				i = index+1;
				for(;i < this.Controls.Count;++i)
				{
					if(((SDUCItem)this.Controls[i]).Level <= ((SDUCItem)this.Controls[index]).Level)
					{
						TopChildHasSibling = true;
						break;
					}
				}

				if(TopChildHasSibling)
				{
					if(i == this.Controls.Count)
					{
						y = this.Controls.Count-1;
					}
					else
					{
						y = i;
					}

					bool VisibiltiyFlag				= true;

					
					i=index+1;
					for(;i < y;i++)
					{
						// Under index: A (level 2, collapsed in the model, has children), A1
						// (level 3), B (level 2). A is shown and sets FoldLevel to 2; A1 is
						// deeper, so hidden; B is shown, and having no children resets FoldLevel.
						VisibiltiyFlag				= ((SDUCItem)this.Controls[i]).Level <= FoldLevel;
						this.Controls[i].Visible	= VisibiltiyFlag ;
						if(VisibiltiyFlag)
						{
							this.Controls[i].Location	= new Point(NextPosx,NextPosy);
							NextPosx					= this.Controls[i].Location.X;
							NextPosy					= this.Controls[i].Location.Y + this.Controls[i].Height ;
						}
						// Visibility of the next row follows whether this row is an expanded
						// parent; FoldLevel keeps that for the rows deeper than a collapsed one.
						if(this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[i]).Nodepos) != 0)
						{
							item						= this.OutlineMgr.getAt(((SDUCItem)this.Controls[i]).Nodepos);
							if(item.isExpanded())
							{
								VisibiltiyFlag			= true;
							}
							else
							{
								VisibiltiyFlag			= false;
							}
						}
						else
						{
							VisibiltiyFlag				= true;
						}
						if(((SDUCItem)this.Controls[i]).Level <= FoldLevel)
							FoldLevel				= VisibiltiyFlag ? int.MaxValue : ((SDUCItem)this.Controls[i]).Level;
					}

					i=y;
					// Later rows are restacked as in CollapseItem, skipping the subtree of each
					// row that is not expanded.
					for(;i<this.Controls.Count;i++)
					{
						if(!((SDUCItem)this.Controls[i]).RowShown)
							NextPosy				-= this.Controls[i].Height;
						this.Controls[i].Location	= new Point(NextPosx,NextPosy);
						NextPosx					= this.Controls[i].Location.X;
						NextPosy					= this.Controls[i].Location.Y + this.Controls[i].Height ;
						
						if(!((SDUCItem)this.Controls[i]).Expanded)
						{
							uint ChildCount		= this.GetRowChildCount(i);
							i+=(int)ChildCount;
						}
					}
				}
				else
				{
					bool VisibiltiyFlag				= true;

					i=index+1;
					for(;i < this.Controls.Count;i++)
					{
						// Same fold rule when the subtree runs to the end; no later rows need
						// restacking.
						VisibiltiyFlag				= ((SDUCItem)this.Controls[i]).Level <= FoldLevel;
						this.Controls[i].Visible	= true;
						this.Controls[i].Visible	= VisibiltiyFlag;
						if(VisibiltiyFlag)
						{
							this.Controls[i].Location	= new Point(NextPosx,NextPosy);
							NextPosx					= this.Controls[i].Location.X;
							NextPosy					= this.Controls[i].Location.Y + this.Controls[i].Height ;
						}
						if(this.OutlineMgr.getChildCount(((SDUCItem)this.Controls[i]).Nodepos) != 0)
						{
							item						= this.OutlineMgr.getAt(((SDUCItem)this.Controls[i]).Nodepos);
							if(item.isExpanded())
							{
								VisibiltiyFlag			= true;
							}
							else
							{
								VisibiltiyFlag			= false;
							}
						}
						else
						{
							VisibiltiyFlag				= true;
						}	
						if(((SDUCItem)this.Controls[i]).Level <= FoldLevel)
							FoldLevel				= VisibiltiyFlag ? int.MaxValue : ((SDUCItem)this.Controls[i]).Level;
					}
				}
				((SDUCItem)this.Controls[index]).Expanded		= true;
				// As AddItemAt does, Hide Checked keeps checked rows hidden.
				if(((SDEditForm)(this.Parent)).bHideChecked)
					HideCheckedItems();
			}
			catch(Exception e)
			{
				string temp = e.Message;
			}
		}

		//**********************************************************************
		//METHOD FOR SETTING UP THE NODE PROPERTIES OBTAINED 
		//FROM THE OUTLINE MANAGER CLASS
		//**********************************************************************
		
		public void SetNodeProperties(SDUCItem NewNode)
		{
			// Copies the model item's flags, checked state, text and font onto the row and chooses
			// its number or icon.
			try
			{
				CyvoFen.SDOutlineItem item	= this.OutlineMgr.getAt(NewNode.Nodepos);
				NewNode.HasChildren			= this.OutlineMgr.hasChildren(NewNode.Nodepos);		
				NewNode.HasDrawing			= item.hasDrawing();
				NewNode.HasNote				= item.hasNote();
				NewNode.Expanded			= item.isExpanded();
				NewNode.Checked				= item.isChecked();
				NewNode.m_CheckBox.Checked	= NewNode.Checked;

				// Check boxes are hidden when m_Row says not to show them.
				if(!this.m_Row.GetShowCheckBox())
				{
					NewNode.m_CheckBox.Visible = false;
				}

				// A new Font is built for each row from FntFamily, FntSize and FntStyle.
				NewNode.m_NodeText.Font		= new System.Drawing.Font(this.FntFamily,this.FntSize,this.FntStyle);
				NewNode.m_NodeText.Text		= item.GetItemText();

				// levelSel is shared: it holds this item's selection until the next call, and
				// AddItem, AddItemAt, SetNotesIcon and SetDrawingIcon read it for widths.
				this.levelSel				= this.m_NrScheme.getLevelSelection((int)item.getLevel());

				int[] LineNrs				= new int[10];
				int NumberOfNrs				= 0;
				// A non-zero selection means the level is numbered. Legal numbering has getLineNrs
				// fill several numbers, other styles use the line number, and m_NrScheme turns
				// them into the indicator text.
				if(this.levelSel != 0 )
				{
					if((byte)NumberingLevelType.numberLevelLegal == this.levelSel)
					{
						this.OutlineMgr.getLineNrs(NewNode.Nodepos ,LineNrs , out NumberOfNrs); 
					}
					else
					{
						NumberOfNrs				= 1;
						LineNrs[0]				= (int)this.OutlineMgr.getAt(NewNode.Nodepos).getLineNr();
					}
					string LineNr				= this.m_NrScheme.getLineNr(NewNode.Level, LineNrs , NumberOfNrs);
					NewNode.NumberingText		= LineNr;
					NewNode.m_IndicatorBtn.Refresh();
				}
				else if(NewNode.HasChildren)
				{
					// Unnumbered: icon 1 when expanded, 0 when not, and 2 below when the item has
					// no children.
					if(NewNode.Expanded)
					{
						NewNode.m_IndicatorBtn.Image = this.ImgList.Images[1];
					}
					else
					{
						NewNode.m_IndicatorBtn.Image = this.ImgList.Images[0];
					}
				}
				else
				{
					NewNode.m_IndicatorBtn.Image = this.ImgList.Images[2];
				}

				// Note and drawing icons are set when present and not cleared here.
				if(NewNode.HasNote)
				{
					NewNode.m_Note.Image		=	this.ImgList.Images[3] ;
				}

				if(NewNode.HasDrawing)
				{
					NewNode.m_Drawing.Image		=	this.ImgList.Images[4] ;
				}
			}
			catch(Exception e)
			{
				e.ToString();
			}
		}

		/// <summary>
		/// Rereads the row's number from the model. For an unnumbered level it clears the number
		/// and picks the icon from the row's own HasChildren and Expanded. It has no catch, so a
		/// model error reaches the caller.
		/// </summary>
		public void UpdateNumbering(SDUCItem Node)
		{
			CyvoFen.SDOutlineItem item	= this.OutlineMgr.getAt(Node.Nodepos);
			byte LevelSelection			= this.m_NrScheme.getLevelSelection((int)item.getLevel());

			int[] LineNrs				= new int[10];
			int NumberOfNrs				= 0;
			if(LevelSelection != 0 )
			{
				if((byte)NumberingLevelType.numberLevelLegal == LevelSelection)
				{
					this.OutlineMgr.getLineNrs(Node.Nodepos ,LineNrs , out NumberOfNrs); 
				}
				else
				{
					NumberOfNrs				= 1;
					LineNrs[0]				= (int)this.OutlineMgr.getAt(Node.Nodepos).getLineNr();
				}
				string LineNr				= this.m_NrScheme.getLineNr(Node.Level, LineNrs , NumberOfNrs);
				Node.NumberingText			= LineNr;
			}
			else
			{
				Node.NumberingText = "";
				if(Node.HasChildren)
				{
					if(Node.Expanded)
					{
						Node.m_IndicatorBtn.Image = this.ImgList.Images[1];
					}
					else
					{
						Node.m_IndicatorBtn.Image = this.ImgList.Images[0];
					}
				}
				else
				{
					Node.m_IndicatorBtn.Image = this.ImgList.Images[2];
				}
			}
			Node.m_IndicatorBtn.Refresh();
		}

		/// <summary>
		/// Shows or clears the note icon on the selected row and refits its text box. An empty
		/// NoteText clears it and puts the caret at the end of the text.
		/// </summary>
		public void SetNotesIcon(string NoteText)
		{
			try
			{
				SDUCItem Node				= (SDUCItem)this.Controls[SelectedIndex];
				if(NoteText == "")
				{
					Node.HasNote			= false;
					Node.m_Note.Image		= null;
					Node.m_Note.BackColor	= Color.White;
					Node.m_NodeText.Focus();
					Node.m_NodeText.SelectionStart	= Node.m_NodeText.Text.Length;
				}
				else
				{
					Node.HasNote		= true;
					Node.m_Note.Image	= this.ImgList.Images[3];
				}

				if(Node.HasNote || Node.HasDrawing)
				{
					// levelSel is the value SetNodeProperties last stored; it is not read again
					// for this row.
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				else if(Node.HasNote && Node.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				// The indent is computed again from the row's level and applied.
				int x=	RootLocation.X+HorizontalSep+(Node.Level*18);
				Node.SetLocations(x);
			}
			catch(Exception ee)
			{
				ee.ToString();
			}
		}

		/// <summary>
		/// Shows or clears the drawing icon on the selected row and refits its text box. When the
		/// drawing goes and a note remains, focus moves to the note with a black background.
		/// </summary>
		public void SetDrawingIcon(Boolean HasDrawing)
		{
			try
			{
				SDUCItem Node			= (SDUCItem)this.Controls[SelectedIndex];
				if(!HasDrawing)
				{
					Node.HasDrawing				= HasDrawing;
					Node.m_Drawing.Image		= null;
					Node.m_Drawing.BackColor	= Color.White;
					if(Node.HasNote)
					{
						Node.m_Note.Focus();
						Node.m_Note.BackColor		= Color.Black;
					}
					else
					{
						Node.m_NodeText.Focus();
						Node.m_NodeText.SelectionStart = Node.m_NodeText.Text.Length;
					}
				}
				else
				{
					Node.HasDrawing		= HasDrawing;
					Node.m_Drawing.Image	= this.ImgList.Images[4];
				}										 

				if(Node.HasNote || Node.HasDrawing)
				{
					// As in SetNotesIcon, levelSel is the value last stored by SetNodeProperties.
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				else if(Node.HasNote && Node.HasDrawing)
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.55-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.55-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				else
				{
					if(levelSel == 0 )
					{
						this.SetIndicatorBtnDefaultWidth(Node);
						Node.m_NodeText.Size 	= new Size((int)((double)this.Formsize*0.75-Node.Level*18),Node.m_NodeText.Size.Height);
					}
					else
					{
						this.SetIndicatorBtnWidth(Node);
						if(Node.m_IndicatorBtn.Width >= 14)
						{
							int SizeLess = Node.m_IndicatorBtn.Width - 14;
							Node.m_NodeText.Size	= new Size((int)((double)this.Formsize*0.75-(Node.Level*18)-SizeLess),Node.m_NodeText.Size.Height);
						}
					}
				}
				int x=	RootLocation.X+HorizontalSep+(Node.Level*18);
				Node.SetLocations(x);
			}
			catch(Exception e1)
			{
				e1.ToString();
			}
		}

		/// <summary>
		/// Hands note display to the host SDEditForm.
		/// </summary>
		public void DisplayNote()
		{
			((SDEditForm)(this.Parent)).DisplayNoteForm();
		}

		/// <summary>
		/// Hands drawing display to the host SDEditForm.
		/// </summary>
		public void DisplayDrawing()
		{
			((SDEditForm)(this.Parent)).DisplayDrawingForm();
		}

		public void ClearControls()
		{
			// The rows are disposed, which takes each out of Controls, so they keep no handles.
			while(this.Controls.Count > 1)
				this.Controls[1].Dispose();
			// The scroll bar is put back as slot 0, and stacking starts again at RootLocation.
			this.Controls.Clear();
			this.Controls.Add(Scroller);
			this.NextXLocation			= this.RootLocation.X;
			this.NextYLocation			= this.RootLocation.Y;
		}

		/// <summary>
		/// Checks the parent of row Index when every row in the parent's range is checked. The
		/// parent is the nearest shallower row above; the range is the next GetTotalChildCount
		/// rows, so a parent at 4 with 3 gives rows 5 to 7.
		/// </summary>
		public void SetParentChecked(int Index)
		{
			// Slot 0 is the scroll bar, not a row.
			if(Index == 0)
				return;

			int  l = 0;
			l = Index - 1;
			for(;l >= 1;--l)
			{
				if(((SDUCItem)this.Controls[Index]).Level > ((SDUCItem)this.Controls[l]).Level)
				{
					break;
				}
			}
			// No shallower row above: the row is at the top level and has no parent row.
			if(l < 1)
				return;

			int           InParent		= l;
			uint CChildren				= this.OutlineMgr.GetTotalChildCount(((SDUCItem)this.Controls[l]).Nodepos);

			l=InParent+1;
			for(;l<=(InParent+(int)CChildren);l++)
			{
				if(!((SDUCItem)this.Controls[l]).m_CheckBox.Checked)
				{
					return;
				}
			}
			((SDUCItem)this.Controls[InParent]).m_CheckBox.Checked = true;
		}

		/// <summary>
		/// Unchecks the parent of row Index when any row in the parent's range is unchecked; found
		/// the same way as in SetParentChecked, and a fully checked range leaves the parent as it
		/// is.
		/// </summary>
		public void SetParentUnchecked(int Index)
		{
			if(Index == 0)
				return;

			int l=0;
			l = Index - 1;
			for(;l>=1;--l)
			{
				if(((SDUCItem)this.Controls[Index]).Level > ((SDUCItem)this.Controls[l]).Level)
				{
					break;
				}
			}
			if(l < 1)
				return;

			int InParent				= l;
			uint CChildren				= this.OutlineMgr.GetTotalChildCount(((SDUCItem)this.Controls[l]).Nodepos);

			l=InParent+1;
			for(;l<=(InParent+(int)CChildren);l++)
			{
				if(!((SDUCItem)this.Controls[l]).m_CheckBox.Checked)
				{
					((SDUCItem)this.Controls[InParent]).m_CheckBox.Checked = false;
					return;
				}
			}
		}

		public void SetIndicatorBtnDefaultWidth(SDUCItem Node)
		{
			// 16 pixels: used for icons, and for numbers 14 pixels wide or less.
			Node.m_IndicatorBtn.Width = 16;
		}

		/// <summary>
		/// Sums CharacterWidth entries for the number text; characters with codes 256 and up add
		/// nothing. Widths 7, 7 and 3 give 17, over 14, so a 10-point font gets 25 and a larger one
		/// 33. With SDOutlineOptionForm.bRoman set the width is the sum plus 50 in every case.
		/// </summary>
		public void SetIndicatorBtnWidth(SDUCItem Node)
		{
			int totalWidth	= 0;
			foreach(char ch in Node.NumberingText.ToCharArray())
			{
				int key = System.Convert.ToInt32(ch);
				if(key < 256)
					totalWidth += Node.m_NodeText.CharacterWidth[key];
			}

			if(totalWidth > 14)
			{
				if(FntSize <= 10)
				{
					Node.m_IndicatorBtn.Width = totalWidth + 8;
				}
				else if(FntSize > 10)
				{
					Node.m_IndicatorBtn.Width = totalWidth + 16;
				}
			}
			else
			{
				SetIndicatorBtnDefaultWidth(Node);
			}

			if(SDOutlineOptionForm.bRoman)
			{
				Node.m_IndicatorBtn.Width = totalWidth + 50;
			}
		}

		//**********************************************************************
		//****************MEMBERS***********************************************
		//**********************************************************************

		public CyvoFen.SDOutlineMan OutlineMgr;
		/// <summary>
		/// Consulted only for whether rows show check boxes.
		/// </summary>
		public SDOutlineRow m_Row;
		public SDLineNrScheme	m_NrScheme;
		
		/// <summary>
		/// Width in pixels that rows are built with and text box widths are taken from; 0 until
		/// setSize runs.
		/// </summary>
		public int Formsize;

		/// <summary>
		/// NextXLocation is the indent of the row placed last; NextYLocation is the bottom AddItem
		/// stacks the next row under.
		/// </summary>
		public int NextXLocation;
		public int NextYLocation;

		/// <summary>
		/// VerticalSep is the gap added above each appended row in AddItem and below a row inserted
		/// by AddItemAt; HorizontalSep is added to every indent.
		/// </summary>
		public int VerticalSep			= 2;
		public int HorizontalSep		= 2;

		/// <summary>
		/// Slot in Controls of the selected row, 1 or more; methods acting on the selected item
		/// index Controls with it.
		/// </summary>
		public int SelectedIndex;
		
		//UCTreeview Top Location
		public Point RootLocation;

		public bool AutoCheck			= false;
		public bool LoadingTree			= false;

		public Color BackClr			= Color.White;
		public Color AltClr				= Color.White;
		public Color AltTxtClr			= Color.Black;
	
		/// <summary>
		/// Defaults to FontStyle.Regular; with FntFamily and FntSize it builds each row's font.
		/// </summary>
		public FontStyle FntStyle;

		public FontFamily FntFamily		= FontFamily.GenericSansSerif;
		/// <summary>
		/// Points. The height rule compares it with exactly 11, 12, 14 and 16, and
		/// SetIndicatorBtnWidth with 10.
		/// </summary>
		public float FntSize			= 10;

		/// <summary>
		/// Images are reached by index; the order is fixed in the constructor.
		/// </summary>
		public ImageList ImgList;

		/// <summary>
		/// Not a row: kept at slot 0 of Controls after ClearControls.
		/// </summary>
		public VScrollBar Scroller;
		public int prevScrollVal;
		/// <summary>
		/// True while MoveItemUp or MoveItemDown rebuild rows, so the scroll bar is left alone.
		/// </summary>
		private bool bItemUpAndDown		= false;
		/// <summary>
		/// Scroll offset the rows currently carry; Scroller_ValueChanged moves them by the
		/// difference from the new value.
		/// </summary>
		public int nScrollValue			= 0;
		public int LineCountOfControl;
		/// <summary>
		/// Numbering selection of the item SetNodeProperties handled last; 0 means unnumbered.
		/// </summary>
		private		byte			levelSel				= 0;
	}
}
