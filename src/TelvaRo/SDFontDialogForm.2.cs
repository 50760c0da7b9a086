using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SELVORIO;

namespace TelvaRo
{
    /// <summary>
    /// Lets the user pick a generic font family, a size from 8 to 12 and style flags; the choice is
    /// read from TextFF, TextSize and TextFStyle after OK.
    /// </summary>
    class SDFontDialogForm : SDBaseForm
    {
        private System.Windows.Forms.MenuItem OKMenuItem;
        private System.Windows.Forms.MenuItem CancelMenuItem;

        private System.Windows.Forms.Label LblFont;
        private System.Windows.Forms.Label LblFontname;
        private System.Windows.Forms.Label LblFontSize;

        private System.Windows.Forms.ComboBox CmbFontName;
        private System.Windows.Forms.ComboBox CmbFontSize;

        private System.Windows.Forms.CheckBox ChkBold;
        private System.Windows.Forms.CheckBox ChkItalic;
        private System.Windows.Forms.CheckBox ChkStrikethrough;
        private System.Windows.Forms.CheckBox ChkUnderline;

        public System.Drawing.FontFamily TextFF;
        public float TextSize;
        public System.Drawing.FontStyle TextFStyle;

        private int NewH;
        private int NewW;

        public SDFontDialogForm(System.Drawing.FontFamily FF, float FontSize, System.Drawing.FontStyle FS)
        {
            TextFF = FF;
            TextSize = FontSize;
            TextFStyle = FS;
            Initialize();
            // Must follow Initialize, since it sets the controls created there.
            SetFontProperties();
        }

