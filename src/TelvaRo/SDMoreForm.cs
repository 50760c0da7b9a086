/*
 * Shows a form with three stacked information labels, whose texts come from SDResources. Its two
 * menu items, Done and Cancel, both just close the form. Initialize creates the controls without
 * positions, and the Resize handler places them from the current working-area size. Until the
 * first Resize the labels stay at their default location.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SELVORIO;

namespace TelvaRo
{
	internal class SDMoreForm : SDBaseForm
	{
		private Label LblSplashNote;
		private Label LblWebsite;
		private Label LblMore;
		private MenuItem DoneMenuItem;
		private MenuItem CancelMenuItem;
		/// <summary>
		/// The working-area size last read by the Resize handler. If the orientation matches
		/// neither branch, the previous values are kept.
		/// </summary>
		int NewH , NewW;
		public SDMoreForm()
		{
			Initialize();
		}

		private void Initialize()
		{
			base.Initialize();
			BaseFormMainMenu = new MainMenu();

			LblSplashNote = new Label();
			LblWebsite = new Label();
			LblMore = new Label();
			DoneMenuItem = new MenuItem();
			CancelMenuItem = new MenuItem();

			// Paired with ResumeLayout(false) at the end, so adding the controls does not trigger
			// a layout for each one. False skips an immediate layout pass, and the positions come
			// from the Resize handler instead.
			this.SuspendLayout();

			BaseFormMainMenu.MenuItems.Add(DoneMenuItem);
			BaseFormMainMenu.MenuItems.Add(CancelMenuItem);
			DoneMenuItem.Text = SDResources.SDBEAMSTR6;
			DoneMenuItem.Click += new EventHandler (DoneMenuItem_Click);
			CancelMenuItem.Text = SDResources.SDBEAMSTR7;
			CancelMenuItem.Click += new EventHandler (CancelMenuItem_Click);
			LblSplashNote.Name = "label1";
			LblSplashNote.Text = SDResources.IDS_MORE_LBLSPLASHNOTE;
			LblSplashNote.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 
			
			LblWebsite.Name = "label2";
			LblWebsite.Text = SDResources.IDS_MORE_LBLWEBSITE;
			LblWebsite.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 

			LblMore.Name = "label3";
			LblMore.Text = SDResources.IDS_MORE_LBLMORE;
			LblMore.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace ,8 , System.Drawing.FontStyle.Regular); 
		
			
			// Scales against a 96 dpi design size, and AutoScroll lets the labels scroll when they
			// are taller than the screen.
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.Controls.Add(LblMore);
			this.Controls.Add(LblSplashNote);
			this.Controls.Add(LblWebsite);
			// Attaches the menu that holds Done and Cancel to this form.
			Menu = BaseFormMainMenu;
			this.Name = "More";
			this.Text = "SplashNotes";
			this.Resize += new EventHandler(SDMoreForm_Resize);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Both orientation branches, portrait (0 and 180 degrees) and landscape, read the same
		/// working area, so the layout follows its current size after rotation.
		/// </summary>
		private void SDMoreForm_Resize (object sender, EventArgs e)
		{
			if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
			{
				NewH = Screen.PrimaryScreen.WorkingArea.Height ;
				NewW = Screen.PrimaryScreen.WorkingArea.Width ;
			}
			else if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle90 || SystemSettings.ScreenOrientation == ScreenOrientation.Angle270)
			{
				NewH = Screen.PrimaryScreen.WorkingArea.Height ;
				NewW = Screen.PrimaryScreen.WorkingArea.Width ;
			}
			// Each label is placed below the one before it. On a 240x268 working area:
			// LblSplashNote is at (2,13) with size 235x53, LblWebsite is at y 13+53+10=76 with
			// height 49, and LblMore is at y 76+49+8=133 with height 53.
			LblSplashNote.Location = new System.Drawing.Point((int)(NewW*.012) , (int)(NewH *.05));
			LblSplashNote.Size = new System.Drawing.Size(NewW-5 , (int)(NewH * 0.2));
			LblWebsite.Location = new System.Drawing.Point(LblSplashNote.Location.X , LblSplashNote.Location.Y + LblSplashNote.Height + 10);
			LblWebsite.Size = new System.Drawing.Size(LblSplashNote.Width , LblSplashNote.Height-4);
			LblMore.Location = new System.Drawing.Point(LblSplashNote.Location.X , LblWebsite.Location.Y + LblWebsite.Height + 8); 
			LblMore.Size = new System.Drawing.Size(LblSplashNote.Width , LblSplashNote.Height);


		}
		/// <summary>
		/// Done and Cancel behave the same; neither one saves or returns anything.
		/// </summary>
		private void CancelMenuItem_Click(object sender , EventArgs e)
		{
			Close();
		}
		private void DoneMenuItem_Click (object sender , EventArgs e)
		{
			Close();
		}
		~SDMoreForm()
		{
		}
	}
}
