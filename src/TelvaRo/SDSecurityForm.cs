/*
 * Shows a privacy label and a combo with show, hide and mask entries under a Done and Cancel menu.
 * Done wraps the combo's current text in a SecurityCustom, raises the static DoneEventSecurity and
 * then closes; Cancel only closes. No entry is selected here, so the text names no entry unless
 * the user, or a caller through the public combo, picks one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELVORIO;

namespace TelvaRo
{
	/// <summary>
	/// Privacy dialog. Done sends the combo text through the static DoneEventSecurity and then
	/// closes the form; Cancel closes it.
	/// </summary>
	public class SDSecurityForm : SDBaseForm
	{
		public delegate void SecurityDoneDlgEvent(object sender, SecurityCustom e);
		/// <summary>
		/// The event is static, so every instance of the form shares its handlers.
		/// </summary>
		public static event SecurityDoneDlgEvent DoneEventSecurity;

		public ComboBox SecurityCmbPrivacy;
		Label SecurityLblPrivacy;

		public SDSecurityForm()
		{
			SecurityLblPrivacy = new Label();
			SecurityLblPrivacy.Location = new Point(15, 29);
			SecurityLblPrivacy.Size = new Size(150, 22);
			SecurityLblPrivacy.Text = SDResources.IDS_SECURITY_LBLPRIVACY;
			SecurityLblPrivacy.Font = new Font(FontFamily.GenericMonospace, 8, FontStyle.Bold);

			SecurityCmbPrivacy = new ComboBox();
			SecurityCmbPrivacy.DropDownStyle = ComboBoxStyle.DropDownList;
			SecurityCmbPrivacy.Location = new Point(15, 55);
			SecurityCmbPrivacy.Size = new Size(150, 22);
			SecurityCmbPrivacy.Items.Add(SDResources.IDS_SECURITY_SHOWRECORDS);
			SecurityCmbPrivacy.Items.Add(SDResources.IDS_SECURITY_HIDERECORDS);
			SecurityCmbPrivacy.Items.Add(SDResources.IDS_SECURITY_MASKRECORDS);

			AddDoneCancelMenu(new EventHandler(DoneMenuItem_Click), new EventHandler(CancelMenuItem_Click));
			Initialize();

			this.Controls.Add(SecurityLblPrivacy);
			this.Controls.Add(SecurityCmbPrivacy);
			this.BackColor = Color.White;
			this.Text = SDResources.IDS_MENU_OPTIONS_SETTINGS_SECURITY;
		}

		private void DoneMenuItem_Click(object sender, EventArgs e)
		{
			// SecurityCustom receives the displayed resource text, not the entry's index.
			DoneEventSecurity(this, new SecurityCustom(SecurityCmbPrivacy.Text));
			this.Close();
		}

		private void CancelMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
