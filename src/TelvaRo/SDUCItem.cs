#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using SDUtilities;

#endregion

namespace TelvaRo
{
  #region class SDUCItem

  public partial class SDUCItem : UserControl
  {
    #region delegates and events

    /// <summary>
    /// Gives the caret position, the undo action as an int, and the affected text.
    /// </summary>
    public delegate void UndoDelegate(int iPos, int iundoAction, string sUndoText);
    public static event UndoDelegate UndoEvent;    	

    #endregion

    #region variables

    private int iundoAction;
    private bool FirstChar;
    private string sUndoText = "";

    public bool bTextChanged, heightChanged, SelectedItem;
    public int difference;
    public SDUCTextBox m_NodeText;
    public PictureBox m_IndicatorBtn;
    public PictureBox m_Note;
    public PictureBox m_Drawing;
    public SizeF NumberingSize = new SizeF();
    public string NumberingText = "";
    public bool fillingdata;
    public int NodeIndex, Level;
    public bool HasChildren, HasDrawing, HasNote, Expanded, Checked;

    public object Nodepos, Parentpos;
    #endregion
    #region constructor

    #endregion


    #region misc methods

    ////////////////////////////////////////////////////////////
    /// <summary>
    /// This method Initializes all the components used in the 
    /// control
    /// </summary>
    /// <param name="Formsize">Width of the container control</param>
    public void Initialize(int Formsize)
    {
      m_CheckBox = new CheckBox();
      m_CheckBox.Location = new Point(0, 0);
      m_CheckBox.Size = new Size(16, 16);
      m_CheckBox.BackColor = System.Drawing.Color.White;
      m_CheckBox.CheckedChanged += new EventHandler(m_CheckBox_CheckStateChanged);

      m_IndicatorBtn = new PictureBox();
      m_IndicatorBtn.Location = new Point(16, 0);
      m_IndicatorBtn.Size = new Size(16, 16);
      m_IndicatorBtn.BackColor = System.Drawing.Color.White;
      m_IndicatorBtn.Paint += new PaintEventHandler(m_IndicatorBtn_Paint);
      m_IndicatorBtn.Click += new EventHandler(m_IndicatorBtn_Click);

      this.m_NodeText = new SDUCTextBox();
      m_NodeText.Location = new Point(34, 0);
      m_NodeText.Size = new Size(171, 16);
      m_NodeText.Text = "";
      m_NodeText.BackColor = System.Drawing.Color.White;      
      // Enter is not put into the text as a newline. KeyPress uses it to split or add rows.
      m_NodeText.AcceptsReturn = false;
      m_NodeText.TextChanged += new EventHandler(m_NodeText_TextChanged);
      m_NodeText.GotFocus += new EventHandler(m_NodeText_GotFocus);
      m_NodeText.LostFocus += new EventHandler(m_NodeText_LostFocus);
      m_NodeText.KeyPress += new KeyPressEventHandler(m_NodeText_KeyPress);
      m_NodeText.KeyUp += new KeyEventHandler(m_NodeText_KeyUp);

      this.m_Note = new PictureBox();
      // These are starting positions only. SetLocations recomputes them from xpos and the widths.
      m_Note.Location = new Point(187, 2);
      m_Note.Size = new Size(20, 20);
      m_Note.BackColor = System.Drawing.Color.White;
      m_Note.Click += new EventHandler(m_Note_Click);
      
      this.m_Drawing = new PictureBox();
      m_Drawing.Location = new Point(195, 2);
      m_Drawing.Size = new Size(20, 20);
      m_Drawing.BackColor = System.Drawing.Color.White;
      m_Drawing.Click += new EventHandler(m_Drawing_Click);

      // The row takes 97% of the container width, truncated. Example: 240 gives 232.
      this.Size = new Size((int)(Formsize * .97), 16);
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.m_IndicatorBtn);
      this.Controls.Add(this.m_CheckBox);
      this.Controls.Add(this.m_NodeText);
      this.Controls.Add(this.m_Note);
      this.Controls.Add(this.m_Drawing);
    }

    void m_NodeText_KeyUp(object sender, KeyEventArgs e)
    {
    }

    #endregion


    #region textbox events

