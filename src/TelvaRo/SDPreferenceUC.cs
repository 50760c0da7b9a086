/*
 * A white, scrolling panel of preference controls: a sort order list, three column check boxes and
 * an auto-check box, all public so the host can read and set them. Initialize creates, labels and
 * adds the controls, but nothing positions them until the host calls SDPreferenceUC_Resize. That
 * method places every control in one column from the panel's current Width and Height. Two
 * CheckStateChanged handlers keep the creation-date and modification-date boxes from both being
 * checked at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELVORIO;

namespace TelvaRo
{
	/// <summary>
	/// This control displays the user preferences.
	/// </summary>
	internal class SDPreferenceUC:UserControl
	{		
		/// <summary>
		/// The labels are public as well, so the host can change their text or font.
		/// </summary>
		public System.Windows.Forms.Label LblSort;
		public System.Windows.Forms.Label LblColumns;
		public System.Windows.Forms.Label LblAutoCheck;

		/// <summary>
		/// The selected index follows the item order added in Initialize: 0 alphabetical, 1
		/// category, 2 creation date, 3 modification date.
		/// </summary>
		public System.Windows.Forms.ComboBox CmbSort;
		public System.Windows.Forms.CheckBox ChkCategory;
		public System.Windows.Forms.CheckBox ChkCreationDate;
		public System.Windows.Forms.CheckBox ChkModificationDate;
		public System.Windows.Forms.CheckBox ChkAutoCheck;

		public SDPreferenceUC()
		{
			Initialize();
		}
		~SDPreferenceUC()
		{

		}
		
		private void Initialize()
		{						
			this.LblSort = new System.Windows.Forms.Label();
			this.LblColumns = new System.Windows.Forms.Label();
			this.LblAutoCheck = new System.Windows.Forms.Label();
			this.CmbSort = new System.Windows.Forms.ComboBox();
			// DropDownList limits the sort choice to the four listed entries.
			this.CmbSort.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ChkCategory = new System.Windows.Forms.CheckBox();
			this.ChkCreationDate = new System.Windows.Forms.CheckBox();
			this.ChkModificationDate = new System.Windows.Forms.CheckBox();
			this.ChkAutoCheck = new System.Windows.Forms.CheckBox();

			// Layout stays suspended while the controls are configured and added, and
			// ResumeLayout(false) at the end does not force a layout pass.
			this.SuspendLayout();
			// 
			// label1
			// 
			this.LblSort.Name = "label1";
			LblSort.Text = SDResources.IDS_PREFERENCE_LBLSORT;
			LblSort.TextAlign = ContentAlignment.TopLeft;
			LblSort.Font = new Font(FontFamily.GenericSerif,10F, FontStyle.Bold);
			// 
			// label2
			// 
			this.LblColumns.Name = "label2";
			this.LblColumns.Text = SDResources.IDS_PREFERENCE_LBLCOLUMN;
			this.LblColumns.TextAlign = ContentAlignment.TopLeft;
			this.LblColumns.Font = new Font(FontFamily.GenericSerif,10F, FontStyle.Bold);
			// 
			// label3
			// 
			this.LblAutoCheck.Name = "label3";
			this.LblAutoCheck.Text = SDResources.IDS_PREFERENCE_AUTOCHECK;
			this.LblAutoCheck.TextAlign = ContentAlignment.TopLeft;
			this.LblAutoCheck.Font = new Font(FontFamily.GenericSerif,10F, FontStyle.Bold);
			// 
			// comboBox1
			// 
			this.CmbSort.Name = "comboBox1";
			CmbSort.TabIndex = 2;
			// Three of the sort entries reuse the same resource strings as the column check boxes.
			CmbSort.Items.Add(SDResources.IDS_PREFERENCE_CMBITEM_ALPHABETICALLY);
			CmbSort.Items.Add(SDResources.IDS_PREFERENCE_CHK_CATEGORY);
			CmbSort.Items.Add(SDResources.IDS_PREFERENCE_CHK_CREATIONDATE);
			CmbSort.Items.Add(SDResources.IDS_PREFERENCE_CHK_MODIFICATIONDATE);
			// Index 1 makes sorting by category the default until the host selects another entry.
			CmbSort.SelectedIndex = 1;
			// 
			// checkBox1
			// 
			this.ChkCategory.Name = "checkBox1";
			ChkCategory.TabIndex = 3;
			ChkCategory.Text = SDResources.IDS_PREFERENCE_CHK_CATEGORY;
			// 
			// checkBox2
			// 
			this.ChkCreationDate.Name = "checkBox2";
			ChkCreationDate.TabIndex = 4;
			ChkCreationDate.Text = SDResources.IDS_PREFERENCE_CHK_CREATIONDATE;
			// This handler and the one on the modification-date box make the two date boxes
			// mutually exclusive.
			ChkCreationDate.CheckStateChanged +=new EventHandler(ChkCreationDate_CheckStateChanged);
			// 
			// checkBox3
			// 
			this.ChkModificationDate.Name = "checkBox3";
			ChkModificationDate.TabIndex = 5;
			ChkModificationDate.Text = SDResources.IDS_PREFERENCE_CHK_MODIFICATIONDATE;
			ChkModificationDate.CheckStateChanged +=new EventHandler(ChkModificationDate_CheckStateChanged);
			// 
			// checkBox4
			// 
			this.ChkAutoCheck.Name = "checkBox4";
			// ChkAutoCheck gets no Text, so its caption comes only from LblAutoCheck placed above
			// it.
			ChkAutoCheck.TabIndex = 8;
			// 
			// Form1
			// 
			
			this.Controls.Add(this.LblSort);
			this.Controls.Add(this.LblColumns);
			this.Controls.Add(this.LblAutoCheck);
			this.Controls.Add(this.CmbSort);
			this.Controls.Add(this.ChkCategory);
			this.Controls.Add(this.ChkCreationDate);
			this.Controls.Add(this.ChkModificationDate);
			this.Controls.Add(this.ChkAutoCheck);

			this.Name = "Form1";
			// Positioned at the host's top-left corner, with DPI scaling against a 96 DPI base.
			this.Location	= new System.Drawing.Point(0, 0);
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.AutoScroll = true;
			this.ResumeLayout(false);		
		}					
		
		
		/// <summary>
		/// Checking this box clears the creation-date box. That raises the other handler, which
		/// does nothing on an unchecked box, so the two handlers cannot call each other in a loop.
		/// </summary>
		private void ChkModificationDate_CheckStateChanged(Object sender, EventArgs e)
		{
			if (ChkModificationDate.Checked == true)
			{
				ChkCreationDate.Checked = false;
			}
		}
		
		/// <summary>
		/// Checking this box clears the modification-date box; unchecking it leaves the other box
		/// unchanged.
		/// </summary>
		private void ChkCreationDate_CheckStateChanged(Object sender, EventArgs e)
		{
			if (ChkCreationDate.Checked == true)
			{
				ChkModificationDate.Checked = false;
			}
		}


		/// <summary>
		/// This is a public method, not a Resize event handler, so the host must call it after
		/// setting the panel's size. Controls are stacked in one column with vertical gaps of 3, 7,
		/// 3, 2, 2, 7 and 3 pixels.
		/// </summary>
		public void SDPreferenceUC_Resize()
		{
			// Example with a 240 by 200 panel: the label sits at ((int)21.6, (int)28.0) = (21, 28)
			// and is (int)168.0 = 168 wide.
			LblSort.Location = new Point((int)(Width * 0.09), (int)(Height * 0.14));
			LblSort.Size = new Size((int)(Width * 0.7), 15);
			// With the label 15 pixels high, the list starts at 28 + 15 + 3 = 46.
			CmbSort.Location = new Point(LblSort.Location.X, LblSort.Location.Y + LblSort.Height + 3 );
			CmbSort.Size = new Size(LblSort.Width, 22);
		
			LblColumns.Location = new Point(LblSort.Location.X, CmbSort.Location.Y + CmbSort.Height + 7);
			LblColumns.Size = new Size(LblSort.Width, LblSort.Height);
		
			ChkCategory.Location = new Point(LblSort.Location.X, LblColumns.Location.Y + LblColumns.Height +3);
			ChkCategory.Size = new Size(LblSort.Width, 20);
		
			ChkCreationDate.Location = new Point(LblSort.Location.X, ChkCategory.Location.Y + ChkCategory.Height + 2);
			ChkCreationDate.Size = new Size(LblSort.Width, ChkCategory.Height);
		
			ChkModificationDate.Location = new Point(LblSort.Location.X, ChkCreationDate.Location.Y + ChkCreationDate.Height + 2 );
			ChkModificationDate.Size = new Size(LblSort.Width, ChkCategory.Height);
		
			LblAutoCheck.Location = new Point(LblSort.Location.X, ChkModificationDate.Location.Y + ChkModificationDate.Height + 7);
			LblAutoCheck.Size = new Size(LblSort.Width, LblSort.Height);
		
			ChkAutoCheck.Location = new Point(LblSort.Location.X, LblAutoCheck.Location.Y + LblAutoCheck.Height + 3);
			// The auto-check box is narrower than the others: (int)(240 * 0.41) = 98 for a width
			// of 240.
			ChkAutoCheck.Size = new Size((int) (Width * 0.41), ChkCategory.Height);
		}
	} //End of class SDPreferenceUC.
} //End of namespace TelvaRo.
