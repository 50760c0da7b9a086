/*
 * Handles outline actions raised by the list, edit and options forms: beaming the selected outline
 * by Outlook mail, SMS, infrared or Bluetooth, printing, saving, and editing outline options and
 * categories. Initialize attaches handlers to static events on SDEditForm and SDOutlineOptionForm.
 * The options flow creates a new options form filled from the outline manager and marks the edit
 * form inactive. Done then writes category, privacy, numbering and divider back to the outline
 * manager and edit form, and Done or Cancel reactivates the edit form. m_OutlineOptionForm is
 * shared between the settings handler and the category handler, which passes it to the category
 * form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using TelvaRo;
using CyvoFen;
using SELVORIO;
using SDController;
using System.Windows.Forms;


namespace SDController
{
    public partial class SDOutlineEditServices : SDService
    {
        /// <summary>
        /// Every handler reaches the list form, edit form, category form and data model through
        /// this controller.
        /// </summary>
        SDMainController m_Controller;
        /// <summary>
        /// Set by the save handler to the saved file name without its last four characters, and
        /// returned by GetOutlineTitle.
        /// </summary>
        private String m_OutlineTitle = null;
        /// <summary>
        /// Replaced by a new form on each options menu click, so the category handler always passes
        /// the most recent options form.
        /// </summary>
        private TelvaRo.SDOutlineOptionForm m_OutlineOptionForm;
        private CyvoFen.SDUtilityModel m_Utility;
        /// <summary>
        /// Shared through the controller, so one category form is created and then reused.
        /// </summary>
        private TelvaRo.SDEditCategoryForm m_CategoryForm;
        private List<string> SDEditForm_GetCategoryListEvent()
        {
            return m_Controller.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList();
        }

        private void SDEditForm_BeamEvent(TelvaRo.PassValue e)
        {
            // A Bluetooth status of 0 is treated as switched off.
            int iBlueTooth = 0;
            // Beaming needs at least one selected list item; otherwise a warning is shown and
            // nothing is sent.
            if (m_Controller.GetListForm().GetList().SelectedIndices.Count != 0)
            {
                String selectedItem = "";

                // Show the Menu for beam type selection
                TelvaRo.SDBeamForm beamForm = new TelvaRo.SDBeamForm();
                // ShowDialog blocks until the beam form closes. Only an OK result continues, with
                // LVItemText naming the chosen transport.
                beamForm.ShowDialog();
                if (beamForm.DialogResult == DialogResult.OK)
                {
                    selectedItem = beamForm.LVItemText;
                    // The form is no longer needed. Dispose of it to 
                    // free up the memory it was using
                    beamForm.Dispose();
                    beamForm = null;

                    //Get the Outline Title
                    String sTitle = m_Controller.GetListForm().GetList().FocusedItem.SubItems[1].Text;
                    String sFilePath = SDResources.IDS_WORKING_DIR + sTitle + ".tmo";

                    // A transport text matching none of the four cases sends nothing.
                    switch (selectedItem)
                    {
                        case "Outlook Mail":
                            SDConnectivity.SDConnectionOutlook BeamUsingOUT = new SDConnectivity.SDConnectionOutlook();
                            BeamUsingOUT.EmailComposeForm(sFilePath);
                            BeamUsingOUT = null;
                            break;
                        case "SMS":
                            // Any nonzero result from MMSCompose is treated as failure.
                            if (m_Utility.MMSCompose(sFilePath) != 0)
                                MessageBox.Show("Could not send the outline via SMS.Please check whether the device supports attachments via SMS");
                            break;
                        case "Infrared":
                            SDConnectivity.SDConnectionIrDA BeamUsingIrDA = new SDConnectivity.SDConnectionIrDA();
                            BeamUsingIrDA.BeamFile(sFilePath);
                            BeamUsingIrDA = null;
                            break;
                        case "Bluetooth":
                            iBlueTooth = m_Utility.BluetoothStatus();
                            if (iBlueTooth == 0)
                            {
                                MessageBox.Show("Bluetooth is currently switched OFF.Please turn it ON and retry.");
                            }
                            else
                            {
                                SDConnectivity.SDConnectionBluetooth BeamUsingBlueTooth = new SDConnectivity.SDConnectionBluetooth();
                                BeamUsingBlueTooth.BeamFile(sFilePath);
                                BeamUsingBlueTooth = null;
                            }
                            break;
                    }
                }
            }
            else
            {
                MessageBox.Show("Please Select an Outline", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
            }
            // Runs on every path, including when nothing was selected.
            System.GC.Collect();
        }

        void SDEditForm_PrintEvent(TelvaRo.PassValue e)
        {
            if (m_Controller.GetEditForm() != null)
            {
                // PrintDlg is given the edit form's window handle. Results 0 and 1 are accepted
                // silently, and any other value is reported as a missing print library.
                uint retVal = m_Controller.GetDataModel().GetUtilModel().PrintDlg(m_Controller.GetEditForm().Handle);
                if (retVal != (uint)0 && retVal != (uint)1)
                {
                    MessageBox.Show("No supported print library is installed.Please refer to your documentation to install a supported print library.", "No Print Library", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void SDEditForm_SaveOutlineEvent(TelvaRo.PassValue e)
        {
            // Drops the last four characters, so "Notes.tmo" gives the title "Notes". A name
            // shorter than four characters makes Remove throw before FileSave runs. FileSave still
            // receives the full name.
            m_OutlineTitle = e.FileName.Remove(e.FileName.Length - 4, 4);
            FileSave(e.FileName);

        }

        /// <summary>
        /// Any exception from saving, including from File.Move, shows "Could not save Outline." and a
        /// false return.
        /// </summary>
        private Boolean FileSave(string sFileName)
        {
            try
            {
                // A successful save returns true. The save handler ignores the returned value.
                OnSaveDocument(sFileName);
                System.GC.Collect();
                return true;
            }
            catch (Exception exc)
            {
                String sMsg = exc.Message;
                MessageBox.Show("Could not save Outline.", "Outline Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button1);
                System.GC.Collect();
                return false;
            }
        }

        private String GetOutlineTitle()
        {
            return m_OutlineTitle;
        }
        /// <summary>
        /// The events are static, so each call to Initialize adds another copy of every handler.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            TelvaRo.SDEditForm.OptionsSettingsMenuItem_ClickEvent += new TelvaRo.SDEditForm.EditFormMenuEventHandler(SDEditForm_OptionsSettingsMenuItem_ClickEvent);
            TelvaRo.SDOutlineOptionForm.EditCategoryEvent += new TelvaRo.SDOutlineOptionForm.EditCategoryDelegate(SDOutlineOptionForm_EditCategoryEvent);
            TelvaRo.SDOutlineOptionForm.OptionsDoneMenuEvent += new TelvaRo.SDOutlineOptionForm.NumberingDelegate(SDOutlineOptionForm_OptionsDoneMenuEvent);
            TelvaRo.SDOutlineOptionForm.CancelFormEvent += new TelvaRo.SDOutlineOptionForm.CancelFrmDelegate(Canceloptionsformevent);
        }
        void Canceloptionsformevent(string junk)
        {
            // The string argument is ignored. Cancelling only clears the edit form's inactive
            // state.
            SetEditFormActive(true);

        }

        void SDOutlineOptionForm_OptionsDoneMenuEvent(string text, byte NrScheme, Boolean Private, char m_div)
        {
            //Assign to active document
            GetOutlineMan().getDbPtr().SetCategoryName(text);
            GetOutlineMan().SetPrivate(Private);
            if (m_Controller.GetEditForm() != null)
            {
                // One 10-byte buffer is filled by loadScheme for the chosen scheme. The same array
                // is then given to both the edit form's line scheme and the outline manager.
                byte[] numbering = new byte[10];

                m_Controller.GetEditForm().m_lineNrScheme.loadScheme((NumberingSelectionType)NrScheme, numbering);
                m_Controller.GetEditForm().m_lineNrScheme.setScheme(numbering);

                GetOutlineMan().setNumbering(numbering);
                GetOutlineMan().setNumberingDivider(m_div);

                m_Controller.GetEditForm().m_lineNrScheme.setDivider(m_div);

                // The outline is flagged modified before the edit form refreshes its numbering
                // with the new scheme and divider.
                GetOutlineMan().setModifiedFlag(true);
                m_Controller.GetEditForm().UpdateNumbering();
            }
            SetEditFormActive(true);
        }

        void SDOutlineOptionForm_EditCategoryEvent(string text, byte NrScheme, Boolean Private)
        {
            // Only the exact text "Edit Categories" opens the category form; any other text does
            // nothing.
            if (text.CompareTo("Edit Categories") == 0)
            {
                m_CategoryForm = m_Controller.GetCategoryForm();
                // The first request creates the form and registers it with the controller so later
                // requests reuse it.
                if (m_CategoryForm == null)
                {
                    m_CategoryForm = new TelvaRo.SDEditCategoryForm(m_Controller, m_OutlineOptionForm);
                    m_Controller.SetCategoryForm(m_CategoryForm);
                }
                m_CategoryForm.ShowForm(m_OutlineOptionForm);
                // A reused form is shown where it was, behind the options form opened since.
                m_CategoryForm.BringToFront();
                // The edit form stays inactive while the category form is open.
                SetEditFormActive(false);

            }
        }


        void SDEditForm_OptionsSettingsMenuItem_ClickEvent(TelvaRo.PassValue e)
        {
            string Category;
            m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan().getDbPtr().GetCategoryName(out Category);
            m_OutlineOptionForm = new TelvaRo.SDOutlineOptionForm(m_Controller.GetDataModel().GetOutlineModel().GetCategoryMan().GetCategoryList(), Category, m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan().GetPrivate());

            if (m_Controller.GetEditForm() != null)
            {
                // The form's m_nm array and m_div are filled before SetNumbering is called. The
                // edit form's divider is then reset from the outline manager's stored divider.
                m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan().getNumbering(m_OutlineOptionForm.m_nm);
                m_OutlineOptionForm.m_div = m_Controller.GetEditForm().m_lineNrScheme.getDivider();
                m_OutlineOptionForm.SetNumbering();
                m_Controller.GetEditForm().m_lineNrScheme.setDivider(m_Controller.GetDataModel().GetOutlineModel().GetOutlineMan().getNumberingDivider());
            }

            SetEditFormActive(false);
            // The edit form's OptionsForm_Closed runs when this options form closes.
            m_OutlineOptionForm.Closed += new EventHandler(m_Controller.GetEditForm().OptionsForm_Closed);
            m_OutlineOptionForm.Show();
        }

        private void SetEditFormActive(Boolean bStatus)
        {
            // The flag is set on whatever edit form the controller currently holds.
            m_Controller.GetEditForm().b_EditformActive = bStatus;
        }
    }
}
