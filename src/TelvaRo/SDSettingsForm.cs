using System;
using System.Windows.Forms;
using SELVORIO;

namespace TelvaRo
{
	/// <summary>
	/// The combined settings dialog. Controls[0] is the tab control; its tabs 0, 1 and 2 hold the
	/// appearance, preference and security panels, each at the tab's Controls[0]. The list service
	/// fills them by position. Done raises SettingsDoneEvent with all three, then closes; Cancel
	/// closes.
	/// </summary>
	public class SDSettingsForm : SDBaseForm
	{
		public delegate void AllSettingsDoneDlgEvent(object sender, SettingsParameters e);
		/// <summary>
		/// Static: the list service subscribes once for every instance.
		/// </summary>
		public static event AllSettingsDoneDlgEvent SettingsDoneEvent;

		/// <summary>
		/// Set by the list service when only one section was asked for.
		/// </summary>
		public bool app, pref, secu;

		SDTabCtrl TabCtrl;
		SDAppearenceUC AppearenceUC;
		SDPreferenceUC PreferenceUC;
		SDSecurityUC SecurityUC;

		public SDSettingsForm()
		{
			TabCtrl = new SDTabCtrl();
			AppearenceUC = new SDAppearenceUC();
			PreferenceUC = new SDPreferenceUC();
			SecurityUC = new SDSecurityUC();
			AddTab(AppearenceUC, SDResources.IDS_MENU_OPTIONS_SETTINGS_APPEARANCE);
			AddTab(PreferenceUC, SDResources.IDS_MENU_OPTIONS_SETTINGS_PREFERENCE);
			AddTab(SecurityUC, SDResources.IDS_MENU_OPTIONS_SETTINGS_SECURITY);
			// The panels' own layout methods are not hooked to Resize.
			PreferenceUC.Resize += delegate { PreferenceUC.SDPreferenceUC_Resize(); };
			SecurityUC.Resize += delegate { SecurityUC.SDSecurityUC_Resize(); };
			// Its 15 px high labels show no 10 pt text under Mono; 9 pt fits.
			foreach (Label lbl in new Label[] { PreferenceUC.LblSort, PreferenceUC.LblColumns, PreferenceUC.LblAutoCheck })
				lbl.Font = new System.Drawing.Font(lbl.Font.FontFamily, 9F, lbl.Font.Style);
			this.Controls.Add(TabCtrl);

			AddDoneCancelMenu(new EventHandler(DoneMenuItem_Click), new EventHandler(CancelMenuItem_Click));
			Initialize();

			this.BackColor = System.Drawing.Color.White;
			this.Text = SDResources.IDS_MENU_OPTIONS_SETTINGS;
		}

		private void AddTab(UserControl uc, string text)
		{
			SDTabPage page = new SDTabPage();
			page.Text = text;
			uc.Dock = DockStyle.Fill;
			page.Controls.Add(uc);
			TabCtrl.Controls.Add(page);
		}

		private void DoneMenuItem_Click(object sender, EventArgs e)
		{
			// The colour names of Appcustom are not kept by the settings form.
			SettingsDoneEvent(this, new SettingsParameters(
				new Appcustom(AppearenceUC.BtnBckGroundColor.BackColor, AppearenceUC.BtnAlternatingColor.BackColor, AppearenceUC.BtnAlterTextColor.BackColor,
					AppearenceUC.ChkBckGround.Checked, AppearenceUC.ChkAlternating.Checked, AppearenceUC.ChkboxAlterText.Checked, "", "", ""),
				new Preferencecustom(PreferenceUC.CmbSort.Text, PreferenceUC.ChkCategory.Checked, PreferenceUC.ChkCreationDate.Checked,
					PreferenceUC.ChkModificationDate.Checked, PreferenceUC.ChkAutoCheck.Checked),
				new SecurityCustom(SecurityUC.CmbPrivacy.Text)));
			this.Close();
		}

		private void CancelMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
