using System;
using System.Drawing;
using System.Windows.Forms;
using SELVORIO;

namespace TelvaRo
{
	/// <summary>
	/// Appearance panel of the settings form: background, alternating-row and alternate-text
	/// colours, each a button showing its colour beside the check box that turns it on. A click
	/// asks the colour picker through the static events; the picked colour becomes the button's
	/// BackColor.
	/// </summary>
	public class SDAppearenceUC : UserControl
	{
		public delegate bool ColorDelegate(int ColorValue);
		public delegate byte RGBColorDelegate();

		/// <summary>
		/// Static: the list service subscribes once for every instance. ShowColorDlgEvent gets the
		/// button's colour and answers true when a colour was picked; the R, G and B events then
		/// give that colour.
		/// </summary>
		public static event ColorDelegate ShowColorDlgEvent;
		public static event RGBColorDelegate ShowRColorDlgEvent;
		public static event RGBColorDelegate ShowGColorDlgEvent;
		public static event RGBColorDelegate ShowBColorDlgEvent;

		public CheckBox ChkBckGround;
		public CheckBox ChkAlternating;
		public CheckBox ChkboxAlterText;
		public Button BtnBckGroundColor;
		public Button BtnAlternatingColor;
		public Button BtnAlterTextColor;
		Label LblBckGround;
		Label LblAlternating;
		Label LblAlterText;

		public SDAppearenceUC()
		{
			ChkBckGround = new CheckBox();
			ChkAlternating = new CheckBox();
			ChkboxAlterText = new CheckBox();
			LblBckGround = NewLabel(SDResources.IDS_APPEARENCE_BACKGROUND);
			LblAlternating = NewLabel(SDResources.IDS_APPEARENCE_ALTERNATING);
			LblAlterText = NewLabel(SDResources.IDS_APPEARENCE_ALTERTEXT);
			BtnBckGroundColor = NewButton(Color.White);
			BtnAlternatingColor = NewButton(Color.Cyan);
			BtnAlterTextColor = NewButton(Color.Black);

			this.Controls.Add(ChkBckGround);
			this.Controls.Add(LblBckGround);
			this.Controls.Add(BtnBckGroundColor);
			this.Controls.Add(ChkAlternating);
			this.Controls.Add(LblAlternating);
			this.Controls.Add(BtnAlternatingColor);
			this.Controls.Add(ChkboxAlterText);
			this.Controls.Add(LblAlterText);
			this.Controls.Add(BtnAlterTextColor);

			this.Name = "Form1";
			this.Location = new Point(0, 0);
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			this.AutoScroll = true;
			this.Resize += new EventHandler(SDAppearenceUC_Resize);
		}

		private Label NewLabel(string text)
		{
			Label lbl = new Label();
			lbl.Text = text;
			lbl.TextAlign = ContentAlignment.TopLeft;
			lbl.Font = new Font(FontFamily.GenericMonospace, 8F, FontStyle.Bold);
			return lbl;
		}

		private Button NewButton(Color color)
		{
			Button btn = new Button();
			btn.BackColor = color;
			btn.Click += new EventHandler(ColorButton_Click);
			return btn;
		}

		private void ColorButton_Click(object sender, EventArgs e)
		{
			Button btn = (Button)sender;
			// The picker starts at the button's colour, given as its ARGB value.
			if (ShowColorDlgEvent(btn.BackColor.ToArgb()))
			{
				btn.BackColor = Color.FromArgb(ShowRColorDlgEvent(), ShowGColorDlgEvent(), ShowBColorDlgEvent());
			}
		}

		/// <summary>
		/// Three rows of check box, label and colour button, placed as fractions of the panel
		/// like the rows of SDAppearanceForm.
		/// </summary>
		private void SDAppearenceUC_Resize(object sender, EventArgs e)
		{
			CheckBox[] chk = { ChkBckGround, ChkAlternating, ChkboxAlterText };
			Label[] lbl = { LblBckGround, LblAlternating, LblAlterText };
			Button[] btn = { BtnBckGroundColor, BtnAlternatingColor, BtnAlterTextColor };
			int y = (int)(Height * 0.2);
			for (int i = 0; i < 3; i++)
			{
				chk[i].Location = new Point((int)(Width * 0.078) - 3, y);
				chk[i].Size = new Size(17, 22);
				lbl[i].Location = new Point((int)(Width * 0.156), y + 4);
				lbl[i].Size = new Size((int)(Width * 0.34), 22);
				btn[i].Location = new Point(lbl[i].Location.X + lbl[i].Width + 5, y);
				btn[i].Size = new Size((int)(Width * 0.43), 22);
				y += 22 + 16;
			}
		}
	}
}
