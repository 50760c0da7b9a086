/*
 * Shows a dialog with one full-width list of four choices, whose texts come from
 * SELVORIO.SDResources, with the first choice preselected. The caller reads the result after the
 * dialog closes. Done copies the selected item's text into LVItemText and sets DialogResult to OK.
 * Cancel empties LVItemText and sets DialogResult to Cancel. The resize handler keeps the list
 * filling the screen's working area.
 */
#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Net.Sockets;

#endregion

namespace TelvaRo
{
  //---------------------------------------------------------------------------------
  //Class SDBeamForm
  //Beam Context for Sticky Notes
  //---------------------------------------------------------------------------------

  internal sealed class SDBeamForm : SDBaseForm
  {
    #region Private Data

    private System.Windows.Forms.ListView LvBeam;
    private System.Windows.Forms.MenuItem DoneMenuItem;
    private System.Windows.Forms.MenuItem CancelMenuItem;
    private System.Windows.Forms.ColumnHeader ColHeaderName;

    /// <summary>
    /// Result read by the caller: the chosen item's text after Done, or "" after Cancel; it stays
    /// null if the dialog closes any other way.
    /// </summary>
    public string LVItemText;
    /// <summary>
    /// Working-area height and width cached by the resize handler; if the orientation matches
    /// neither branch there, the previous values (initially zero) are reused.
    /// </summary>
    private int NewH;
    private int NewW;

    #endregion

    #region Constructor And Destructors

    //Constructor
    public SDBeamForm()
    {
      Initialize(); //Load the components
    }

    //Destructors
    ~SDBeamForm()
    {
    }

    #endregion

    #region Member Methods

    //Initialize
    private void Initialize()
    {
      // Runs the base form setup before BaseFormMainMenu is created and assigned below.
      base.Initialize(); //Base Form init

      ListViewItem LviOutlookMail = new ListViewItem();
      ListViewItem LviSms = new ListViewItem();
      ListViewItem LviInfrared = new ListViewItem();
      ListViewItem LviBluetooth = new ListViewItem();

      BaseFormMainMenu = new MainMenu();
      DoneMenuItem = new MenuItem();
      CancelMenuItem = new MenuItem();

      LvBeam = new ListView();

      // Defers layout while controls are added; ResumeLayout(false) at the end applies the changes
      // without forcing an immediate layout pass.
      this.SuspendLayout();

      //the menu items
      BaseFormMainMenu.MenuItems.Add(this.DoneMenuItem);
      BaseFormMainMenu.MenuItems.Add(this.CancelMenuItem);

      DoneMenuItem.Text = SELVORIO.SDResources.SDBEAMSTR6;
      DoneMenuItem.Click += new System.EventHandler(this.DoneMenuItem_Click);

      CancelMenuItem.Text = SELVORIO.SDResources.SDBEAMSTR7;
      CancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);

      //the ColumnHeaderLVItem
      this.ColHeaderName = new System.Windows.Forms.ColumnHeader();
      this.ColHeaderName.Text = SELVORIO.SDResources.SDBEAMSTR1;
      this.ColHeaderName.Width = 240;

      this.LvBeam.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);
      this.LvBeam.FullRowSelect = true;

      LviOutlookMail.Text = SELVORIO.SDResources.SDBEAMSTR2;
      LviSms.Text = SELVORIO.SDResources.SDBEAMSTR3;
      LviInfrared.Text = SELVORIO.SDResources.SDBEAMSTR4;
      LviBluetooth.Text = SELVORIO.SDResources.SDBEAMSTR5;

      this.LvBeam.Items.Add(LviOutlookMail);
      this.LvBeam.Items.Add(LviSms);
      this.LvBeam.Items.Add(LviInfrared);
      this.LvBeam.Items.Add(LviBluetooth);

      this.LvBeam.Name = "listView1";
      this.LvBeam.TabIndex = 0;
      this.LvBeam.View = System.Windows.Forms.View.Details;
      this.LvBeam.Columns.Add(ColHeaderName);
      // Preselecting the first item lets Done succeed even if the user never taps the list.
      this.LvBeam.Items[0].Selected = true;

      this.Controls.Add(this.LvBeam);

      Menu = BaseFormMainMenu; //Make the basemainmenu
      this.Name = "Form1";
      // The list gets no location or size here; this handler is what gives it its bounds.
      this.Resize += new System.EventHandler(this.SDBeamForm_Resize);
      this.Text = "SplashNotes";
      this.ResumeLayout(false);
      this.Focus();
    }

    //Resizing event
    private void SDBeamForm_Resize(object sender, EventArgs e)
    {
      //Reset the Location
      if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
      {
        NewH = Screen.PrimaryScreen.WorkingArea.Height;
        NewW = Screen.PrimaryScreen.WorkingArea.Width;
      }
      else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 ||
              SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
      {
        NewH = Screen.PrimaryScreen.WorkingArea.Height;
        NewW = Screen.PrimaryScreen.WorkingArea.Width;
      }

      // NewW - NewW and NewH - NewH are both 0, so the list sits at the form's top-left corner.
      this.LvBeam.Location = new System.Drawing.Point(NewW - NewW, NewH - NewH);
      this.LvBeam.Size = new System.Drawing.Size(NewW, NewH);
      // The column is two pixels narrower than the list, e.g. a 240-pixel-wide working area gives
      // a 238-pixel column.
      this.ColHeaderName.Width = NewW - 2;
    }

    //CancelMenuItem_Click
    private void CancelMenuItem_Click(object sender, EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      LVItemText = "";
    }

    //DoneMenuItem_Click
    private void DoneMenuItem_Click(object sender, EventArgs e)
    {
      // FullRowSelect is on and only the first selected index is read.
      if (LvBeam.SelectedIndices.Count != 0)
      {
        LVItemText = LvBeam.Items[LvBeam.SelectedIndices[0]].Text;

      }
      else
      {
        // DialogResult is left unchanged, so a modal dialog stays open for another choice.
        MessageBox.Show("No Option Selected");
        return;
      }

      // On a form shown with ShowDialog, setting DialogResult closes it and returns this value to
      // the caller.
      this.DialogResult = System.Windows.Forms.DialogResult.OK;

    }

    #endregion
  }
}
