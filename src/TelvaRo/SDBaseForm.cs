using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelvaRo
{
    /// <summary>
    /// Base of every dialog: holds the soft-key menu and wires the form events to the hooks that
    /// the forms override.
    /// </summary>
    public class SDBaseForm : Form
    {
        // Exists from construction: some forms fill or clear it before, or without, Initialize.
        protected MainMenu BaseFormMainMenu = new MainMenu();

        public SDBaseForm()
        {
            // Screens fill the display, as they do on the handheld; their Resize handlers lay them
            // out when the size is set on Load.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;
            this.Load += delegate { this.Size = Screen.PrimaryScreen.WorkingArea.Size; };
            this.KeyPreview = true;
            this.Load += new EventHandler(Form_Load);
            this.Closing += new CancelEventHandler(Form_Closed);
            this.KeyPress += new KeyPressEventHandler(SDBaseForm_KeyPress);
            this.Deactivate += new EventHandler(SDBaseForm_Deactivate);
        }

        protected void Initialize()
        {
            this.Menu = BaseFormMainMenu;
        }

        /// <summary>
        /// The Done and Cancel soft-keys of a dialog.
        /// </summary>
        protected void AddDoneCancelMenu(EventHandler done, EventHandler cancel)
        {
            MenuItem doneItem = new MenuItem();
            doneItem.Text = SELVORIO.SDResources.IDS_APPEARENCE_DONE_MENU_ITEM;
            doneItem.Click += done;
            MenuItem cancelItem = new MenuItem();
            cancelItem.Text = SELVORIO.SDResources.IDS_APPEARENCE_CANCEL_MENU_ITEM;
            cancelItem.Click += cancel;
            BaseFormMainMenu.MenuItems.Add(doneItem);
            BaseFormMainMenu.MenuItems.Add(cancelItem);
        }

        protected virtual void Form_Load(object sender, EventArgs e)
        {
        }

        protected virtual void Form_Closed(object sender, CancelEventArgs e)
        {
        }

        protected virtual void SDBaseForm_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        protected virtual void SDBaseForm_Deactivate(object sender, EventArgs e)
        {
        }
    }
}