    //update CheckedBox status to the Node
    private void m_CheckBox_CheckStateChanged(object sender, EventArgs e)
    {
      try
      {
        //  if checkBox is Checked, update Outline Checked Status
        if (m_CheckBox.CheckState == CheckState.Checked)
        {
          //  if Control is not loading the tree
          if (!((SDUCTreeView)this.Parent).LoadingTree)
          {
            ((SDUCTreeView)this.Parent).OutlineMgr.getAt(this.Nodepos).check(true);
            
            // The casts assume the tree view sits on an SDEditForm. The catch below swallows any
            // failure in this chain.
            if (((SDEditForm)((SDUCTreeView)this.Parent).Parent).AutoChk)
            {
                ((SDUCTreeView)this.Parent).SetParentChecked(this.NodeIndex);
            }
            if (((SDEditForm)((SDUCTreeView)this.Parent).Parent).bHideChecked)
            {
                ((SDUCTreeView)this.Parent).HideCheckedItems();
            }
          }
        }
        //  if checkBox changed from Checked to Unchecked     
        else
          //  if Item is Unchecked, update Outline Checked Status       
          if ((int)m_CheckBox.CheckState == (int)CheckState.Unchecked)
            //  if Control is not loading the tree
            if (!((SDUCTreeView)this.Parent).LoadingTree)
            {
              ((SDUCTreeView)this.Parent).OutlineMgr.getAt(this.Nodepos).check(false);
              if (((SDEditForm)((SDUCTreeView)this.Parent).Parent).AutoChk)
              {
                  ((SDUCTreeView)this.Parent).SetParentUnchecked(this.NodeIndex);
              }
            }

        //  update line numbering of the checklists
        ((SDUCTreeView)this.Parent).OutlineMgr.updateAllLineNrs();
        
        // Update Tab header Numbering on change of checkBox state
        ((SDEditForm)((SDUCTreeView)this.Parent).Parent).UpdateNumbering();
      }
      catch (Exception)
      {
      }
    }


