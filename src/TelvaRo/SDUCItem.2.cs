using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaRo
{
	/// <summary>
	/// One outline line: checkbox, number indicator, text box, note icon and drawing icon laid out
	/// left to right. Its handlers cast Parent to SDUCTreeView and that view's Parent to
	/// SDEditForm.
	/// </summary>
	public class SDUCItem :System.Windows.Forms.UserControl
	{
		#region Class Members

		public System.Windows.Forms.CheckBox m_CheckBox;
		
		public SDUCTextBox m_NodeText;

		public System.Windows.Forms.PictureBox m_IndicatorBtn;

		public System.Windows.Forms.PictureBox m_Note;

		public System.Windows.Forms.PictureBox m_Drawing;

		public System.Drawing.SizeF NumberingSize;

		public bool bTextChanged=false;

		public bool heightChanged=false;

		public bool SelectedItem;

		public int difference;

		public bool fillingdata;

		public int NodeIndex;

		public int Level;

		public bool HasChildren;

		public bool HasDrawing;

		public bool HasNote;

		public bool Expanded;

		public bool Checked;

		public object Nodepos;

		public object Parentpos;

		public static event UndoDelegate UndoEvent;

		private string sUndoText = "";

		public string NumberingText = "";

		private int iundoAction;

		bool FirstChar = false;

		#endregion


		/// <summary>
		/// Formsize is the row width in pixels. The child widths are fractions of it, e.g. 240
		/// gives a checkbox of 18, icons of 19 each and text of 155.
		/// </summary>
		public SDUCItem(int Formsize)
		{
			Initialize(Formsize);
		}


		public void Initialize(int Formsize)
		{
			m_CheckBox=new CheckBox();
			m_CheckBox.Location=new Point(0,0);
			m_CheckBox.Size=new Size((int)(Formsize*0.075), 18); 
			m_CheckBox.BackColor=Color.White;
			m_CheckBox.CheckStateChanged+=new EventHandler(m_CheckBox_CheckStateChanged);
			
			m_IndicatorBtn=new System.Windows.Forms.PictureBox();
			m_IndicatorBtn.Location=new Point(m_CheckBox.Location.X+m_CheckBox.Width,0);
			m_IndicatorBtn.Size=new Size((int)(Formsize*0.083), 20); 
			m_IndicatorBtn.BackColor=Color.White;
			m_IndicatorBtn.Paint+=new PaintEventHandler(m_IndicatorBtn_Paint);
			m_IndicatorBtn.Click+=new EventHandler(m_IndicatorBtn_Click);

			m_NodeText=new SDUCTextBox();			
			m_NodeText.Location=new Point(m_IndicatorBtn.Location.X+m_IndicatorBtn.Width,0);
			m_NodeText.Size=new Size((int)(Formsize*0.646), 20); 
			m_NodeText.BackColor=Color.White;
			m_NodeText.AcceptsReturn =false;
			m_NodeText.TextChanged +=new EventHandler(m_NodeText_TextChanged);
			m_NodeText.GotFocus +=new EventHandler(m_NodeText_GotFocus);
			m_NodeText.LostFocus +=new EventHandler(m_NodeText_LostFocus);
			m_NodeText.KeyPress +=new KeyPressEventHandler(m_NodeText_KeyPress);
			m_NodeText.KeyUp += new KeyEventHandler(m_NodeText_KeyUp);
			m_NodeText.KeyDown += new KeyEventHandler(m_NodeText_KeyDown);
			
			m_Note=new System.Windows.Forms.PictureBox();
			m_Note.Location=new Point(m_NodeText.Location.X+m_NodeText.Width,0);
			m_Note.Size=new Size((int)(Formsize*0.083), 20); 
			m_Note.BackColor=Color.White;
			m_Note.Click+=new EventHandler(m_Note_Click);

			m_Drawing=new System.Windows.Forms.PictureBox();
			m_Drawing.Location=new Point(m_Note.Location.X+m_Note.Width,0);
			m_Drawing.Size=new Size((int)(Formsize*0.083), 20); 
			m_Drawing.BackColor=Color.White;
			m_Drawing.Click+=new EventHandler(m_Drawing_Click);


			Size=new Size(Formsize, 20);
			BackColor=Color.White;  
			// Children are added after sizing, so the row starts at Formsize wide and 20 high.
			Controls.Add(m_IndicatorBtn);
			Controls.Add(m_CheckBox);
			Controls.Add(m_NodeText);
			Controls.Add(m_Note);
			Controls.Add(m_Drawing);

		}

	  
		void m_NodeText_KeyDown(object sender, KeyEventArgs e)
		{
			// Every KeyDown is marked handled. Characters still arrive through KeyPress, which
			// does the editing logic.
			e.Handled = true;
		}
		
		void m_NodeText_KeyUp(object sender, KeyEventArgs e)
		{
			
		}


		private void m_CheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			try
			{
				// While LoadingTree is set, the model is left alone, so filling the tree does not
				// echo check states back into the outline. Line numbers and numbering are still
				// refreshed afterwards.
				if (m_CheckBox.CheckState == CheckState.Checked)
				{
					// With AutoChk on, checking a child also checks its parent.
					if(!((SDUCTreeView)Parent).LoadingTree)
					{
							 ((SDUCTreeView)Parent).OutlineMgr.getAt(Nodepos).check(true);
	
						//selecting one childItem shd selct its parent too and hideselecteditems shd hide the parentitem also.
						if(((SDEditForm)((SDUCTreeView)Parent).Parent).AutoChk==true)
						{
							((SDUCTreeView)Parent).SetParentChecked(NodeIndex);
						}

						// HideCheckedItems runs after the parent checks, so parents just checked
						// are hidden as well.
						if(((SDEditForm)((SDUCTreeView)Parent).Parent).bHideChecked==true)
						{
							((SDUCTreeView)Parent).HideCheckedItems();
						}
					}
				}
				else if(m_CheckBox.CheckState==CheckState.Unchecked)
				{
					// An Indeterminate state matches neither branch. It only gets the renumbering
					// below.
					if(!((SDUCTreeView)Parent).LoadingTree)
					{
						((SDUCTreeView)Parent).OutlineMgr.getAt(Nodepos).check(false);

						//de-selecting one childItem shd de-select its parent too
						if(((SDEditForm)((SDUCTreeView)Parent).Parent).AutoChk==true)
						{
							((SDUCTreeView)Parent).SetParentUnchecked(NodeIndex);
						}
					}
				}
				((SDUCTreeView)Parent).OutlineMgr.updateAllLineNrs();
				((SDEditForm)((SDUCTreeView)Parent).Parent).UpdateNumbering();
			}
			catch(Exception)
			{
			}
		}

		private void m_IndicatorBtn_Click(object sender, EventArgs e)
		{
			try
			{
				((SDUCTreeView)Parent).SelectedIndex = NodeIndex;
				// Focus is set before ChangeNodeState, so the text box's GotFocus selects this row
				// first.
				m_NodeText.Focus();
				((SDUCTreeView)Parent).ChangeNodeState();
			}
			catch(Exception)
			{
			}
		}

		private void m_Drawing_Click(object sender, EventArgs e)
		{
			try
			{
				// A null Image means the row has no drawing, so the click is ignored. The note
				// icon follows the same rule.
				if (m_Drawing.Image != null)
				{
					((SDUCTreeView)Parent).SelectedIndex = NodeIndex;
					((SDUCTreeView)Parent).DisplayDrawing();
				}
			}
			catch(Exception)
			{
			}
		}


		private void m_Note_Click(object sender, EventArgs e)
		{
			try
			{
				if (m_Note.Image != null)
				{
					((SDUCTreeView)Parent).SelectedIndex = NodeIndex;
					((SDUCTreeView)Parent).DisplayNote();
				}
			}
			catch(Exception)
			{
			}
		}

		
		private void m_NodeText_KeyPress(object sender,KeyPressEventArgs e)
		{

			// A lowercase letter typed at position 0 is uppercased and replaces any selected
			// leading text. e.Handled stops the original character from being inserted too.
			if ((m_NodeText.SelectionStart == 0)&&(e.KeyChar>='a' && e.KeyChar<='z'))
			    {
				   FirstChar = true;
				   m_NodeText.Text =  e.KeyChar.ToString().ToUpper() + m_NodeText.Text.Substring(m_NodeText.SelectionLength);   
				   m_NodeText.SelectionStart =1;
				   e.Handled = true;
			    }

		  // Backspace records the character being deleted as undo action 0. UndoEvent is static
		  // and is raised without a null check, so a subscriber must exist.
		  if (e.KeyChar==8 && m_NodeText.SelectionStart!=0) //8 for Backspace 
		  {
				iundoAction = 0;
				sUndoText = m_NodeText.Text[m_NodeText.SelectionStart-1].ToString();			
				UndoEvent(m_NodeText.SelectionStart,iundoAction,sUndoText);
		  }

		  // Every character passes this test. So any key except backspace at a position past 0
		  // records the character before the caret as action 1.
		  if(e.KeyChar>='a' || e.KeyChar<='z')
		  {
		    if (e.KeyChar!=8 && m_NodeText.SelectionStart!=0)
		    {   
			  iundoAction = 1;
			  sUndoText = m_NodeText.Text[m_NodeText.SelectionStart-1].ToString();
              UndoEvent(m_NodeText.SelectionStart,iundoAction,sUndoText);
			}
		  }

		  if  (e.KeyChar==13)
		  {
              // Enter sends position 0, action -1 and empty text to the undo listener.
              UndoEvent(0,-1,"");	   
		  }
          
		try
		{
            // Backspace at the start of a non-empty line passes its text to JoinItemsEvent.
            if((m_NodeText.TextLength!=0) && (e.KeyChar==8) && (m_NodeText.SelectionStart ==0))//8 for Backspace 
			{				
				((SDUCTreeView)Parent).JoinItemsEvent(m_NodeText.Text);
			}

			// Backspace on an empty line deletes the row.
			if ((m_NodeText.TextLength==0) && (e.KeyChar==8))
            {
				 ((SDUCTreeView)Parent).DeleteItemOnBackSpace();
			}

			// Enter in mid-line moves the text after the caret into a new item. Enter at the end
			// adds an empty item.
			if((e.KeyChar==13) && (m_NodeText.SelectionStart != m_NodeText.TextLength)) //13 for Enter
			{ 
             	  string remainingStr = m_NodeText.Text.Substring(m_NodeText.SelectionStart);
				  ((SDUCTreeView)Parent).AddItemAndText(remainingStr);
            }
			else if((e.KeyChar==13) && (m_NodeText.SelectionStart == m_NodeText.TextLength))//13 for Enter
            {			
               ((SDUCTreeView)Parent).AddItemOnEnter();
            }  
		}		
		catch(Exception)
        {
		}
		}

		private void m_NodeText_LostFocus(object sender, EventArgs e)
		{			
		}


		private void m_NodeText_GotFocus(object sender, EventArgs e)
		{
			try
			{
				((SDUCTreeView)Parent).SelectedIndex = NodeIndex;
			}
			catch(Exception)
			{
			}
		}


		private void  m_NodeText_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Model updates are skipped while the tree is loading, the same as for check
				// state.
				if(!((SDUCTreeView)Parent).LoadingTree)
					((SDUCTreeView)Parent).OutlineMgr.getAt(Nodepos).SetItemText(m_NodeText.Text);
			}
			catch(Exception)
			{
			}
		}



		private void m_IndicatorBtn_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn while NumberingText is empty, so unnumbered rows keep their plain
			// background.
			if(NumberingText != "")
			{
				Graphics g = e.Graphics;
				g.Clear(Color.White);

				Font font;
				// The tree view's font is used when the row is parented. Otherwise a 9pt
				// sans-serif font is used.
				if(Parent!= null)
				{
					font = new Font(((SDUCTreeView)Parent).FntFamily,((SDUCTreeView)Parent).FntSize,((SDUCTreeView)Parent).FntStyle);
				}
				else
				    font = new Font(System.Drawing.FontFamily.GenericSansSerif, 9.00f, FontStyle.Regular);

				SolidBrush solidbrush;

				solidbrush = new SolidBrush(Color.Black);
				// NumberingSize is refreshed on every paint, so it reflects the last text drawn.
				NumberingSize = g.MeasureString(NumberingText,font);
				g.DrawString(NumberingText, font, solidbrush,new RectangleF( 0,0, m_IndicatorBtn.Width,m_IndicatorBtn.Height));
			}
		}//end paint for indicatorbutton


		public void SetColors(Color color)
		{
			BackColor = color;
			m_CheckBox.BackColor = color;
			m_IndicatorBtn.BackColor = color;
			m_NodeText.BackColor = color;
			m_Note.BackColor = color;
			m_Drawing.BackColor = color;
		}

		public void SetTextColor(Color color)
		{
			m_NodeText.ForeColor = color;
		}

		/// <summary>
		/// xpos shifts the whole row; each control starts where the one before it ends.
		/// </summary>
		public void SetLocations(int xpos)
		{
			m_CheckBox.Location=new Point(xpos,0);
			m_IndicatorBtn.Location=new Point(m_CheckBox.Location.X+m_CheckBox.Width,0);
			m_NodeText.Location=new Point(m_IndicatorBtn.Location.X+m_IndicatorBtn.Width,0);
			m_Note.Location=new Point(m_NodeText.Location.X+m_NodeText.Width,0);
			m_Drawing.Location=new Point(m_Note.Location.X+m_Note.Width,0);

		}


		/// <summary>
		/// When the text box flags a resize, every later sibling is stacked directly below the one
		/// before it. This assumes NodeIndex equals this row's position in Parent.Controls.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (m_NodeText.ResizeControls == true)
			{
				int Maxheight;
				int i;
				Point pt;
				pt=Location;
				Maxheight = pt.Y + Height;
				if (Parent != null)
				{
					for(i= NodeIndex+1;i < Parent.Controls.Count ;i++)
					{
						Parent.Controls[i].Location = new Point(Parent.Controls[i].Location.X, Maxheight);
						Maxheight =Parent.Controls[i].Location.Y + Parent.Controls[i].Height;
						
					}
				}
			}
			// The flag is cleared on every resize, so one request moves the siblings only once.
			m_NodeText.ResizeControls = false;
			base.OnResize (e);
		}

		public delegate void UndoDelegate(int iPos,int iundoAction, string sUndoText);

	
	}

		
}
