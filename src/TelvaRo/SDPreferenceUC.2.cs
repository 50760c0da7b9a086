using System;
using System.Windows.Forms;
using System.Drawing;

// Class Definition
namespace TelvaRo
{
    /// <summary>
    /// Preferences panel: sort order, optional columns and an auto-check option. The creation and
    /// modification date boxes are kept from both being checked.
    /// </summary>
    class SDPreferenceUC : UserControl
    {
        public ComboBox CmbSort;
        public CheckBox ChkCategory;
        public CheckBox ChkCreationDate;
        public CheckBox ChkModificationDate;
        public CheckBox ChkAutoCheck;

        public Label LblSort;
        public Label LblColumns;            
		public Label LblAutoCheck;
		
		// Constructor
		public SDPreferenceUC()
		{
			Initialize();
		}
		// Destructor
		~SDPreferenceUC()
		{
		}

		// Initialize all controls
		private void Initialize()
        {

            LblSort = new Label();
			LblColumns = new Label();
			LblAutoCheck = new Label();

			CmbSort = new ComboBox();
			ChkCategory = new System.Windows.Forms.CheckBox();
			ChkCreationDate = new System.Windows.Forms.CheckBox();
			ChkModificationDate = new System.Windows.Forms.CheckBox();
			ChkAutoCheck = new System.Windows.Forms.CheckBox();
			
            this.SuspendLayout();
            // label1
			LblSort.Name = "label1";
			LblSort.Text = SELVORIO.SDResources.IDS_PREFERENCE_LBLSORT;
			LblSort.TextAlign = ContentAlignment.TopLeft;
			LblSort.Font = new Font(FontFamily.GenericSerif, 10f, FontStyle.Bold);

			// label2
			LblColumns.Name = "label2";
			LblColumns.Text = SELVORIO.SDResources.IDS_PREFERENCE_LBLCOLUMN;
			LblColumns.TextAlign = ContentAlignment.TopLeft;
			LblColumns.Font = new Font(FontFamily.GenericSerif,10f, FontStyle.Bold);

			// label3
			LblAutoCheck.Name = "label3";
			LblAutoCheck.Text = SELVORIO.SDResources.IDS_PREFERENCE_AUTOCHECK;
			LblAutoCheck.TextAlign = ContentAlignment.TopLeft;
			LblAutoCheck.Font = new Font(FontFamily.GenericSerif, 10f, FontStyle.Bold);

			// comboBox1
			CmbSort.Name = "comboBox1";
			CmbSort.TabIndex = 2;
			// The add order fixes the sort indices: 0 alphabetical, 1 category, 2 creation date, 3
			// modification date.
			CmbSort.Items.Add(SELVORIO.SDResources.IDS_PREFERENCE_CMBITEM_ALPHABETICALLY);
			CmbSort.Items.Add(SELVORIO.SDResources.IDS_PREFERENCE_CHK_CATEGORY);
			CmbSort.Items.Add(SELVORIO.SDResources.IDS_PREFERENCE_CHK_CREATIONDATE);
			CmbSort.Items.Add(SELVORIO.SDResources.IDS_PREFERENCE_CHK_MODIFICATIONDATE);

			// The default sort is index 1, which is category.
			CmbSort.SelectedIndex = 1;
            
			// checkBox1
			ChkCategory.Name = "checkBox1";
			ChkCategory.TabIndex = 3;
			ChkCategory.Text = SELVORIO.SDResources.IDS_PREFERENCE_CHK_CATEGORY;
			// checkBox2
			ChkCreationDate.Name = "checkBox2";
			ChkCreationDate.TabIndex = 4;
			ChkCreationDate.Text = SELVORIO.SDResources.IDS_PREFERENCE_CHK_CREATIONDATE;
			// This handler and the one on ChkModificationDate keep the two date columns exclusive
			// of each other.
			ChkCreationDate.CheckStateChanged += new System.EventHandler(ChkCreationDate_CheckStateChanged);
			// checkBox3
			ChkModificationDate.Name = "checkBox3";
			ChkModificationDate.TabIndex = 5;
			ChkModificationDate.Text = SELVORIO.SDResources.IDS_PREFERENCE_CHK_MODIFICATIONDATE;
			ChkModificationDate.CheckStateChanged += new System.EventHandler(ChkModificationDate_CheckStateChanged);
			// checkBox4
			ChkAutoCheck.Name = "checkBox4";
			ChkAutoCheck.TabIndex = 8;
			
			this.Controls.Add(LblSort);
			this.Controls.Add(LblColumns);
			this.Controls.Add(LblAutoCheck);
			this.Controls.Add(CmbSort);
			this.Controls.Add(ChkCategory);
			this.Controls.Add(ChkCreationDate);
			this.Controls.Add(ChkModificationDate);
			this.Controls.Add(ChkAutoCheck);

			this.Name = "Form1";
			this.Location = new System.Drawing.Point( 0,0);
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			this.AutoScroll = true;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Checking modification date clears creation date. The cleared box raises its own event,
		/// but the cleared state skips the branch there, so the two handlers do not loop.
		/// </summary>
		private void ChkModificationDate_CheckStateChanged(object sender, EventArgs e)
		{

			if (ChkModificationDate.Checked)
			{
                ChkCreationDate.Checked = false;
                
			}
		}

		/// <summary>
		/// Mirror of the handler above. Checking creation date clears modification date, and the
		/// unchecked state stops any further change.
		/// </summary>
		private void ChkCreationDate_CheckStateChanged(object sender, EventArgs e)
		{
			if (ChkCreationDate.Checked)
			{
                ChkModificationDate.Checked = false;                

			}
		}
		// User defined Resizing of SDTabPage
		public void SDPreferenceUC_Resize()
		{
			// Controls stack downward from a proportional start, each sized from the one above. At
			// 240x268: x=21, width=168, sort label y=37, combo y=55, columns label y=84.
			LblSort.Location = new Point((int)(this.Width*0.09), (int)(this.Height*0.14));
            LblSort.Size = new Size((int)(this.Width*0.7), 15);
			CmbSort.Location = new Point(LblSort.Location.X,LblSort.Location.Y+LblSort.Height+3);
            CmbSort.Size =  new Size(LblSort.Width,22);
			
			LblColumns.Location = new Point(LblSort.Location.X,CmbSort.Location.Y+CmbSort.Height+7);
			LblColumns.Size = new Size(LblSort.Width,LblSort.Height);
	
			// The check boxes follow at y=102, 124 and 146, each 20 high with a 2 px gap.
			ChkCategory.Location = new Point(LblSort.Location.X,LblColumns.Location.Y+LblColumns.Height+3);
			ChkCategory.Size = new Size(LblSort.Width,20);
			
			ChkCreationDate.Location = new Point(LblSort.Location.X,ChkCategory.Location.Y+ChkCategory.Height+2);
			ChkCreationDate.Size = new Size(LblSort.Width,ChkCategory.Height);
			
			ChkModificationDate.Location = new Point(LblSort.Location.X,ChkCreationDate.Location.Y+ChkCreationDate.Height+2);
			ChkModificationDate.Size = new Size(LblSort.Width,ChkCategory.Height);

			// There is a 7 px gap before each section label. At 240x268 the auto-check label lands
			// at y=173 and its box at y=191.
			LblAutoCheck.Location = new Point(LblSort.Location.X,ChkModificationDate.Location.Y+ChkModificationDate.Height+7);
			LblAutoCheck.Size = new Size(LblSort.Width,LblSort.Height);

			ChkAutoCheck.Location = new Point(LblSort.Location.X,LblAutoCheck.Location.Y+LblAutoCheck.Height+3);
			// The auto-check box is narrower than the others: 41% of the width, so 98 px at 240.
			ChkAutoCheck.Size = new Size((int)(this.Width*0.41),ChkCategory.Height);

		}
	}
}
