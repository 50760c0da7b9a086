using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using Microsoft.WindowsMobile.PocketOutlook;

using TelvaRo;

namespace TelvaRo 
{
	/// <summary>
	/// Device list screen. It only raises events; the subscribers do the search and the send.
	/// </summary>
	public class SDBluetoothListForm : SDBaseForm
	{
		public delegate void SearchDlgEvent(SDBluetoothListForm BthForm);
		/// <summary>
		/// The handlers are static, so all form instances share them. A subscriber stays attached
		/// after a form closes until it is removed.
		/// </summary>
		private static  SearchDlgEvent ae;
		private static  SearchDlgEvent af;

		private System.ComponentModel.IContainer components = null;

		public MainMenu mainMenu1;
		public MenuItem menuItem1;
		public MenuItem menuItem2;
		public MenuItem menuItem3;
		public MenuItem menuItem4;
		public ListView listView1;
		public ColumnHeader columnHeader1;
		private int NewH;
		private int NewW;

		public static event SearchDlgEvent SearchDevicesEvent
		{
			// Synchronized on a static accessor locks the type, so concurrent adds and removes
			// cannot lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { ae += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { ae -= value; }
		}
		public static event SearchDlgEvent SendViaBluetooth
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { af += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { af -= value; }
		}

		public SDBluetoothListForm() 
		{
			InitializeComponent();
		}

		private void InitializeComponent() 
		{
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.menuItem3 = new MenuItem();
			this.menuItem4 = new MenuItem();
			this.listView1 = new ListView();
			this.columnHeader1 = new ColumnHeader();

			this.SuspendLayout();

			// init main menu
			this.mainMenu1.MenuItems.Add(menuItem1);
			this.mainMenu1.MenuItems.Add(menuItem2);

			// Send Menu Item
			this.menuItem1.Text = "Send";
			this.menuItem1.Enabled = false;
			this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
	
			// Options
			this.menuItem2.Text = "Options";
			this.menuItem3.Text = "Search";
			this.menuItem4.Text = "Cancel";
			this.menuItem3.Click+=new EventHandler(menuItem3_Click);
			// add sub menu to options menu
			menuItem2.MenuItems.Add(this.menuItem3);
			menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem4.Click+=new EventHandler(menuItem4_Click);

			// listview
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new Point(1, 7);
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(170, 145);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// columnheader
			this.columnHeader1.Text = "Searched Devices";
			this.columnHeader1.Width = 170;

			// this form
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.listView1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Bluetooth Send";
			
			this.ResumeLayout(false);
            this.Resize += new System.EventHandler(this.SDBluetoothListForm_Resize);
		}
		private void menuItem4_Click(object sender, EventArgs e) 
		{
			this.Close();
		}
		private void menuItem1_Click(object sender, EventArgs e) 
		{
			//fire event => send File via Bluetooth to the selected device
			af(this);
		}
		private void SDBluetoothListForm_Resize(object sender, EventArgs e)
		{  
			if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180)
			{
				NewH = Screen.PrimaryScreen.WorkingArea.Height;
			    NewW = Screen.PrimaryScreen.WorkingArea.Width;
			}
			else if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle90 || Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation == Microsoft.WindowsCE.Forms.ScreenOrientation.Angle270)
			{
				NewH = Screen.PrimaryScreen.WorkingArea.Height;
			    NewW = Screen.PrimaryScreen.WorkingArea.Width;
			}

			// With a working-area height of 268, the list starts at y 21 (268 × 0.08, truncated)
			// and is 214 high (268 × 0.8, truncated), leaving space above and below it.
			listView1.Location = new Point(0,(int)(NewH*0.08));
			listView1.Size = new Size(NewW,(int)(NewH*0.8));
			   
			this.columnHeader1.Width = NewW - 3;
        }	
		private void menuItem3_Click(object sender, EventArgs e)
		{
			//fire event => search for new Bluetooth device
			ae(this); 
		}


	} // end SDBluetoothListForm
} // end namespace