        private void Initialize()
        {
            base.Initialize();
            this.BaseFormMainMenu = new MainMenu();
            this.LblFont = new System.Windows.Forms.Label();
            this.LblFontname = new System.Windows.Forms.Label();
            this.CmbFontName = new System.Windows.Forms.ComboBox();
            this.LblFontSize = new System.Windows.Forms.Label();
            this.CmbFontSize = new System.Windows.Forms.ComboBox();
            this.ChkBold = new System.Windows.Forms.CheckBox();
            this.ChkItalic = new System.Windows.Forms.CheckBox();
            this.ChkUnderline = new System.Windows.Forms.CheckBox();
            this.ChkStrikethrough = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            this.LblFont.Name = "label1";
            this.LblFont.Text = SDResources.SDFONTSTR1;
            this.LblFont.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LblFont.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);
            this.LblFont.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            this.LblFontname.Name = "label2";
            this.LblFontname.Text = SDResources.SDFONTSTR1 + ":";
            this.LblFontname.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);
            this.CmbFontName.Name = "comboBox1";
            this.CmbFontName.TabIndex = 0;
            this.CmbFontName.Items.Add(System.Drawing.FontFamily.GenericMonospace.Name);
            this.CmbFontName.Items.Add(System.Drawing.FontFamily.GenericSansSerif.Name);
            this.CmbFontName.Items.Add(System.Drawing.FontFamily.GenericSerif.Name);
            this.CmbFontName.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Regular);
            this.LblFontSize.Name = "label3";
            this.LblFontSize.Text = SDResources.SDFONTSTR2;
            this.LblFontSize.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);
            this.CmbFontSize.Name = "comboBox2";
            this.CmbFontSize.TabIndex = 1;
            // Adds 8, 9, 10, 11, 12, so index 2 selects size 10 by default.
            for (float i = 8; i <= 12; i++)
            {
                this.CmbFontSize.Items.Add(i);
            }
            this.CmbFontSize.SelectedIndex = 2;
            this.CmbFontSize.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Regular);

            this.ChkBold.Name = "checkBox1";
            this.ChkBold.TabIndex = 3;
            this.ChkBold.Text = SDResources.SDFONTSTR3;
            this.ChkBold.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);

            this.ChkUnderline.Name = "checkBox2";
            this.ChkUnderline.TabIndex = 5;
            this.ChkUnderline.Text = SDResources.SDFONTSTR4;
            this.ChkUnderline.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);

            this.ChkItalic.Name = "checkBox3";
            this.ChkItalic.TabIndex = 5;
            this.ChkItalic.Text = SDResources.SDFONTSTR5;
            this.ChkItalic.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);

            this.ChkStrikethrough.Name = "checkBox4";
            this.ChkStrikethrough.TabIndex = 7;
            this.ChkStrikethrough.Text = SDResources.SDFONTSTR6;
            this.ChkStrikethrough.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 10, System.Drawing.FontStyle.Bold);

            //Controls
            this.Controls.Add(this.ChkStrikethrough);
            this.Controls.Add(this.ChkItalic);
            this.Controls.Add(this.ChkUnderline);
            this.Controls.Add(this.ChkBold);
            this.Controls.Add(this.LblFontSize);
            this.Controls.Add(this.CmbFontSize);
            this.Controls.Add(this.LblFontname);
            this.Controls.Add(this.CmbFontName);
            this.Controls.Add(this.LblFont);

            //Menu
            this.OKMenuItem = new MenuItem();
            this.CancelMenuItem = new MenuItem();

            this.OKMenuItem.Text = "OK";
            this.CancelMenuItem.Text = "Cancel";

            this.OKMenuItem.Click += new EventHandler(OKMenuItem_Click);
            this.CancelMenuItem.Click += new EventHandler(CancelMenuItem_Click);
            BaseFormMainMenu.MenuItems.Clear();
            BaseFormMainMenu.MenuItems.Add(this.OKMenuItem);
            BaseFormMainMenu.MenuItems.Add(this.CancelMenuItem);
            this.Menu = this.BaseFormMainMenu;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Menu = this.BaseFormMainMenu;
            this.Name = "Form1";
            this.Text = "SplashNotes";
            this.Resize += new System.EventHandler(this.SDFontDialogForm_Resize);
            this.ResumeLayout(false);
            this.Focus();
        }

        private void SDFontDialogForm_Resize(object sender, System.EventArgs e)
        {
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0)
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height; 
                NewW = Screen.PrimaryScreen.WorkingArea.Width; 
            }
            else if ((SystemSettings.ScreenOrientation == ScreenOrientation.Angle90) || (SystemSettings.ScreenOrientation == ScreenOrientation.Angle270))
            {
                NewH = Screen.PrimaryScreen.WorkingArea.Height; 
                NewW = Screen.PrimaryScreen.WorkingArea.Width; 
            }

            // Layout is proportional to the working area; each control below is placed from the
            // one above plus a few pixels.
            LblFont.Size = new System.Drawing.Size((int)(NewW * 0.38), (int)(NewH * 0.11));
            LblFont.Location = new System.Drawing.Point(0, 0);

            LblFontname.Location = new System.Drawing.Point((int)(NewW * 0.11), (int)(NewH * 0.145));
            LblFontname.Size = new System.Drawing.Size((int)(NewW * 0.38), (int)(NewH * 0.11));

            CmbFontName.Location = new System.Drawing.Point(LblFontname.Location.X, LblFontname.Location.Y + LblFontname.Height + 1);
            CmbFontName.Size = new System.Drawing.Size((int)(NewW * 0.68), (int)(NewH * 0.107));

            LblFontSize.Location = new System.Drawing.Point(LblFontname.Location.X, CmbFontName.Location.Y + CmbFontName.Height + 4);
            LblFontSize.Size = new System.Drawing.Size((int)(NewW * 0.38), (int)(NewH * 0.11));

            CmbFontSize.Location = new System.Drawing.Point(LblFontname.Location.X, LblFontSize.Location.Y + LblFontSize.Height + 1);
            CmbFontSize.Size = new System.Drawing.Size((int)(NewW * 0.68), (int)(NewH * 0.107));

            ChkBold.Location = new System.Drawing.Point(LblFontname.Location.X, CmbFontSize.Location.Y + CmbFontSize.Height + 5);
            ChkBold.Size = new System.Drawing.Size((int)(NewW * 0.24), (int)(NewH * 0.118));

            ChkUnderline.Location = new System.Drawing.Point(ChkBold.Location.X + ChkBold.Width + 4, ChkBold.Location.Y);
            ChkUnderline.Size = new System.Drawing.Size((int)(NewW * 0.51), ChkBold.Height);

            ChkItalic.Location = new System.Drawing.Point(LblFontname.Location.X, ChkBold.Location.Y + ChkBold.Height + 3);
            ChkItalic.Size = new System.Drawing.Size(ChkBold.Width, ChkBold.Height);

            ChkStrikethrough.Location = new System.Drawing.Point(ChkUnderline.Location.X, ChkItalic.Location.Y);
            ChkStrikethrough.Size = new System.Drawing.Size(ChkUnderline.Width, ChkUnderline.Height);
        }

        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OKMenuItem_Click(object sender, EventArgs e)
        {
            GetFontProperties();
            this.DialogResult = DialogResult.OK;
        }

        private void GetFontProperties()
        {
            // TextFF is left as passed in if the selected name matches none of the three generic
            // families.
            if (CmbFontName.SelectedItem.ToString() == System.Drawing.FontFamily.GenericMonospace.Name)
            {
                TextFF = System.Drawing.FontFamily.GenericMonospace;
            }
            if (CmbFontName.SelectedItem.ToString() == System.Drawing.FontFamily.GenericSansSerif.Name)
            {
                TextFF = System.Drawing.FontFamily.GenericSansSerif;
            }
            if (CmbFontName.SelectedItem.ToString() == System.Drawing.FontFamily.GenericSerif.Name)
            {
                TextFF = System.Drawing.FontFamily.GenericSerif;
            }

            // The size is parsed as a whole number, so a fractional entry fails here.
            TextSize = Convert.ToInt32(CmbFontSize.SelectedItem.ToString());

            // Flags are only added, which relies on SetFontProperties having reset TextFStyle to
            // Regular.
            if (ChkBold.Checked)
            {
                TextFStyle |= System.Drawing.FontStyle.Bold;
            }
            if (ChkItalic.Checked)
            {
                TextFStyle |= System.Drawing.FontStyle.Italic;
            }
            if (ChkUnderline.Checked)
            {
                TextFStyle |= System.Drawing.FontStyle.Underline;
            }
            if (ChkStrikethrough.Checked)
            {
                TextFStyle |= System.Drawing.FontStyle.Strikeout;
            }
            // With no box checked the style becomes Regular.
            if (!ChkBold.Checked && !ChkItalic.Checked && !ChkUnderline.Checked && !ChkStrikethrough.Checked)
            {
                TextFStyle = System.Drawing.FontStyle.Regular;
            }

        }

        private void SetFontProperties()
        {
            if ((TextFStyle & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
            {
                ChkBold.Checked = true;
            }
            if ((TextFStyle & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
            {
                ChkItalic.Checked = true;
            }
            if ((TextFStyle & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
            {
                ChkUnderline.Checked = true;
            }
            if ((TextFStyle & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout)
            {
                ChkStrikethrough.Checked = true;
            }
            // Reset after the boxes are checked so GetFontProperties builds the style only from
            // the boxes; Cancel leaves TextFStyle as Regular.
            TextFStyle = System.Drawing.FontStyle.Regular;

            this.CmbFontName.Text = TextFF.Name;
            // Sets the text only; SelectedItem keeps the default 10 unless the user picks another
            // entry.
            this.CmbFontSize.Text = TextSize.ToString();
        }
    }
}
