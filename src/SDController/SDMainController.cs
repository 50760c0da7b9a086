/*
 * Builds the application's models, services and forms, loads categories and the INI configuration,
 * checks registration or the trial period, and then runs the Windows Forms message loop on the
 * list form. The constructor does not return until that loop ends, because Initialize calls
 * Application.Run. Forms opened later go through CreateForm and CloseForm, which keep a stack of
 * the forms beneath the current one. Registration state lives under a LocalMachine registry key:
 * RegCode is matched against a fixed code list, and TM holds the ticks of the day the trial
 * started.
 */
using System;
namespace SDController
{
	public class SDMainController
	{
		private CyvoFen.SDDataModel m_ObjDataModel;
		private SDOutlineListService m_ObjListService;
		private SDOutlineEditServices m_ObjEditService;
		private TelvaRo.SDRegistration m_RegistrationForm;
		private TelvaRo.SDListForm m_ListForm;
		private TelvaRo.SDEditForm m_EditForm;
		private TelvaRo.SDEditCategoryForm m_CategroyForm;
		private CyvoFen.SDDataSet m_DataSet;
		/// <summary>
		/// Static, so it is shared by every controller instance; Initialize recreates it with
		/// capacity 1, and it grows as forms are pushed.
		/// </summary>
		private static System.Collections.Generic.Stack<TelvaRo.SDBaseForm> m_FormStack;
		private TelvaRo.SDBaseForm m_CurrentForm;
		private CyvoFen.SDConfiguration m_ConfigData;
		/// <summary>
		/// Set only when CheckRegistration fails; DisplaySDRegistrationForm reads it to decide
		/// whether the trial may continue.
		/// </summary>
		public static int DaysLeft;
		public static bool TrialMode;
		public bool Registered;
		public string RegCode = "";
		/// <summary>
		/// Filled in Initialize before CheckRegistration runs, because CheckRegistration compares
		/// the stored code against these entries.
		/// </summary>
		public static System.Collections.Generic.List<string> m_RegCodeList;
		public SDMainController()
		{
			GC.Collect();
			this.Initialize();
		}
		public void ExitApplication()
		{
			// Application.Exit closes the list form, whose Closed handler calls this again after
			// everything below was cleared: the second call has nothing left to do.
			if (this.m_ConfigData == null)
				return;
			if (this.m_EditForm != null)
			{
				this.m_EditForm.Dispose();
			}
			this.m_EditForm = null;
			if (this.m_CategroyForm != null)
			{
				this.m_CategroyForm.Dispose();
			}
			this.m_CategroyForm = null;
			this.SaveConfiguration();
			this.m_ObjDataModel = null;
			this.m_ObjListService = null;
			this.m_ObjEditService = null;
			this.m_DataSet = null;
			this.m_ConfigData = null;
			GC.Collect();
			System.Windows.Forms.Application.Exit();
		}
		private void Initialize()
		{
			// Each model and service receives this controller so it can reach the other services
			// and forms through the getters.
			this.m_ObjDataModel = new CyvoFen.SDDataModel(this);
			this.m_ObjListService = new SDOutlineListService(this);
			this.m_ObjEditService = new SDOutlineEditServices(this);
			this.m_DataSet = new CyvoFen.SDDataSet();
			// The data folder sits under the user's Personal folder and is created if it is
			// missing, so LoadCategory always has a directory to read from.
			string text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SplashNotes";
			if (!System.IO.Directory.Exists(text))
			{
				System.IO.Directory.CreateDirectory(text);
			}
			// The stack must exist before DisplayListForm, because DisplayListForm calls
			// CreateForm.
			SDMainController.m_FormStack = new System.Collections.Generic.Stack<TelvaRo.SDBaseForm>(1);
			// Categories are loaded before DisplayListForm, because the list form is filled with
			// the category list when it is built.
			this.LoadCategory(text);
			this.LoadConfiguration();
			this.DisplayListForm();
			SDMainController.m_RegCodeList =  new System.Collections.Generic.List<string>();
			SDMainController.m_RegCodeList.Add("SNWM-10-100010-472");
			SDMainController.m_RegCodeList.Add("SNWM-10-100010-385");
			SDMainController.m_RegCodeList.Add("SNWM-10-100010-264");
			SDMainController.m_RegCodeList.Add("SNWM-10-100010-742");
			SDMainController.m_RegCodeList.Add("SNWM-10-100010-164");
			SDMainController.m_RegCodeList.Add("SNWM10100010472");
			SDMainController.m_RegCodeList.Add("SNWM10100010385");
			SDMainController.m_RegCodeList.Add("SNWM10100010264");
			SDMainController.m_RegCodeList.Add("SNWM10100010742");
			SDMainController.m_RegCodeList.Add("SNWM10100010164");
			// When no valid code is stored, the remaining trial days are computed first, because
			// the modal registration dialog uses them to decide whether to end the process.
			if (!this.CheckRegistration())
			{
				SDMainController.DaysLeft = this.CheckTimeRemaining();
				this.DisplaySDRegistrationForm();
			}
			this.m_ListForm.DisplaySplashScreen();
			this.m_ListForm.UpdateView(this.m_ConfigData);
			GC.Collect();
			// Blocks here until the application exits.
			System.Windows.Forms.Application.Run(this.GetListForm());
		}
		private void LoadConfiguration()
		{
			string fullyQualifiedName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
			string str = "SplashNotes.exe";
			// Cuts the executable's file name from the module path and keeps the trailing
			// separator, so C:\App\SplashNotes.exe becomes C:\App\ and the INI file is read from
			// beside the executable.
			string INIPath = fullyQualifiedName.Substring(0, fullyQualifiedName.Length - str.Length);
			this.m_ConfigData = new CyvoFen.SDConfiguration(INIPath + "Config.ini");
		}
		private void SaveConfiguration()
		{
			string fullyQualifiedName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
			string str = "SplashNotes.exe";
			string INIPath = fullyQualifiedName.Substring(0, fullyQualifiedName.Length - str.Length);
			// Uses the same path as LoadConfiguration, so saved settings are read back on the next
			// start.
			this.m_ConfigData.StoreConfigurationData(INIPath + "Config.ini");
		}
		private void LoadCategory(string OutlineDir)
		{
			this.GetDataModel().GetOutlineModel().CreateCategoryMan();
			this.GetDataModel().GetOutlineModel().LoadCategoryFile(OutlineDir + "\\Categories.dat");
		}
		public CyvoFen.SDDataSet GetDataSet()
		{
			return this.m_DataSet;
		}
		public CyvoFen.SDDataModel GetDataModel()
		{
			return this.m_ObjDataModel;
		}
		public SDOutlineListService GetListService()
		{
			return this.m_ObjListService;
		}
		public SDOutlineEditServices GetEditService()
		{
			return this.m_ObjEditService;
		}
		public void DisplaySDRegistrationForm()
		{
			this.m_RegistrationForm = new TelvaRo.SDRegistration();
			this.m_RegistrationForm.TopMost = true;
			this.m_RegistrationForm.ShowDialog();
			// Ignore continues in trial mode. When no trial days are left, the process is killed
			// at once, so ExitApplication does not run and the configuration is not saved.
			if (this.m_RegistrationForm.DialogResult == System.Windows.Forms.DialogResult.Ignore)
			{
				SDController.SDMainController.TrialMode = true;
				if (SDController.SDMainController.DaysLeft <= 0)
				{
					this.GetListForm().Hide();
					this.GetListForm().Visible = false;
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}
			else if (m_RegistrationForm.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// The entered text is written to the registry as it is and is compared with the
				// code list only by CheckRegistration on a later start.
				this.RegCode = this.m_RegistrationForm.GetRegistrationText();
				this.UpdateRegistration();
				SDController.SDMainController.TrialMode = false;
			}
			this.m_RegistrationForm.Dispose();
			this.m_RegistrationForm = null;
			GC.Collect();
		}
		public TelvaRo.SDListForm GetListForm()
		{
			return this.m_ListForm;
		}
		public void UpdateListFormView()
		{
			this.m_ListForm.UpdateView(this.m_ConfigData);
		}
		public CyvoFen.SDConfiguration ConfigData
		{
			get
			{
				return this.m_ConfigData;
			}
		}
		public TelvaRo.SDEditForm GetEditForm()
		{
			return this.m_EditForm;
		}
		public TelvaRo.SDEditCategoryForm GetCategoryForm()
		{
			return this.m_CategroyForm;
		}
		public void SetCategoryForm(TelvaRo.SDEditCategoryForm catform)
		{
			this.m_CategroyForm = catform;
		}
		public void SetEditForm(TelvaRo.SDEditForm EditForm)
		{
			this.m_EditForm = EditForm;
		}
		public void CreateForm(TelvaRo.SDBaseForm p_Form)
		{
			// The first form, the list form, finds no current form. Each later form disables the
			// current one, pushes it onto the stack and makes it the new form's owner, so the new
			// form stays in front of it.
			if (this.m_CurrentForm != null)
			{
				this.m_CurrentForm.Enabled = false;
				SDMainController.m_FormStack.Push(this.m_CurrentForm);
				p_Form.Owner = this.m_CurrentForm;
			}
			this.m_CurrentForm = p_Form;
			this.m_CurrentForm.Enabled = true;
		}
		public void CloseForm(TelvaRo.SDBaseForm p_Form)
		{
			// Pops and re-enables the form that was beneath. With an empty stack there is no form
			// to return to, so only p_Form is disposed.
			if (SDMainController.m_FormStack.Count != 0)
			{
				this.m_CurrentForm = null;
				this.m_CurrentForm = SDMainController.m_FormStack.Pop();
				this.m_CurrentForm.Enabled = true;
				this.m_CurrentForm.Focus();
				this.m_CurrentForm.Activate();
				p_Form.Dispose();
				p_Form = null;
			}
			else
			{
				p_Form.Dispose();
				p_Form = null;
			}
			GC.Collect();
		}
		public TelvaRo.SDBaseForm GetCurrentForm()
		{
			return this.m_CurrentForm;
		}
		public void DisplayListForm()
		{
			this.m_ListForm = new TelvaRo.SDListForm();
			this.m_ListForm.InitializeformCompenents(this.m_DataSet.GetSDOutlineDT(), this.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList());
			this.CreateForm(this.m_ListForm);
		}
		public bool CheckRegistration()
		{
			try
			{
				// A missing key or value makes the code below throw. The catch then creates the
				// key with an empty RegCode and reports the product as unregistered. Matching
				// ignores case and uses the current culture.
				Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH);
				string text = (string)registryKey.GetValue("RegCode");
				registryKey.Close();
				for (int i = 0; i < SDController.SDMainController.m_RegCodeList.Count; i++)
				{
					if (text.Equals(SDController.SDMainController.m_RegCodeList[i], StringComparison.CurrentCultureIgnoreCase))
					{
						this.RegCode = text;
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				Microsoft.Win32.Registry.LocalMachine.CreateSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH);
				Microsoft.Win32.RegistryKey registryKey2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH, true);
				registryKey2.SetValue("RegCode", "", Microsoft.Win32.RegistryValueKind.String);
				registryKey2.Flush();
				registryKey2.Close();
				return false;
			}
		}
		public int CheckTimeRemaining()
		{
			int result;
			try
			{
				Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH);
				// TM holds the ticks of the day the trial started. For example, if it was stored
				// today, the result is 15; three days ago gives 12; twenty days ago gives -5; a
				// date after today gives 0.
				long num = (long)registryKey.GetValue("TM");
				registryKey.Close();
				DateTime t = new DateTime(num);
				if (DateTime.Today.Equals(t))
				{
					result = 15;
				}
				else if (DateTime.Today <= t)
				{
					result = 0;
				}
				else
				{
					TimeSpan timeSpan = DateTime.Today.Subtract(t);
					if (timeSpan.Days < 0)
					{
						result = timeSpan.Days;
					}
					else
					{
						result = 15 - timeSpan.Days;
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
				Microsoft.Win32.Registry.LocalMachine.CreateSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH);
				Microsoft.Win32.RegistryKey registryKey2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH, true);
				// On the first run the start day is stored as today's date at midnight, and
				// because today then equals it, the count starts at 15.
				long ticks = DateTime.Today.Ticks;
				registryKey2.SetValue("TM", ticks, Microsoft.Win32.RegistryValueKind.QWord);
				registryKey2.Close();
				result = 15;
			}
			return result;
		}
		private void UpdateRegistration()
		{
			// Opened writable. CheckRegistration, which always runs before this dialog, creates
			// the key if it was missing.
			Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SELVORIO.SDResources.IDS_REGISTRY_PATH, true);
			registryKey.SetValue("RegCode", this.RegCode);
			registryKey.Flush();
			registryKey.Close();
		}
	}
}
