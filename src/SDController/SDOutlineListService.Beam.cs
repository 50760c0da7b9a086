/*
 * Part of the outline list service that handles the settings dialogs, the template and edit forms,
 * a trial-period check, and sending the focused outline's ".tmo" file to another device over
 * Bluetooth or infrared. The settings handlers work in pairs: a menu handler fills a dialog from
 * the string values in m_Controller.ConfigData, and a matching done handler writes the edited
 * values back as strings and calls UpdateListFormView. The infrared path runs through SendViaIr,
 * which probes for IrDA, discovers a device, connects, and stores the socket stream in the shared
 * netstrm field. It then runs the OBEX handshake in OBEXConnect, sends the file through PutInParts
 * and OBEXRequest, and releases the connection in OBEXCloseStream. OBEXConnect, OBEXRequest and
 * OBEXCloseStream read irClient and netstrm, so they work only between the point where SendViaIr
 * opens the stream and the point where it closes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TelvaRo;
using CyvoFen;
using System.Resources;
using SDConnectivity;
using System.Net.Sockets;
using System.IO;
using System.Data;
using System.Windows.Forms;
using SELVORIO;
using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsCE.Forms;
using System.Drawing;

namespace SDController
{
    /// <summary>
    /// Interacts with all the Outline Forms like SDListForm and SDEditForm and Updates the SDOutlineListService
    /// </summary>
    public partial class SDOutlineListService:SDService
    {
        /// <summary>
        /// Appearance defaults held on the service; the colors start as white background, cyan
        /// alternating rows and black alternating text.
        /// </summary>
        public Color AppBackgroundcolor = Color.White;
        public Color AppAlternatingcolor = Color.Cyan;
        public Color AppAltertextcolor = Color.Black;
        SDBluetoothListForm m_SDBluetoothListForm;
        /// <summary>
        /// Infrared connection state shared by SendViaIr and the OBEX helpers; SendViaIr sets
        /// irClient, irDevices and irEndP, and the helpers use them after it connects.
        /// </summary>
        System.Net.Sockets.IrDAClient irClient;
        System.Net.IrDAEndPoint irEndP;
        System.Net.Sockets.IrDADeviceInfo[] irDevices;
        System.IO.Stream fileStream;
        /// <summary>
        /// Stream of the current infrared connection; OBEXConnect and OBEXRequest write to it and
        /// read from it, and OBEXCloseStream closes it.
        /// </summary>
        NetworkStream netstrm;

        public bool CheckAppBackground = false;
        public bool CheckAppAlternating = true;
        public bool CheckAppAltertext= false; 
        public bool CheckPrefCreationdate= false; 
        public bool CheckPrefModificationdate= false; 
        public bool CheckPrefAutocheck;
        /// <summary>
        /// Color combo-box texts shown in the appearance dialog; SDAppearanceForm_AppDoneEvent
        /// overwrites them and SDListForm_AppearanceMenuItem_ClickEvent copies them back into the
        /// dialog. They live only in these fields, not in ConfigData.
        /// </summary>
        public string BgCmb = "White";
        public string AlterCmb = "Cyan";
        public string AlterteextCmb = "Black";
        public string PrefSortText = "Category";
        public bool CheckPrefCategory = true;
        public string SecurityPrivacyText = "Show Records";
        public FontStyle FStyle = FontStyle.Regular;
        public FontFamily FFamily = FontFamily.GenericSansSerif;
        public float FSize = 10;

        /// <summary>
        /// Stores Beam Option among IR,Bluetooth,SMS and Email
        /// </summary>
        string BeamOption = "";
        
        /// <summary>
        /// Shows the registration form once the trial has run out on an unregistered copy. The
        /// checkonce flag is set before the form appears, so every later call skips all checks.
        /// While time remains, DaysLeft is still refreshed with the remaining count.
        /// </summary>
        void SDListForm_Check_TrialPeriod()
        {
            if (!checkonce)
            {
                if (!m_Controller.CheckRegistration())
                {
                    SDMainController.DaysLeft = m_Controller.CheckTimeRemaining();
                    if (m_Controller.CheckTimeRemaining() <= 0)
                    {
                        checkonce = true;
                        m_Controller.DisplaySDRegistrationForm();

                    }
                }
            }
        }

        void SDBluetoothListForm_SearchDevicesEvent(SDBluetoothListForm BthForm)
        {
            // A failed Bluetooth start-up only shows a message; the search below still runs.
            if (!m_Utility.InitBluetooth())
                MessageBox.Show("Winsock Error");


            BthForm.DeviceListView.Items.Clear();

            // The wait cursor covers the device search, which blocks until it finishes.
            Cursor.Current = Cursors.WaitCursor;
            m_Utility.SearchBluetoothDevices();
            Cursor.Current = Cursors.Default;

            int count = m_Utility.GetCount();

            IntPtr Item;
            Item = new IntPtr();
            string DevName = "";

            for (int i = 0; i < count; i++)
            {
                Item = m_Utility.GetItem(i);
                // Each entry comes back from the utility as a pointer to a UTF-16 string and is
                // copied into a managed string for the list.
                DevName = System.Runtime.InteropServices.Marshal.PtrToStringUni(Item);

                ListViewItem m_lvItem = new ListViewItem(DevName);
                BthForm.DeviceListView.Items.Add(m_lvItem);
                BthForm.OptionsMenu.Enabled = true;

            }
            // Send is enabled only when at least one device was found; an empty search shows a
            // notification and leaves Send as it was.
            if (count > 0)
            {
                BthForm.SendMenuItem.Enabled = true;
            }

            if (count == 0)
            {
                MessageBox.Show("No Remote Bluetooth Devices Found", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

        }


        /// <summary>
        /// Sends the outline file behind the focused list row to the Bluetooth device selected in
        /// the form. A device row must be selected, because SelectedIndices[0] is read as soon as
        /// the list is not empty.
        /// </summary>
        void SDBluetoothListForm_SendViaBluetooth(SDBluetoothListForm BthForm)
        {
            int res = 0;
            // The second column of the focused row holds the file name. The path on disk is the
            // working directory, then that name, then ".tmo", the same rule SendViaIr uses.
            string FileName = m_Controller.GetListForm().GetList().FocusedItem.SubItems[1].Text;
            string Filename = SDResources.IDS_WORKING_DIR + FileName + ".tmo";

            if (BthForm.DeviceListView.Items.Count != 0)
            {
                String RemoteDeviceName = BthForm.DeviceListView.Items[BthForm.DeviceListView.SelectedIndices[0]].Text;
                res = m_Utility.FileTransfer(RemoteDeviceName, FileName, Filename);
                // A result of 0 means success and closes the form. Any other value keeps the form
                // open so the user can retry.
                switch (res)
                {
                    case 0:
                        MessageBox.Show("File Sent Successfully.", "Bluetooth File Transfer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        BthForm.Close();
                        break;

                    default:
                        MessageBox.Show("There was some error in sending File. Please re-try.", "Notification", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        break;
                }
            }
        }


        void SDSecurityForm_DoneEventSecurity(object sender, SecurityCustom e)
        {                                  
            // Stores the chosen privacy setting, then redraws the list so the setting takes
            // effect.
            m_Controller.ConfigData.Security["Privacy"].Value =  e.SecPrivacy;

            m_Controller.UpdateListFormView();
           
        }

        void SDPreferenceForm_PrefDoneEvent(object sender, Preferencecustom e)
        {
            // Every preference is stored as a string. Booleans become "True" or "False", which
            // Convert.ToBoolean in SDListForm_PreferenceMenuItem_ClickEvent reads back.
            m_Controller.ConfigData.Preferences["Sorting"].Value = Convert.ToString(e.PrefSort);
            m_Controller.ConfigData.Preferences["ShowCategory"].Value = Convert.ToString(e.ChkPrefCategory);
            m_Controller.ConfigData.Preferences["ShowCreationDate"].Value = Convert.ToString(e.ChkPrefCreationdate);
            m_Controller.ConfigData.Preferences["ShowModificationDate"].Value = Convert.ToString(e.ChkPrefModificationdate);
            m_Controller.ConfigData.Preferences["AutoCheck"].Value = Convert.ToString(e.ChkPrefAutocheck);
            
            m_Controller.UpdateListFormView();
        }


        void SDAppearanceForm_AppDoneEvent(object sender, Appcustom e)
        {  
            // Colors are stored as the decimal text of their ARGB integer;
            // SDListForm_AppearanceMenuItem_ClickEvent turns them back into colors with
            // Convert.ToInt32 and Color.FromArgb.
            m_Controller.ConfigData.Appearances["BackGroundColor"].Value = Convert.ToString(e.Backgroundcolor.ToArgb());
            m_Controller.ConfigData.Appearances["AlternateColor"].Value = Convert.ToString(e.Alternatingtextcolor.ToArgb());
            m_Controller.ConfigData.Appearances["AlternateTextColor"].Value = Convert.ToString(e.Altertextcolor.ToArgb());
            m_Controller.ConfigData.Appearances["ShowBackGroundColor"].Value = Convert.ToString(e.Chkbground);
            m_Controller.ConfigData.Appearances["ShowAlternateColor"].Value = Convert.ToString(e.Chkalternate);
            m_Controller.ConfigData.Appearances["ShowAlternateTextColor"].Value = Convert.ToString(e.Chkaltertxt);

            // The combo texts go to fields on the service rather than ConfigData, so they last
            // only as long as this service instance.
            BgCmb = e.BackgroundcolorCmb;
            AlterCmb = e.AlternatingtextcolorCmb;
            AlterteextCmb = e.AltertextcolorCmb;
            
            m_Controller.UpdateListFormView();
        }

        /// <summary>
        /// Runs when the edit form closes. If a template list form is the current form, it reloads
        /// the template table and re-sorts that form alphabetically. It then refreshes the outline
        /// list and closes the current form.
        /// </summary>
        void SDEditForm_Close_ClickEvent()
        {
            System.Type TemplateFormType = typeof(SDTemplateListForm);
            // The type test reads the current form before CloseCurrentForm runs, while the
            // template list is still the form being checked.
            if (TemplateFormType.IsInstanceOfType(m_Controller.GetCurrentForm()) == true)
            {
                m_Controller.GetDataSet().GetSDTemplateDT().LoadTemplateData();
                ((SDTemplateListForm)m_Controller.GetCurrentForm()).m_ObjTemplateTable = m_Controller.GetDataSet().GetSDTemplateDT();  
                ((SDTemplateListForm)m_Controller.GetCurrentForm()).UpdateTemplateList("Alphabetically");
            }
            m_Controller.UpdateListFormView();
            CloseCurrentForm();
            Cursor.Current = Cursors.Default;
        }
        #region BeamMenu

        /// <summary>
        /// Infrared transfer using Socket Connection
        /// </summary>
        /// <returns></returns>
        private Boolean SendViaIr()
        {
            try
            {

                // Creating the socket throws on a device without IrDA; it is only a probe.
                Socket mysocket = new Socket(AddressFamily.Irda, SocketType.Stream, ProtocolType.IP);
                mysocket.Close();
                // Created only after the probe succeeds, so later steps can assume the device has
                // IrDA.
                irClient = new IrDAClient();

            }
            catch (Exception)
            {
                MessageBox.Show("Device Doesn't support IrDA beaming option.Use other beaming options to send file.", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;

            }
            // Discovery is asked for at most one device, and only irDevices[0] is used below.
            irDevices = irClient.DiscoverDevices(1);
            int lenDevices = irDevices.Length;
            int reply = 0;
            if (lenDevices == 0)
            {
                MessageBox.Show("No remote infrared devices found!", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            foreach (IrDADeviceInfo device in irDevices)
            {
                Int32 deviceId = BitConverter.ToInt32(device.DeviceID, 0);

                String tmpStr = deviceId.ToString() + " " + device.DeviceName + " " + device.CharacterSet + " " + device.Hints;

            }

            try
            {

                // Connects through the "OBEX" service name on the first discovered device.
                // Each later step has its own catch, so a failure at any stage shows the same
                // message and returns false.
                irEndP = new IrDAEndPoint(irDevices[0].DeviceID, "OBEX");
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            try
            {
                irClient.Connect(irEndP);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            try
            {
                netstrm = irClient.GetStream();
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            // The OBEX session must be accepted before any PUT is sent; if OBEXConnect returns
            // false, no file is read.
            if (OBEXConnect())
            {
                // Same name and path rule as the Bluetooth send: second column of the focused row,
                // working directory, ".tmo" suffix.
                string FileName = m_Controller.GetListForm().GetList().FocusedItem.SubItems[1].Text;
                string Filename = SDResources.IDS_WORKING_DIR + FileName + ".tmo";
                fileStream = new System.IO.FileStream(Filename, FileMode.Open);
                string ct = "";

                Int32 dwFileSize;
                // The file length is cast to Int32, and the whole file is read into one array
                // before sending.
                dwFileSize = (Int32)fileStream.Length;
                Byte[] szFileContents;
                szFileContents = new Byte[dwFileSize];
                fileStream.Read(szFileContents, 0, dwFileSize);
                fileStream.Close();

                // The object name is the bare file name, without the working directory; the body
                // goes in parts within the 8 KB asked for in OBEXConnect.
                reply = SDOutlineEditServices.PutInParts(FileName + ".tmo", szFileContents, (type, name, part) => OBEXRequest(type, name, ct, part));
            }
            else
            {
                MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }


            // Stream and client are closed before the result message appears, so the link is
            // released even when the reply is a failure.
            OBEXCloseStream();
                                
            // This switch maps the value returned by OBEXRequest to a message. Only 0xA0 (success)
            // shows the success text. Every other value, whether listed or not, shows the connect
            // failure text.
            switch (reply)
            {
                case 0xA0:
                    MessageBox.Show("File Sent Successfully", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;

                case 0xC5:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;

                case 0xC0:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;

                default:
                    MessageBox.Show("Failed to connect to Remote Device", "Beam", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Runs the OBEX connect step on netstrm, which SendViaIr must already have opened. It
        /// writes a fixed seven-byte request, then reads a three-byte reply head. It returns true
        /// only when the first reply byte is 0xA0.
        /// </summary>
        private Boolean OBEXConnect()
        {
            Byte[] szRequestBuffer = new Byte[7];
            szRequestBuffer[0] = 0x80;
            szRequestBuffer[1] = 0x00;
            szRequestBuffer[2] = 0x07;
            szRequestBuffer[3] = 0x10;
            szRequestBuffer[4] = 0x00;
            szRequestBuffer[5] = 0x20;
            szRequestBuffer[6] = 0x00;
            netstrm.Write(szRequestBuffer, 0, szRequestBuffer.Length);

            Byte[] respBuffer = new Byte[3];
            netstrm.Read(respBuffer, 0, 3);

            if (respBuffer[0] == 0xA0)
            {
                // On success the second and third bytes give the full reply length. The three
                // bytes already read are subtracted, and the rest of the reply is read off the
                // stream so the next request starts on a clean stream.
                int len = (0xFF * respBuffer[1]) + respBuffer[2];

                Byte[] respBuffer2 = new Byte[len - 3];
                netstrm.Read(respBuffer2, 0, (len - 3));

                // These fields are copied out of the rest of the reply; nothing below uses them to
                // decide the result.
                Byte version = respBuffer2[0];
                Byte flags = respBuffer2[1];
                Byte packetLenByte1 = respBuffer2[2];
                Byte packetLenByte2 = respBuffer2[3];

              

                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Closes the stream, then the client. Both must have been set by SendViaIr, so this is
        /// valid only after a connection was made.
        /// </summary>
        private void OBEXCloseStream()
        {
            netstrm.Close();
            irClient.Close();
        }

        /// <summary>
        /// Builds one OBEX request packet in a single buffer and sends it on netstrm. The packet is
        /// an opcode byte and a two-byte total length, then a Name header, an optional Type header
        /// and a body header. It then reads the reply and returns its status byte. For 0xA0 and
        /// 0x90 it also drains the rest of the reply. It returns 0xC5 and 0xC0 as they are, and 0
        /// for any other status.
        /// </summary>
        private int OBEXRequest(string tReqType, string tName, string tType, Byte[] tFileContent)
        {
            Byte ReqType = 0x82;
            int typelen = 3;
            int tlen, tlenB;
            int ind = 0;
            Byte typelenB1 = 0;
            Byte typelenB2 = 3;
            int totallen = 3;

            // Only "GET", "PUT" and "PUT-PART" set the opcode; any other string keeps the PUT value of 0x82.
            if (tReqType == "GET")
            {
                ReqType = 0x83;
            }

            if (tReqType == "PUT")
            {
                ReqType = 0x82;
            }
            // A part of a longer PUT goes without the final bit, in a Body (0x48) header.
            if (tReqType == "PUT-PART")
            {
                ReqType = 0x02;
            }
            // The first three bytes of the packet are the opcode and the two-byte total length.
            totallen = 3;
            int namelen = tName.Length;
            // The Name header is a three-byte header head, then two bytes per character, then a
            // two-byte terminator. For example, the name "ab" gives 3 + 4 + 2 = 9 bytes.
            int namelenB = 3 + (namelen * 2) + 2;
            Byte namelenB1 = 0;
            Byte namelenB2 = 0;
            namelenB2 = (Byte)(namelenB & 0xFF);
            namelenB1 = (Byte)((namelenB & 0xFF00) / 255);

            totallen = totallen + namelenB;

            // The Type header is added only for a non-empty type. It holds one byte per character
            // plus a zero terminator, so "x/y" takes 3 + 3 + 1 = 7 bytes. SendViaIr passes an
            // empty type, so it sends no Type header.
            if (tType != "")
            {
                typelen = tType.Length;
                tlen = 3 + typelen + 1;
                typelenB1 = (Byte)((tlen & 0xFF00) / 255);
                typelenB2 = (Byte)(tlen & 0xFF);
                totallen = totallen + tlen;
            }

            int filelen = tFileContent.Length;
            // The body header is three bytes plus the content. With the name "ab", no type and a
            // 10-byte body, totallen is 3 + 9 + 13 = 25.
            tlenB = 3 + filelen;
            Byte tlenB1 = (Byte)((tlenB & 0xFF00) / 255);
            Byte tlenB2 = (Byte)(tlenB & 0xFF);

            totallen = totallen + tlenB;

            Byte totallenB1 = (Byte)((totallen & 0xFF00) / 255);
            Byte totallenB2 = (Byte)(totallen & 0xFF);

            // Every length above is packed into two bytes, so the whole packet must stay below
            // 65536 bytes.
            Byte[] ReqBuffer = new Byte[totallen];
            ReqBuffer[0] = ReqType;
            ReqBuffer[1] = totallenB1;
            ReqBuffer[2] = totallenB2;
            // The index points at the last byte written, so every write below uses ind plus an
            // offset. With "ab" the name header sits at 3 to 5, the name at 6 to 9, and ind
            // becomes 9.
            ind = 2;
            ReqBuffer[ind + 1] = 0x01;
            ReqBuffer[ind + 2] = namelenB1;
            ReqBuffer[ind + 3] = namelenB2;

            byte[] SendString;
            // The name is written as big-endian UTF-16, two bytes per character, which matches the
            // namelen * 2 used in the length.
            SendString = Encoding.BigEndianUnicode.GetBytes(tName);
            SendString.CopyTo(ReqBuffer, ind + 4); ///must For transferring to Pocket pc

            ind = ind + 3 + (namelen * 2);


            // Two zero bytes end the name. With "ab" they go at 10 and 11, and ind moves to 11.
            ReqBuffer[ind + 1] = 0x00;
            ReqBuffer[ind + 2] = 0x00;
            ind += 2;

            if (tType != "")
            {
                ReqBuffer[ind + 1] = 0x42;
                ReqBuffer[ind + 2] = typelenB1;
                ReqBuffer[ind + 3] = typelenB2;

                for (int op = 0; op <= typelen - 1; op++)
                {
                    // Each type character is converted to a single byte; Convert.ToByte throws
                    // OverflowException for a character above 255.
                    ReqBuffer[ind + 4+ op] = Convert.ToByte((Convert.ToChar(tType.Substring(op, 1))));
                }
                ReqBuffer[ind + 3 + typelen + 1] = 0x00;

                ind = ind + 3 + typelen + 1;
            }

            // A non-part request carries its content in a 0x49 header instead. With "ab" and 10
            // bytes, this header takes 12 to 14 and the content 15 to 24, filling all 25 bytes.
            ReqBuffer[ind + 1] = (Byte)(ReqType == 0x02 ? 0x48 : 0x49);
            ReqBuffer[ind + 2] = tlenB1;
            ReqBuffer[ind + 3] = tlenB2;

            for (int op = 0; op <= filelen - 1; op++)
            {
                ReqBuffer[ind + 4 + op] = Convert.ToByte((tFileContent[op]));
            }

            ind = ind + 3 + filelen;

            netstrm.Write(ReqBuffer, 0, ReqBuffer.Length);

            netstrm.DataAvailable.ToString();

            byte[] Response = new Byte[3];
            // Only the three-byte reply head is read first, because the full reply length is not
            // known until bytes 1 and 2 arrive.
            netstrm.Read(Response, 0, 3);

            netstrm.DataAvailable.ToString();
            if (Response[0] == 0xA0 || Response[0] == 0x90)
            {
                // The reply length counts the three head bytes, so they are subtracted. A reply of
                // exactly three bytes leaves nothing more to read.
                int respLen = (Response[1] * 256) + Response[2] - 3;
                Byte[] Response2 = new Byte[respLen];

                if (respLen > 0)
                {
                    netstrm.Read(Response2, 0, respLen);
                }

                // On success this returns 0xA0 (0x90 to go on with a longer PUT) itself, not 0.
                return Response[0];

            }
            else if (Response[0] == 0xC5)
            {
                return 0xC5;
            }
            else if (Response[0] == 0xC0)
            {
                return 0xC0;
            }
            else
            {
                return 0;
            }

        }
        #endregion

        /// <summary>
        /// Opens the appearance dialog filled from ConfigData. The colors are parsed from ARGB
        /// integer strings, and a value that is not numeric throws here. The combo texts come from
        /// the service fields, not from ConfigData. The dialog opens with Show, so this method
        /// returns at once and does not wait for the user.
        /// </summary>
        void SDListForm_AppearanceMenuItem_ClickEvent(PassValue e)
        {
            SDAppearanceForm m_appDlg = new SDAppearanceForm();

            m_appDlg.AlternatingCmbBox.BackColor = Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateColor"].Value));
            m_appDlg.AltertextCmbBox.BackColor = Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["AlternateTextColor"].Value));
            m_appDlg.BackgroundCmbBox.BackColor = Color.FromArgb(Convert.ToInt32(m_Controller.ConfigData.Appearances["BackGroundColor"].Value));
            m_appDlg.AlternatingChkbox.Checked = Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowAlternateColor"].Value);
            m_appDlg.BackgroundChkbox.Checked = Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowBackGroundColor"].Value);
            m_appDlg.AltertextChkbox.Checked = Convert.ToBoolean(m_Controller.ConfigData.Appearances["ShowAlternateTextColor"].Value);
            m_appDlg.BackgroundCmbBox.Text = BgCmb;
            m_appDlg.AlternatingCmbBox.Text = AlterCmb;
            m_appDlg.AltertextCmbBox.Text = AlterteextCmb;
            m_appDlg.Show();
        }
       
        /// <summary>
        /// Opens the preference dialog filled from the stored strings. The check boxes read "True"
        /// or "False" values written by SDPreferenceForm_PrefDoneEvent; any other text makes
        /// Convert.ToBoolean throw.
        /// </summary>
        void SDListForm_PreferenceMenuItem_ClickEvent(PassValue e)
        {      
            SDPreferenceForm m_prefDlg = new SDPreferenceForm();
            m_prefDlg.PrefCmbSort.Text= m_Controller.ConfigData.Preferences["Sorting"].Value;
            m_prefDlg.PrefChkCategory.Checked= Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowCategory"].Value);
            m_prefDlg.PrefChkCreationDate.Checked= Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowCreationDate"].Value);
            m_prefDlg.PrefChkModificationDate.Checked= Convert.ToBoolean(m_Controller.ConfigData.Preferences["ShowModificationDate"].Value);    
            m_prefDlg.PrefChkAutoCheck.Checked = Convert.ToBoolean(m_Controller.ConfigData.Preferences["AutoCheck"].Value);   
            m_prefDlg.Show();

        }

        /// <summary>
        /// Displays the Template Form for editing templates.
        /// </summary>
        /// <param name="e"></param>
        void SDListForm_EditFromTemplateMenuItem_ClickEvent(PassValue e)
        {
            // Any exception in this block, such as a font size that is not a number, is caught and
            // dropped. In that case no template form appears and no message is shown.
            try
            {
                SDOutlineDT m_OutlineDT = m_Controller.GetDataSet().GetSDTemplateDT();
                m_OutlineDT.LoadTemplateData();
                FontFamily FF = FontFamily.GenericSerif;

                // The stored family name is compared with the names of the three generic families.
                // Any other name, an unknown one included, falls back to the serif family.
                if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericMonospace.Name)
                {
                    FF = FontFamily.GenericMonospace;
                }
                else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSansSerif.Name)
                {
                    FF = FontFamily.GenericSansSerif;
                }
                else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSerif.Name)
                {
                    FF = FontFamily.GenericSerif;
                }

                else
                    FF = FontFamily.GenericSerif;

                 float fsize = Convert.ToSingle(m_Controller.ConfigData.Font["Size"].Value);
                 Boolean bold = Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value);
                 Boolean italic = Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value);
                 Boolean underline = Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value);
                 Boolean stkOut = Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value);

                 // The style flags are combined with a bitwise OR. For example, Bold "True" and
                 // Italic "True" with the rest "False" give Bold | Italic.
                 FontStyle fnt = FontStyle.Regular;
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value))
                 {
                     fnt |= FontStyle.Bold;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value))
                 {
                     fnt |= FontStyle.Italic;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value))
                 {
                     fnt |= FontStyle.Underline;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value))
                 {
                     fnt |= FontStyle.Strikeout;
                 }

                // The "Edit" form is registered with the controller through CreateForm and kept in
                // m_TemplateListForm. SDEditForm_Close_ClickEvent can find it later as the current
                // form.
                m_TemplateListForm = new SDTemplateListForm(m_OutlineDT, "Edit", FF, fsize, fnt);
                m_Controller.CreateForm(m_TemplateListForm);
                m_TemplateListForm.Show();


            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }
        }

        /// <summary>
        /// Displays the Template Form if New from Template Menu Item is selected in the list.
        /// </summary>
        /// <param name="e"></param>
        void SDListForm_NewFromTemplateMenuItem_ClickEvent(PassValue e)
        {
            try
            {
                SDOutlineDT m_OutlineDT = m_Controller.GetDataSet().GetSDTemplateDT();
                m_OutlineDT.LoadTemplateData();
                FontFamily FF = FontFamily.GenericSerif;

                 if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericMonospace.Name)
                 {
                     FF = FontFamily.GenericMonospace;
                 }
                 else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSansSerif.Name)
                 {
                     FF = FontFamily.GenericSansSerif;
                 }
                 else if (m_Controller.ConfigData.Font["Family"].Value == FontFamily.GenericSerif.Name)
                 {
                     FF = FontFamily.GenericSerif;
                 }

                 else
                     FF = FontFamily.GenericSerif;

                 float fsize = Convert.ToSingle(m_Controller.ConfigData.Font["Size"].Value);
                 Boolean bold = Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value);
                 Boolean italic = Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value);
                 Boolean underline = Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value);
                 Boolean stkOut = Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value);

                 FontStyle fnt = FontStyle.Regular;
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Bold"].Value))
                 {
                     fnt |= FontStyle.Bold;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Italic"].Value))
                 {
                     fnt |= FontStyle.Italic;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["Underline"].Value))
                 {
                     fnt |= FontStyle.Underline;
                 }
                 if (Convert.ToBoolean(m_Controller.ConfigData.Font["StrikeOut"].Value))
                 {
                     fnt |= FontStyle.Strikeout;
                 }

                SDTemplateListForm templateListForm = new SDTemplateListForm(m_OutlineDT, "New", FF, fsize, fnt);               
                templateListForm.Show();

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        
        /// <summary>
        /// Displays the Edit Form if New Outline or New SubOutline is selected.
        /// </summary>
        /// <param name="e"></param>
        void SDListForm_NewSubMenuItem_ClickEvent(PassValue e)
        {
            try
            {

                // Any exception thrown while opening the edit form is caught below and discarded,
                // so the user sees no error.
                DisplayEditForm(e, 0);

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

    }
}
