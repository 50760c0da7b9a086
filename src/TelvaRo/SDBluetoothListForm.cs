/*
 * Shows a Windows Mobile form that lists Bluetooth devices. Its menu items do no Bluetooth work
 * themselves: Search and Send raise static events that pass this form to outside handlers, and
 * Cancel closes the form. On each resize, the device list is stretched to fit the screen's working
 * area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using Microsoft.WindowsMobile.PocketOutlook;

using TelvaRo;

namespace TelvaRo 
{
	public class SDBluetoothListForm : SDBaseForm
	{
		public delegate void SearchDlgEvent(SDBluetoothListForm BthForm);
		/// <summary>
		/// These handlers are static, so a handler registered once is invoked for every instance of
		/// this form.
		/// </summary>
		private static  SearchDlgEvent searchDevicesHandler;
		private static  SearchDlgEvent sendViaBluetoothHandler;

		private System.ComponentModel.IContainer components = null;

		public MainMenu BluetoothMainMenu;
		public MenuItem SendMenuItem;
		public MenuItem OptionsMenu;
		public MenuItem SearchMenuItem;
		public MenuItem CancelSendMenuItem;
		public ListView DeviceListView;
		public ColumnHeader DeviceColumnHeader;
		private int NewH;
		private int NewW;

		public static event SearchDlgEvent SearchDevicesEvent
		{
			// Synchronized on static accessors locks on the type, which serializes concurrent
			// subscribe and unsubscribe calls.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { searchDevicesHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { searchDevicesHandler -= value; }
		}
		public static event SearchDlgEvent SendViaBluetooth
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { sendViaBluetoothHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { sendViaBluetoothHandler -= value; }
		}

		public SDBluetoothListForm() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// Send starts disabled, so it stays unusable until other code enables it.
		/// </summary>
		private void InitializeComponent() 
		{
			this.BluetoothMainMenu = new MainMenu();
			this.SendMenuItem = new MenuItem();
			this.OptionsMenu = new MenuItem();
			this.SearchMenuItem = new MenuItem();
			this.CancelSendMenuItem = new MenuItem();
			this.DeviceListView = new ListView();
			this.DeviceColumnHeader = new ColumnHeader();

			this.SuspendLayout();

			// init main menu
			this.BluetoothMainMenu.MenuItems.Add(SendMenuItem);
			this.BluetoothMainMenu.MenuItems.Add(OptionsMenu);

			// Send Menu Item
			this.SendMenuItem.Text = "Send";
			this.SendMenuItem.Enabled = false;
			this.SendMenuItem.Click += new EventHandler(this.SendMenuItem_Click);
	
			// Options
			this.OptionsMenu.Text = "Options";
			this.SearchMenuItem.Text = "Search";
			this.CancelSendMenuItem.Text = "Cancel";
			this.SearchMenuItem.Click+=new EventHandler(SearchMenuItem_Click);
			// add sub menu to options menu
			OptionsMenu.MenuItems.Add(this.SearchMenuItem);
			OptionsMenu.MenuItems.Add(this.CancelSendMenuItem);
			this.CancelSendMenuItem.Click+=new EventHandler(CancelSendMenuItem_Click);

			// listview
			this.DeviceListView.Columns.Add(this.DeviceColumnHeader);
			this.DeviceListView.FullRowSelect = true;
			this.DeviceListView.Location = new Point(1, 7);
			this.DeviceListView.Name = "listView1";
			this.DeviceListView.Size = new Size(170, 145);
			this.DeviceListView.TabIndex = 0;
			this.DeviceListView.View = System.Windows.Forms.View.Details;
			// columnheader
			this.DeviceColumnHeader.Text = "Searched Devices";
			this.DeviceColumnHeader.Width = 170;

			// this form
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.DeviceListView);
			this.Menu = this.BluetoothMainMenu;
			this.Name = "Form1";
			this.Text = "Bluetooth Send";
			
			this.ResumeLayout(false);
            this.Resize += new System.EventHandler(this.SDBluetoothListForm_Resize);
		}
		private void CancelSendMenuItem_Click(object sender, EventArgs e) 
		{
			this.Close();
		}
		/// <summary>
		/// The handler receives this form, including its public DeviceListView with the current
		/// selection.
		/// </summary>
		private void SendMenuItem_Click(object sender, EventArgs e) 
		{
			//fire event => send File via Bluetooth to the selected device
			sendViaBluetoothHandler(this);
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

			// For a 240x268 working area, the list is placed at y=21 with a height of 214, and the
			// column width becomes 237.
			DeviceListView.Location = new Point(0,(int)(NewH*0.08));
			DeviceListView.Size = new Size(NewW,(int)(NewH*0.8));
			   
			this.DeviceColumnHeader.Width = NewW - 3;
        }	
		/// <summary>
		/// The handler receives this form and can fill DeviceListView with the devices it finds.
		/// </summary>
		private void SearchMenuItem_Click(object sender, EventArgs e)
		{
			//fire event => search for new Bluetooth device
			searchDevicesHandler(this); 
		}


	} // end SDBluetoothListForm
} // end namespace