    //  OnTextChanged - Set Text into Outline Manager
    private void m_NodeText_TextChanged(object sender, EventArgs e)
    {
      try
      {
        // During loading, text set from stored data is not copied back into the outline manager.
        if (!((SDUCTreeView)this.Parent).LoadingTree)
        {
          ((SDUCTreeView)this.Parent).OutlineMgr.getAt(this.Nodepos).SetItemText(m_NodeText.Text);
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion


    #region button clicked

    //  Select Node
    private void m_IndicatorBtn_Click(object sender, EventArgs e)
    {
      try
      {
        ((SDUCTreeView)this.Parent).SelectedIndex = NodeIndex;
        // Focusing the text also sets SelectedIndex through GotFocus before the node state
        // changes.
        m_NodeText.Focus();
        ((SDUCTreeView)this.Parent).ChangeNodeState();
      }
      catch (Exception)
      {
      }
    }

    //  Show Drawing
    private void m_Drawing_Click(object sender, EventArgs e)
    {
      try
      {
        // Clicks do nothing while no note or drawing icon is shown.
        if (m_Drawing.Image != null)
        {
          //  Select Node
          ((SDUCTreeView)this.Parent).SelectedIndex = NodeIndex;

          //  Show Drawing
          ((SDUCTreeView)this.Parent).DisplayDrawing();
        }
      }
      catch (Exception)
      {
      }
    }

    //  Show Note
    private void m_Note_Click(object sender, EventArgs e)
    {
      try
      {
        if (m_Note.Image != null)
        {
          //  Select Node
          ((SDUCTreeView)this.Parent).SelectedIndex = NodeIndex;

          //  Show Note
          ((SDUCTreeView)this.Parent).DisplayNote();
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion

    #region key events (KeyPressEvents/KeyUpEvents)
    //  Delegate handling keypress - performs various actions on the treeview
    private void m_NodeText_KeyPress(object sender, KeyPressEventArgs e)
    {
        //  Capitalize first letter of node
        if (m_NodeText.SelectionStart == 0 && (e.KeyChar >= 'a' && e.KeyChar <= 'z'))
        {
            // Puts the capital letter in place of any selection and the caret after it. Marking the
            // key as handled stops the lowercase letter from being inserted too.
            FirstChar = true;
            m_NodeText.Text = e.KeyChar.ToString().ToUpper() + m_NodeText.Text.Substring(m_NodeText.SelectionLength);
            m_NodeText.SelectionStart = 1;
            e.Handled = true;
            // Undoing it takes the capital out again at 0.
            UndoEvent(0, (int)utilities.Undo.ADD, m_NodeText.Text.Substring(0, 1));
        }

        //  Prepare and register undo action delete
        if (e.KeyChar ==(char)Keys.Back)
        {
            // At position 0 there is no character before the caret, and index SelectionStart - 1
            // would be -1.
            if (m_NodeText.SelectionStart != 0)
            {
                this.iundoAction = (int)utilities.Undo.DELETE;
                this.sUndoText = m_NodeText.Text[m_NodeText.SelectionStart - 1].ToString();
                // UndoEvent is static, so handlers receive undo records from every row.
                UndoEvent(m_NodeText.SelectionStart, this.iundoAction, this.sUndoText);
            }
        }

        //  Prepare and register undo action add
        //  Only for a character the text box puts in itself: not Enter, Backspace or another
        //  control key, nor the capital put in above.
        if (!e.Handled && !Char.IsControl(e.KeyChar))
        {
            if ((e.KeyChar != (char)Keys.Back)&&(m_NodeText.SelectionStart!=0))
            {
                this.iundoAction = (int)utilities.Undo.ADD;
                // KeyPress runs before the key reaches the text, so this records the character
                // already before the caret.
                this.sUndoText = m_NodeText.Text[m_NodeText.SelectionStart - 1].ToString();
                UndoEvent(m_NodeText.SelectionStart, this.iundoAction, this.sUndoText);
            }
        }

        //  Prepare and register undo action Enter
        if (e.KeyChar == '\r')
        {
            // An Enter is recorded with position 0 and empty text.
            UndoEvent(0, (int)utilities.Undo.ENTER, "");            
        }
        
        //  Create, delete or merge Items based on actions
        try
        {
            //  Merge with previous Item on Backspace when cursor is at 
            //  the start of Text
            if (m_NodeText.TextLength != 0 && e.KeyChar == (char)Keys.Back 
                && m_NodeText.SelectionStart == 0)
            {
                ((SDUCTreeView)this.Parent).JoinItemsEvent(m_NodeText.Text);
            }

            //  Delete Item on Backspace when node is empty
            if (m_NodeText.TextLength == 0 && e.KeyChar == (char)Keys.Back)
            {
                ((SDUCTreeView)this.Parent).DeleteItemOnBackSpace();
            }

            //  Create second Item with remainign Text on Enter
            if (e.KeyChar == '\r' && m_NodeText.SelectionStart != m_NodeText.TextLength)
            {
                // Text from the caret to the end moves to a new row. Example: "Buy milk" with the
                // caret at 4 gives "milk".
                ((SDUCTreeView)this.Parent).AddItemAndText(m_NodeText.Text.Substring(m_NodeText.SelectionStart));
            }

            //  Create new Item on Enter
            else if (e.KeyChar == '\r' && m_NodeText.SelectionStart == m_NodeText.TextLength)
            {
                ((SDUCTreeView)this.Parent).AddItemOnEnter();
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Enter/Leave events

    private void m_NodeText_LostFocus(object sender, EventArgs e)
    {
    }

    //  Select the Node - Set this control as Selected Item in the TreeView
    private void m_NodeText_GotFocus(object sender, EventArgs e)
    {
      try
      {
        ((SDUCTreeView)this.Parent).SelectedIndex = NodeIndex;
      }
      catch (Exception)
      {
      }
    }
    #endregion
    #region paint events

    //  set BackColor of all elements
    public void SetColors(Color color)
    {
        this.BackColor = color;
        this.m_CheckBox.BackColor = color;
        this.m_IndicatorBtn.BackColor = color;
        this.m_NodeText.BackColor = color;
        this.m_Note.BackColor = color;
        this.m_Drawing.BackColor = color;
    }

    public void SetTextColor(Color color)
    {
        this.m_NodeText.ForeColor = color;
    }

    #endregion

    #region Set element positions

    public void SetLocations(int xpos)
    {
      m_CheckBox.Location = new Point(xpos, 0);
      // Each part is placed right after the one before it, with a 3-pixel gap before the text.
      // Example: xpos 10 puts the check box at 10, the indicator at 26 and the text at 45.
      m_IndicatorBtn.Location = new Point(m_CheckBox.Location.X + m_CheckBox.Width, 0);
      m_NodeText.Location = new Point(m_IndicatorBtn.Location.X + m_IndicatorBtn.Width + 3, 0);
      m_Note.Location = new Point(m_NodeText.Location.X + m_NodeText.Width, 0);
      m_Drawing.Location = new Point(m_Note.Location.X + m_Note.Width, 0);
      
    }

    #endregion

    #region ResizeComponent

    /// <summary>
    /// When the row's height changes, the rows below are restacked so that they neither overlap nor
    /// leave a gap.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      if (this.m_NodeText.ResizeControls)
      {
          try
          {
              int nextYpos;

             nextYpos = this.Location.Y + this.Height;
              if (this.Parent != null)
              {
                  // Moves every later sibling so that it sits directly under the previous one.
                  // This assumes NodeIndex equals this row's position in Parent.Controls. Example:
                  // this row at Y=32 with height 32 puts the next row at Y=64.
                  for (int i = this.NodeIndex + 1; i < this.Parent.Controls.Count; i++)
                  {
                      this.Parent.Controls[i].Location = new Point(this.Parent.Controls[i].Location.X, nextYpos);
                      nextYpos = this.Parent.Controls[i].Location.Y + this.Parent.Controls[i].Height;
                  }
              }
          }
          
          catch(Exception)
          {
          }
      }
      
      // The flag is cleared after every resize, so sibling rows are shifted only when the text box
      // has asked for it.
      this.m_NodeText.ResizeControls = false;
      base.OnResize(e);
    }
    #endregion
  }
  #endregion
}
