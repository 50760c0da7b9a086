using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using CyvoFen;
using SDController;
using TelvaRo;
using Xunit;

// Options ▸ Settings on the list, as SDOutlineListService joins SDSettingsForm: open, change a
// tab, Done (or Cancel), then read the configuration and the list.
public class SettingsTests
{
	static SDMainController mc;

	// The controller's constructor runs the whole program; its parts are set as Initialize does.
	static SettingsTests()
	{
		mc = (SDMainController)FormatterServices.GetUninitializedObject(typeof(SDMainController));
		Set("m_ObjDataModel", new SDDataModel(mc));
		Set("m_ObjListService", new SDOutlineListService(mc));
		Set("m_DataSet", new SDDataSet());
		typeof(SDMainController).GetField("m_FormStack", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Collections.Generic.Stack<SDBaseForm>());
		string ini = Path.Combine(Path.GetTempPath(), "SettingsTests" + Guid.NewGuid() + ".ini");
		Set("m_ConfigData", new SDConfiguration(ini));
		string dir = Path.Combine(Path.GetTempPath(), "SettingsTests" + Guid.NewGuid());
		Directory.CreateDirectory(dir);
		typeof(SDMainController).GetMethod("LoadCategory", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mc, new object[] { dir });
		mc.DisplayListForm();
		mc.UpdateListFormView();
	}

	static void Set(string field, object value)
	{
		typeof(SDMainController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mc, value);
	}

	// Options ▸ Settings, as the list form's menu item raises it.
	static SDSettingsForm OpenSettings()
	{
		typeof(SDListForm).GetMethod("SettingsMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mc.GetListForm(), new object[] { null, EventArgs.Empty });
		return Application.OpenForms.OfType<SDSettingsForm>().Last();
	}

	static Control Tab(SDSettingsForm form, int i)
	{
		return form.Controls[0].Controls[i].Controls[0];
	}

	[Fact]
	public void AppearanceDoneColoursTheList()
	{
		SDSettingsForm form = OpenSettings();
		SDAppearenceUC uc = (SDAppearenceUC)Tab(form, 0);
		uc.BtnBckGroundColor.BackColor = Color.Beige;
		uc.BtnAlterTextColor.BackColor = Color.Navy;
		uc.ChkBckGround.Checked = true;
		uc.ChkboxAlterText.Checked = true;
		form.Menu.MenuItems[0].PerformClick();

		Assert.Equal(Color.Beige.ToArgb().ToString(), mc.ConfigData.Appearances["BackGroundColor"].Value);
		Assert.Equal("True", mc.ConfigData.Appearances["ShowAlternateTextColor"].Value);
		Assert.Equal(Color.Beige.ToArgb(), mc.GetListForm().GetList().BackColor.ToArgb());
		Assert.True(form.IsDisposed);
		// The next opening shows the stored colours.
		form = OpenSettings();
		Assert.Equal(Color.Navy.ToArgb(), ((SDAppearenceUC)Tab(form, 0)).BtnAlterTextColor.BackColor.ToArgb());
		form.Close();
	}

	[Fact]
	public void PreferencesDoneSetsSortColumnsAndAutoCheck()
	{
		SDSettingsForm form = OpenSettings();
		dynamic uc = Tab(form, 1);
		uc.CmbSort.Text = "Alphabetically";
		uc.ChkModificationDate.Checked = true;
		uc.ChkAutoCheck.Checked = true;
		form.Menu.MenuItems[0].PerformClick();

		Assert.Equal("Alphabetically", mc.ConfigData.Preferences["Sorting"].Value);
		Assert.Equal("True", mc.ConfigData.Preferences["ShowModificationDate"].Value);
		Assert.Equal("False", mc.ConfigData.Preferences["ShowCreationDate"].Value);
		Assert.Equal("True", mc.ConfigData.Preferences["AutoCheck"].Value);
	}

	[Fact]
	public void SecurityDoneStoresPrivacyAndCancelKeepsIt()
	{
		SDSettingsForm form = OpenSettings();
		((dynamic)Tab(form, 2)).CmbPrivacy.Text = "Mask Records";
		form.Menu.MenuItems[0].PerformClick();
		Assert.Equal("Mask Records", mc.ConfigData.Security["Privacy"].Value);

		form = OpenSettings();
		Assert.Equal("Mask Records", ((dynamic)Tab(form, 2)).CmbPrivacy.Text);
		((dynamic)Tab(form, 2)).CmbPrivacy.Text = "Hide Records";
		form.Menu.MenuItems[1].PerformClick();
		Assert.Equal("Mask Records", mc.ConfigData.Security["Privacy"].Value);
		Assert.True(form.IsDisposed);
	}
}
