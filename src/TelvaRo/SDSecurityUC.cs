using System.Windows.Forms;
using System.Drawing;

// Class Definition
namespace TelvaRo
{
    /// <summary>
    /// User control showing a bold privacy label above a three-option privacy dropdown on a white,
    /// auto-scrolling surface.
    /// </summary>
    class SDSecurityUC :UserControl
    {
		public ComboBox CmbPrivacy;
        Label LblPrivacy;

		// Constructor
		public SDSecurityUC()
        {	
			Initialize();        
		}
		// Initialize all controls
		private void Initialize()
        {
           
			LblPrivacy = new Label();
			CmbPrivacy = new ComboBox();
			// DropDownList limits the user to the three listed options, with no typed text.
			CmbPrivacy.DropDownStyle = ComboBoxStyle.DropDownList;
			
			LblPrivacy.Name = "label1";
			LblPrivacy.TextAlign = ContentAlignment.TopLeft;
			LblPrivacy.Text = SELVORIO.SDResources.IDS_SECURITY_LBLPRIVACY;        
			LblPrivacy.Font = new Font(FontFamily.GenericSerif, 10f, FontStyle.Bold);
			
			// Items are added in this order, so SelectedIndex 0, 1 and 2 mean show, hide and mask
			// records.
			CmbPrivacy.Items.Add(SELVORIO.SDResources.IDS_SECURITY_SHOWRECORDS);
			CmbPrivacy.Items.Add(SELVORIO.SDResources.IDS_SECURITY_HIDERECORDS);
			CmbPrivacy.Items.Add(SELVORIO.SDResources.IDS_SECURITY_MASKRECORDS);
            CmbPrivacy.Name = "comboBox1";
			CmbPrivacy.TabIndex = 1;

			this.Controls.Add(LblPrivacy);
			this.Controls.Add(CmbPrivacy);
            
            this.Name = "Form1";
			this.Location = new System.Drawing.Point( 0,0);
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			this.AutoScroll = true;
			this.ResumeLayout(false);
		}
		// User defined Resizing of SDTabPage
		public void SDSecurityUC_Resize()
		{
			// For a 400 by 300 control, the label sits at (36, 108) and is 280 wide.
			LblPrivacy.Location = new Point((int) (this.Width*0.09), (int)(this.Height*0.36));
			LblPrivacy.Size = new Size((int)(this.Width*0.7),20);
			// The label height is 20 from the line above, so in that example the combo box starts
			// at y 130.
			CmbPrivacy.Location = new Point(LblPrivacy.Location.X,LblPrivacy.Location.Y+LblPrivacy.Height+2);
			CmbPrivacy.Size =  new Size(LblPrivacy.Width,22);

		}
	}
}
