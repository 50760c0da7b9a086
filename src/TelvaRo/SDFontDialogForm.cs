/*
 * A font picker dialog. The caller passes a family, size and style, and reads the choice back from
 * TextFF, TextSize and TextFStyle. The constructor builds the controls in Initialize, then
 * SetFontProperties copies the incoming values into the lists and check boxes and resets
 * TextFStyle to Regular. The OK menu item runs GetFontProperties to write the controls back into
 * those three public fields before it sets DialogResult. Every control position is computed from
 * the screen working area in the Resize handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SELVORIO;
using Microsoft.WindowsCE.Forms;
using CyvoFen;
using Microsoft.Win32;


namespace TelvaRo
{
	internal class SDFontDialogForm:SDBaseForm
	{
		private System.Windows.Forms.MenuItem	OKMenuItem;
		private System.Windows.Forms.MenuItem	CancelMenuItem;
		private System.Windows.Forms.Label LblFont;
		private System.Windows.Forms.Label LblFontname;
		private System.Windows.Forms.Label LblFontSize;
		private System.Windows.Forms.ComboBox CmbFontName;
		private System.Windows.Forms.ComboBox CmbFontSize;
		private System.Windows.Forms.CheckBox ChkBold;
		private System.Windows.Forms.CheckBox ChkItalic;
		private System.Windows.Forms.CheckBox ChkStrikethrough;
		private System.Windows.Forms.CheckBox ChkUnderline;
		/// <summary>
		/// These three public fields are set by the constructor and overwritten by
		/// GetFontProperties when OK is chosen.
		/// </summary>
		public FontFamily TextFF; 
		public float TextSize;
		public FontStyle TextFStyle; 								
		/// <summary>
		/// This is the extra vertical gap between the two rows of check boxes. It is set to 5 only
		/// in the upright orientations; otherwise it keeps its last value, which starts at 0.
		/// </summary>
		int yDistance;
		/// <summary>
		/// NewH and NewW hold the working-area height and width from the last Resize and are kept
		/// between calls. All layout sizes are derived from them.
		/// </summary>
		int NewH;
		int NewW;

		
		/// <summary>
		/// Initialize must run first, because SetFontProperties writes into the combo boxes and
		/// check boxes that Initialize creates.
		/// </summary>
		public SDFontDialogForm(FontFamily FF, float FontSize, FontStyle FS)
		{			
			TextFF = FF;
			TextSize = FontSize;
			TextFStyle = FS;
		
			Initialize();
			SetFontProperties();
		}

		private void Initialize()
		{
			// The base form setup runs first. The inherited BaseFormMainMenu is then replaced with
			// a new MainMenu that gets only the OK and Cancel items.
			base.Initialize();
			
			//Initialize the MainMenu.
			this.BaseFormMainMenu				= new System.Windows.Forms.MainMenu();
			this.LblFont = new System.Windows.Forms.Label();
			this.LblFontname = new System.Windows.Forms.Label();
			this.CmbFontName = new System.Windows.Forms.ComboBox();
			// DropDownList stops free typing, so a later Text assignment can only select an
			// existing item.
			this.CmbFontName.DropDownStyle = ComboBoxStyle.DropDownList;
			this.LblFontSize = new System.Windows.Forms.Label();
			this.CmbFontSize = new System.Windows.Forms.ComboBox();
			this.CmbFontSize.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ChkBold = new System.Windows.Forms.CheckBox();
			this.ChkItalic = new System.Windows.Forms.CheckBox();
			this.ChkUnderline = new System.Windows.Forms.CheckBox();
			this.ChkStrikethrough = new System.Windows.Forms.CheckBox();
			// Layout stays suspended while the controls are configured and added, and is resumed
			// at the end of this method.
			this.SuspendLayout();
			// 
			// label1
			// 
			this.LblFont.Name = "label1";
			LblFont.Text = SDResources.SDFONTSTR1;
			LblFont.Font = new Font(FontFamily.GenericSerif,10F, FontStyle.Bold);
			LblFont.TextAlign = ContentAlignment.TopLeft;
			this.LblFont.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			// 
			// label2
			// 
			this.LblFontname.Name = "label2";
			LblFontname.Text = SDResources.SDFONTSTR1 + ":";
			LblFontname.Font = new Font(FontFamily.GenericSerif, 10F, FontStyle.Bold);
			// 
			// fontname combobox
			// 
			this.CmbFontName.Name = "comboBox1";			
			CmbFontName.TabIndex = 0;
			// The three generic families are offered. GetFontProperties maps only these names
			// back, so TextFF changes only when one of them is selected.
			CmbFontName.Items.Add(FontFamily.GenericMonospace.Name);
			CmbFontName.Items.Add(FontFamily.GenericSansSerif.Name);
			CmbFontName.Items.Add(FontFamily.GenericSerif.Name);
			// 
			// label3
			// 
			this.LblFontSize.Name = "label3";
			LblFontSize.Text = SDResources.SDFONTSTR2;
			LblFontSize.Font = new Font(FontFamily.GenericSerif, 10F, FontStyle.Bold);
			// 
			// fontsize combobox
			// 
			this.CmbFontSize.Name = "comboBox2";
			CmbFontSize.TabIndex = 2;			
			// The loop adds the boxed floats 8, 9, 10, 11 and 12. GetFontProperties turns the
			// selected one back into a float with Convert.ToSingle.
			for (float i=8; i<=12; i++)
			{
				CmbFontSize.Items.Add(i);
			}
			// Index 2 is size 10. It stays selected until SetFontProperties picks the incoming
			// size.
			CmbFontSize.SelectedIndex = 2;
			// 
			// bold check box
			// 
			this.ChkBold.Name = "checkBox1";
			ChkBold.TabIndex = 4;
			ChkBold.Text = SDResources.SDFONTSTR3;
			// 
			// underline check box
			// 
			this.ChkUnderline.Name = "checkBox2";
			ChkUnderline.TabIndex = 5;
			ChkUnderline.Text = SDResources.SDFONTSTR4;						
			// 
			// italic check box
			// 
			this.ChkItalic.Name = "checkBox3";
			ChkItalic.TabIndex = 6;
			ChkItalic.Text = SDResources.SDFONTSTR5;						
			// 
			// strikethrough check box
			// 
			this.ChkStrikethrough.Name = "checkBox4";
			ChkStrikethrough.TabIndex = 7;
			ChkStrikethrough.Text = SDResources.SDFONTSTR6;						

			// 
			// Form1
			// 
			
			this.Controls.Add(this.ChkStrikethrough);
			this.Controls.Add(this.ChkItalic);
			this.Controls.Add(this.ChkUnderline);
			this.Controls.Add(this.ChkBold);			
			this.Controls.Add(this.LblFontSize);
			this.Controls.Add(this.CmbFontSize);
			this.Controls.Add(this.LblFontname);
			this.Controls.Add(this.CmbFontName);
			this.Controls.Add(this.LblFont);

			//Set the MenuItems.
			this.OKMenuItem					 = new System.Windows.Forms.MenuItem();
			this.CancelMenuItem				 = new System.Windows.Forms.MenuItem();	
			
			//Add the Text in the MenuItems.
			this.OKMenuItem.Text				 = "OK";
			this.CancelMenuItem.Text			 = "Cancel";
			
			//Register the Event Handler.
			this.OKMenuItem.Click				+= new System.EventHandler(this.OKMenuItem_Click);
			this.CancelMenuItem.Click			+= new System.EventHandler(this.CancelMenuItem_Click);
			
			//Attach the MenuItems with the MainMenu.
			this.BaseFormMainMenu.MenuItems.Clear();
			this.BaseFormMainMenu.MenuItems.Add(this.OKMenuItem);
			this.BaseFormMainMenu.MenuItems.Add(this.CancelMenuItem);
						
			//Set this Form's menu with our MainMenu.
			this.Menu						 = this.BaseFormMainMenu;			
			
			// Scaling is by DPI against a 96 DPI design base, and AutoScroll lets the contents
			// scroll when they overflow the form.
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;		
			
			// With no control box the form shows no title-bar buttons, so it is left through the
			// OK or Cancel menu items.
			this.ControlBox = false;
			this.Menu = this.BaseFormMainMenu;
			this.Name = "Form1";
			this.Text = "SplashNotes";
			// This handler is the only place the controls are positioned, so they keep their
			// default locations until the first Resize.
			this.Resize += new System.EventHandler(this.SDFontDialogForm_Resize);
			this.ResumeLayout(false);
			this.Focus();
		}
		private void SDFontDialogForm_Resize(Object sender, EventArgs e)
		{
			// Both orientation branches read the same working-area size. Only the upright branch
			// also sets yDistance. For any other orientation value, the previous sizes are kept.
			if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
			{
				yDistance = 5;
				NewH = Screen.PrimaryScreen.WorkingArea.Height;
				NewW = Screen.PrimaryScreen.WorkingArea.Width;
			}
			else if(SystemSettings.ScreenOrientation == ScreenOrientation.Angle90  ||
				SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
			{
				NewH = Screen.PrimaryScreen.WorkingArea.Height;
				NewW = Screen.PrimaryScreen.WorkingArea.Width;			
			}
			// Example with a working area of 240 by 268: the heading is (int)100.8 = 100 wide and
			// (int)18.76 = 18 high.
			LblFont.Size = new Size((int)(NewW * 0.42), (int)(NewH * 0.07));
			// The X value NewW - NewW is always 0, so the heading sits at the left edge.
			LblFont.Location = new Point((NewW - NewW), (int)(NewH * 0.029));
			
			// With 240 by 268, the name label sits at ((int)12.96, (int)40.2) = (12, 40) and is
			// 100 by 18.
			LblFontname.Location = new Point((int)(NewW * 0.054), (int)(NewH * 0.15));
			LblFontname.Size = new Size((int)(NewW * 0.42), (int)(NewH * 0.07));

			// Each control below is stacked at the previous control's bottom plus a gap of 1, 5 or
			// 10 pixels. Here that is 40 + 18 + 1 = 59.
			CmbFontName.Location = new Point(LblFontname.Location.X, LblFontname.Location.Y + LblFontname.Height + 1);
			// The font name list is (int)(240 * 0.83) = 199 wide and matches the label's height.
			CmbFontName.Size = new Size((int)(NewW * 0.83), LblFontname.Height);

			LblFontSize.Location = new Point(LblFontname.Location.X, CmbFontName.Location.Y + CmbFontName.Height + 5);
			LblFontSize.Size = new Size(LblFontname.Width, LblFontname.Height);
			
			CmbFontSize.Location = new Point(LblFontname.Location.X, LblFontSize.Location.Y + LblFontSize.Height + 1);
			// Integer arithmetic runs left to right: 199 * 2 = 398, then 398 / 3 = 132.
			CmbFontSize.Size = new Size(CmbFontName.Width * 2/3, CmbFontName.Height);

			ChkBold.Location = new Point(LblFontname.Location.X, CmbFontSize.Location.Y + CmbFontSize.Height + 10);
			ChkBold.Size = new Size((int)(NewW * 0.42), 20);
			
			// The right column of check boxes starts at half the width, 120 for a width of 240.
			ChkUnderline.Location = new Point((int)(NewW * 0.5), ChkBold.Location.Y);
			ChkUnderline.Size = new Size(ChkBold.Width, ChkBold.Height);	
				
			ChkItalic.Location = new Point(LblFontname.Location.X, ChkBold.Location.Y + ChkBold.Height + yDistance);
			ChkItalic.Size = new Size(ChkBold.Width, ChkBold.Height);		
			
			ChkStrikethrough.Location = new Point(ChkUnderline.Location.X, ChkItalic.Location.Y);
			// The strikethrough box is 10 pixels wider than the other three check boxes.
			ChkStrikethrough.Size = new Size(ChkBold.Width + 10, ChkBold.Height);
			
		}

		private void CancelMenuItem_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog. The public fields are not
			// touched here, so TextFStyle keeps the Regular value set by SetFontProperties, and
			// TextFF and TextSize keep their incoming values.
			DialogResult = DialogResult.Cancel;		
		}

		private void OKMenuItem_Click(object sender, System.EventArgs e)
		{			
			// The fields are filled before DialogResult is set, so they are final by the time the
			// form closes.
			GetFontProperties();
			DialogResult = DialogResult.OK;
		}
		
		private void GetFontProperties()
		{
			// At most one of these three comparisons can match, because the generic family names
			// are distinct.
			if (CmbFontName.SelectedItem.ToString() == FontFamily.GenericMonospace.Name)
				TextFF = FontFamily.GenericMonospace;
			if (CmbFontName.SelectedItem.ToString() == FontFamily.GenericSansSerif.Name)
				TextFF = FontFamily.GenericSansSerif;
			if (CmbFontName.SelectedItem.ToString() == FontFamily.GenericSerif.Name)
				TextFF = FontFamily.GenericSerif;
			
			// The items are floats: the whole sizes 8 to 12, and the incoming size when it is none
			// of them, which may be fractional.
			TextSize = Convert.ToSingle(CmbFontSize.SelectedItem);

						
			// TextFStyle was reset to Regular in SetFontProperties, so these ORs yield exactly the
			// checked flags. For example, Bold and Underline checked give Bold | Underline.
			if (ChkBold.Checked)
				TextFStyle = TextFStyle | FontStyle.Bold;
			if (ChkItalic.Checked)
				TextFStyle = TextFStyle | FontStyle.Italic;
			if (ChkUnderline.Checked)
				TextFStyle = TextFStyle | FontStyle.Underline;
			if (ChkStrikethrough.Checked)
				TextFStyle = TextFStyle | FontStyle.Strikeout;

			// If nothing is checked, then set the style to 'Regular'
			if (!ChkBold.Checked && 
				!ChkItalic.Checked && 
				!ChkUnderline.Checked && 
				!ChkStrikethrough.Checked)
				TextFStyle = FontStyle.Regular;			
		}				

		/// <summary>
		/// The check boxes start unchecked, so only the flags set in the incoming style check a
		/// box. Each test masks one bit; for example, Bold | Italic checks those two boxes.
		/// </summary>
		private void SetFontProperties()
		{
			if((TextFStyle & FontStyle.Bold) == FontStyle.Bold)
				ChkBold.Checked = true;
			if((TextFStyle & FontStyle.Italic) == FontStyle.Italic)
				ChkItalic.Checked = true;
			if((TextFStyle & FontStyle.Underline) == FontStyle.Underline)
				ChkUnderline.Checked = true;		
			if((TextFStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
				ChkStrikethrough.Checked = true;
			// The reset lets GetFontProperties build the style from the check boxes alone.
			TextFStyle = FontStyle.Regular;	
			
			// Assigning Text to a DropDownList selects the item with equal text.
			// TextSize.ToString() must therefore match how the boxed float item prints.
			CmbFontName.Text = TextFF.Name;
			CmbFontSize.Text = TextSize.ToString();
			// A family or size the lists lack selects no item, or keeps size 10: it is added and
			// selected, so OK without a choice keeps it.
			if (CmbFontName.Text != TextFF.Name)
				CmbFontName.SelectedIndex = CmbFontName.Items.Add(TextFF.Name);
			if (CmbFontSize.Text != TextSize.ToString())
				CmbFontSize.SelectedIndex = CmbFontSize.Items.Add(TextSize);
		}
	}
}
