/*
 * Routes the list screen's menu, selection and settings events to the controller, the data model
 * and the edit, settings, font, beam and category forms. Initialize, called once from the
 * constructor, attaches handlers to static events that the form classes expose. Each handler turns
 * a user action into reads and writes of ConfigData string values, data-table updates, or a call
 * to the controller's UpdateListFormView. Opening and closing an outline goes through
 * DisplayEditForm and CloseCurrentForm. These two share one cached SDEditForm in EditView, which
 * is also handed to the controller through SetEditForm, and they create and delete the outline
 * model's manager around each edit session.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Data.Common;
using Microsoft.WindowsMobile.PocketOutlook;
using CyvoFen;
using TelvaRo;
using SDConnectivity;
using SELVORIO;

namespace SDController
{
    public partial class SDOutlineListService : SDService
    {
        /// <summary>
        /// Controller that owns the forms, configuration and data set; every handler reaches the
        /// rest of the application through it.
        /// </summary>
        SDMainController m_Controller;
        /// <summary>
        /// Utility model taken from the controller's data model in the constructor; used for the
        /// colour dialogs, SMS composing and the Bluetooth status check.
        /// </summary>
        CyvoFen.SDUtilityModel m_Utility;

        /// <summary>
        /// Edit form that is reused across sessions. CloseCurrentForm only hides it, and it is
        /// disposed and set to null only on load failure or out-of-memory. Each change is reported
        /// back through m_Controller.SetEditForm.
        /// </summary>
        TelvaRo.SDEditForm EditView;
        TelvaRo.SDTemplateListForm m_TemplateListForm;
        /// <summary>
        /// Replaced with a new form each time Settings is chosen from the menu.
        /// </summary>
        TelvaRo.SDSettingsForm m_SettingsForm;        
        private static bool checkonce=false;
        private SDEditCategoryForm m_CategoryForm;
        /// <summary>
        /// Category filter chosen in the list form's combo; starts as "All" and is overwritten with
        /// any combo text other than "Edit Categories".
        /// </summary>
        public String m_sCatName = "All";
       
        /// <summary>
        /// Keeps the controller and its utility model before calling Initialize, because the
        /// handlers Initialize attaches read both fields.
        /// </summary>
        public SDOutlineListService(SDController.SDMainController m_ObjController)
            : base(m_ObjController)
        {
            m_Controller = m_ObjController;
            m_Utility = m_ObjController.GetDataModel().GetUtilModel();
            Initialize();
        }

        /// <summary>
        /// Runs base setup first, then subscribes this instance's handlers to static events on the
        /// list, template list, edit, settings and appearance types. Because the events are static,
        /// the handlers are not tied to any one form instance, and each further call to this method
        /// adds another set of handlers.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            TelvaRo.SDListForm.NewSubMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_NewSubMenuItem_ClickEvent);
            TelvaRo.SDListForm.NewFromTemplateMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_NewFromTemplateMenuItem_ClickEvent);
            TelvaRo.SDListForm.AboutMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_AboutMenuItem_ClickEvent);
            TelvaRo.SDListForm.DeleteOutlineMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_DeleteOutlineMenuItem_ClickEvent);
            TelvaRo.SDListForm.EditFromTemplateMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_EditFromTemplateMenuItem_ClickEvent);
            TelvaRo.SDListForm.FontMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_FontMenuItem_ClickEvent);
            TelvaRo.SDListForm.SecurityMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_SecurityMenuItem_ClickEvent);
            TelvaRo.SDListForm.PreferenceMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_PreferenceMenuItem_ClickEvent);
            TelvaRo.SDListForm.AppearanceMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_AppearanceMenuItem_ClickEvent);
            TelvaRo.SDListForm.BeamMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_BeamMenuItem_ClickEvent);
            TelvaRo.SDListForm.SelectedIndex_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_SelectedIndex_ClickEvent);
            TelvaRo.SDAppearenceUC.ShowColorDlgEvent += new TelvaRo.SDAppearenceUC.ColorDelegate(SDAppearenceUC_ShowColorDlgEvent);
            TelvaRo.SDAppearenceUC.ShowRColorDlgEvent += new TelvaRo.SDAppearenceUC.RGBColorDelegate(SDAppearenceUC_ShowRColorDlgEvent);
            TelvaRo.SDAppearenceUC.ShowGColorDlgEvent += new TelvaRo.SDAppearenceUC.RGBColorDelegate(SDAppearenceUC_ShowGColorDlgEvent);
            TelvaRo.SDAppearenceUC.ShowBColorDlgEvent += new TelvaRo.SDAppearenceUC.RGBColorDelegate(SDAppearenceUC_ShowBColorDlgEvent);
            TelvaRo.SDEditForm.Close_ClickEvent += new SDEditForm.CloseFormEventHandler(SDEditForm_Close_ClickEvent);
            TelvaRo.SDTemplateListForm.OkMenuItem_ClickEvent += new TelvaRo.SDTemplateListForm.TemplateListFormMenuEventHandler(SDTemplateListForm_OkMenuItem_ClickEvent);
            TelvaRo.SDListForm.CategoryCombo_SelectedIndexChangedEvent += new TelvaRo.SDListForm.CategoryComboEventHandler(SDListForm_CategoryCombo_SelectedIndexChangedEvent);
            TelvaRo.SDTemplateListForm.SelectedIndex_ClickEvent += new TelvaRo.SDTemplateListForm.TemplateListFormMenuEventHandler(SDTemplateListForm_SelectedIndex_ClickEvent);
            TelvaRo.SDTemplateListForm.NewMenuItem_ClickEvent += new TelvaRo.SDTemplateListForm.TemplateListFormMenuEventHandler(SDTemplateListForm_NewMenuItem_Click);
            TelvaRo.SDTemplateListForm.CloseTemplateForm    += new TelvaRo.SDTemplateListForm.TemplateListFormMenuEventHandler(SDTemplateListForm_CloseTemplateForm);
            TelvaRo.SDTemplateListForm.DeleteTemplateMenuItem_ClickEvent += new TelvaRo.SDTemplateListForm.TemplateListFormMenuEventHandler(SDTemplateListForm_DeleteTemplateMenuItem_ClickEvent);
            TelvaRo.SDListForm.ExitMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_ExitMenuItem_ClickEvent);
            TelvaRo.SDListForm.SettingsMenuItem_ClickEvent += new TelvaRo.SDListForm.ListFormMenuEventHandler(SDListForm_SettingsMenuItem_ClickEvent);
            TelvaRo.SDSettingsForm.SettingsDoneEvent += new TelvaRo.SDSettingsForm.AllSettingsDoneDlgEvent(SDSettingsForm_SettingsDoneEvent);
            TelvaRo.SDListForm.Column_SetSortTypeEvent += new TelvaRo.SDListForm.SortingEventHandler(SDListForm_Column_SetSortTypeEvent);
            TelvaRo.SDListForm.Check_TrialPeriod += new TelvaRo.SDListForm.TrialTimeEventHandler(SDListForm_Check_TrialPeriod);
            TelvaRo.SDListForm.RefreshMenuItem_ClickEvent += new SDListForm.ListFormMenuEventHandler(SDListForm_RefreshMenuItem_ClickEvent);
        }

        private void SDTemplateListForm_DeleteTemplateMenuItem_ClickEvent(PassValue e)
        {
            try
            {
                // The file and the table row are removed only when the user confirms with OK;
                // Cancel leaves both untouched.
                if (DialogResult.OK == MessageBox.Show("Permanently delete this template? This operation cannot be undone.", "Delete Template", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
 
                    // The file is deleted before the table row. If File.Delete throws, the catch
                    // below swallows the exception and the template record stays in the table.
                    File.Delete(SDResources.IDS_WORKING_DIR + e.FileName);
                    // Drops the last four characters of the file name to get the record key, e.g.
                    // "Plan.tmo" becomes "Plan". A name shorter than four characters makes Remove
                    // throw, and that exception ends up in the catch.
                    m_Controller.GetDataSet().GetSDTemplateDT().DeleteRecord(e.FileName.Remove(e.FileName.Length - 4, 4));

                }
            }
            catch (Exception exp)
            {
                // Exceptions are caught and their message is kept only in a local, so the user
                // sees no error.
                string strTmp;
                strTmp = exp.Message;
            }
        }
        private void SDListForm_RefreshMenuItem_ClickEvent(PassValue e)
        {
            // Reloads outline data from its source before the view is redrawn, so the list
            // reflects files changed outside this screen.
            m_Controller.GetDataSet().GetSDOutlineDT().LoadOutlineData();
            m_Controller.UpdateListFormView();       
        }
        private void SDListForm_Column_SetSortTypeEvent(String text)
        {
            // The text passed by the list form is stored unchanged as the Sorting preference;
            // UpdateListFormView then applies it.
            m_Controller.ConfigData.Preferences["Sorting"].Value = text;
            m_Controller.UpdateListFormView();
        }
         private void SDSettingsForm_SettingsDoneEvent(object sender, TelvaRo.SettingsParameters e)
        {
            // Colours are saved as the decimal string of their ARGB integer, e.g. Color.White
            // gives "-1". Readers convert back with Convert.ToInt32 and Color.FromArgb.
            m_Controller.ConfigData.Appearances["BackGroundColor"].Value = Convert.ToString(e.Appearance.Backgroundcolor.ToArgb());
            m_Controller.ConfigData.Appearances["AlternateColor"].Value = Convert.ToString(e.Appearance.Alternatingtextcolor.ToArgb());
            m_Controller.ConfigData.Appearances["AlternateTextColor"].Value = Convert.ToString(e.Appearance.Altertextcolor.ToArgb());
            // Booleans are stored through Convert.ToString, which writes "True" or "False";
            // readers in this class parse them with Convert.ToBoolean.
            m_Controller.ConfigData.Appearances["ShowBackGroundColor"].Value = Convert.ToString(e.Appearance.Chkbground);
            m_Controller.ConfigData.Appearances["ShowAlternateColor"].Value = Convert.ToString(e.Appearance.Chkalternate);
            m_Controller.ConfigData.Appearances["ShowAlternateTextColor"].Value =Convert.ToString(e.Appearance.Chkaltertxt);
            m_Controller.ConfigData.Preferences["Sorting"].Value =Convert .ToString(e.Preference.PrefSort);
            m_Controller.ConfigData.Preferences["ShowCategory"].Value = Convert.ToString(e.Preference.ChkPrefCategory);
            m_Controller.ConfigData.Preferences["ShowCreationDate"].Value = Convert.ToString(e.Preference.ChkPrefCreationdate);
            m_Controller.ConfigData.Preferences["ShowModificationDate"].Value =Convert.ToString(e.Preference.ChkPrefModificationdate);
            m_Controller.ConfigData.Preferences["AutoCheck"].Value =Convert.ToString(e.Preference.ChkPrefAutocheck);
            // Privacy is copied as a string without conversion; the settings and security screens
            // put it straight back into the privacy combo's Text.
            m_Controller.ConfigData.Security["Privacy"].Value =e.Security.SecPrivacy;  
            // Redraws the list so the new colours and preferences take effect at once.
            m_Controller.UpdateListFormView();
        }

        private void SDListForm_SettingsMenuItem_ClickEvent(PassValue e)
        {
            m_SettingsForm = new SDSettingsForm();
            // Finds the controls by position. The tab control is expected first on the form, with
            // tab pages 0, 1 and 2 holding the appearance, preference and security controls as
            // their first child. A different layout makes these casts throw, and this method has
            // no catch.
            SDTabCtrl SDSettingsCtrlArea = (SDTabCtrl)m_SettingsForm.Controls[0];
            SDTabPage SDappearanceCtrlvalues = (SDTabPage)SDSettingsCtrlArea.Controls[0];
            SDAppearenceUC SDappearenceUC = (SDAppearenceUC)SDappearanceCtrlvalues.Controls[0];

            SDTabPage SDPreferenceCtrlValues = (SDTabPage)SDSettingsCtrlArea.Controls[1];
            SDPreferenceUC SDPreferenceUC = (SDPreferenceUC)SDPreferenceCtrlValues.Controls[0];

            SDTabPage SDSecurityCtrlValues = (SDTabPage)SDSettingsCtrlArea.Controls[2];
            SDSecurityUC SDSecurityUC = (SDSecurityUC)SDSecurityCtrlValues.Controls[0];

            // Stored ARGB strings are turned back into Colors for the three colour buttons; a
            // missing or non-numeric value makes Convert.ToInt32 throw.
            SDappearenceUC.BtnAlternatingColor.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateColor"].Value));
            SDappearenceUC.BtnAlterTextColor.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateTextColor"].Value));
            SDappearenceUC.BtnBckGroundColor.BackColor =System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["BackGroundColor"].Value));
            SDappearenceUC.ChkAlternating.Checked = Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowAlternateColor"].Value);
            SDappearenceUC.ChkBckGround.Checked =Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowBackGroundColor"].Value);
            SDappearenceUC.ChkboxAlterText.Checked = Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowAlternateTextColor"].Value);
            SDPreferenceUC.CmbSort.Text = m_Controller.ConfigData.Preferences["Sorting"].Value;
            SDPreferenceUC.ChkCategory.Checked = Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowCategory"].Value);
            SDPreferenceUC.ChkCreationDate.Checked = Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowCreationDate"].Value);
            SDPreferenceUC.ChkModificationDate.Checked = Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowModificationDate"].Value);
            SDPreferenceUC.ChkAutoCheck.Checked = Convert.ToBoolean(m_Controller.ConfigData.Preferences["AutoCheck"].Value);
            SDSecurityUC.CmbPrivacy.Text = m_Controller.ConfigData.Security["Privacy"].Value;
            // Always opens on the first (appearance) tab. The form is shown modeless, and the
            // saved values reach ConfigData later through SettingsDoneEvent.
            SDSettingsCtrlArea.SelectedIndex = 0;
            m_SettingsForm.Show();
        }

        private bool SDAppearenceUC_ShowColorDlgEvent(int ColorValue)
        {
            // Forwards the colour value to the utility model's dialog and returns its bool result
            // to the appearance control.
            return m_Utility.DispColorDlg(ColorValue);
        }

        private void SDListForm_ExitMenuItem_ClickEvent(PassValue e)
        {
            m_Controller.ExitApplication();
        }

        private void SDTemplateListForm_CloseTemplateForm(PassValue e)
        {           
            // Order matters: the controller first closes its current form, the list is refreshed,
            // and then CloseCurrentForm hides the edit form and shows whichever form the
            // controller reports as current after that close.
            m_Controller.CloseForm(m_Controller.GetCurrentForm());
            m_Controller.UpdateListFormView();
            CloseCurrentForm();
        }     


        private void SDTemplateListForm_NewMenuItem_Click(PassValue e)
        {
            try
            {
                // Mode 1 is shared with the template-list selection handler below; an empty
                // FileName makes DisplayEditForm start a blank outline instead of loading a file.
                DisplayEditForm(e, 1);
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }
        private void SDTemplateListForm_SelectedIndex_ClickEvent(PassValue e)
        {
            try
            {

                DisplayEditForm(e, 1);
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }


        private void SDListForm_CategoryCombo_SelectedIndexChangedEvent(String text)
        {
            // "Edit Categories" is a command entry in the combo rather than a category, so it
            // opens the editor and leaves the current filter unchanged.
            if (text.CompareTo("Edit Categories") == 0)
            {
                // The category form is created lazily, only the first time, and cached in the
                // controller so later requests reuse the same instance.
                m_CategoryForm = m_Controller.GetCategoryForm();                
                if (m_CategoryForm == null)
                {
                    m_CategoryForm = new SDEditCategoryForm(m_Controller, m_Controller.GetListForm());
                    m_Controller.SetCategoryForm(m_CategoryForm);
                }
                m_CategoryForm.ShowForm(m_Controller.GetListForm());
            }
            else
            {
                // Any other entry becomes the filter that UpdateListFormView uses.
                m_sCatName = text;
                m_Controller.UpdateListFormView();
            }
        }

        private byte SDAppearenceUC_ShowBColorDlgEvent()
        {
            // These three handlers forward the appearance control's single-channel colour requests
            // to the matching utility methods and pass back the byte each one returns.
            return (m_Utility.DisplayBColor());
        }

       private  byte SDAppearenceUC_ShowGColorDlgEvent()
        {
            return (m_Utility.DisplayGColor());
        }

        private byte SDAppearenceUC_ShowRColorDlgEvent()
        {
            return (m_Utility.DisplayRColor());
        }



        private void SDTemplateListForm_OkMenuItem_ClickEvent(PassValue e)
        {
            try
            {
                // Mode 2 is the only mode passed from the template list's OK command.
                DisplayEditForm(e, 2);
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }



        private void SDListForm_SelectedIndex_ClickEvent(PassValue e)
        {
            try
            {
                // Opening from the main list uses mode 0; the selected entry's FileName decides
                // whether an existing file is loaded or a blank outline is started.
                DisplayEditForm(e, 0);
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }
        /*To Beam Notes*/
        private void SDListForm_BeamMenuItem_ClickEvent(PassValue e)
        {
            // Beaming needs a selected list item. The chosen transport's text decides which
            // connection class sends the file. The file path is built from the focused item's
            // second column plus ".tmo" in the working directory, e.g. "Trip" becomes
            // IDS_WORKING_DIR + "Trip.tmo".
            try
            {
                int iBluetoothStatus = 0;
                if (m_Controller.GetListForm().GetList().SelectedIndices.Count != 0)
                {
                    SDBeamForm m_BeamForm = new SDBeamForm();
                    m_BeamForm.ShowDialog();
                    // Only OK continues; closing the dialog any other way sends nothing.
                    if (m_BeamForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        // The dialog is disposed right after its chosen text is copied into
                        // BeamOption, so nothing later may read from it.
                        BeamOption = m_BeamForm.LVItemText;
                        m_BeamForm.Dispose();
                        m_BeamForm = null;
                        // Reads the focused item rather than the selected indices checked above,
                        // so the two can point at different rows.
                        String File_Name = m_Controller.GetListForm().GetList().FocusedItem.SubItems[1].Text;
                        String char_FileName = SDResources.IDS_WORKING_DIR + File_Name + ".tmo";
                        // The cases match the dialog's item text exactly; any other text falls to
                        // the default branch and nothing is sent.
                        switch (BeamOption)
                        {
                            case "Outlook Mail":
                                SDConnectionOutlook m_eml = new SDConnectionOutlook();
                                m_eml.EmailComposeForm(char_FileName);
                                m_eml = null;
                                break;
                            case "SMS":
                                // A non-zero return from MMSCompose is treated as failure and
                                // reported to the user; zero means the message was composed.
                                if (m_Utility.MMSCompose(char_FileName) != 0)
                                {
                                    MessageBox.Show("Could not send the outline via SMS.Please check whether the device supports attachments via SMS");
                                }
                                break;
                            case "Infrared":
                                SDConnectionIrDA m_IrDAMan = new SDConnectionIrDA();
                                m_IrDAMan.BeamFile(char_FileName);
                                m_IrDAMan = null;
                                break;
                            case "Bluetooth":
                                iBluetoothStatus = m_Utility.BluetoothStatus();
                                // A status of 0 is reported as Bluetooth being off; the break
                                // leaves the switch before any connection object is created.
                                if (iBluetoothStatus == 0)
                                {
                                    MessageBox.Show("Bluetooth is currently switched OFF.Please turn it ON and retry.");
                                    break;
                                }
                                SDConnectionBluetooth m_BluetoothMan = new SDConnectionBluetooth();
                                m_BluetoothMan.BeamFile(char_FileName);
                                m_BluetoothMan = null;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please Select an Outline", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                GC.Collect();
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }

        private void SDListForm_SecurityMenuItem_ClickEvent(PassValue e)
        {
            // Reuses the settings form but with only the security tab usable. The appearance and
            // preference pages are disabled, and the secu flag is set on the form before the
            // privacy value is loaded.
            SDSettingsForm settingsForm = new SDSettingsForm();
            settingsForm.secu = true;
            SDTabCtrl SDSettingsCtrlArea = (SDTabCtrl)settingsForm.Controls[0];
            SDSettingsCtrlArea.Controls[0].Enabled = false;
            SDSettingsCtrlArea.Controls[1].Enabled = false;
            SDSettingsCtrlArea.Controls[2].Enabled = true;
            SDTabPage SDSecurityCtrlValues = (SDTabPage)SDSettingsCtrlArea.Controls[2];
            SDSecurityUC SDSecurityUC = (SDSecurityUC)SDSecurityCtrlValues.Controls[0];
            SDSecurityUC.CmbPrivacy.Text = m_Controller.ConfigData.Security["Privacy"].Value;

            // Selects the security page, index 2, so the form does not open on a disabled tab.
            SDSettingsCtrlArea.SelectedIndex = 2;
            settingsForm.Show();
        }

        private void SDListForm_FontMenuItem_ClickEvent(PassValue e)
        {
            try
            {
                // Maps the stored family name onto one of the three generic families. GenericSerif
                // is the default when the stored name matches none of them.
                FontFamily fontfamily = FontFamily.GenericSerif;
                if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericMonospace.Name)
                {
                    fontfamily = FontFamily.GenericMonospace;
                }
                else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSansSerif.Name)
                {
                    fontfamily = FontFamily.GenericSansSerif;
                }
                else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSerif.Name)
                {
                    fontfamily = FontFamily.GenericSerif;
                }
                // Size must parse as a Single, and the four style flags must parse as "True" or
                // "False". A bad value throws into the catch below, so the dialog never opens.
                Single textSize = Convert.ToSingle(m_Controller.ConfigData.Font["Size"].Value);
                bool isBoldSetting = Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value);
                bool isItalicSetting = Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value);
                bool isUnderLineSetting = Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value);
                bool isStrikeOutSetting = Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value);
                // Builds the style by OR-ing flags onto Regular, e.g. Bold "True" and Italic
                // "True" give Bold | Italic.
                FontStyle fontStyle = FontStyle.Regular;
                if (Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value) == true)
                {
                    fontStyle = fontStyle | FontStyle.Bold;
                }

                if (Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value) == true)
                {
                    fontStyle = fontStyle | FontStyle.Italic;

                }
                if (Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value) == true)
                {
                    fontStyle = fontStyle | FontStyle.Underline;
                }
                if (Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value) == true)
                {
                    fontStyle = fontStyle | FontStyle.Strikeout;
                }
                SDFontDialogForm m_Dlg = new SDFontDialogForm(fontfamily, textSize, fontStyle);
                m_Dlg.ShowDialog();
                // Settings change only on OK; a cancelled dialog leaves ConfigData as it was.
                if (m_Dlg.DialogResult == DialogResult.OK)
                {
                    m_Controller.ConfigData.Font["Family"].Value = m_Dlg.TextFF.Name;
                    m_Controller.ConfigData.Font["Size"].Value = Convert.ToString(m_Dlg.TextSize);                 
                    // The flags are reset and then rebuilt from the dialog's result, so a style
                    // the user cleared is saved as "False" rather than kept from before.
                    isBoldSetting = false;
                    isUnderLineSetting = false;
                    isItalicSetting=false;
                    isStrikeOutSetting=false;
                    // Each style is tested with a bitwise AND, e.g. Bold | Underline sets
                    // isBoldSetting and isUnderLineSetting and leaves the other two false.
                    if ((m_Dlg.TextFStyle & FontStyle.Bold) == FontStyle.Bold)
                    {
                        isBoldSetting = true;
                    }
                    if ((m_Dlg.TextFStyle & FontStyle.Italic) == FontStyle.Italic)
                    {
                        isItalicSetting = true;
                    }
                    if ((m_Dlg.TextFStyle & FontStyle.Underline) == FontStyle.Underline)
                    {
                        isUnderLineSetting = true;
                    }
                    if ((m_Dlg.TextFStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
                    {
                        isStrikeOutSetting = true;
                    }
                    m_Controller.ConfigData.Font["Bold"].Value = Convert.ToString(isBoldSetting);
                    m_Controller.ConfigData.Font["Underline"].Value = Convert.ToString(isUnderLineSetting);
                    m_Controller.ConfigData.Font["Italic"].Value = Convert.ToString(isItalicSetting);
                    m_Controller.ConfigData.Font["StrikeOut"].Value = Convert.ToString(isStrikeOutSetting);
                    // The list is redrawn before the dialog is disposed so the new font shows at
                    // once.
                    m_Controller.UpdateListFormView();
                    m_Dlg.Dispose();
                    m_Dlg = null;
                }
                GC.Collect();
            }
            catch (Exception exp)
            {
                string strTmp;
                strTmp = exp.Message;
            }
        }

        private void SDListForm_DeleteOutlineMenuItem_ClickEvent(PassValue e)
        {
            try
            {
                if (DialogResult.OK == MessageBox.Show("Permanently delete this outline? This operation cannot be undone.", "Delete Outline", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    // Deletes the file first and then the data-table row keyed by the name without
                    // its last four characters. A failure in File.Delete skips both the row
                    // removal and the refresh.
                    File.Delete(SDResources.IDS_WORKING_DIR + e.FileName);
                    m_Controller.GetDataSet().GetSDOutlineDT().DeleteRecord(e.FileName.Remove(e.FileName.Length - 4, 4));

                }
                // Runs on Cancel as well as OK, so the list is redrawn either way unless an
                // exception was thrown above.
                m_Controller.UpdateListFormView();
            }
            catch (Exception exp)
            {
                string strtmp = "";
                strtmp = exp.Message;
            }
        }


        private void SDListForm_AboutMenuItem_ClickEvent(PassValue e)
        {
            try
            {                
                // The controller's RegCode is passed into the About form; the form is shown
                // modeless.
                SDAboutForm m_AboutForm = new SDAboutForm(m_Controller.RegCode);
                m_AboutForm.Show(); 
            }
            catch (Exception exp)
            {
                string strtmp = "";
                strtmp = exp.Message;
            }
        }
        
        /// <summary>
        /// Display the edit form
        /// </summary>
        /// <param name="e">information on outline to be opened</param>
        /// <param name="mode">0 for new outline,1 for new outline fro,template,2 for edit template</param>
        private void DisplayEditForm(PassValue e,int mode)
        {
            // Starts a fresh outline manager for every open. It either loads the named file or
            // initialises a blank outline. It then works out the display colours from the
            // appearance settings and shows the cached edit form with the given mode. Callers pass
            // 0 from the main list, 1 from the template list's selection and New commands, and 2
            // from its OK command.
            Cursor.Current = Cursors.WaitCursor;
            m_Controller.GetDataModel().GetOutlineModel().CreateOutlineMan();
            if (e.FileName != "")
            {
                // A load that returns false counts as a corrupt file: the new manager is deleted,
                // and any cached edit form is disposed and cleared in the controller before the
                // message is shown.
                if (!m_Controller.GetDataModel().GetOutlineModel().LoadOutlineFile(SDResources.IDS_WORKING_DIR + e.FileName))
                {
                    m_Controller.GetDataModel().GetOutlineModel().DeleteOutlineMan();
                    if (EditView != null)
                    {
                        EditView.DisposeAllControls();
                        EditView.Dispose();
                        EditView = null;
                        GC.Collect();
                        m_Controller.SetEditForm(EditView);
                    }
                    MessageBox.Show("The Outline you are trying to open may be corrupted.Please remove it from the list.", "Outline Alert");
                    return;
                }
                // After a successful load, the edit form is taken from the controller, which may
                // return a different instance from the one cached here.
                EditView = m_Controller.GetEditForm();
            }
            else
            {
                // An empty FileName starts a blank outline instead of loading from disk.
                m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan().initNewOutline(true);
            }

            // Defaults are a white background, white alternate rows and black alternate text; each
            // one is replaced only when its Show flag is "True".
            Color backgroundColor = Color.White;
            Color alterateColor = Color.White;
            Color alterateTextColor =Color.Black;            
            if (Convert .ToBoolean (m_Controller.ConfigData.Appearances["ShowBackGroundColor"].Value))
            {
                backgroundColor=System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["BackGroundColor"].Value));
                alterateColor=backgroundColor;
            }
            if (Convert .ToBoolean (m_Controller.ConfigData.Appearances["ShowAlternateColor"].Value))
            {
                alterateColor =System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateColor"].Value));
            }
            if (Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowAlternateTextColor"].Value))
            {
                alterateTextColor = System.Drawing.Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateTextColor"].Value));
            }

            try
            {
                // The edit form is created only when none is cached. The new form is registered
                // with the controller and owned by the list form.
                if (EditView == null)
                {
                EditView = new SDEditForm();
                m_Controller.SetEditForm(EditView);
                EditView.Owner = m_Controller.GetListForm();
                }
                // Passes the current screen orientation to the form before ShowEditForm; the
                // AutoCheck preference is parsed from its stored "True" or "False" string.
                EditView.CurrentOrientation = (int)SystemSettings.ScreenOrientation;
                EditView.ShowEditForm(m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan(), mode, backgroundColor, alterateTextColor, alterateColor, Convert.ToBoolean(m_Controller.ConfigData.Preferences["AutoCheck"].Value));
                EditView.BringToFront();


            }
            catch (System.OutOfMemoryException exp)
            {
                string st=exp.Message;
                MessageBox.Show("Insufficient memory to perform this operation. Please re-start SplashNotes or free some memory.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (EditView != null)
                {
                    EditView.Dispose();
                    EditView = null;
                    m_Controller.SetEditForm(EditView);
                }
            }
        }
       

        /// <summary>
        /// Ends an edit session but keeps the edit form for reuse: its controls are disposed, it is
        /// hidden, it is marked inactive, and the outline manager is deleted. The controller's
        /// current form is then brought back to the front.
        /// </summary>
        private void CloseCurrentForm()
        {
            try
            {
                if (EditView != null)
                {
                    EditView.DisposeAllControls();
                    EditView.Hide();                  
                    EditView.b_EditformActive = false;
                    m_Controller.GetDataModel().GetOutlineModel().DeleteOutlineMan();
                    // Re-registers the same hidden instance with the controller, so the next
                    // DisplayEditForm can find it.
                    m_Controller.SetEditForm(EditView);
                }
                m_Controller.GetCurrentForm().Show();
                m_Controller.GetCurrentForm().Focus();
            }
            catch (Exception exp)
            {
                string strtmp = "";
                strtmp = exp.Message;
                // If anything above throws, the edit form is fully disposed and nulled instead of
                // kept, the manager is deleted, and the current form is shown again.
                EditView.DisposeAllControls();
                EditView.Dispose();
                EditView = null;
                m_Controller.GetDataModel().GetOutlineModel().DeleteOutlineMan();
                m_Controller.SetEditForm(EditView);
                m_Controller.GetCurrentForm().Show();
            }
            GC.Collect();
        }

        public void RenameCatUnfiled(String catName)
        {
            // Passes the given category name to RenameCategory with "Unfiled" as the second
            // argument.
            RenameCategory(catName, "Unfiled");
        }

    }
}
